/*
 * Extends a battle action with healing values: a coefficient, percentages of total and missing
 * amounts, randomness and a flat constant. After the base constructor sets the shared fields, each
 * value is copied from the CfgHealAction. When a curve id is set, a value is replaced by the curve
 * service's result wherever the curve record, read as a CfgHealAction, holds a positive value.
 */
using Newtonsoft.Json;

namespace Model.Battle
{
    /// <summary>
    /// Game HealAction
    /// </summary>
    public class GHealAction : GBattleAction
    {
        #region NotifyProperty

        private double _healC;
        public double healC { get { return _healC; } set { SetProperty(ref _healC, value); } }

        private double _healPerc;
        public double healPerc { get { return _healPerc; } set { SetProperty(ref _healPerc, value); } }

        private double _healMissingPerc;
        public double healMissingPerc { get { return _healMissingPerc; } set { SetProperty(ref _healMissingPerc, value); } }

        private double _randC;
        public double randC { get { return _randC; } set { SetProperty(ref _randC, value); } }

        private int _constant;
        public int constant { get { return _constant; } set { SetProperty(ref _constant, value); } }

        #endregion NotifyProperty

        public GHealAction(CfgHealAction cfg, int level) : base(cfg, level)
        {
            _healC = cfg.healC;
            _healPerc = cfg.healPerc;
            _healMissingPerc = cfg.healMissingPerc;
            _randC = cfg.randC;
            _constant = cfg.constant;

            // "0" or empty skips scaling. Fields whose curve value is 0 or negative keep the
            // config value.
            if (levelCurveId != "0" && levelCurveId != string.Empty)
            {
                CfgHealAction c = RepositoryDao<CfgHealAction>.Get(levelCurveId);
                if (c.healC > 0d)
                {
                    _healC = Service.CurveService.Get(c.healC, healC, level);
                }

                if (c.healPerc > 0d)
                {
                    _healPerc = Service.CurveService.Get(c.healPerc, healPerc, level);
                }

                if (c.healMissingPerc > 0d)
                {
                    _healMissingPerc = Service.CurveService.Get(c.healMissingPerc, healMissingPerc, level);
                }

                if (c.randC > 0d)
                {
                    _randC = Service.CurveService.Get(c.randC, randC, level);
                }

                // constant is an int, so it is scaled only when the curve's constant is at least
                // 1.
                if (c.constant > 0)
                {
                    _constant = Service.CurveService.Get(c.constant, constant, level);
                }
            }
        }
    }
}
