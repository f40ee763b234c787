/*
 * Serializes one map entity with ZeroFormatter, including its owned cells, level, might, alliance
 * data and battle timing, and computes how far its battle has run. Setters go through
 * SetDelayedProperty with the property name, and UpdateRepository adds the instance to the
 * UsrEntity repository when it is absent. UpdateProgress combines battleStartedAt and
 * battleEndedAt with the time service's remaining-time value. It returns a number and changes no
 * field.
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
	public partial class UsrEntity : UsrDoc
	{
		string _serverId;
		string _planetId;
		ThingType _entityType;
		string _name;
		string _desc;
		MapPoint2MF _position;
		/// <summary>
		/// Cells are keyed by string id. Replacing the whole dictionary goes through the setter,
		/// but adding to or removing from the existing instance bypasses SetDelayedProperty.
		/// </summary>
		Dictionary<string, UsrCell> _cells;
		long _exp;
		int _level;
		long _might;
		string _cfgEntityId;
		float _countMult;
		/// <summary>
		/// battleStartedAt and battleEndedAt bound the window that UpdateProgress measures against.
		/// </summary>
		DateTime _battleStartedAt;
		DateTime _battleEndedAt;
		bool _battleStarted;
		string _alliance;
		string _allianceTag;
		string _allianceId;
		DateTime _gracefulUntil;
		int _mineTimes;
	
		[Index(5)]virtual public string serverId{ get{return _serverId;} set{SetDelayedProperty(ref _serverId, value, "serverId");}}
		[Index(6)]virtual public string planetId{ get{return _planetId;} set{SetDelayedProperty(ref _planetId, value, "planetId");}}
		[Index(7)]virtual public ThingType entityType{ get{return _entityType;} set{SetDelayedProperty(ref _entityType, value, "entityType");}}
		[Index(8)]virtual public string name{ get{return _name;} set{SetDelayedProperty(ref _name, value, "name");}}
		[Index(9)]virtual public string desc{ get{return _desc;} set{SetDelayedProperty(ref _desc, value, "desc");}}
		[Index(10)]virtual public MapPoint2MF position{ get{return _position;} set{SetDelayedProperty(ref _position, value, "position");}}
		/// <summary>
		/// ZeroFormatter needs these index numbers to stay fixed for data already serialized. A new
		/// property takes the next free number, which here is 25.
		/// </summary>
		[Index(11)]virtual public Dictionary<string, UsrCell> cells{ get{return _cells;} set{SetDelayedProperty(ref _cells, value, "cells");}}
		[Index(12)]virtual public long exp{ get{return _exp;} set{SetDelayedProperty(ref _exp, value, "exp");}}
		[Index(13)]virtual public int level{ get{return _level;} set{SetDelayedProperty(ref _level, value, "level");}}
		[Index(14)]virtual public long might{ get{return _might;} set{SetDelayedProperty(ref _might, value, "might");}}
		[Index(15)]virtual public string cfgEntityId{ get{return _cfgEntityId;} set{SetDelayedProperty(ref _cfgEntityId, value, "cfgEntityId");}}
		[Index(16)]virtual public float countMult{ get{return _countMult;} set{SetDelayedProperty(ref _countMult, value, "countMult");}}
		[Index(17)]virtual public DateTime battleStartedAt{ get{return _battleStartedAt;} set{SetDelayedProperty(ref _battleStartedAt, value, "battleStartedAt");}}
		[Index(18)]virtual public DateTime battleEndedAt{ get{return _battleEndedAt;} set{SetDelayedProperty(ref _battleEndedAt, value, "battleEndedAt");}}
		[Index(19)]virtual public bool battleStarted{ get{return _battleStarted;} set{SetDelayedProperty(ref _battleStarted, value, "battleStarted");}}
		[Index(20)]virtual public string alliance{ get{return _alliance;} set{SetDelayedProperty(ref _alliance, value, "alliance");}}
		[Index(21)]virtual public string allianceTag{ get{return _allianceTag;} set{SetDelayedProperty(ref _allianceTag, value, "allianceTag");}}
		[Index(22)]virtual public string allianceId{ get{return _allianceId;} set{SetDelayedProperty(ref _allianceId, value, "allianceId");}}
		[Index(23)]virtual public DateTime gracefulUntil{ get{return _gracefulUntil;} set{SetDelayedProperty(ref _gracefulUntil, value, "gracefulUntil");}}
		[Index(24)]virtual public int mineTimes{ get{return _mineTimes;} set{SetDelayedProperty(ref _mineTimes, value, "mineTimes");}}

		override public void UpdateRepository(){Model.RepositoryDao<Model.SubMap.UsrEntity>.AddIfNotExist(this);}
	}
	
    public partial class UsrEntity
    {
        public float UpdateProgress()
        {
            // Any positive remaining time means the battle window is still open. Zero or negative
            // remaining time falls through to the finished result.
            if (Service.TimeService.TimeRemain(battleEndedAt).TotalSeconds > 0f)
            {
                // Fraction elapsed is one minus remaining time over total duration. A 100-second
                // battle with 25 seconds left gives 1 - 25/100 = 0.75.
                return
                    1
                    - (float)
                    (Service.TimeService.TimeRemain(battleEndedAt).TotalSeconds /
                     (battleEndedAt - battleStartedAt).TotalSeconds);
            }

            // Once battleEndedAt has passed, progress is reported as complete, whatever
            // battleStarted holds.
            return 1f;
        }

        void _unusedMethod()
        {
            Dictionary<string, UsrEntity> d1 = new Dictionary<string, UsrEntity>();
            RepositoryDao<UsrEntity>.MergeDictionary<string, UsrCell>(null, null);
            RepositoryDao<UsrEntity>.MergeNonCbDictionary<string, UsrCell>(null, null);
            RepositoryDao<UsrEntity>.DeleteDictionary<string, UsrCell>(new Dictionary<string, UsrCell>(), null, false);
        }
    } 
}
