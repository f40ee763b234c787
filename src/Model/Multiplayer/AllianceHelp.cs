/*
 * Serializable Document keyed by account id, position id, config thing id and level. It also holds
 * a creation time, a maximum and a received count, and an array of account ids. Every setter goes
 * through SetDelayedProperty, and the ZeroFormatter slots run from 0 to 7 in field order. Hash
 * joins the four key fields into one dotted string.
 */
using System;
using UnityEngine;
using Service;
using ZeroFormatter;

namespace Model.Multiplayer{
    /// <summary>
    /// ZeroFormatter needs each Index-marked property to be virtual, which is why all of them below
    /// are.
    /// </summary>
    [ZeroFormattable]
    public class AllianceHelp: Document {
        /*---- field with unobscured value ------*/
        private string _usrGameAccountId;
        private string _positionId;
        private string _cfgThingId;  //can be cfgBattleshipId, cfgBuildingId or cfgResearchId
        private int _level;
        private DateTime _createdAt;
        private int _helpMax;
        private int _helpReceived;
        /// <summary>
        /// Null until assigned; the getter returns the array itself, so writing its elements
        /// bypasses SetDelayedProperty.
        /// </summary>
        private string[] _helpedAccIds;
        /*-------------------------------------------*/

        public AllianceHelp () {
            
        }

        /*---- field with unobscured value interfaces ------*/
        [Index(0)]
        public virtual string  usrGameAccountId{
            get{ return _usrGameAccountId; }
            set{ this.SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId"); }
        }
        [Index(1)]
        public virtual string  positionId{
            get{ return _positionId; }
            set{ this.SetDelayedProperty(ref _positionId, value, "positionId"); }
        }
        [Index(2)]
        public virtual string  cfgThingId{
            get{ return _cfgThingId; }
            set{ this.SetDelayedProperty(ref _cfgThingId, value, "cfgThingId"); }
        }
        [Index(3)]
        public virtual int level{
            get{ return _level; }
            set{ this.SetDelayedProperty(ref _level, value, "level"); }
        }
        [Index(4)]
        public virtual DateTime  createdAt{
            get{ return _createdAt; }
            set{ this.SetDelayedProperty(ref _createdAt, value, "createdAt"); }
        }
        [Index(5)]
        public virtual int helpMax{
            get{ return _helpMax; }
            set{ this.SetDelayedProperty(ref _helpMax, value, "helpMax"); }
        }
        [Index(6)]
        public virtual int helpReceived{
            get{ return _helpReceived; }
            set{ this.SetDelayedProperty(ref _helpReceived, value, "helpReceived"); }
        }
        [Index(7)]
        public virtual string[] helpedAccIds{
            get{ return _helpedAccIds; }
            set{ this.SetDelayedProperty(ref _helpedAccIds, value, "helpedAccIds"); }
        }
        /*-------------------------------------------*/

        public string Hash(){
            // Example: "a1", "p3", "b7" and level 4 give "a1.p3.b7.4"; a null string formats as
            // empty, e.g. "a1..b7.4". createdAt, the counts and helpedAccIds are left out, so
            // records that differ only in those get the same hash.
            string hash = string.Format("{0}.{1}.{2}.{3}", usrGameAccountId, positionId, cfgThingId, level);
            return hash;
        }
    }//end of AllianceHelp

}//end of namespace
