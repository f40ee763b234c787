/*
 * Extends a battle action with damage coefficients: physical and elemental, percentages of
 * maximum, current and missing values, randomness, critical values and flat constants. The base
 * constructor runs first, so levelCurveId and level are already set and the shared chances already
 * scaled when this body copies the damage fields from the CfgDmgAction. If a curve id is set, that
 * id is looked up again as a CfgDmgAction. Each damage field with a positive curve value is then
 * recomputed by the curve service from that value, the current value and the level; every other
 * field keeps its config value.
 */
using Newtonsoft.Json;

namespace Model.Battle
{
    /// <summary>
    /// Game damageaction
    /// </summary>
    public class GDmgAction : GBattleAction
    {
        #region NotifyProperty

        private double _dmgC;
        public double dmgC { get { return _dmgC; } set { SetProperty(ref _dmgC, value); } }

        private double _elemDmgC;
        public double elemDmgC { get { return _elemDmgC; } set { SetProperty(ref _elemDmgC, value); } }

        private ElemType _elemAtkType;
        public ElemType elemAtkType { get { return _elemAtkType; } set { SetProperty(ref _elemAtkType, value); } }

        private double _dmgPercMax;
        public double dmgPercMax { get { return _dmgPercMax; } set { SetProperty(ref _dmgPercMax, value); } }

        private double _dmgPercCurrent;
        public double dmgPercCurrent { get { return _dmgPercCurrent; } set { SetProperty(ref _dmgPercCurrent, value); } }

        private double _dmgPercMissing;
        public double dmgPercMissing { get { return _dmgPercMissing; } set { SetProperty(ref _dmgPercMissing, value); } }

        private double _randC;
        public double randC { get { return _randC; } set { SetProperty(ref _randC, value); } }

        private double _randElemC;
        public double randElemC { get { return _randElemC; } set { SetProperty(ref _randElemC, value); } }

        private double _critC;
        public double critC { get { return _critC; } set { SetProperty(ref _critC, value); } }

        private double _critDmgC;
        public double critDmgC { get { return _critDmgC; } set { SetProperty(ref _critDmgC, value); } }

        private int _constant;
        public int constant { get { return _constant; } set { SetProperty(ref _constant, value); } }

        private int _elemConstant;
        public int elemConstant { get { return _elemConstant; } set { SetProperty(ref _elemConstant, value); } }

        #endregion NotifyProperty

        /// <summary>
        /// level is handed to the base constructor, which stores it; the curve calls below read the
        /// parameter, which holds the same value.
        /// </summary>
        public GDmgAction(CfgDmgAction cfg, int level) : base(cfg, level)
        {
            _dmgC = cfg.dmgC;
            _elemDmgC = cfg.elemDmgC;
            _elemAtkType = cfg.elemAtkType;
            _dmgPercMax = cfg.dmgPercMax;
            _dmgPercCurrent = cfg.dmgPercCurrent;
            _dmgPercMissing = cfg.dmgPercMissing;
            _randC = cfg.randC;
            _randElemC = cfg.randElemC;
            _critC = cfg.critC;
            _critDmgC = cfg.critDmgC;
            _constant = cfg.constant;
            _elemConstant = cfg.elemConstant;

            // This is the same curve id the base constructor used for the chances. "0" or empty
            // skips the damage scaling entirely.
            if (levelCurveId != "0" && levelCurveId != string.Empty)
            {
                // Fetched from the CfgDmgAction repository so its damage fields can be read.
                CfgDmgAction c = RepositoryDao<CfgDmgAction>.Get(levelCurveId);
                // Example of the rule: a curve record with dmgC 0 and critC 0.5 changes critC
                // only, and dmgC stays cfg.dmgC.
                if (c.dmgC > 0d)
                {
                    _dmgC = Service.CurveService.Get(c.dmgC, dmgC, level);
                }

                if (c.elemDmgC > 0d)
                {
                    _elemDmgC = Service.CurveService.Get(c.elemDmgC, elemDmgC, level);
                }

                if (c.dmgPercMax > 0d)
                {
                    _dmgPercMax = Service.CurveService.Get(c.dmgPercMax, dmgPercMax, level);
                }

                if (c.dmgPercCurrent > 0d)
                {
                    _dmgPercCurrent = Service.CurveService.Get(c.dmgPercCurrent, dmgPercCurrent, level);
                }

                if (c.dmgPercMissing > 0d)
                {
                    _dmgPercMissing = Service.CurveService.Get(c.dmgPercMissing, dmgPercMissing, level);
                }

                if (c.randC > 0d)
                {
                    _randC = Service.CurveService.Get(c.randC, randC, level);
                }

                if (c.randElemC > 0d)
                {
                    _randElemC = Service.CurveService.Get(c.randElemC, randElemC, level);
                }

                if (c.critC > 0d)
                {
                    _critC = Service.CurveService.Get(c.critC, critC, level);
                }

                if (c.critDmgC > 0d)
                {
                    _critDmgC = Service.CurveService.Get(c.critDmgC, critDmgC, level);
                }

                // The integer constants follow the same rule: a curve value of 0 leaves the config
                // constant unchanged.
                if (c.constant > 0)
                {
                    _constant = Service.CurveService.Get(c.constant, constant, level);
                }

                if (c.elemConstant > 0)
                {
                    _elemConstant = Service.CurveService.Get(c.elemConstant, elemConstant, level);
                }
            }
        }
    }
}
