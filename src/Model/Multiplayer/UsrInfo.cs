/*
 * Describes a player as shown to others: account and player ids, name, icon, alliance id, name and
 * tag, might, level, last activity and a VarType-to-double value map. ZeroFormatter serializes the
 * properties at indexes 4 to 14, and writes go through SetDelayedProperty. NameFormatted is built
 * on read from name and allianceTag and is left out of the serialized form. UpdateRepository
 * registers the instance in the UsrInfo repository. UsrRank extends this class and continues the
 * indexes from 15.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Multiplayer
{
    [ZeroFormattable]
    public class UsrInfo : CbDocument
    {
        private string _usrGameAccountId;
        private string _playerId;
        private string _name;
        private string _icon;
        private string _allianceId;
        private string _alliance;
        private int _might;
        private int _level;
        private DateTime _activeAt;
        private string _allianceTag;
        /// <summary>
        /// Keyed by VarType. Nothing here creates the dictionary, so it stays null until a value is
        /// assigned.
        /// </summary>
        private Dictionary<VarType, double> _vals;

        [Index(4)]
        public virtual string usrGameAccountId
        {
            get { return _usrGameAccountId; }
            set { SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId"); }
        }
        [Index(5)]
        public virtual string playerId
        {
            get { return _playerId; }
            set { SetDelayedProperty(ref _playerId, value, "playerId"); }
        }
        [Index(6)]
        public virtual string name
        {
            get { return _name; }
            set { SetDelayedProperty(ref _name, value, "name"); }
        }
        [Index(7)]
        public virtual string icon
        {
            get { return _icon; }
            set { SetDelayedProperty(ref _icon, value, "icon"); }
        }
        [Index(8)]
        public virtual string allianceId
        {
            get { return _allianceId; }
            set { SetDelayedProperty(ref _allianceId, value, "allianceId"); }
        }
        [Index(9)]
        public virtual string alliance
        {
            get { return _alliance; }
            set { SetDelayedProperty(ref _alliance, value, "alliance"); }
        }
        [Index(10)]
        public virtual int might
        {
            get { return _might; }
            set { SetDelayedProperty(ref _might, value, "might"); }
        }
        [Index(11)]
        public virtual int level
        {
            get { return _level; }
            set { SetDelayedProperty(ref _level, value, "level"); }
        }
        [Index(12)]
        public virtual DateTime activeAt
        {
            get { return _activeAt; }
            set { SetDelayedProperty(ref _activeAt, value, "activeAt"); }
        }
        [Index(13)]
        public virtual string allianceTag
        {
            get { return _allianceTag; }
            set { SetDelayedProperty(ref _allianceTag, value, "allianceTag"); }
        }
        [Index(14)]
        public virtual Dictionary<VarType, double> vals
        {
            get { return _vals; }
            set { SetDelayedProperty(ref _vals, value, "vals"); }
        }
        /// <summary>
        /// IgnoreFormat keeps this computed value out of ZeroFormatter, so it is never stored and
        /// is rebuilt on every read.
        /// </summary>
        [IgnoreFormat]
        public string NameFormatted
        {
            // Formatting is left to GameAccountService.PlayerName, which gets the raw name and
            // allianceTag; a change to either property shows up on the next read.
            get { return Service.GameAccountService.PlayerName(name, allianceTag); }
        }

        /// <summary>
        /// Registers this instance with RepositoryDao&lt;UsrInfo&gt;. Because the method is
        /// virtual, a UsrRank runs its own override instead and lands in the UsrRank repository.
        /// </summary>
        public override void UpdateRepository()
        { 
            RepositoryDao<UsrInfo>.AddIfNotExist(this);
        }

        /// <summary>
        /// Builds the generic forms used for the VarType-to-double vals map: a string-keyed
        /// dictionary of UsrInfo, plus MergeNonCbDictionary, MergeDictionary and DeleteDictionary
        /// over those key and value types, called with null or empty arguments.
        /// </summary>
        private void _unusedMethod()
        {
            var dict1 = new Dictionary<string, UsrInfo>();

            RepositoryDao<UsrInfo>.MergeNonCbDictionary<VarType, double>(null, null);
            RepositoryDao<UsrInfo>.MergeDictionary<VarType, double>(null, null);
            RepositoryDao<UsrInfo>.DeleteDictionary<VarType, double>(new Dictionary<VarType, double>(), null, false);
        }
    }
}
