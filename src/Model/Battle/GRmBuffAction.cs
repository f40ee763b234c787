/*
 * Extends a battle action with the settings for removing a buff: which buff id, how many stacks, a
 * minimum, whether to remove all or a scaled amount, whether to remove on failure, and a chance.
 * All of these are copied from the CfgRmBuffAction after the base constructor has set the shared
 * fields and level.
 */
using Newtonsoft.Json;

namespace Model.Battle
{
    /// <summary>
    /// Game action
    /// </summary>
    public class GRmBuffAction : GBattleAction
    {
        #region NotifyProperty

        private string _rmBuffId;
        public string rmBuffId { get { return _rmBuffId; } set { SetProperty(ref _rmBuffId, value); } }

        private int _rmQty;
        public int rmQty { get { return _rmQty; } set { SetProperty(ref _rmQty, value); } }

        private int _rmMinQty;
        public int rmMinQty { get { return _rmMinQty; } set { SetProperty(ref _rmMinQty, value); } }

        private bool _rmAll;
        public bool rmAll { get { return _rmAll; } set { SetProperty(ref _rmAll, value); } }

        private bool _rmScaled;
        public bool rmScaled { get { return _rmScaled; } set { SetProperty(ref _rmScaled, value); } }

        private bool _rmOnFail;
        public bool rmOnFail { get { return _rmOnFail; } set { SetProperty(ref _rmOnFail, value); } }

        private double _rmBuffChance;
        public double rmBuffChance { get { return _rmBuffChance; } set { SetProperty(ref _rmBuffChance, value); } }

        #endregion NotifyProperty

        #region Constructor

        public GRmBuffAction(CfgRmBuffAction cfg, int level) : base(cfg, level)
        {
            _rmBuffId = cfg.rmBuffId;
            _rmQty = cfg.rmQty;
            _rmMinQty = cfg.rmMinQty;
            _rmAll = cfg.rmAll;
            _rmScaled = cfg.rmScaled;
            _rmOnFail = cfg.rmOnFail;
            _rmBuffChance = cfg.rmBuffChance;

            // Only rmBuffChance follows the level curve, and only when the curve record's value is
            // positive. Ids, quantities and flags keep their config values at every level.
            if (levelCurveId != "0" && levelCurveId != string.Empty)
            {
                CfgRmBuffAction c = RepositoryDao<CfgRmBuffAction>.Get(levelCurveId);

                if (c.rmBuffChance > 0d)
                {
                    _rmBuffChance = Service.CurveService.Get(c.rmBuffChance, rmBuffChance, level);
                }
            }
        }
        #endregion COnstructor
    }
}
