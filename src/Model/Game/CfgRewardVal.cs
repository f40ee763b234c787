/*
 * Stores a table of double values keyed by VarType in one dictionary property. The property is
 * serialized at ZeroFormatter index 6, using fully qualified attribute names, and UpdateRepository
 * registers the instance.
 */
using System;
using System.Collections.Generic;
using CfgRewardValDao = Model.RepositoryDao<Model.Game.CfgRewardVal>;
using Newtonsoft.Json;

namespace Model.Game
{
    [ZeroFormatter.ZeroFormattable]
    public class CfgRewardVal : CfgDoc
    {
        public CfgRewardVal()
        {
        }

        private Dictionary<VarType, double> _vals;

        /// <summary>
        /// The getter returns the live dictionary, so in-place edits bypass SetDelayedProperty,
        /// which only the setter calls.
        /// </summary>
        [ZeroFormatter.Index(6)]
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
        /// Registers with the CfgRewardVal repository through AddIfNotExist.
        /// </summary>
        public override void UpdateRepository()
        {
            CfgRewardValDao.AddIfNotExist(this);
        }

        void _unusedMethod()
        {
            var dict = new Dictionary<string, CfgRewardVal>();
            CfgRewardValDao.MergeNonCbDictionary<VarType, double>(null, null);
            CfgRewardValDao.MergeDictionary<VarType, double>(null, null);
            CfgRewardValDao.DeleteDictionary<VarType, double>(new Dictionary<VarType, double>(), null, false);
        }
    }
}
