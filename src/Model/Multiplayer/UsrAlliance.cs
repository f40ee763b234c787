/*
 * Serializable UsrDoc for an alliance. It holds the identity fields, leader, officer and member
 * lists, buff equipment, might and stockpile counters, and two messages. It also keeps settings,
 * join requests, per-planet UsrVal values, exp and level, entity ids, two AllianceHelp
 * dictionaries and a reputation map. The ZeroFormatter slots run from 5 to 33. Every setter goes
 * through SetDelayedProperty, so replacing a whole collection takes that path, but editing one in
 * place does not. UpdateRepository registers the alliance first, then each planet value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Service;
using Model.Item;
using ZeroFormatter;
namespace Model.Multiplayer{
	/// <summary>
	/// The AllianceHelp values nested in buildingHelps and researchHelps are serialized with their
	/// own 0 to 7 slot layout, so changing that class also changes this document's stored form.
	/// </summary>
	[ZeroFormattable]
	public class UsrAlliance: UsrDoc {
		/*---- field with unobscured value ------*/
		private string _name;
		private string _tag;
		private string _logoCrest;
		private string _logoBase;
		private string _leader;
		/// <summary>
		/// Collection fields stay null until assigned, because the empty constructor creates none.
		/// </summary>
		private List<string> _officerList;
		private List<string> _memberList;
		private List<UsrEquipment> _buffList;
		private long _might;
		private string _publicMessage;
		private long _gemCount;
		private long _money;
		private long _resource1;
		private long _resource2;
		private long _resource3;
		private long _alliancePoints;
		private bool _open;
		private DefaultLang _language;
		private string _internalMessage;
		private bool _autoApprove;
		private string _serverId;
		private List<string> _joinRequests;
		/// <summary>
		/// Walked by UpdateRepository with no null check, so it must be assigned before that call.
		/// </summary>
		private Dictionary<string,UsrVal> _planetVals;
		private long _exp;
		private int _level;
		private List<string> _usrEntityIds; 
        /// <summary>
        /// Nothing in this class ties these keys to AllianceHelp.Hash; entries are keyed by
        /// whatever string the caller uses.
        /// </summary>
        private Dictionary<string, AllianceHelp> _buildingHelps;
		private Dictionary<string, AllianceHelp> _researchHelps;
		/// <summary>
		/// Nothing here derives these counts from any other field.
		/// </summary>
		private Dictionary<string, int> _reputations;
		/*-------------------------------------------*/

		public UsrAlliance () {

		}

		/*---- field with unobscured value interfaces ------*/
        [Index(5)]
        public virtual string  name{
			get{ return _name; }
			set{ this.SetDelayedProperty(ref _name, value, "name"); }
		}
        [Index(6)]
        public virtual string  tag{
			get{ return _tag; }
			set{ this.SetDelayedProperty(ref _tag, value, "tag"); }
		}
        [Index(7)]
        public virtual string  logoCrest{
			get{ return _logoCrest; }
			set{ this.SetDelayedProperty(ref _logoCrest, value, "logoCrest"); }
		}
        [Index(8)]
        public virtual string  logoBase{
			get{ return _logoBase; }
			set{ this.SetDelayedProperty(ref _logoBase, value, "logoBase"); }
		}
        [Index(9)]
        public virtual string  leader{
			get{ return _leader; }
			set{ this.SetDelayedProperty(ref _leader, value, "leader"); }
		}
        [Index(10)]
        public virtual List<string>  officerList{
			// Returns the stored list, so Add or Remove on it changes the alliance without
			// SetDelayedProperty; only assigning a new list goes through the setter.
			get{ return _officerList; }
			set{ this.SetDelayedProperty(ref _officerList, value, "officerList"); }
		}
        [Index(11)]
        public virtual List<string>  memberList{
			// Like officerList, in-place edits skip the setter.
			get{ return _memberList; }
			set{ this.SetDelayedProperty(ref _memberList, value, "memberList"); }
		}
        [Index(12)]
        public virtual List<UsrEquipment>  buffList{
			get{ return _buffList; }
			set{ this.SetDelayedProperty(ref _buffList, value, "buffList"); }
		}
        [Index(13)]
		public virtual long  might{
			get{ return _might; }
			set{ this.SetDelayedProperty(ref _might, value, "might"); }
		}
        [Index(14)]
        public virtual string  publicMessage{
			get{ return _publicMessage; }
			set{ this.SetDelayedProperty(ref _publicMessage, value, "publicMessage"); }
		}
        [Index(15)]
		public virtual long  gemCount{
			get{ return _gemCount; }
			set{ this.SetDelayedProperty(ref _gemCount, value, "gemCount"); }
		}
        [Index(16)]
		public virtual long  money{
			get{ return _money; }
			set{ this.SetDelayedProperty(ref _money, value, "money"); }
		}
        [Index(17)]
		public virtual long  resource1{
			get{ return _resource1; }
			set{ this.SetDelayedProperty(ref _resource1, value, "resource1"); }
		}
        [Index(18)]
		public virtual long  resource2{
			get{ return _resource2; }
			set{ this.SetDelayedProperty(ref _resource2, value, "resource2"); }
		}
        [Index(19)]
		public virtual long  resource3{
			get{ return _resource3; }
			set{ this.SetDelayedProperty(ref _resource3, value, "resource3"); }
		}
        [Index(20)]
        public virtual long  alliancePoints{
			get{ return _alliancePoints; }
			set{ this.SetDelayedProperty(ref _alliancePoints, value, "alliancePoints"); }
		}
        [Index(21)]
        public virtual bool  open{
			get{ return _open; }
			set{ this.SetDelayedProperty(ref _open, value, "open"); }
		}
        [Index(22)]
		public virtual DefaultLang  language{
			get{ return _language; }
			set{ this.SetDelayedProperty(ref _language, value, "language"); }
		}
        [Index(23)]
        public virtual string  internalMessage{
			get{ return _internalMessage; }
			set{ this.SetDelayedProperty(ref _internalMessage, value, "internalMessage"); }
		}
        [Index(24)]
		public virtual bool  autoApprove{
			get{ return _autoApprove; }
			set{ this.SetDelayedProperty(ref _autoApprove, value, "autoApprove"); }
		}
        [Index(25)]
        public virtual string  serverId{
			get{ return _serverId; }
			set{ this.SetDelayedProperty(ref _serverId, value, "serverId"); }
		}
        [Index(26)]
        public virtual List<string>  joinRequests{
			get{ return _joinRequests; }
			set{ this.SetDelayedProperty(ref _joinRequests, value, "joinRequests"); }
		}
        [Index(27)]
        public virtual Dictionary<string, UsrVal>  planetVals {
			// Returns the live dictionary; adding a planet entry in place does not pass through
			// the setter, though UpdateRepository will still register it later.
			get{ return _planetVals; }
			set{ this.SetDelayedProperty(ref _planetVals, value, "planetVals"); }
		}
        [Index(28)]
		public virtual long  exp{
			// exp and level are separate slots; nothing in this class computes level from exp.
			get{ return _exp; }
			set{ this.SetDelayedProperty(ref _exp, value, "exp"); }
		}
        [Index(29)]
		public virtual int  level{
			get{ return _level; }
			set{ this.SetDelayedProperty(ref _level, value, "level"); }
		}
        [Index(30)]
        public virtual List<string>  usrEntityIds{
            get{ return _usrEntityIds; }
            set{ this.SetDelayedProperty(ref _usrEntityIds, value, "usrEntityIds"); }
        }
        [Index(31)]
        public virtual Dictionary<string, AllianceHelp>  buildingHelps {
            // Returns the stored dictionary, with the same in-place edit rule as the lists.
            get{ return _buildingHelps; }
            set{ this.SetDelayedProperty(ref _buildingHelps, value, "buildingHelps"); }
        }
		[Index(32)]
        public virtual Dictionary<string, AllianceHelp>  researchHelps {
            get{ return _researchHelps; }
            set{ this.SetDelayedProperty(ref _researchHelps, value, "researchHelps"); }
        }
		/// <summary>
		/// Slot 33 is the highest used here; a new property needs a fresh index above the existing
		/// ones.
		/// </summary>
		[Index(33)]
		public virtual Dictionary<string, int> reputations{
			get{ return _reputations; }
			set{ this.SetDelayedProperty(ref _reputations, value, "reputations"); }
		}
        /*-------------------------------------------*/

		/// <summary>
		/// Add Memento objects in repository if not exists. 
		/// If exists, it will not update repository objects by values in the memento. 
		/// When values are changed, you can use UpdateRpository().
		/// </summary>
		public override void UpdateRepository(){
			// The alliance is added before its planet values.
			RepositoryDao<UsrAlliance>.AddIfNotExist(this);
			// A null planetVals makes this foreach throw NullReferenceException after the alliance
			// has already been added; a null UsrVal value fails the same way.
			foreach(KeyValuePair<string, UsrVal> entry in planetVals){
				entry.Value.UpdateRepository();
			}
		}
		private void _unusedMethod(){
			Dictionary<string, UsrAlliance> usrWalletMap = new Dictionary<string, UsrAlliance>();
			RepositoryDao<UsrAlliance>.MergeNonCbDictionary(default(Dictionary<string,UsrVal>), null);
			RepositoryDao<UsrAlliance>.MergeDictionary(default(Dictionary<string,UsrVal>), default(Dictionary<string,UsrVal>));
			RepositoryDao<UsrAlliance>.DeleteDictionary(new Dictionary<string, UsrVal>(), null, false);
		}
	}//end of UsrAlliance

}//end of namespace
