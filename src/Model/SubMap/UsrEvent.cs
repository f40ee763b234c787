/*
 * Defines scheduled sub-map event records serialized with ZeroFormatter. The base class carries
 * the event type, execution time and server and planet ids, and the mine-creation event adds a
 * level and a mine type. Each class's UpdateRepository adds the instance to the repository for its
 * own exact type, so a mine event lands in the UsrCreateMineEvent repository rather than the
 * UsrEvent one.
 */
namespace Model.SubMap
{
	using Model;
	using System;
	using Gamelogic.Grids2;
	using UnityEngine;
	using ZeroFormatter;

	[ZeroFormattable]
	public partial class UsrEvent : UsrDoc
	{
		SubMapEvent _eventType;
		DateTime _executeAt;
		string _serverId;
		string _planetId;
	
		[Index(5)]virtual public SubMapEvent eventType{ get{return _eventType;} set{SetDelayedProperty(ref _eventType, value, "eventType");}}
		[Index(6)]virtual public DateTime executeAt{ get{return _executeAt;} set{SetDelayedProperty(ref _executeAt, value, "executeAt");}}
		[Index(7)]virtual public string serverId{ get{return _serverId;} set{SetDelayedProperty(ref _serverId, value, "serverId");}}
		[Index(8)]virtual public string planetId{ get{return _planetId;} set{SetDelayedProperty(ref _planetId, value, "planetId");}}

		override public void UpdateRepository(){Model.RepositoryDao<Model.SubMap.UsrEvent>.AddIfNotExist(this);}
	}
}
namespace Model.SubMap
{
	using Model;
	using System;
	using Gamelogic.Grids2;
	using UnityEngine;
	using ZeroFormatter;

	[ZeroFormattable]
	public partial class UsrCreateMineEvent : UsrEvent
	{
		int _level;
		ThingType _mineType;
	
		/// <summary>
		/// Numbering continues at 9 after the base class's last index, 8, so the two classes'
		/// fields never share an index.
		/// </summary>
		[Index(9)]virtual public int level{ get{return _level;} set{SetDelayedProperty(ref _level, value, "level");}}
		[Index(10)]virtual public ThingType mineType{ get{return _mineType;} set{SetDelayedProperty(ref _mineType, value, "mineType");}}

		override public void UpdateRepository(){Model.RepositoryDao<Model.SubMap.UsrCreateMineEvent>.AddIfNotExist(this);}
	}
}
