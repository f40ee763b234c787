/*
 * Configures a buff at ZeroFormatter indexes 6 to 17. It holds a level curve id, a duration and a
 * round count, an icon, a maximum stack count, a CharStat and a CharElemStat payload, the isBuff
 * and isPassive flags, a linked battle action id with its trigger, and a status effect.
 * UpdateRepository adds it to the CfgBuff repository without calling the CfgDoc base.
 */
using Model.Character;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Battle
{
    [ZeroFormattableAttribute]
    public class CfgBuff : CfgDoc
    {
        private string _levelCurveId;
        [IndexAttribute(6)] public virtual string levelCurveId { get { return _levelCurveId; }set { this.SetDelayedProperty<string>(ref _levelCurveId, value, "levelCurveId"); } }

        private double _duration;
        /// <summary>
        /// duration (double) and round (int) are stored side by side with no rule here linking
        /// them. CfgShieldAction carries the same pair.
        /// </summary>
        [IndexAttribute(7)] public virtual double duration { get { return _duration; }set { this.SetDelayedProperty<double>(ref _duration, value, "duration"); } }

        private int _round;
        [IndexAttribute(8)] public virtual int round { get { return _round; }set { this.SetDelayedProperty<int>(ref _round, value, "round"); } }

        private string _buffIcon;
        [IndexAttribute(9)] public virtual string buffIcon { get { return _buffIcon; }set { this.SetDelayedProperty<string>(ref _buffIcon, value, "buffIcon"); } }

        private int _maxStack;
        [IndexAttribute(10)] public virtual int maxStack { get { return _maxStack; }set { this.SetDelayedProperty<int>(ref _maxStack, value, "maxStack"); } }

        private CharStat _stat;
        /// <summary>
        /// The CharStat and CharElemStat values are serialized as part of this document, so their
        /// types must themselves be serializable by ZeroFormatter.
        /// </summary>
        [IndexAttribute(11)] public virtual CharStat stat { get { return _stat; }set { this.SetDelayedProperty<CharStat>(ref _stat, value, "stat"); } }

        private CharElemStat _elemStat;
        [IndexAttribute(12)] public virtual CharElemStat elemStat { get { return _elemStat; }set { this.SetDelayedProperty<CharElemStat>(ref _elemStat, value, "elemStat"); } }

        private bool _isBuff;
        [IndexAttribute(13)] public virtual bool isBuff { get { return _isBuff; }set { this.SetDelayedProperty<bool>(ref _isBuff, value, "isBuff"); } }

        private bool _isPassive;
        [IndexAttribute(14)] public virtual bool isPassive { get { return _isPassive; }set { this.SetDelayedProperty<bool>(ref _isPassive, value, "isPassive"); } }

        private string _cfgBattleActionId;
        /// <summary>
        /// Refers to a battle action config by id. Together with trigger, it is the only link from
        /// a buff to an action in this class.
        /// </summary>
        [IndexAttribute(15)] public virtual string cfgBattleActionId { get { return _cfgBattleActionId; }set { this.SetDelayedProperty<string>(ref _cfgBattleActionId, value, "cfgBattleActionId"); } }

        private BattleTrigger _trigger;
        [IndexAttribute(16)] public virtual BattleTrigger trigger { get { return _trigger; }set { this.SetDelayedProperty<BattleTrigger>(ref _trigger, value, "trigger"); } }

        private StatusEffect _status;
        [IndexAttribute(17)] public virtual StatusEffect status { get { return _status; }set { this.SetDelayedProperty<StatusEffect>(ref _status, value, "status"); } }

        public override void UpdateRepository()
        {
            RepositoryDao<CfgBuff>.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            var _members = new Dictionary<string, CfgBuff>();
        }
    }
}
