/*
 * Adds damage parameters to a battle action at indexes 31 to 42, after the base's 30. These are
 * coefficients for plain and elemental damage, percentage terms named for maximum, current and
 * missing amounts, random and critical coefficients, and two integer constants. UpdateRepository
 * first runs the CfgBattleAction version, so the object lands in both
 * RepositoryDao<CfgBattleAction> and RepositoryDao<CfgDmgAction>.
 */
using Model.Character;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Battle
{
    [ZeroFormattableAttribute]
    public class CfgDmgAction : CfgBattleAction
    {
        private double _dmgC;
        /// <summary>
        /// Indexes start at 31 because CfgBattleAction occupies 6 to 30. A clash would make the two
        /// classes' fields overwrite each other in the serialized layout.
        /// </summary>
        [IndexAttribute(31)] public virtual double dmgC { get { return _dmgC; }set { this.SetDelayedProperty<double>(ref _dmgC, value, "dmgC"); } }

        private double _elemDmgC;
        [IndexAttribute(32)] public virtual double elemDmgC { get { return _elemDmgC; }set { this.SetDelayedProperty<double>(ref _elemDmgC, value, "elemDmgC"); } }

        private ElemType _elemAtkType;
        [IndexAttribute(33)] public virtual ElemType elemAtkType { get { return _elemAtkType; }set { this.SetDelayedProperty<ElemType>(ref _elemAtkType, value, "elemAtkType"); } }

        private double _dmgPercMax;
        /// <summary>
        /// The three percentage fields are stored separately, and nothing in this class combines
        /// them into a damage figure.
        /// </summary>
        [IndexAttribute(34)] public virtual double dmgPercMax { get { return _dmgPercMax; }set { this.SetDelayedProperty<double>(ref _dmgPercMax, value, "dmgPercMax"); } }

        private double _dmgPercCurrent;
        [IndexAttribute(35)] public virtual double dmgPercCurrent { get { return _dmgPercCurrent; }set { this.SetDelayedProperty<double>(ref _dmgPercCurrent, value, "dmgPercCurrent"); } }

        private double _dmgPercMissing;
        [IndexAttribute(36)] public virtual double dmgPercMissing { get { return _dmgPercMissing; }set { this.SetDelayedProperty<double>(ref _dmgPercMissing, value, "dmgPercMissing"); } }

        private double _randC;
        [IndexAttribute(37)] public virtual double randC { get { return _randC; }set { this.SetDelayedProperty<double>(ref _randC, value, "randC"); } }

        private double _randElemC;
        [IndexAttribute(38)] public virtual double randElemC { get { return _randElemC; }set { this.SetDelayedProperty<double>(ref _randElemC, value, "randElemC"); } }

        private double _critC;
        [IndexAttribute(39)] public virtual double critC { get { return _critC; }set { this.SetDelayedProperty<double>(ref _critC, value, "critC"); } }

        private double _critDmgC;
        [IndexAttribute(40)] public virtual double critDmgC { get { return _critDmgC; }set { this.SetDelayedProperty<double>(ref _critDmgC, value, "critDmgC"); } }

        private int _constant;
        /// <summary>
        /// constant and elemConstant are ints, while every coefficient here is a double.
        /// </summary>
        [IndexAttribute(41)] public virtual int constant { get { return _constant; }set { this.SetDelayedProperty<int>(ref _constant, value, "constant"); } }

        private int _elemConstant;
        [IndexAttribute(42)] public virtual int elemConstant { get { return _elemConstant; }set { this.SetDelayedProperty<int>(ref _elemConstant, value, "elemConstant"); } }

        public override void UpdateRepository()
        {
            // Without this base call, the action would be missing from the shared CfgBattleAction
            // repository that the other action types also register in.
            base.UpdateRepository();
            RepositoryDao<CfgDmgAction>.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            var _members = new Dictionary<string, CfgDmgAction>();
        }
    }
}
