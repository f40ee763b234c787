/*
 * Builds a runtime battle action from its config record. The constructor copies every config field
 * into change-notifying properties, scales successChance and nextChance by level through a curve
 * record, and resolves the follow-up actions for success and failure. The damage, heal, shield and
 * buff-removal subclasses call this constructor first and then apply the same curve step to their
 * own fields. By the time their bodies run, levelCurveId, level and the base chances are already
 * set. Follow-up actions are built from their ids at the same level when this object is
 * constructed, not when they are first needed.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Model.Battle
{
    /// <summary>
    /// Game action
    /// </summary>
    public class GBattleAction : GObject
    {
        #region NotifyProperty

        private string _cfgActionId;
        public string cfgActionId { get { return _cfgActionId; } set { SetProperty(ref _cfgActionId, value); } }

        private ActionPos _position;
        public ActionPos position { get { return _position; } set { SetProperty(ref _position, value); } }

        private GameActionType _actionType;
        public GameActionType actionType { get { return _actionType; } set { SetProperty(ref _actionType, value); } }

        private string _levelCurveId;
        public string levelCurveId { get { return _levelCurveId; } set { SetProperty(ref _levelCurveId, value); } }

        private double _successChance;
        public double successChance { get { return _successChance; } set { SetProperty(ref _successChance, value); } }

        private double _nextChance;
        public double nextChance { get { return _nextChance; } set { SetProperty(ref _nextChance, value); } }

        private int _frequency;
        public int frequency { get { return _frequency; } set { SetProperty(ref _frequency, value); } }

        private bool _percolatePower;
        public bool percolatePower { get { return _percolatePower; } set { SetProperty(ref _percolatePower, value); } }

        private StatusEffect _requiredStatus;
        public StatusEffect requiredStatus { get { return _requiredStatus; } set { SetProperty(ref _requiredStatus, value); } }

        private bool _holdGround;
        public bool holdGround { get { return _holdGround; } set { SetProperty(ref _holdGround, value); } }

        private string _animation;
        public string animation { get { return _animation; } set { SetProperty(ref _animation, value); } }

        private string _pName;
        public string pName { get { return _pName; } set { SetProperty(ref _pName, value); } }

        private List<string> _sName;
        public List<string> sName { get { return _sName; } set { SetProperty(ref _sName, value); } }

        private string _eName;
        public string eName { get { return _eName; } set { SetProperty(ref _eName, value); } }

        private double _pSpeed;
        public double pSpeed { get { return _pSpeed; } set { SetProperty(ref _pSpeed, value); } }

        private bool _pWait;
        public bool pWait { get { return _pWait; } set { SetProperty(ref _pWait, value); } }

        private bool _pFromSelf;
        public bool pFromSelf { get { return _pFromSelf; } set { SetProperty(ref _pFromSelf, value); } }

        private bool _pToSelf;
        public bool pToSelf { get { return _pToSelf; } set { SetProperty(ref _pToSelf, value); } }

        private string _pFromPos;
        public string pFromPos { get { return _pFromPos; } set { SetProperty(ref _pFromPos, value); } }

        private string _pToPos;
        public string pToPos { get { return _pToPos; } set { SetProperty(ref _pToPos, value); } }

        private List<bool> _sSelf;
        public List<bool> sSelf { get { return _sSelf; } set { SetProperty(ref _sSelf, value); } }

        private List<string> _sPos;
        public List<string> sPos { get { return _sPos; } set { SetProperty(ref _sPos, value); } }

        /// <summary>
        /// Action that follows a successful run of this one. It is null when the config names no
        /// follow-up, and it is read-only because only the constructor sets it.
        /// </summary>
        private GBattleAction _nextAction;
        public GBattleAction nextAction { get { return _nextAction; } }
        
        /// <summary>
        /// Counterpart of nextAction for the failure branch. It is also null when none is
        /// configured.
        /// </summary>
        private GBattleAction _nextActionOnFail;
        public GBattleAction nextActionOnFail { get { return _nextActionOnFail; } }
        
        private int _level;
        public int level { get { return _level; } set { SetProperty(ref _level, value); } }

        /// <summary>
        /// Holds the config record this action was built from, while the copied fields below may
        /// have been replaced by curve results.
        /// </summary>
        private CfgBattleAction _cfgBattleAction;
        public CfgBattleAction cfgBattleAction { get { return _cfgBattleAction; } set { SetProperty(ref _cfgBattleAction, value); } }

        #endregion NotifyProperty

        //CONSTRUCTORS
        public GBattleAction(CfgBattleAction cfg, int plevel)
        {
            // Backing fields are written directly, bypassing SetProperty, so these assignments go
            // through no property setter during construction.
            _cfgBattleAction = cfg;

            //Actions can have a levelCurveId set which will link to the same action record
            //but with the changed properties, i.e. successChance, nextChance. The current description cannot be modified
            _cfgActionId = cfg.dataId;
            _position = cfg.position;
            _actionType = cfg.actionType;
            _levelCurveId = cfg.levelCurveId;
            _successChance = cfg.successChance;
            _nextChance = cfg.nextChance;
            _frequency = cfg.frequency;
            _percolatePower = cfg.percolatePower;
            _requiredStatus = cfg.requiredStatus;
            _holdGround = cfg.holdGround;
            _animation = cfg.animation;
            _pName = cfg.pName;
            _sName = cfg.sName;
            _eName = cfg.eName;
            _pSpeed = cfg.pSpeed;
            _pWait = cfg.pWait;
            _pFromSelf = cfg.pFromSelf;
            _pToSelf = cfg.pToSelf;
            _pFromPos = cfg.pFromPos;
            _pToPos = cfg.pToPos;
            _sSelf = cfg.sSelf;
            _sPos = cfg.sPos;

            // Level must be stored before the curve step, which reads it through the level
            // property.
            _level = plevel;

            //Change the properties according to the levelCurveId
            if (levelCurveId != "0" && levelCurveId != string.Empty)
            {
                // Ids "0" and empty both mean no curve. The curve record is a second
                // CfgBattleAction looked up by this id, and each of its fields acts as a switch
                // for the matching field here.
                CfgBattleAction c = RepositoryDao<CfgBattleAction>.Get(levelCurveId);

                // Only a positive curve value replaces the config chance; zero or below leaves
                // cfg.successChance in place. The new value comes from the curve service, given
                // the curve value, the current chance and the level.
                if (c.successChance > 0d)
                {
                    _successChance = Service.CurveService.Get(c.successChance, successChance, level);
                }

                // Checked independently of successChance, so a curve record can scale either
                // chance, both, or neither.
                if (c.nextChance > 0d)
                {
                    _nextChance = Service.CurveService.Get(c.nextChance, nextChance, level);
                }
            }

            //Set the next action on the success of the original action
            if (cfg.nextGameActionId != "0" && cfg.nextGameActionId != string.Empty)
            {
                // "0" and empty both mean no follow-up. The follow-up is built at this action's
                // level, so its own curve step uses the same level.
                _nextAction = Service.BattleService.GetGBattleActionFromId(cfg.nextGameActionId, level);
            }
            else
            {
                _nextAction = null;
            }

            //Set the next action on the failure of the original action
            if (cfg.nextGameActionIdOnFail != "0" && cfg.nextGameActionIdOnFail != string.Empty)
            {
                // Same lookup for the failure branch. Both branches, either one, or neither may be
                // configured.
                _nextActionOnFail = Service.BattleService.GetGBattleActionFromId(cfg.nextGameActionIdOnFail, level);
            }
            else
            {
                _nextActionOnFail = null;
            }

        }

    }
}
