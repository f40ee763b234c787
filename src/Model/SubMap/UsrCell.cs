/*
 * Holds one map cell's state as a ZeroFormatter-serialized document and answers ownership
 * questions about it. Every property setter routes through SetDelayedProperty with the property's
 * name, and UpdateRepository adds the instance to the UsrCell repository if it is not already
 * there. IsEmptied and IsConqueredByOther read stageCount, allianceId and usrFleetPosIds together.
 * IsConqueredByOther builds on IsConqueredByUs, which asks the sub-map service which game account
 * owns a fleet position id.
 */
namespace Model.SubMap
{
	using Model;
	using System;
	using System.Collections.Generic;
	using Gamelogic.Grids2;
	using UnityEngine;
	using ZeroFormatter;

	[ZeroFormattable]
	public partial class UsrCell : UsrDoc
	{
		MapPoint2MF _position;
		ThingType _thingType;
		string _usrEntityId;
		string _cfgStageId;
		double _might;
		string _allianceId;
		string _usrGameAccountId;
		List<string> _usrFleetPosIds;
		int _stageCount;
		int _stageMax;
		string _alliance;
		string _allianceTag;
	
		/// <summary>
		/// Index values start at 5 because UsrDoc already uses 4 for createdAt. ZeroFormatter reads
		/// fields by these numbers, so renumbering breaks data written earlier.
		/// </summary>
		[Index(5)]virtual public MapPoint2MF position{ get{return _position;} set{SetDelayedProperty(ref _position, value, "position");}}
		[Index(6)]virtual public ThingType thingType{ get{return _thingType;} set{SetDelayedProperty(ref _thingType, value, "thingType");}}
		[Index(7)]virtual public string usrEntityId{ get{return _usrEntityId;} set{SetDelayedProperty(ref _usrEntityId, value, "usrEntityId");}}
		[Index(8)]virtual public string cfgStageId{ get{return _cfgStageId;} set{SetDelayedProperty(ref _cfgStageId, value, "cfgStageId");}}
		[Index(9)]virtual public double might{ get{return _might;} set{SetDelayedProperty(ref _might, value, "might");}}
		[Index(10)]virtual public string allianceId{ get{return _allianceId;} set{SetDelayedProperty(ref _allianceId, value, "allianceId");}}
		[Index(11)]virtual public string usrGameAccountId{ get{return _usrGameAccountId;} set{SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId");}}
		[Index(12)]virtual public List<string> usrFleetPosIds{ get{return _usrFleetPosIds;} set{SetDelayedProperty(ref _usrFleetPosIds, value, "usrFleetPosIds");}}
		[Index(13)]virtual public int stageCount{ get{return _stageCount;} set{SetDelayedProperty(ref _stageCount, value, "stageCount");}}
		[Index(14)]virtual public int stageMax{ get{return _stageMax;} set{SetDelayedProperty(ref _stageMax, value, "stageMax");}}
		[Index(15)]virtual public string alliance{ get{return _alliance;} set{SetDelayedProperty(ref _alliance, value, "alliance");}}
		[Index(16)]virtual public string allianceTag{ get{return _allianceTag;} set{SetDelayedProperty(ref _allianceTag, value, "allianceTag");}}

		override public void UpdateRepository(){Model.RepositoryDao<Model.SubMap.UsrCell>.AddIfNotExist(this);}
	}
	
    public partial class UsrCell
    {
        public bool IsEmptied()
        {
            // True only when all three hold: stageCount is at or below zero, allianceId is exactly
            // string.Empty, and there are no fleet position ids. A null allianceId gives false.
            return stageCount <= 0
                   && allianceId == string.Empty
                   && usrFleetPosIds.Count == 0;
        }

        public bool IsConqueredByUs(string myAllianceId, string myGameAccountId)
        {
            // With an empty myAllianceId the check turns to fleet position ids, mapping a position
            // id through the sub-map service to a game account id.
            if (myAllianceId == string.Empty)
            {
                foreach (var posId in usrFleetPosIds)
                {
                    if (Service.SubMapService.UsrFleetPosIdToGameAccountId(posId) ==
                        myGameAccountId)
                    {
                        return true;
                    }

                    return false;
                }
            }

            // Reached when myAllianceId is non-empty or usrFleetPosIds is empty. For example, with
            // myAllianceId empty and no fleet positions, the result is true only if the cell's
            // allianceId is also empty.
            return allianceId == myAllianceId;
        }

        public bool IsConqueredByOther(string myAllianceId, string myGameAccountId)
        {
            // Requires stages exhausted and at least one fleet position present. Because of the &&
            // order, IsConqueredByUs and its service lookup run only when both earlier tests pass.
            return stageCount <= 0 && usrFleetPosIds.Count > 0 && !IsConqueredByUs(myAllianceId, myGameAccountId);
        }

        void _unusedMethod()
        {
            Dictionary<string, UsrCell> d1 = new Dictionary<string, UsrCell>();
        }
    } 
}
