/*
 * Defines one quest: its title, type, grade, a linked thing id with level and requirement values,
 * a sort order, and a reward bundle id. It also holds the features the quest unlocks, a mandatory
 * flag and story entries. Every stored property goes through SetDelayedProperty under a fixed
 * ZeroFormatter index from 6 to 16. UpdateRepository registers the quest with its repository.
 */
using System;
using System.Collections.Generic;
using CfgQuestDao = Model.RepositoryDao<Model.Game.CfgQuest>;
using Newtonsoft.Json;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class CfgQuest : CfgDoc
    {
        public CfgQuest()
        {
        }

        private string _title;
        private QuestType _questType;
        private int _grade;
        private string _cfgThingId;
        private int _level;
        private int _req;
        private int _order;
        private string _rewardBundleId;
        private string[] _featuresToUnlock;
        private bool _mandatory;
        private string[] _story;


        /// <summary>
        /// The index values are part of the stored format, so a new property must take the next
        /// unused number, here 17, rather than filling a slot or renumbering.
        /// </summary>
        [Index(6)]
        public virtual string title
        {
            get { return _title; }
            set { SetDelayedProperty(ref _title, value, "title"); }
        }

        [Index(7)]
        public virtual QuestType questType
        {
            get { return _questType; }
            set { SetDelayedProperty(ref _questType, value, "questType"); }
        }

        [Index(8)]
        public virtual int grade
        {
            get { return _grade; }
            set { SetDelayedProperty(ref _grade, value, "grade"); }
        }

        [Index(9)]
        public virtual string cfgThingId
        {
            get { return _cfgThingId; }
            set { SetDelayedProperty(ref _cfgThingId, value, "cfgThingId"); }
        }

        [Index(10)]
        public virtual int level
        {
            get { return _level; }
            set { SetDelayedProperty(ref _level, value, "level"); }
        }

        [Index(11)]
        public virtual int req
        {
            get { return _req; }
            set { SetDelayedProperty(ref _req, value, "req"); }
        }

        [Index(12)]
        public virtual int order
        {
            get { return _order; }
            set { SetDelayedProperty(ref _order, value, "order"); }
        }

        /// <summary>
        /// The bundle is referenced by id only; unlike CfgIapPackage, this class has no helper
        /// property that resolves it.
        /// </summary>
        [Index(13)]
        public virtual string rewardBundleId
        {
            get { return _rewardBundleId; }
            set { SetDelayedProperty(ref _rewardBundleId, value, "rewardBundleId"); }
        }


        /// <summary>
        /// Arrays are replaced as a whole on set; writing to an element of the returned array does
        /// not go through SetDelayedProperty.
        /// </summary>
        [Index(14)]
        public virtual string[] featuresToUnlock
        {
            get { return _featuresToUnlock; }
            set { SetDelayedProperty(ref _featuresToUnlock, value, "featuresToUnlock"); }
        }

        [Index(15)]
        public virtual bool mandatory
        {
            get { return _mandatory; }
            set { SetDelayedProperty(ref _mandatory, value, "mandatory"); }
        }

        [Index(16)]
        public virtual string[] story
        {
            get { return _story; }
            set { SetDelayedProperty(ref _story, value, "story"); }
        }


        /// <summary>
        /// Registers the quest through AddIfNotExist on the CfgQuest repository.
        /// </summary>
        public override void UpdateRepository()
        {
            CfgQuestDao.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            var dict = new Dictionary<string, CfgQuest>();
        }
    }
}
