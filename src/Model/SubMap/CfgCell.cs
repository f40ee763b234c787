/*
 * Describes one stage slot of a configured entity: a ThingType, the id of a CfgStage and an int
 * stageMax, serialized at indexes 1 to 3.
 */
using ZeroFormatter;

namespace Model.SubMap
{
    [ZeroFormattable]
    public class CfgCell : Document
    {
        private ThingType _thingType;
        private string _cfgStageId;
        private int _stageMax;

        [Index(1)]
        public virtual ThingType thingType
        {
            get { return _thingType; }
            set { SetDelayedProperty(ref _thingType, value, "thingType"); }
        }
        /// <summary>
        /// CfgEntity.GetStage reads this id to look the stage up in the CfgStage repository.
        /// </summary>
        [Index(2)]
        public virtual string cfgStageId
        {
            get { return _cfgStageId; }
            set { SetDelayedProperty(ref _cfgStageId, value, "cfgStageId"); }
        }
        [Index(3)]
        public virtual int stageMax
        {
            get { return _stageMax; }
            set { SetDelayedProperty(ref _stageMax, value, "stageMax"); }
        }
    }
}
