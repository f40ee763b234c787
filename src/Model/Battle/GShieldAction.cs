/*
 * Extends a battle action with shield values: a coefficient, a percentage, a flat constant, and a
 * lifetime as duration and round count, all copied from the CfgShieldAction after the base
 * constructor runs. With a curve id set, only shieldC and shieldPerc are recomputed by the curve
 * service, and only where the curve record holds a positive value. constant, duration and round
 * keep their config values at every level.
 */
using Newtonsoft.Json;

namespace Model.Battle
{
    /// <summary>
    /// Game ShieldAction
    /// </summary>
    public class GShieldAction : GBattleAction
    {
        #region NotifyProperty

        private double _shieldC;
        public double shieldC { get { return _shieldC; } set { SetProperty(ref _shieldC, value); } }

        private double _shieldPerc;
        public double shieldPerc { get { return _shieldPerc; } set { SetProperty(ref _shieldPerc, value); } }

        private int _constant;
        public int constant { get { return _constant; } set { SetProperty(ref _constant, value); } }

        private double _duration;
        public double duration { get { return _duration; } set { SetProperty(ref _duration, value); } }

        private int _round;
        public int round { get { return _round; } set { SetProperty(ref _round, value); } }

        #endregion NotifyProperty

        public GShieldAction(CfgShieldAction cfg, int level) : base(cfg, level)
        {
            _shieldC = cfg.shieldC;
            _shieldPerc = cfg.shieldPerc;
            _constant = cfg.constant;
            _duration = cfg.duration;
            _round = cfg.round;

            if (levelCurveId != "0" && levelCurveId != string.Empty)
            {
                CfgShieldAction c = RepositoryDao<CfgShieldAction>.Get(levelCurveId);
                if (c.shieldC > 0d)
                {
                    _shieldC = Service.CurveService.Get(c.shieldC, shieldC, level);
                }

                if (c.shieldPerc > 0d)
                {
                    _shieldPerc = Service.CurveService.Get(c.shieldPerc, shieldPerc, level);
                }
            }
        }
    }
}
