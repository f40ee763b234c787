/*
 * Serializable CbDocument describing one alliance in a ranking. It holds the alliance id, two logo
 * parts, name, tag, member count, server id, might, rank, language and the auto-approve flag.
 * Every setter routes through SetDelayedProperty, and the ZeroFormatter slots run from 5 to 15.
 * UpdateRepository registers the instance in the AllianceRank repository.
 */
using System;
using UnityEngine;
using Service;
using ZeroFormatter;

namespace Model.Multiplayer{
    /// <summary>
    /// ZeroFormatter maps stored data to properties by Index, so renumbering or reusing a slot
    /// changes which property earlier serialized data fills.
    /// </summary>
    [ZeroFormattable]
    public class AllianceRank: CbDocument {
        /*---- field with unobscured value ------*/
        private string _allianceId;
        private string _logoCrest;
        private string _logoBase;
        private string _name;
        private string _tag;
        private int _member;
        private string _serverId;
        /// <summary>
        /// might is a long and rank an int; both are stored as given, and nothing in this class
        /// derives one from the other.
        /// </summary>
        private long _might;
        private int _rank;
        private DefaultLang _language;
        private bool _autoApprove;
        /*-------------------------------------------*/

        public AllianceRank () {

        }

        /*---- field with unobscured value interfaces ------*/
        [Index(5)]
		public virtual string  allianceId{
            get{ return _allianceId; }
            set{ this.SetDelayedProperty(ref _allianceId, value, "allianceId"); }
        }
        [Index(6)]
		public virtual string  logoCrest{
            get{ return _logoCrest; }
            set{ this.SetDelayedProperty(ref _logoCrest, value, "logoCrest"); }
        }
        [Index(7)]
        public virtual string  logoBase{
            get{ return _logoBase; }
            set{ this.SetDelayedProperty(ref _logoBase, value, "logoBase"); }
        }
        [Index(8)]
        public virtual string  name{
            get{ return _name; }
            set{ this.SetDelayedProperty(ref _name, value, "name"); }
        }
        [Index(9)]
        public virtual string  tag{
            get{ return _tag; }
            set{ this.SetDelayedProperty(ref _tag, value, "tag"); }
        }
        [Index(10)]
        public virtual int  member{
            get{ return _member; }
            set{ this.SetDelayedProperty(ref _member, value, "member"); }
        }
        [Index(11)]
        public virtual string  serverId{
            get{ return _serverId; }
            set{ this.SetDelayedProperty(ref _serverId, value, "serverId"); }
        }
        [Index(12)]
		public virtual long  might{
            get{ return _might; }
            set{ this.SetDelayedProperty(ref _might, value, "might"); }
        }
        [Index(13)]
		public virtual int  rank{
            get{ return _rank; }
            set{ this.SetDelayedProperty(ref _rank, value, "rank"); }
        }
        [Index(14)]
        public virtual DefaultLang language{
            get{ return _language; }
            set{ this.SetDelayedProperty(ref _language, value, "language"); }
        }
		/// <summary>
		/// Slot 15 is the highest used here; a new property needs an unused index.
		/// </summary>
		[Index(15)]
		public virtual bool autoApprove{
			get{ return _autoApprove; }
			set{ this.SetDelayedProperty(ref _autoApprove, value, "autoApprove"); }
		}
        /*-------------------------------------------*/

        /// <summary>
        /// Add Memento objects in repository if not exists. 
        /// If exists, it will not update repository objects by values in the memento. 
        /// When values are changed, you can use UpdateRpository().
        /// </summary>
        public override void UpdateRepository(){
           // Only this document is registered; unlike UsrAlliance, no nested values are walked.
           RepositoryDao<AllianceRank>.AddIfNotExist(this);
        }
    }//end of AllianceRank

}//end of namespace
