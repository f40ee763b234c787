/*
 * Configures removal of a buff by a battle action at indexes 31 to 37. It holds the target buff
 * id, two quantity fields, flags for removing all, scaling and acting on failure, and a chance.
 * UpdateRepository registers the object in the CfgBattleAction repository and then in
 * RepositoryDao<CfgRmBuffAction>.
 */
using Model.Character;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Battle
{
    [ZeroFormattableAttribute]
    public class CfgRmBuffAction : CfgBattleAction
    {
        private string _rmBuffId;
        [IndexAttribute(31)] public virtual string rmBuffId { get { return _rmBuffId; }set { this.SetDelayedProperty<string>(ref _rmBuffId, value, "rmBuffId"); } }

        private int _rmQty;
        /// <summary>
        /// rmQty and rmMinQty are independent ints, and the setters enforce no ordering between
        /// them.
        /// </summary>
        [IndexAttribute(32)] public virtual int rmQty { get { return _rmQty; }set { this.SetDelayedProperty<int>(ref _rmQty, value, "rmQty"); } }

        private int _rmMinQty;
        [IndexAttribute(33)] public virtual int rmMinQty { get { return _rmMinQty; }set { this.SetDelayedProperty<int>(ref _rmMinQty, value, "rmMinQty"); } }

        private bool _rmAll;
        /// <summary>
        /// rmAll is stored alongside the quantities; setting it does not clear or adjust rmQty or
        /// rmMinQty.
        /// </summary>
        [IndexAttribute(34)] public virtual bool rmAll { get { return _rmAll; }set { this.SetDelayedProperty<bool>(ref _rmAll, value, "rmAll"); } }

        private bool _rmScaled;
        [IndexAttribute(35)] public virtual bool rmScaled { get { return _rmScaled; }set { this.SetDelayedProperty<bool>(ref _rmScaled, value, "rmScaled"); } }

        private bool _rmOnFail;
        [IndexAttribute(36)] public virtual bool rmOnFail { get { return _rmOnFail; }set { this.SetDelayedProperty<bool>(ref _rmOnFail, value, "rmOnFail"); } }

        private double _rmBuffChance;
        /// <summary>
        /// A double like the base class chances, with no range enforced by its setter.
        /// </summary>
        [IndexAttribute(37)] public virtual double rmBuffChance { get { return _rmBuffChance; }set { this.SetDelayedProperty<double>(ref _rmBuffChance, value, "rmBuffChance"); } }

        public override void UpdateRepository()
        {
            base.UpdateRepository();
            RepositoryDao<CfgRmBuffAction>.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            var _members = new Dictionary<string, CfgRmBuffAction>();
        }
    }
}
