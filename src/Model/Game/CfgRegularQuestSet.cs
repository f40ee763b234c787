/*
 * Extends CfgQuestSet with a list of chance values, a period, a gem cost to reset and a level. It
 * registers with its own repository instead of the base set's.
 */
using System;
using System.Collections.Generic;
using CfgRegularQuestSetDao = Model.RepositoryDao<Model.Game.CfgRegularQuestSet>;
using Newtonsoft.Json;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class CfgRegularQuestSet : CfgQuestSet
    {
        public CfgRegularQuestSet()
        {
        }

        private List<float> _chances;

        private int _period;
        private int _gemToReset;
        private int _level;

        /// <summary>
        /// Indices 6 to 10 are taken by CfgQuestSet, so this subclass starts at 11; reusing a base
        /// index would clash in ZeroFormatter's layout.
        /// </summary>
        [Index(11)]
        public virtual List<float> chances
        {
            get { return _chances; }
            set { SetDelayedProperty(ref _chances, value, "chances"); }
        }

        [Index(12)]
        public virtual int period
        {
            get { return _period; }
            set { SetDelayedProperty(ref _period, value, "period"); }
        }

        [Index(13)]
        public virtual int gemToReset
        {
            get { return _gemToReset; }
            set { SetDelayedProperty(ref _gemToReset, value, "gemToReset"); }
        }

        [Index(14)]
        public virtual int level
        {
            get { return _level; }
            set { SetDelayedProperty(ref _level, value, "level"); }
        }

        /// <summary>
        /// Replaces the base override, so these sets go to the CfgRegularQuestSet repository only.
        /// </summary>
        public override void UpdateRepository()
        {
            CfgRegularQuestSetDao.AddIfNotExist(this);
        }
    }
}
