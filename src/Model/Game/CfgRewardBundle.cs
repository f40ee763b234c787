/*
 * Describes one reward bundle. It holds string lists of consumables, items and modifiers, each
 * with a separate float list of chances. It also holds currency-like amounts as long values and
 * experience, fame and VIP points as int values. CfgIapPackage and CfgQuest refer to a bundle by
 * id, and CfgIapPackage resolves it through this type's repository. Properties write through
 * SetDelayedProperty under ZeroFormatter indices 6 to 19.
 */
using System;
using System.Collections.Generic;
using CfgRewardBundleDao = Model.RepositoryDao<Model.Game.CfgRewardBundle>;
using Newtonsoft.Json;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class CfgRewardBundle : CfgDoc
    {
        public CfgRewardBundle()
        {
        }

        private List<string> _consumableList;
        private List<string> _itemList;
        private long _money;
        private long _resource1;
        private long _resource2;
        private long _resource3;
        private long _gemCount;
        private int _exp;
        private int _fame;
        private int _vipPoint;
        /// <summary>
        /// Kept as a separate list from consumableList; nothing here checks that the two lists have
        /// the same length.
        /// </summary>
        private List<float> _consumableChances;
        private List<float> _itemChances;
        private List<string> _modifierList;
        private List<float> _modifierChances;
        
        [Index(6)]
        public virtual List<string> consumableList
        {
            get { return _consumableList; }
            set { SetDelayedProperty(ref _consumableList, value, "consumableList"); }
        }

        [Index(7)]
        public virtual List<string> itemList
        {
            get { return _itemList; }
            set { SetDelayedProperty(ref _itemList, value, "itemList"); }
        }

        /// <summary>
        /// money, the three resources and gemCount are long, while exp, fame and vipPoint are int.
        /// Changing a property's type changes its serialized form under the same index.
        /// </summary>
        [Index(8)]
        public virtual long money
        {
            get { return _money; }
            set { SetDelayedProperty(ref _money, value, "money"); }
        }

        [Index(9)]
        public virtual long resource1
        {
            get { return _resource1; }
            set { SetDelayedProperty(ref _resource1, value, "resource1"); }
        }

        [Index(10)]
        public virtual long resource2
        {
            get { return _resource2; }
            set { SetDelayedProperty(ref _resource2, value, "resource2"); }
        }

        [Index(11)]
        public virtual long resource3
        {
            get { return _resource3; }
            set { SetDelayedProperty(ref _resource3, value, "resource3"); }
        }

        [Index(12)]
        public virtual long gemCount
        {
            get { return _gemCount; }
            set { SetDelayedProperty(ref _gemCount, value, "gemCount"); }
        }

        [Index(13)]
        public virtual int exp
        {
            get { return _exp; }
            set { SetDelayedProperty(ref _exp, value, "exp"); }
        }

        [Index(14)]
        public virtual int fame
        {
            get { return _fame; }
            set { SetDelayedProperty(ref _fame, value, "fame"); }
        }

        [Index(15)]
        public virtual int vipPoint
        {
            get { return _vipPoint; }
            set { SetDelayedProperty(ref _vipPoint, value, "vipPoint"); }
        }

        [Index(16)]
        public virtual List<float> consumableChances
        {
            get { return _consumableChances; }
            set { SetDelayedProperty(ref _consumableChances, value, "consumableChances"); }
        }

        [Index(17)]
        public virtual List<float> itemChances
        {
            get { return _itemChances; }
            set { SetDelayedProperty(ref _itemChances, value, "itemChances"); }
        }

        [Index(18)]
        public virtual List<string> modifierList
        {
            get { return _modifierList; }
            set { SetDelayedProperty(ref _modifierList, value, "modifierList"); }
        }

        [Index(19)]
        public virtual List<float> modifierChances
        {
            get { return _modifierChances; }
            set { SetDelayedProperty(ref _modifierChances, value, "modifierChances"); }
        }

        /// <summary>
        /// Registers the bundle with its repository; CfgIapPackage.cfgRewardBundle looks bundles up
        /// by id in that repository.
        /// </summary>
        public override void UpdateRepository()
        {
            CfgRewardBundleDao.AddIfNotExist(this);
        }

        void _unusedMethod()
        {
            var dict = new Dictionary<string, CfgRewardBundle>();
        }
    }
}
