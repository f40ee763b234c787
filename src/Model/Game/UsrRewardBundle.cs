/*
 * Describes one reward package as a serializable document. It holds account and stage ids; lists
 * of equipment, consumable, item and modifier ids; long amounts for money, three resources and
 * gems; int amounts for fame, VIP points, experience and score; and a name and planet id. Each
 * Index-marked virtual property returns its backing field and writes through SetDelayedProperty
 * with its own name. UpdateRepository hands the bundle to RepositoryDao AddIfNotExist.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;


namespace Model.Game
{
    [ZeroFormattable]
    public class UsrRewardBundle : UsrDoc
    {
        private string _usrGameAccountId;
        private string _cfgStageId;
        private string _usrStageId;
        /// <summary>
        /// The constructor assigns nothing, so each list stays null until it is set, and readers
        /// see null rather than an empty list.
        /// </summary>
        private List<string> _equipmentList;
        private List<string> _consumableList;
        private List<string> _itemList;
        /// <summary>
        /// Money, resources and gems are long, while fame, vipPoint, exp and score are int, so the
        /// int ones overflow past 2,147,483,647 where the long ones do not.
        /// </summary>
        private long _money;
        private long _resource1;
        private long _resource2;
        private long _resource3;
        private long _gemCount;
        private int _fame;
        private int _vipPoint;
        private string _name;
        private int _exp;
        private int _score;
        private string _planetId;
        private List<string> _modifierList;

        public UsrRewardBundle()
        {
        }

        /// <summary>
        /// Indices run from 5 to 22 in declaration order, with modifierList last at 22, so a new
        /// property needs a fresh number rather than a shift of these.
        /// </summary>
        [Index(5)]
        public virtual string usrGameAccountId
        {
            get => _usrGameAccountId;
            set => SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId");
        }

        [Index(6)]
        public virtual string cfgStageId
        {
            get => _cfgStageId;
            set => SetDelayedProperty(ref _cfgStageId, value, "cfgStageId");
        }

        [Index(7)]
        public virtual string usrStageId
        {
            get => _usrStageId;
            set => SetDelayedProperty(ref _usrStageId, value, "usrStageId");
        }

        [Index(8)]
        public virtual List<string> equipmentList
        {
            get => _equipmentList;
            // Assigning a new list goes through SetDelayedProperty, but calling Add on the current
            // list edits it without passing through the setter.
            set => SetDelayedProperty(ref _equipmentList, value, "equipmentList");
        }

        [Index(9)]
        public virtual List<string> consumableList
        {
            get => _consumableList;
            set => SetDelayedProperty(ref _consumableList, value, "consumableList");
        }

        [Index(10)]
        public virtual List<string> itemList
        {
            get => _itemList;
            set => SetDelayedProperty(ref _itemList, value, "itemList");
        }

        [Index(11)]
        public virtual long money
        {
            get => _money;
            set => SetDelayedProperty(ref _money, value, "money");
        }

        [Index(12)]
        public virtual long resource1
        {
            get => _resource1;
            set => SetDelayedProperty(ref _resource1, value, "resource1");
        }

        [Index(13)]
        public virtual long resource2
        {
            get => _resource2;
            set => SetDelayedProperty(ref _resource2, value, "resource2");
        }

        [Index(14)]
        public virtual long resource3
        {
            get => _resource3;
            set => SetDelayedProperty(ref _resource3, value, "resource3");
        }

        [Index(15)]
        public virtual long gemCount
        {
            get => _gemCount;
            set => SetDelayedProperty(ref _gemCount, value, "gemCount");
        }

        [Index(16)]
        public virtual int fame
        {
            get => _fame;
            set => SetDelayedProperty(ref _fame, value, "fame");
        }

        [Index(17)]
        public virtual int vipPoint
        {
            get => _vipPoint;
            set => SetDelayedProperty(ref _vipPoint, value, "vipPoint");
        }

        [Index(18)]
        public virtual string name
        {
            get => _name;
            set => SetDelayedProperty(ref _name, value, "name");
        }

        [Index(19)]
        public virtual int exp
        {
            get => _exp;
            set => SetDelayedProperty(ref _exp, value, "exp");
        }

        [Index(20)]
        public virtual int score
        {
            get => _score;
            set => SetDelayedProperty(ref _score, value, "score");
        }

        [Index(21)]
        public virtual string planetId
        {
            get => _planetId;
            set => SetDelayedProperty(ref _planetId, value, "planetId");
        }

        [Index(22)]
        public virtual List<string> modifierList
        {
            get => _modifierList;
            set => SetDelayedProperty(ref _modifierList, value, "modifierList");
        }

        /// <summary>
        /// Registers only the bundle; the ids in its lists are plain strings, and nothing here
        /// loads or registers the documents they name.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<UsrRewardBundle>.AddIfNotExist(this);
        }
        
        private void _unusedMethod()
        {
            var _tempdict = new Dictionary<string, UsrRewardBundle>();
        }
    }
}
