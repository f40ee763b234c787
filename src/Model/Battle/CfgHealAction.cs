/*
 * Adds healing parameters to a battle action at indexes 31 to 35: a coefficient, percentages of
 * the full and missing amount, a random coefficient and an integer constant. As with the other
 * action types, UpdateRepository registers the object in the CfgBattleAction repository before its
 * own.
 */
using Model.Character;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Battle
{
    [ZeroFormattableAttribute]
    public class CfgHealAction : CfgBattleAction
    {
        private double _healC;
        [IndexAttribute(31)] public virtual double healC { get { return _healC; }set { this.SetDelayedProperty<double>(ref _healC, value, "healC"); } }

        private double _healPerc;
        [IndexAttribute(32)] public virtual double healPerc { get { return _healPerc; }set { this.SetDelayedProperty<double>(ref _healPerc, value, "healPerc"); } }

        private double _healMissingPerc;
        [IndexAttribute(33)] public virtual double healMissingPerc { get { return _healMissingPerc; }set { this.SetDelayedProperty<double>(ref _healMissingPerc, value, "healMissingPerc"); } }

        private double _randC;
        /// <summary>
        /// randC and constant reuse names from CfgDmgAction but are separate properties with
        /// different indexes: 34 and 35 here, versus 37 and 41 there.
        /// </summary>
        [IndexAttribute(34)] public virtual double randC { get { return _randC; }set { this.SetDelayedProperty<double>(ref _randC, value, "randC"); } }

        private int _constant;
        [IndexAttribute(35)] public virtual int constant { get { return _constant; }set { this.SetDelayedProperty<int>(ref _constant, value, "constant"); } }

        public override void UpdateRepository()
        {
            // Runs the base registration first, so the object is listed under CfgBattleAction as
            // well as CfgHealAction.
            base.UpdateRepository();
            RepositoryDao<CfgHealAction>.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            var _members = new Dictionary<string, CfgHealAction>();
        }
    }
}
