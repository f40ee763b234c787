/*
 * Config record for a galaxy incident, serialized with ZeroFormatter at indexes 6 and 7. Setters
 * go through SetDelayedProperty, and UpdateRepository adds the instance to RepositoryDao unless it
 * is already present.
 */
using System;
using ZeroFormatter;

namespace Model.Atlas
{
    //星系异变配置类
    [ZeroFormattable]  
    public class CfgIncident : CfgDoc
    {
        private string _desc;
        private string _rewardBundleId;

        [Index(6)] public virtual string desc  //异变描述
        {
            get { return _desc; }
            set { this.SetDelayedProperty(ref _desc, value, "desc"); }
        }
        [Index(7)] public virtual string rewardBundleId  //奖励包ID
        {
            get { return _rewardBundleId; }
            set { this.SetDelayedProperty(ref _rewardBundleId, value, "rewardBundleId"); }
        }
        public override void UpdateRepository()
        {
            RepositoryDao<CfgIncident>.AddIfNotExist(this);
        }
    }
}
