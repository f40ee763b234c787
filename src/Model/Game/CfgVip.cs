/*
 * Holds one VIP tier's settings: the tier number, required points, a free acceleration count, a
 * chest id, a map from icon name to tier, a VarType-to-double value table and points granted for
 * login. Each property writes through SetDelayedProperty under ZeroFormatter indices 6 to 12.
 * UpdateRepository registers the tier with its repository.
 */
using System;
using System.Collections.Generic;
using CfgVipDao = Model.RepositoryDao<Model.Game.CfgVip>;
using Newtonsoft.Json;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class CfgVip : CfgDoc
    {
        public CfgVip()
        {
        }

        private int _vipTier;
        private int _vipPts;
        private int _freeAcceleration;
        private string _vipChest;
        private Dictionary<string, int> _iconToVipTier;
        private Dictionary<VarType, double> _vals;
        private int _vipPtsForLogin;

        [Index(6)]
        public virtual int vipTier
        {
            get
            {
                return _vipTier;
            }
            set
            {
                SetDelayedProperty(ref _vipTier, value, "vipTier");
            }
        }

        [Index(7)]
        public virtual int vipPts
        {
            get
            {
                return _vipPts;
            }
            set
            {
                SetDelayedProperty(ref _vipPts, value, "vipPts");
            }
        }

        [Index(8)]
        public virtual int freeAcceleration
        {
            get
            {
                return _freeAcceleration;
            }
            set
            {
                SetDelayedProperty(ref _freeAcceleration, value, "freeAcceleration");
            }
        }

        [Index(9)]
        public virtual string vipChest
        {
            get
            {
                return _vipChest;
            }
            set
            {
                SetDelayedProperty(ref _vipChest, value, "vipChest");
            }
        }

        /// <summary>
        /// Maps icon strings to tier numbers; nothing here checks that the values match vipTier.
        /// </summary>
        [Index(10)]
        public virtual Dictionary<string, int> iconToVipTier
        {
            get
            {
                return _iconToVipTier;
            }
            set
            {
                SetDelayedProperty(ref _iconToVipTier, value, "iconToVipTier");
            }
        }

        /// <summary>
        /// Has the same key and value types as CfgRewardVal.vals, but this is a separate dictionary
        /// owned by this tier.
        /// </summary>
        [Index(11)]
        public virtual Dictionary<VarType, double> vals
        {
            get
            {
                return _vals;
            }
            set
            {
                SetDelayedProperty(ref _vals, value, "vals");
            }
        }

        /// <summary>
        /// This one attribute is written fully qualified, but it is the same ZeroFormatter Index
        /// attribute as the others, so 12 must stay unique within this class.
        /// </summary>
        [ZeroFormatter.Index(12)]
        public virtual int vipPtsForLogin {
            get
            {
                return _vipPtsForLogin;
            }
            set
            {
                SetDelayedProperty(ref _vipPtsForLogin, value, "vipPtsForLogin");
            }
        }

        /// <summary>
        /// Registers the tier through AddIfNotExist on the CfgVip repository.
        /// </summary>
        public override void UpdateRepository()
        {
            CfgVipDao.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            var dict = new Dictionary<string, CfgVip>();
            CfgVipDao.MergeNonCbDictionary<string, int>(null, null);
            CfgVipDao.MergeDictionary<string, int>(null, null);
            CfgVipDao.DeleteDictionary<string, int>(new Dictionary<string, int>(), null, false);
            CfgVipDao.MergeNonCbDictionary<VarType, double>(null, null);
            CfgVipDao.MergeDictionary<VarType, double>(null, null);
            CfgVipDao.DeleteDictionary<VarType, double>(new Dictionary<VarType, double>(), null, false);
        }
    }
}
