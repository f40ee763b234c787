/*
 * Holds the configuration for one level as a ZeroFormatter-serialized CfgDoc: the level number,
 * the experience needed for the next level, what a level-up grants, and a count per ItemType.
 * Every setter goes through SetDelayedProperty, and UpdateRepository registers the instance with
 * RepositoryDao<CfgLevel>.
 */
namespace Model.Character
{
    using System;
    using System.Collections.Generic;
    using ZeroFormatter;

    [ZeroFormattable]
    public class CfgLevel : CfgDoc
    {
        private int _level;
        private int _expToNextLevel;
        private int _hp;
        private int _skillPts;
        private int _equipPts;
        private Dictionary<ItemType, int> _equipSlotCount;

        /// <summary>
        /// Index numbers are the slot positions ZeroFormatter uses for each serialized property, so
        /// keep them unique and unchanged or previously written data will no longer map onto these
        /// properties.
        /// </summary>
        [Index(6)]
        public virtual int level
        {
            get { return _level; }
            set { SetDelayedProperty(ref _level, value); }
        }

        [Index(7)]
        public virtual int expToNextLevel
        {
            get { return _expToNextLevel; }
            set { SetDelayedProperty(ref _expToNextLevel, value); }
        }

        // level up 시 얻어지는 추가 hp 량
        [Index(8)]
        public virtual int hp
        {
            get { return _hp; }
            set { SetDelayedProperty(ref _hp, value); }
        }

        //level up 시 얻어지는 추가 스킬 포인트 량
        [Index(9)]
        public virtual int skillPts
        {
            get { return _skillPts; }
            set { SetDelayedProperty(ref _skillPts, value); }
        }

        [Index(10)]
        public virtual int equipPts
        {
            get { return _equipPts; }
            set { SetDelayedProperty(ref _equipPts, value); }
        }

        /// <summary>
        /// The field has no initializer, so this stays null until it is assigned.
        /// </summary>
        [Index(11)]
        public virtual Dictionary<ItemType, int> equipSlotCount
        {
            get { return _equipSlotCount; }
            set { SetDelayedProperty(ref _equipSlotCount, value); }
        }

        /// <summary>
        /// Registers this instance through RepositoryDao&lt;CfgLevel&gt;.AddIfNotExist, overriding
        /// the CfgDoc hook for putting a document into the repository.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<CfgLevel>.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            var _doc = new Dictionary<string, CfgLevel>();
            RepositoryDao<CfgLevel>.MergeNonCbDictionary<ItemType, int>(null, null);
            RepositoryDao<CfgLevel>.MergeDictionary<ItemType, int>(null, null);
            RepositoryDao<CfgLevel>.DeleteDictionary<ItemType, int>(new Dictionary<ItemType, int>(), null, false);
        }
    }
}
