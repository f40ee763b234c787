/*
 * Serializes one planet's sub-map on a server with ZeroFormatter. It holds areas keyed by string,
 * a string-to-string npcEntities map, and id lists for moving fleets and capitals. Setters go
 * through SetDelayedProperty, and UpdateRepository adds the instance to the UsrSubMap repository
 * when it is absent.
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
	public partial class UsrSubMap : UsrDoc
	{
		string _serverId;
		string _planetId;
		Dictionary<string, Uai> _areas;
		Dictionary<string, string> _npcEntities;
		List<string> _movingFleets;
		List<string> _capitalIds;
	
		/// <summary>
		/// Indices start at 5, after UsrDoc's createdAt at 4.
		/// </summary>
		[Index(5)]virtual public string serverId{ get{return _serverId;} set{SetDelayedProperty(ref _serverId, value, "serverId");}}
		[Index(6)]virtual public string planetId{ get{return _planetId;} set{SetDelayedProperty(ref _planetId, value, "planetId");}}
		/// <summary>
		/// Replacing areas or npcEntities as a whole passes through the setter; changing entries of
		/// the existing dictionary does not.
		/// </summary>
		[Index(7)]virtual public Dictionary<string, Uai> areas{ get{return _areas;} set{SetDelayedProperty(ref _areas, value, "areas");}}
		[Index(8)]virtual public Dictionary<string, string> npcEntities{ get{return _npcEntities;} set{SetDelayedProperty(ref _npcEntities, value, "npcEntities");}}
		/// <summary>
		/// movingFleets and capitalIds hold only string ids.
		/// </summary>
		[Index(9)]virtual public List<string> movingFleets{ get{return _movingFleets;} set{SetDelayedProperty(ref _movingFleets, value, "movingFleets");}}
		[Index(10)]virtual public List<string> capitalIds{ get{return _capitalIds;} set{SetDelayedProperty(ref _capitalIds, value, "capitalIds");}}

		override public void UpdateRepository(){Model.RepositoryDao<Model.SubMap.UsrSubMap>.AddIfNotExist(this);}
	}
	
    public partial class UsrSubMap
    {
        void _unusedMethod()
        {
            Dictionary<string, UsrSubMap> d1 = new Dictionary<string, UsrSubMap>();
            RepositoryDao<UsrSubMap>.MergeDictionary<string, Uai>(null, null);
            RepositoryDao<UsrSubMap>.MergeNonCbDictionary<string, Uai>(null, null);
            RepositoryDao<UsrSubMap>.DeleteDictionary<string, Uai>(new Dictionary<string, Uai>(), null, false);
            RepositoryDao<UsrSubMap>.MergeDictionary<string, string>(null, null);
            RepositoryDao<UsrSubMap>.MergeNonCbDictionary<string, string>(null, null);
            RepositoryDao<UsrSubMap>.DeleteDictionary<string, string>(new Dictionary<string, string>(), null, false);
        }
    }
}
