/*
 * Describes when story content is triggered: a StoryTrigger kind, a thing id with level and star
 * values, a list of story ids and a planet id. Properties write through SetDelayedProperty and use
 * fully qualified ZeroFormatter attributes with indices 6 to 11. UpdateRepository registers the
 * trigger.
 */
using System;
using System.Collections.Generic;
using CfgStoryTriggerDao = Model.RepositoryDao<Model.Game.CfgStoryTrigger>;
using Newtonsoft.Json;

namespace Model.Game
{
    [ZeroFormatter.ZeroFormattable]
    public class CfgStoryTrigger : CfgDoc
    {
        public CfgStoryTrigger()
        {
        }

        private StoryTrigger _trigger;
        private string _cfgThingId;
        private int _level;
        private int _star;
        private List<string> _story;
        private string _planetId;

        /// <summary>
        /// The class spells out ZeroFormatter in full on its attributes, while CfgStory imports the
        /// namespace; both forms resolve to the same attribute types.
        /// </summary>
        [ZeroFormatter.Index(6)]
        public virtual StoryTrigger trigger
        {
            get
            {
                return _trigger;
            }
            set
            {
                SetDelayedProperty(ref _trigger, value, "trigger");
            }
        }

        [ZeroFormatter.Index(7)]
        public virtual string cfgThingId
        {
            get
            {
                return _cfgThingId;
            }
            set
            {
                SetDelayedProperty(ref _cfgThingId, value, "cfgThingId");
            }
        }

        [ZeroFormatter.Index(8)]
        public virtual int level
        {
            get
            {
                return _level;
            }
            set
            {
                SetDelayedProperty(ref _level, value, "level");
            }
        }

        [ZeroFormatter.Index(9)]
        public virtual int star
        {
            get
            {
                return _star;
            }
            set
            {
                SetDelayedProperty(ref _star, value, "star");
            }
        }

        /// <summary>
        /// Here story is a List of strings, whereas CfgQuest.story is a string array; the two
        /// serialize as different types.
        /// </summary>
        [ZeroFormatter.Index(10)]
        public virtual List<string> story
        {
            get
            {
                return _story;
            }
            set
            {
                SetDelayedProperty(ref _story, value, "story");
            }
        }

        [ZeroFormatter.Index(11)]
        public virtual string planetId
        {
            get
            {
                return _planetId;
            }
            set
            {
                SetDelayedProperty(ref _planetId, value, "planetId");
            }
        }

        /// <summary>
        /// Registers the trigger through AddIfNotExist on its own repository.
        /// </summary>
        public override void UpdateRepository()
        {
            CfgStoryTriggerDao.AddIfNotExist(this);
        }

        void _unusedMethod()
        {
            var dict = new Dictionary<string, CfgStoryTrigger>();
        }
    }
}
