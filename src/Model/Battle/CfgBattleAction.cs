/*
 * Describes one configured battle action, shared by all action subtypes. It covers position,
 * action type, follow-up action ids for success and failure, chance and frequency values, range
 * and area, and presentation data such as the animation and the p, s and e name and position
 * fields. Its serialized indexes run from 6 to 30, and subclasses append theirs from 31 upward.
 * UpdateRepository adds the object to RepositoryDao<CfgBattleAction>, and each subclass calls it
 * before adding itself to its own repository, so every action subtype is also reachable through
 * the base repository.
 */
using Model.Character;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Battle
{
    [ZeroFormattableAttribute]
    public class CfgBattleAction : CfgBaseDoc
    {
        private ActionPos _position;
        /// <summary>
        /// Indexes 6 to 30 are relied on by subclasses starting at 31. A new base property needs an
        /// index above every subclass index, or it collides with one of them.
        /// </summary>
        [IndexAttribute(6)] public virtual ActionPos position { get { return _position; }set { this.SetDelayedProperty<ActionPos>(ref _position, value, "position"); } }

        private GameActionType _actionType;
        [IndexAttribute(7)] public virtual GameActionType actionType { get { return _actionType; }set { this.SetDelayedProperty<GameActionType>(ref _actionType, value, "actionType"); } }

        private string _nextGameActionId;
        /// <summary>
        /// Stored as a plain string id; no lookup or validation of the referenced action happens in
        /// this class. nextGameActionIdOnFail at index 14 is handled the same way.
        /// </summary>
        [IndexAttribute(8)] public virtual string nextGameActionId { get { return _nextGameActionId; }set { this.SetDelayedProperty<string>(ref _nextGameActionId, value, "nextGameActionId"); } }

        private string _levelCurveId;
        [IndexAttribute(9)] public virtual string levelCurveId { get { return _levelCurveId; }set { this.SetDelayedProperty<string>(ref _levelCurveId, value, "levelCurveId"); } }

        private double _successChance;
        /// <summary>
        /// successChance and nextChance are doubles whose range the setters do not restrict.
        /// </summary>
        [IndexAttribute(10)] public virtual double successChance { get { return _successChance; }set { this.SetDelayedProperty<double>(ref _successChance, value, "successChance"); } }

        private double _nextChance;
        [IndexAttribute(11)] public virtual double nextChance { get { return _nextChance; }set { this.SetDelayedProperty<double>(ref _nextChance, value, "nextChance"); } }

        private int _frequency;
        [IndexAttribute(12)] public virtual int frequency { get { return _frequency; }set { this.SetDelayedProperty<int>(ref _frequency, value, "frequency"); } }

        private bool _percolatePower;
        [IndexAttribute(13)] public virtual bool percolatePower { get { return _percolatePower; }set { this.SetDelayedProperty<bool>(ref _percolatePower, value, "percolatePower"); } }

        private string _nextGameActionIdOnFail;
        [IndexAttribute(14)] public virtual string nextGameActionIdOnFail { get { return _nextGameActionIdOnFail; }set { this.SetDelayedProperty<string>(ref _nextGameActionIdOnFail, value, "nextGameActionIdOnFail"); } }

        private StatusEffect _requiredStatus;
        [IndexAttribute(15)] public virtual StatusEffect requiredStatus { get { return _requiredStatus; }set { this.SetDelayedProperty<StatusEffect>(ref _requiredStatus, value, "requiredStatus"); } }

        private bool _holdGround;
        [IndexAttribute(16)] public virtual bool holdGround { get { return _holdGround; }set { this.SetDelayedProperty<bool>(ref _holdGround, value, "holdGround"); } }

        private string _animation;
        [IndexAttribute(17)] public virtual string animation { get { return _animation; }set { this.SetDelayedProperty<string>(ref _animation, value, "animation"); } }

        private string _pName;
        [IndexAttribute(18)] public virtual string pName { get { return _pName; }set { this.SetDelayedProperty<string>(ref _pName, value, "pName"); } }

        private List<string> _sName;
        /// <summary>
        /// sName, sSelf (27) and sPos (28) are independent lists whose lengths the setters do not
        /// tie together, so code reading them by index has to cope with differing counts.
        /// </summary>
        [IndexAttribute(19)] public virtual List<string> sName { get { return _sName; }set { this.SetDelayedProperty<List<string>>(ref _sName, value, "sName"); } }

        private string _eName;
        [IndexAttribute(20)] public virtual string eName { get { return _eName; }set { this.SetDelayedProperty<string>(ref _eName, value, "eName"); } }

        private double _pSpeed;
        [IndexAttribute(21)] public virtual double pSpeed { get { return _pSpeed; }set { this.SetDelayedProperty<double>(ref _pSpeed, value, "pSpeed"); } }

        private bool _pWait;
        [IndexAttribute(22)] public virtual bool pWait { get { return _pWait; }set { this.SetDelayedProperty<bool>(ref _pWait, value, "pWait"); } }

        private bool _pFromSelf;
        [IndexAttribute(23)] public virtual bool pFromSelf { get { return _pFromSelf; }set { this.SetDelayedProperty<bool>(ref _pFromSelf, value, "pFromSelf"); } }

        private bool _pToSelf;
        [IndexAttribute(24)] public virtual bool pToSelf { get { return _pToSelf; }set { this.SetDelayedProperty<bool>(ref _pToSelf, value, "pToSelf"); } }

        private string _pFromPos;
        [IndexAttribute(25)] public virtual string pFromPos { get { return _pFromPos; }set { this.SetDelayedProperty<string>(ref _pFromPos, value, "pFromPos"); } }

        private string _pToPos;
        [IndexAttribute(26)] public virtual string pToPos { get { return _pToPos; }set { this.SetDelayedProperty<string>(ref _pToPos, value, "pToPos"); } }

        private List<bool> _sSelf;
        [IndexAttribute(27)] public virtual List<bool> sSelf { get { return _sSelf; }set { this.SetDelayedProperty<List<bool>>(ref _sSelf, value, "sSelf"); } }

        private List<string> _sPos;
        [IndexAttribute(28)] public virtual List<string> sPos { get { return _sPos; }set { this.SetDelayedProperty<List<string>>(ref _sPos, value, "sPos"); } }

        private double _range;
        [IndexAttribute(29)] public virtual double range { get { return _range; }set { this.SetDelayedProperty<double>(ref _range, value, "range"); } }

        private double _aoeRange;
        [IndexAttribute(30)] public virtual double aoeRange { get { return _aoeRange; }set { this.SetDelayedProperty<double>(ref _aoeRange, value, "aoeRange"); } }

        /// <summary>
        /// Registers only in RepositoryDao&lt;CfgBattleAction&gt; and does not call the CfgBaseDoc
        /// version. Subclasses call this before registering under their own type.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<CfgBattleAction>.AddIfNotExist(this);
        }
		
        private void _unusedMethod()
        {
            var _members = new Dictionary<string, CfgBattleAction>();
        }
    }
}
