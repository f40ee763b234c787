/*
 * Holds one reward value record: the configured reward id, a finish time, a map from VarType to
 * double amounts and the current period number. Its properties persist through ZeroFormatter
 * indices 5 to 8 and SetDelayedProperty. UpdateRepository hands the record to RepositoryDao
 * AddIfNotExist.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class UsrRewardVal : UsrDoc
    {
        private string _cfgRewardValId;
        private DateTime _finishTime;
        /// <summary>
        /// Being keyed by VarType, the map holds at most one double per variable type, and
        /// assigning an existing key replaces its value.
        /// </summary>
        private Dictionary<VarType, double> _vals;
        private int _currentPeriod;

        public UsrRewardVal()
        {
        }
        
        [Index(5)]
        public virtual string cfgRewardValId
        {
            get => _cfgRewardValId;
            set => SetDelayedProperty(ref _cfgRewardValId, value, "cfgRewardValId");
        }
        
        [Index(6)]
        public virtual DateTime finishTime
        {
            get => _finishTime;
            set => SetDelayedProperty(ref _finishTime, value, "finishTime");
        }
        
        [Index(7)]
        public virtual Dictionary<VarType, double> vals
        {
            get => _vals;
            // Replacing the dictionary goes through the setter, but editing its entries in place
            // does not.
            set => SetDelayedProperty(ref _vals, value, "vals");
        }
        
        [Index(8)]
        public virtual int currentPeriod
        {
            get => _currentPeriod;
            set => SetDelayedProperty(ref _currentPeriod, value, "currentPeriod");
        }

        public override void UpdateRepository()
        {
            RepositoryDao<UsrRewardVal>.AddIfNotExist(this);
        }
        
        private void _unusedMethod()
        {
            var _tempdict = new Dictionary<string, UsrRewardVal>();
            
            RepositoryDao<UsrRewardVal>.MergeNonCbDictionary(default(Dictionary<VarType, double>), null);
            RepositoryDao<UsrRewardVal>.MergeDictionary(default(Dictionary<VarType, double>), default(Dictionary<VarType, double>));
            RepositoryDao<UsrRewardVal>.DeleteDictionary(new Dictionary<VarType, double>(), null, false);
        }
    }
}
