/*
 * Groups quests by id under a name, a set type and a quest type, with a maximum quest count. It is
 * the base for CfgRegularQuestSet, which continues its index numbering after this class's last
 * index, 10. UpdateRepository is overridden again in that subclass.
 */
using System;
using System.Collections.Generic;
using CfgQuestSetDao = Model.RepositoryDao<Model.Game.CfgQuestSet>;
using Newtonsoft.Json;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class CfgQuestSet : CfgDoc
    {
        public CfgQuestSet()
        {
        }

        private string _name;
        private QuestSetType _setType;
        private List<string> _questIds;
        private int _maxQuests;

        private QuestType _questType;

        [Index(6)]
        public virtual string name
        {
            get { return _name; }
            set { SetDelayedProperty(ref _name, value, "name"); }
        }

        [Index(7)]
        public virtual QuestSetType setType
        {
            get { return _setType; }
            set { SetDelayedProperty(ref _setType, value, "setType"); }
        }

        /// <summary>
        /// Holds quest ids as strings rather than CfgQuest objects, and nothing here checks them
        /// against maxQuests.
        /// </summary>
        [Index(8)]
        public virtual List<string> questIds
        {
            get { return _questIds; }
            set { SetDelayedProperty(ref _questIds, value, "questIds"); }
        }

        [Index(9)]
        public virtual int maxQuests
        {
            get { return _maxQuests; }
            set { SetDelayedProperty(ref _maxQuests, value, "maxQuests"); }
        }

        [Index(10)]
        public virtual QuestType questType
        {
            get { return _questType; }
            set { SetDelayedProperty(ref _questType, value, "questType"); }
        }

        /// <summary>
        /// CfgRegularQuestSet overrides this method, so an instance of the subclass registers with
        /// its own repository instead.
        /// </summary>
        public override void UpdateRepository()
        {
            CfgQuestSetDao.AddIfNotExist(this);
        }
    }
}
