/*
 * Holds reputation settings as integers: points per trading minute, per PvE and per capital, a PvP
 * multiplier, a list of level values, a point cap, a PvP level allowance and starting points. Each
 * value goes through SetDelayedProperty under ZeroFormatter indices 6 to 13. UpdateRepository
 * registers the instance with its repository.
 */
using System;
using System.Collections.Generic;
using CfgReputationDao = Model.RepositoryDao<Model.Game.CfgReputation>;
using Newtonsoft.Json;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class CfgReputation : CfgDoc
    {
        public CfgReputation()
        {
        }

        private int _ptPerTradingMin;
        private int _ptPerPve;
        private int _ptPerCapital;
        private int _ptPvpMult;
        private List<int> _levels;
        private int _ptMax;
        private int _pvpLvlAllowance;
        private int _initialPt;


        [Index(6)]
        public virtual int ptPerTradingMin
        {
            get { return _ptPerTradingMin; }
            set { SetDelayedProperty(ref _ptPerTradingMin, value, "ptPerTradingMin"); }
        }

        [Index(7)]
        public virtual int ptPerPve
        {
            get { return _ptPerPve; }
            set { SetDelayedProperty(ref _ptPerPve, value, "ptPerPve"); }
        }

        [Index(8)]
        public virtual int ptPerCapital
        {
            get { return _ptPerCapital; }
            set { SetDelayedProperty(ref _ptPerCapital, value, "ptPerCapital"); }
        }

        [Index(9)]
        public virtual int ptPvpMult
        {
            get { return _ptPvpMult; }
            set { SetDelayedProperty(ref _ptPvpMult, value, "ptPvpMult"); }
        }

        /// <summary>
        /// The list is stored as given; nothing here sorts it or checks it against ptMax.
        /// </summary>
        [Index(10)]
        public virtual List<int> levels
        {
            get { return _levels; }
            set { SetDelayedProperty(ref _levels, value, "levels"); }
        }

        [Index(11)]
        public virtual int ptMax
        {
            get { return _ptMax; }
            set { SetDelayedProperty(ref _ptMax, value, "ptMax"); }
        }

        [Index(12)]
        public virtual int pvpLvlAllowance
        {
            get { return _pvpLvlAllowance; }
            set { SetDelayedProperty(ref _pvpLvlAllowance, value, "pvpLvlAllowance"); }
        }

        [Index(13)]
        public virtual int initialPt
        {
            get { return _initialPt; }
            set { SetDelayedProperty(ref _initialPt, value, "initialPt"); }
        }

        /// <summary>
        /// Registers this instance with the CfgReputation repository through AddIfNotExist.
        /// </summary>
        public override void UpdateRepository()
        {
            CfgReputationDao.AddIfNotExist(this);
        }
    }
}
