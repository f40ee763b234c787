/*
 * Captures a spy report as a serializable document: an account id, send and expiry times, target
 * stage and entity ids, a name, icon and alliance, the spy's id and name, and snapshots of stages
 * and ships keyed by string. UpdateRepository registers the report and then every contained
 * UsrStage and UsrShip through their own UpdateRepository calls.
 */
using System;
using System.Collections.Generic;
using Model.Battle;
using Model.Item;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class UsrSpyInfo : UsrDoc
    {
        private string _usrGameAccountId;

        private DateTime _sendTime;

        private DateTime _expiredTime;

        private string _usrStageId;

        private string _cfgEntityId;

        private string _name;

        private string _icon;

        private string _allianceId;

        private string _alliance;

        private string _spyId;

        private string _spyName;

        /// <summary>
        /// The values are whole UsrStage and UsrShip objects rather than ids, so ZeroFormatter
        /// serializes them inside this report.
        /// </summary>
        private Dictionary<string, UsrStage> _usrStages;

        private Dictionary<string, UsrShip> _usrShips;
        
        public UsrSpyInfo()
        {
        }

        /// <summary>
        /// Indices 5 to 17 follow declaration order and fix each property's slot in stored reports.
        /// </summary>
        [Index(5)]
        public virtual string usrGameAccountId
        {
            get => _usrGameAccountId;
            set => SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId");
        }

        [Index(6)]
        public virtual DateTime sendTime
        {
            get => _sendTime;
            set => SetDelayedProperty(ref _sendTime, value, "sendTime");
        }

        [Index(7)]
        public virtual DateTime expiredTime
        {
            get => _expiredTime;
            set => SetDelayedProperty(ref _expiredTime, value, "expiredTime");
        }

        [Index(8)]
        public virtual string usrStageId
        {
            get => _usrStageId;
            set => SetDelayedProperty(ref _usrStageId, value, "usrStageId");
        }

        [Index(9)]
        public virtual string cfgEntityId
        {
            get => _cfgEntityId;
            set => SetDelayedProperty(ref _cfgEntityId, value, "cfgEntityId");
        }

        [Index(10)]
        public virtual string name
        {
            get => _name;
            set => SetDelayedProperty(ref _name, value, "name");
        }

        [Index(11)]
        public virtual string icon
        {
            get => _icon;
            set => SetDelayedProperty(ref _icon, value, "icon");
        }

        [Index(12)]
        public virtual string allianceId
        {
            get => _allianceId;
            set => SetDelayedProperty(ref _allianceId, value, "allianceId");
        }

        [Index(13)]
        public virtual string alliance
        {
            get => _alliance;
            set => SetDelayedProperty(ref _alliance, value, "alliance");
        }

        [Index(14)]
        public virtual string spyId
        {
            get => _spyId;
            set => SetDelayedProperty(ref _spyId, value, "spyId");
        }

        [Index(15)]
        public virtual string spyName
        {
            get => _spyName;
            set => SetDelayedProperty(ref _spyName, value, "spyName");
        }

        [Index(16)]
        public virtual Dictionary<string, UsrStage> usrStages
        {
            get => _usrStages;
            // Assigning a new dictionary goes through SetDelayedProperty, but adding stages to the
            // existing one does not.
            set => SetDelayedProperty(ref _usrStages, value, "usrStages");
        }

        [Index(17)]
        public virtual Dictionary<string, UsrShip> usrShips
        {
            get => _usrShips;
            set => SetDelayedProperty(ref _usrShips, value, "usrShips");
        }

        /// <summary>
        /// Registers the report first and then each stage and ship value; both dictionaries must be
        /// non-null, since a foreach over null throws a NullReferenceException, while empty ones
        /// simply add nothing more.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<UsrSpyInfo>.AddIfNotExist(this);

            foreach (var s in usrStages)
            {
                // Only the values are passed on; the keys are not checked against the documents
                // they map to.
                s.Value.UpdateRepository();
            }

            foreach (var s in usrShips)
            {
                s.Value.UpdateRepository();
            }
        }
    }
}
