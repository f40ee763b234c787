/*
 * Adds shield parameters to a battle action at indexes 31 to 35: a coefficient, a percentage, an
 * integer constant, and a lifetime given both as a duration and as a round count. UpdateRepository
 * keeps the two-step registration: the base CfgBattleAction repository first, then
 * RepositoryDao<CfgShieldAction>.
 */
using Model.Character;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Battle
{
    [ZeroFormattableAttribute]
    public class CfgShieldAction : CfgBattleAction
    {
        private double _shieldC;
        [IndexAttribute(31)] public virtual double shieldC { get { return _shieldC; }set { this.SetDelayedProperty<double>(ref _shieldC, value, "shieldC"); } }

        private double _shieldPerc;
        [IndexAttribute(32)] public virtual double shieldPerc { get { return _shieldPerc; }set { this.SetDelayedProperty<double>(ref _shieldPerc, value, "shieldPerc"); } }

        private int _constant;
        [IndexAttribute(33)] public virtual int constant { get { return _constant; }set { this.SetDelayedProperty<int>(ref _constant, value, "constant"); } }

        private double _duration;
        /// <summary>
        /// duration and round mirror the same pair on CfgBuff but are stored independently on this
        /// action.
        /// </summary>
        [IndexAttribute(34)] public virtual double duration { get { return _duration; }set { this.SetDelayedProperty<double>(ref _duration, value, "duration"); } }

        private int _round;
        [IndexAttribute(35)] public virtual int round { get { return _round; }set { this.SetDelayedProperty<int>(ref _round, value, "round"); } }

        public override void UpdateRepository()
        {
            base.UpdateRepository();
            RepositoryDao<CfgShieldAction>.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            var _members = new Dictionary<string, CfgShieldAction>();
        }
    }
}
