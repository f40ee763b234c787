/*
 * Configures a map entity: type, icon, name, an ordered list of CfgCell stage slots, a plant value
 * id, radius, a reward bundle id, several multipliers, level, experience, ap and a mine count,
 * serialized at ZeroFormatter indexes 6 to 20. GetStage turns a position in the cells list into a
 * CfgStage by reading that cell's cfgStageId and fetching the stage from the CfgStage repository.
 * UpdateRepository registers only the entity itself.
 */
using System.Collections.Generic;
using ZeroFormatter;
using Model.Battle;

namespace Model.SubMap
{
    [ZeroFormattable]
    public class CfgEntity : CfgBaseDoc     // cfgId
    {
        private ThingType _thingType;
        private string _icon;
        private string _name;
        /// <summary>
        /// Order matters: GetStage reads cells by position, so reordering the list changes which
        /// stage a given index returns.
        /// </summary>
        private List<CfgCell> _cells;
        private string _plantValId;
        private int _radius;
        private string _rewardBundleId;
        private int _consumableMult;
        private float _timeMult;
        private float _countMult;
        private int _level;
        private long _exp;
        private int _ap;
        private int _itemMult;
        private int _mineTimes;          

        [Index(6)]
        public virtual ThingType thingType
        {
            get { return _thingType; }
            set { SetDelayedProperty(ref _thingType, value, "thingType"); }
        }
        [Index(7)]
        public virtual string icon
        {
            get { return _icon; }
            set { SetDelayedProperty(ref _icon, value, "icon"); }
        }
        [Index(8)]
        public virtual string name
        {
            get { return _name; }
            set { SetDelayedProperty(ref _name, value, "name"); }
        }
        [Index(9)]
        public virtual List<CfgCell> cells
        {
            get { return _cells; }
            set { SetDelayedProperty(ref _cells, value, "cells"); }
        }
        [Index(10)]
        public virtual string plantValId
        {
            get { return _plantValId; }
            set { SetDelayedProperty(ref _plantValId, value, "plantValId"); }
        }
        [Index(11)]
        public virtual int radius
        {
            get { return _radius; }
            set { SetDelayedProperty(ref _radius, value, "radius"); }
        }
        [Index(12)]
        public virtual string rewardBundleId
        {
            get { return _rewardBundleId; }
            set { SetDelayedProperty(ref _rewardBundleId, value, "rewardBundleId"); }
        }
        [Index(13)]
        public virtual int consumableMult
        {
            get { return _consumableMult; }
            set { SetDelayedProperty(ref _consumableMult, value, "consumableMult"); }
        }
        [Index(14)]
        public virtual float timeMult
        {
            get { return _timeMult; }
            set { SetDelayedProperty(ref _timeMult, value, "timeMult"); }
        }
        [Index(15)]
        public virtual float countMult
        {
            get { return _countMult; }
            set { SetDelayedProperty(ref _countMult, value, "countMult"); }
        }
        [Index(16)]
        public virtual int level
        {
            get { return _level; }
            set { SetDelayedProperty(ref _level, value, "level"); }
        }
        [Index(17)]
        public virtual long exp
        {
            get { return _exp; }
            set { SetDelayedProperty(ref _exp, value, "exp"); }
        }
        [Index(18)]
        public virtual int ap
        {
            get { return _ap; }
            set { SetDelayedProperty(ref _ap, value, "ap"); }
        }
        [Index(19)]
        public virtual int itemMult
        {
            get { return _itemMult; }
            set { SetDelayedProperty(ref _itemMult, value, "itemMult"); }
        }
        [Index(20)]
        public virtual int mineTimes
        {
            get { return _mineTimes; }
            set { SetDelayedProperty(ref _mineTimes, value, "mineTimes"); }
        }

        /// <summary>
        /// Returns the stage for the cell at index, or null when index is at or past the end.
        /// Example: with three cells, index 2 fetches the third cell's stage and index 3 returns
        /// null. cells must not be null, and a negative index passes the Count test and then makes
        /// the list indexer throw.
        /// </summary>
        public CfgStage GetStage(int index)
        {
            if (cells.Count > index)
            {
                // The cell holds only the stage id; the CfgStage itself is fetched from the
                // repository on every call.
                return RepositoryDao<CfgStage>.Get(cells[index].cfgStageId);
            }

            return null;
        }

        public override void UpdateRepository()
        {
            
            RepositoryDao<CfgEntity>.AddIfNotExist(this);
        }

        /// <summary>
        /// Creates a string-keyed dictionary of CfgEntity; it plays no part in GetStage or the
        /// properties.
        /// </summary>
        private void _unusedMethod()
        {
            // NEEDED for deserialize
            var dict1 = new Dictionary<string, CfgEntity>();
        }
    }
}
