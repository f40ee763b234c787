/*
 * Models one combatant in a battle: its HP, shield and spirit, its skills, its buffs and statuses,
 * its targets, and the running of its skill actions. UseSkill starts a skill and sets
 * currentAction. ProcAction and EndAction roll each iteration and pass the work to
 * ProcessActionPos, which picks the characters affected, and then to ProcessActionType, which
 * applies damage, shields, heals and buff changes and fires buff triggers through
 * InjectTriggerAction. Buffs and statuses are removed in a deferred way: they are queued in
 * buffRemoveList and statusRemoveList and flushed by Update or RemoveStatus. The
 * collection-changed handlers keep the status flags and icon counts in step. GetData and SetData
 * copy state to and from a Json.NET-serializable Data snapshot.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Model.Battle;
using Newtonsoft.Json;
using UnityEngine;

namespace Model.Character
{
    /// <summary>
    /// Subclasses get protected setters for HP, shield, spirit, state and spiritStealer, and may
    /// override CalculateDamage and ApplyDamage.
    /// </summary>
    public abstract class GCharacter : GObject
    {
        #region Fields
        protected const bool idleMode = false;

        private Character _character;
        private Team _team;
        private int _position;
        private GBattle _gBattle;
        /// <summary>
        /// Starts as Ranger until classType is assigned. The same-type area cases in
        /// ProcessActionPos compare against this value.
        /// </summary>
        private CharacterClass _classType = CharacterClass.Ranger;
        private Formation _formation;
        private CharState _state;

        private GSkill _basicSkill;
        private GSkill _advSkill;
        private GSkill _ultimateSkill;

        /// <summary>
        /// A skill requested while _currentSkill is set waits here with its seed in nextSeed. Each
        /// new request replaces the one waiting, and EndSkill starts it only if it is still usable
        /// at that point.
        /// </summary>
        private GSkill _currentSkill;
        private GSkill _nextSkill;

        /// <summary>
        /// State of the action being executed: how many of its frequency iterations have run, the
        /// power fed into the damage, shield and heal formulas, and whether any iteration
        /// succeeded. EndAction uses that last flag to choose nextAction or nextActionOnFail.
        /// </summary>
        private GBattleAction _currentAction;
        private int _currentActionIteration;
        private double _currentActionPower;
        private bool _currentActionSuccess;

        private bool _readyToAction;
        private AIController _aiController;

        /// <summary>
        /// SetTarget sends a same-team character to _allyTarget and anything else (an enemy or
        /// null) to _target, so the two never overwrite each other.
        /// </summary>
        private GCharacter _target;
        private GCharacter _allyTarget;

        private GCharacter _spiritStealer;

        /// <summary>
        /// Holds the characters that damaged this one, added by ApplyDamage without duplicates. It
        /// is cleared when a Stunned status is removed or when this character's target dies.
        /// </summary>
        private List<GCharacter> _argoList = new List<GCharacter>();

        private bool _encounteredEnemy;

        private bool _stoppingHidden;

        private int _currentHp;
        private int _shieldHp;
        private int _maxHp;
        private float _maxAp;
        /// <summary>
        /// Kept within 0..1 by the clamps in ApplyDamage and GetStolenSpirit, moving in steps of
        /// spiritValue.
        /// </summary>
        private float _currentSpirit;

        private float _ultimateTimer;
        private string _ultimateCharIcon = string.Empty;

		/// <summary>
		/// Maps each icon key to a reference count. The add and remove icon helpers raise and lower
		/// the counts and drop a key once its count reaches zero or below.
		/// </summary>
		private Dictionary<string, int> _renderedBuffStatusDict;
        private List<string> _renderedPosBuffStatusList;
        private List<string> _renderedNegBuffStatusList;
		public ObservableCollection<GStatus> statusList;
        public ObservableCollection<GBuff> buffList;
        public ObservableCollection<GSkill> skillList;
        public Dictionary<SkillType, List<GSkill>> skillDict = new Dictionary<SkillType, List<GSkill>>();
        /// <summary>
        /// Buffs and statuses are queued here rather than removed on the spot. Code that runs while
        /// a collection is being enumerated, or during a trigger cascade, can then mark items
        /// without changing the list under the loop. Update and RemoveStatus empty both queues.
        /// </summary>
        private List<GBuff> buffRemoveList = new List<GBuff>();
        protected List<GStatus> statusRemoveList = new List<GStatus>();

        private bool _missed;
        private bool _hurted;
        private bool _critted;

        private bool _readyConfirmedByServer;
        private bool _readyConfirmedByLocal;

        /// <summary>
        /// right and forward are the axes that the line and cross area checks project offsets onto.
        /// physicalPos is the origin for those checks and for DistanceFromCharacter.
        /// </summary>
        public Vector3 physicalPos;
        public Vector3 right;
        public Vector3 forward;

        private bool _autoMode;
        private bool _ultimateTriggered;

        private string _explosionOverride = string.Empty;

        private bool _highlight;
        private double _battleRange;
        private double _rangeMult = 1;

        private bool _attackEnemy;

        public bool ultimateReady;
        public float ultimatePercent;
        /// <summary>
        /// Increased by one in each ProcUltimate call and reported to gBattle.
        /// </summary>
        public int ultimateRound;

        public Collider collider;

        public const float actionInterval = 5f;
        private const int actionTimeConstant = 35;
        public const float spiritValue = 0.2f;

        /// <summary>
        /// The seed that goes with _nextSkill, handed to UseSkill when EndSkill starts the waiting
        /// skill.
        /// </summary>
        private int nextSeed;

        /// <summary>
        /// Set when a Confuse buff switches on the AI for a character that had none.
        /// OnStatusListChanged only switches the AI off again in that case.
        /// </summary>
        private bool wasHuman;

        /// <summary>
        /// Holds the last game state seen by UpdateGameState, so a return to Active from any other
        /// state can be spotted.
        /// </summary>
        private GameState prevGameState = GameState.Active;

        /// <summary>
        /// Starts as Intro so that UpdateBuffIfNeeded acts once, on the first switch to Active.
        /// </summary>
        private GameState prevState;
        #endregion

        #region Constructors
        public GCharacter(Character p_character, Team team, int characterPos, GBattle gBattle, Vector3 kPhysicalPos)
        {
            // The parameter for the hand-built g => g.gameState lambda that the Bind call at the
            // end of the constructor uses.
            var e = Expression.Parameter(typeof(GBattle), "g");

            character = p_character;
            // The hp stat scaled by (1 + hpMult) and truncated: hp 1000 with hpMult 0.25 gives
            // maxHp 1250.
            maxHp = (int)(p_character.stat.hp * (1 + p_character.stat.hpMult));
            currentHp = maxHp;
            shieldHp = 0;
            statusList = new ObservableCollection<GStatus>();
            buffList = new ObservableCollection<GBuff>();

            this.team = team;
            position = characterPos;
            this.gBattle = gBattle;
            // Team enum value times 100 plus the slot, so team value 1 at position 3 gives 103.
            // The value stays distinct per team and slot while position is below 100. It is passed
            // to RandomService.NextDouble for every roll this character makes.
            objectId = (int)team * 100 + characterPos;
            physicalPos = kPhysicalPos;

            // Must come after team is assigned, because UpdateAuto reads team.
            UpdateAuto();

            readyConfirmedByServer = false;
            readyConfirmedByLocal = false;

            prevState = GameState.Intro;

            if (basicSkill != null)
            {
                battleRange = basicSkill.gAction.cfgBattleAction.range;
            }

            if (ultimateSkill != null)
            {
                maxAp = ultimateSkill.skill.ap;
            }

            if (gBattle != null)
            {
                // Lets UpdateGameState run each time gBattle reports a gameState change.
                gBattle.PropertyChanged += OnGBattleChanged;
            }

            // These handlers keep status, the icon counts and the status linked to each buff
            // consistent with the two lists from here on.
            statusList.CollectionChanged += OnStatusListChanged;
			buffList.CollectionChanged += OnBuffListChanged;

            var gameStateMemberExpression = e.Type.GetMethod("get_gameState");
			// Binds to gBattle's gameState getter, with UpdateBuffIfNeeded as the callback run
			// when it changes.
			this.Bind<GBattle, GameState>(gBattle, Expression.Lambda<Func<GBattle, GameState>>(Expression.Property(e, gameStateMemberExpression), e), UpdateBuffIfNeeded);
        }

        ~GCharacter()
        {
            statusList.CollectionChanged -= OnStatusListChanged;
            buffList.CollectionChanged -= OnBuffListChanged;
            skillList.CollectionChanged -= OnSkillListChanged;
        }
        #endregion

        #region Properties
        public Character character
        {
            get { return _character; }
            protected set { this.SetProperty(ref _character, value); }
        }

        public Team team
        {
            get { return _team; }
            private set { this.SetProperty(ref _team, value); }
        }

        public int position
        {
            get { return _position; }
            private set { this.SetProperty(ref _position, value); }
        }

        public GBattle gBattle
        {
            get { return _gBattle; }
            set { this.SetProperty(ref _gBattle, value); }
        }

        public CharacterClass classType
        {
            get { return _classType; }
            set { this.SetProperty(ref _classType, value); }
        }

        public Formation formation
        {
            get { return _formation; }
            set { this.SetProperty(ref _formation, value); }
        }

        public CharState state
        {
            get { return _state; }
            protected set { this.SetProperty(ref _state, value); }
        }

        public GSkill basicSkill
        {
            get { return _basicSkill; }
            protected set { this.SetProperty(ref _basicSkill, value); }
        }

        public GSkill advSkill
        {
            get { return _advSkill; }
            protected set { this.SetProperty(ref _advSkill, value); }
        }

        public GSkill ultimateSkill
        {
            get { return _ultimateSkill; }
            set { this.SetProperty(ref _ultimateSkill, value); }
        }

        public GSkill currentSkill
        {
            get { return _currentSkill; }
            private set { this.SetProperty(ref _currentSkill, value); }
        }

        public GSkill nextSkill
        {
            get { return _nextSkill; }
            private set { this.SetProperty(ref _nextSkill, value); }
        }

        public GBattleAction currentAction
        {
            get { return _currentAction; }
            private set { this.SetProperty(ref _currentAction, value); }
        }

        public int currentActionIteration
        {
            get { return _currentActionIteration; }
            private set { this.SetProperty(ref _currentActionIteration, value); }
        }

        public double currentActionPower
        {
            get { return _currentActionPower; }
            private set { this.SetProperty(ref _currentActionPower, value); }
        }

        public bool currentActionSuccess
        {
            get { return _currentActionSuccess; }
            private set { this.SetProperty(ref _currentActionSuccess, value); }
        }

        public bool readyToAction
        {
            get { return _readyToAction; }
            private set { this.SetProperty(ref _readyToAction, value); }
        }

        public AIController aiController
        {
            get { return _aiController; }
            private set { this.SetProperty(ref _aiController, value); }
        }

        public GCharacter target
        {
            get { return _target; }
            private set { this.SetProperty(ref _target, value); }
        }

        public GCharacter allyTarget
        {
            get { return _allyTarget; }
            private set { this.SetProperty(ref _allyTarget, value); }
        }

        public GCharacter spiritStealer
        {
            get { return _spiritStealer; }
            // When the same character is assigned again, OnPropertyChanged is called directly, so
            // a repeat steal by the same attacker still raises a change.
            protected set 
            {
                if (ReferenceEquals(_spiritStealer, value))
                    OnPropertyChanged("spiritStealer");
                else
                    this.SetProperty(ref _spiritStealer, value); 
            }
        }

        public List<GCharacter> argoList
        {
            get { return _argoList; }
            private set { this.SetProperty(ref _argoList, value); }
        }

        public bool isActive
        {
            // Every area case in ProcessActionPos skips characters for which this is false: dead,
            // leaving, or at 0 HP.
            get { return state != CharState.Dead && state != CharState.Leaving && currentHp > 0; }
        }

        public bool isHidden
        {
            // Tests the Hidden bit of the combined status flags, so it reflects only valid
            // statuses as of the last statusList change.
            get { return (status & StatusEffect.Hidden) > 0; }
        }

        public bool encounteredEnemy
        {
            get { return _encounteredEnemy; }
            private set { this.SetProperty(ref _encounteredEnemy, value); }
        }

        public bool stoppingHidden
        {
            get { return _stoppingHidden; }
            private set { this.SetProperty(ref _stoppingHidden, value); }
        }

        public int currentHp
        {
            get { return _currentHp; }
            protected set { this.SetProperty(ref _currentHp, value); }
        }

        public int shieldHp
        {
            get { return _shieldHp; }
            protected set { this.SetProperty(ref _shieldHp, value); }
        }

        public int maxHp
        {
            get { return _maxHp; }
            protected set { this.SetProperty(ref _maxHp, value); }
        }

        public float maxAp
        {
            get { return _maxAp; }
            private set { this.SetProperty(ref _maxAp, value); }
        }

        public float currentSpirit
        {
            get { return _currentSpirit; }
            protected set { this.SetProperty(ref _currentSpirit, value); }
        }

        public float ultimateTimer
        {
            get { return _ultimateTimer; }
            protected set { this.SetProperty(ref _ultimateTimer, value); }
        }

        public string ultimateCharIcon
        {
            get { return _ultimateCharIcon; }
            protected set { this.SetProperty(ref _ultimateCharIcon, value); }
        }

        public Dictionary<string, int> renderedBuffStatusDict
        {
            // Created lazily, so the icon helpers and readers never get null. The setter swaps in
            // a new dictionary.
            get 
            {
                if (_renderedBuffStatusDict == null)
                {
                    _renderedBuffStatusDict = new Dictionary<string, int>();
                }
                return _renderedBuffStatusDict; 
            }
            set { this.SetProperty(ref _renderedBuffStatusDict, value); }
        }

        public List<string> renderedPosBuffStatusList
        {
            get 
            {
                if (_renderedPosBuffStatusList == null)
                {
                    _renderedPosBuffStatusList = new List<string>();
                }
                return _renderedPosBuffStatusList; 
            }
            set { this.SetProperty(ref _renderedPosBuffStatusList, value); }
        }

        public List<string> renderedNegBuffStatusList
        {
            get 
            {
                if (_renderedNegBuffStatusList == null)
                {
                    _renderedNegBuffStatusList = new List<string>();
                }
                return _renderedNegBuffStatusList; 
            }
            set { this.SetProperty(ref _renderedNegBuffStatusList, value); }
        }

        /// <summary>
        /// The bitwise OR of the flags of every valid entry in statusList. It is recomputed only
        /// inside OnStatusListChanged.
        /// </summary>
        public StatusEffect status { get; private set; }

        public bool missed
        {
            get { return _missed; }
            private set { this.SetProperty(ref _missed, value); }
        }

        public bool hurted
        {
            get { return _hurted; }
            private set { this.SetProperty(ref _hurted, value); }
        }

        public bool critted
        {
            get { return _critted; }
            private set { this.SetProperty(ref _critted, value); }
        }

        public bool readyConfirmedByServer
        {
            get { return _readyConfirmedByServer; }
            private set { this.SetProperty(ref _readyConfirmedByServer, value); }
        }

        public bool readyConfirmedByLocal
        {
            get { return _readyConfirmedByLocal; }
            private set { this.SetProperty(ref _readyConfirmedByLocal, value); }
        }

        public bool autoMode
        {
            get { return _autoMode; }
            private set { this.SetProperty(ref _autoMode, value); }
        }

        public bool ultimateTriggered
        {
            get { return _ultimateTriggered; }
            private set { this.SetProperty(ref _ultimateTriggered, value); }
        }

        public string explosionOverride
        {
            get { return _explosionOverride; }
            set { this.SetProperty(ref _explosionOverride, value); }
        }

        public bool highlight
        {
            get { return _highlight; }
            set { this.SetProperty(ref _highlight, value); }
        }

        public double battleRange
        {
            get { return _battleRange; }
            set { this.SetProperty(ref _battleRange, value); }
        }

        public double rangeMult
        {
            get { return _rangeMult; }
            set { this.SetProperty(ref _rangeMult, value); }
        }

        /// <summary>
        /// Set to false each time SetTarget changes the enemy target, and to true whenever a Damage
        /// action lands on anyone.
        /// </summary>
        public bool attackedEnemy
        {
            get { return _attackEnemy; }
            private set { this.SetProperty(ref _attackEnemy, value); }
        }

        public int objectId
        {
            get { return _objectId; }
            private set { this.SetProperty(ref _objectId, value); }
        }
        #endregion

        #region Delegates and Events
        private int _objectId;
        #endregion

        #region Callbacks
        /// <summary>
        /// Overrides the maxAp that the constructor takes from the ultimate skill's AP cost.
        /// </summary>
        public void SetMaxAp(int max)
        {
            maxAp = max;
        }



        /// <summary>
        /// Updates icon counts per changed item, then rebuilds the combined status flags from the
        /// whole list, so invalid entries stop counting even before Update removes them.
        /// </summary>
        private void OnStatusListChanged(object sender, NotifyCollectionChangedEventArgs c_e)
        {
            GStatus status = null;

            switch (c_e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (object ob in c_e.NewItems)
                    {
                        status = ob as GStatus;
                        AddAssociatedIcons(status);
                    }
                    break;

                case NotifyCollectionChangedAction.Replace:
                    // A Replace first removes the icons of the old item and then adds those of the
                    // new one, so the counts stay balanced.
                    foreach (object ob in c_e.OldItems)
                    {
                        status = ob as GStatus;
                        RemoveAssociatedIcons(status);
                    }

                    foreach (object ob in c_e.NewItems)
                    {
                        status = ob as GStatus;
                        AddAssociatedIcons(status);
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (object ob in c_e.OldItems)
                    {
                        status = ob as GStatus;
                        RemoveAssociatedIcons(status);
                        // Switches the AI off only if a Confuse buff turned it on (wasHuman) and
                        // no other valid Confuse status remains. With two confusions stacked, the
                        // AI stays on until the last one goes.
                        if (status.status == StatusEffect.Confuse && wasHuman && !statusList.Any(st => st.IsValid && (st.status & StatusEffect.Confuse) > 0))
                        {
                            DeactivateAI();
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Reset:
                    // ObservableCollection.Clear raises Reset with no OldItems, and in that case
                    // no icon counts are lowered here.
                    if (c_e.OldItems != null)
                    {
                        foreach (object ob in c_e.OldItems)
                        {
                            status = ob as GStatus;
                            RemoveAssociatedIcons(status);
                        }
                    }
                    break;

                default:
                    break;
            }

            // Example: valid Poison and Slow entries plus an expired Stunned entry give Poison |
            // Slow.
            StatusEffect s = StatusEffect.None;
            foreach (var st in statusList)
            {
                if (st.IsValid)
                    s |= st.status;
            }

            this.status = s;
            OnPropertyChanged("renderedBuffStatusDict");
            OnPropertyChanged("status");
        }

        /// <summary>
        /// Each added buff also adds its linked status and icons. A removed buff queues its linked
        /// status in statusRemoveList instead of removing it at once.
        /// </summary>
        private void OnBuffListChanged(object sender, NotifyCollectionChangedEventArgs c_e)
        {
            GBuff buff = null;

            switch (c_e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (object ob in c_e.NewItems)
                    {
                        buff = ob as GBuff;
                        AddAssociatedStatus(buff);
                        AddAssociatedIcons(buff);
                    }
                    break;

                case NotifyCollectionChangedAction.Replace:
                    foreach (object ob in c_e.OldItems)
                    {
                        buff = ob as GBuff;
                        RemoveAssociatedStatus(buff);
                        RemoveAssociatedIcons(buff);
                    }

                    foreach (object ob in c_e.NewItems)
                    {
                        buff = ob as GBuff;
                        AddAssociatedStatus(buff);
                        AddAssociatedIcons(buff);
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (object ob in c_e.OldItems)
                    {
                        buff = ob as GBuff;
                        RemoveAssociatedStatus(buff);
                        RemoveAssociatedIcons(buff);
                        
                    }
                    break;

                case NotifyCollectionChangedAction.Reset:
                    if (c_e.OldItems != null)
                    {
                        foreach (object ob in c_e.OldItems)
                        {
                            buff = ob as GBuff;
                            RemoveAssociatedStatus(buff);
                            RemoveAssociatedIcons(buff);
                        }
                    }
                    break;

                default:
                    break;
            }

            OnPropertyChanged("renderedBuffStatusDict");
        }

        protected void OnSkillListChanged(object sender, NotifyCollectionChangedEventArgs c_e)
        {
            OnPropertyChanged("skillList");
        }

        /// <summary>
        /// The AI is evaluated during normal play, and during the Ultimate phase only for the
        /// character currently animating its ultimate.
        /// </summary>
        public void EvaluateAI()
        {
            if (gBattle.gameState == GameState.Active)
            {
                if (aiController != null)
                    aiController.Evaluate();
            }
            else if (gBattle.gameState == GameState.Ultimate && state == CharState.AnimateUltimate)
            {
                if (aiController != null)
                    aiController.Evaluate();
            }
        }

        /// <summary>
        /// A non-null same-team argument changes only allyTarget. Null or an enemy replaces target
        /// and resets attackedEnemy. Once any target is set, encounteredEnemy stays true; nothing
        /// here sets it back.
        /// </summary>
        public void SetTarget(GCharacter target = null)
        {
            if (target != null && target.team == team)
            {
                if (ReferenceEquals(allyTarget, target) == false)
                {
                    allyTarget = target;
                }
            }
            else if (ReferenceEquals(this.target, target) == false)
            {
                this.target = target;
                attackedEnemy = false;
            }

            if (this.target != null)
                encounteredEnemy = true;
        }

        public void SendingCommand()
        {
            state = CharState.SendingCommand;
        }

        public void UseSkill(string skillId, int seed)
        {
            // Leaves the SendingCommand state before the lookup, so the character returns to Idle
            // even when the id matches no skill.
            if (state == CharState.SendingCommand)
            {
                state = CharState.Idle;
            }
  
            var skill = skillList.Where(e => e != null && e.skill.dataId == skillId).FirstOrDefault();
            if (skill != null)
            {
                UseSkill(skill, seed);
            }
        }

        /// <summary>
        /// Only skills owned by this character are accepted. While a skill is running, the new one
        /// waits as nextSkill. If Activate declines, nothing changes. Otherwise every valid buff
        /// and status counted in rounds uses up one round. This means rounds are counted in skills
        /// used, not in time.
        /// </summary>
        public void UseSkill(GSkill skill, int seed, bool isUltimate = false)
        {
            GSkill tempSkill = skill;
            if (tempSkill.skillOwner == this)
            {
                if (currentSkill != null)
                {
                    nextSkill = tempSkill;
                    nextSeed = seed;
                }
                else if (tempSkill.Activate())
                {
                    foreach (var b in buffList)
                    {
                        if (b.IsValid && b.round > 0)
                        {
                            b.ConsumeRound();
                        }
                    }
                    foreach (GStatus s in statusList)
                    {
                        if (s.IsValid && s.remainingRound > 0)
                        {
                            s.ConsumeRound();
                        }
                    }

                    currentSkill = tempSkill;
                    currentAction = currentSkill.gAction;

                    // A confused character draws a new random target before the action starts, so
                    // the first ProcAction already hits the new choice.
                    if ((status & StatusEffect.Confuse) > 0)
                    {
                        ConfuseRandomize(currentAction.position);
                    }

                    currentActionIteration = 0;
                    currentActionPower = tempSkill.skill.skillPower;
                    currentActionSuccess = false;
                    // AP is charged to the team's pool through gBattle, not to this character.
                    gBattle.DeductAP(team, currentSkill.skill.ap);

                    if (isUltimate)
                    {
                        state = CharState.AnimateUltimate;
                    }
                    else
                    {
                        state = CharState.Action;
                    }
                }
            }
        }

        public void Missed()
        {
            // Raises the notification without changing the missed field.
            OnPropertyChanged("missed");
        }

        /// <summary>
        /// Only the change notification differs: "critted" for a critical hit, otherwise "hurted".
        /// The fields themselves do not change.
        /// </summary>
        protected void Hurted(bool critted)
        {
            if (critted)
            {
                OnPropertyChanged("critted");
            }
            else
            {
                OnPropertyChanged("hurted");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Runs once: on the first switch from Intro to Active it restarts the start time of each
        /// buff and status that has a positive duration, then records Active so later calls do
        /// nothing.
        /// </summary>
        private void UpdateBuffIfNeeded()
        {
            if (gBattle.gameState == GameState.Active && prevState == GameState.Intro)
            {
                prevState = gBattle.gameState;
                foreach (var b in buffList)
                {
                    if(b.duration > 0)
                    {
                        b.ResetStartTime();
                    }
                }
                foreach (var s in statusList)
                {
                    if(s.duration > 0)
                    {
                        s.ResetStartTime();
                    }
                }
            }
        }

        /// <summary>
        /// Matches buffs and statuses whose flag equals kStatus exactly, not by bit test, so a
        /// combined flag is not caught by a single-flag request.
        /// </summary>
        public void RemoveStatus(StatusEffect kStatus)
        {
            if (kStatus == StatusEffect.Hidden)
                gBattle.HiddenShipAppear();

            foreach (var buff in buffList)
            {
                if (buff.cfgBuff.status == kStatus)
                {
                    if (!buffRemoveList.Contains(buff))
                        buffRemoveList.Add(buff);
                }
            }

            foreach (var status in statusList)
            {
                if (status.status == kStatus)
                {
                    if (!statusRemoveList.Contains(status))
                        statusRemoveList.Add(status);
                    if (status.status == StatusEffect.Shield)
                        shieldHp = 0;
                }
            }

            // Buffs are removed before the status loop on purpose. Removing a buff raises
            // OnBuffListChanged, which queues its linked status, and that status is then removed
            // in the next loop of the same call. OnExpire triggers run for every queued buff, even
            // one that was no longer in the list.
            foreach (var buff in buffRemoveList)
            {
                if (buffList.Contains(buff))
                {
                    buffList.Remove(buff);
                }
                TriggerExpiredBuff(buff);
            }

            foreach (var status in statusRemoveList)
            {
                if (statusList.Contains(status))
                {
                    statusList.Remove(status);
                    // Removing a stun also empties the aggro list.
                    if (status.status == StatusEffect.Stunned)
                        ClearArgoList();
                }
            }

            buffRemoveList.Clear();
            statusRemoveList.Clear();
        }

        /// <summary>
        /// Cleanup runs only in the Active state, so expired buffs and statuses stay in place
        /// during other states until play resumes.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (gBattle.gameState == GameState.Active)
            {
                foreach (var buff in buffList)
                {
                    if (buff.IsValid == false && !buffRemoveList.Contains(buff))
                    {
                        buffRemoveList.Add(buff);
                    }
                }

                foreach (var status in statusList)
                {
                    if (status.IsValid == false)
                    {
                        if (!statusRemoveList.Contains(status))
                            statusRemoveList.Add(status);
                        if (status.status == StatusEffect.Shield)
                            shieldHp = 0;
                    }
                }

                // Same order as RemoveStatus: buffs first, so the statuses their removal queues
                // are flushed in this same pass.
                foreach (var buff in buffRemoveList)
                {
                    buffList.Remove(buff);
                    TriggerExpiredBuff(buff);
                }

                foreach (var status in statusRemoveList)
                {
                    statusList.Remove(status);
                    if (status.status == StatusEffect.Stunned)
                        ClearArgoList();
                }

                buffRemoveList.Clear();
                statusRemoveList.Clear();

                if (ultimateSkill != null)
                {
                    var ready = ultimateSkill.canUse;
                }
            }

        }

        public void ActivateAI()
        {
            if (aiController == null)
            {
                // Creates the controller only once; a later call keeps the existing one.
                aiController = new AIController(gBattle, this);
            }
        }

        private void DeactivateAI()
        {
            aiController = null;
        }

        /// <summary>
        /// Clears the current skill and starts the waiting one if it can be used. It returns true
        /// once that skill has been handed to UseSkill, even if Activate inside then declines. A
        /// waiting skill that cannot be used is dropped.
        /// </summary>
        public bool EndSkill()
        {
            currentSkill = null;
            currentAction = null;

            if (nextSkill != null && nextSkill.canUse)
            {
                GSkill tempSkill = nextSkill;
                nextSkill = null;
                UseSkill(tempSkill, nextSeed);
                return true;
            }
            else
            {
                nextSkill = null;
            }

            return false;
        }

        public void ProcUltimate(int seed)
        {
            // Interrupts any running skill, clearing the waiting one as well, so the ultimate
            // starts at once instead of waiting its turn.
            if (currentSkill != null)
            {
                StopAction();
            }
            UseSkill(ultimateSkill, seed, true);

            ultimateRound++;
            gBattle.UpdateUltimateRound(team, ultimateRound);
        }

        public void EndTransform()
        {
            // Fetches a fixed battle action by id at level 1 and applies it to this character
            // alone, then resets the ultimate timer and spirit to zero.
            var g = Service.BattleService.GetGBattleActionFromId("22012", 1);
            ProcessActionPos(ActionPos.Self, g, this);
            ultimateTimer = 0;
            currentSpirit = 0;
        }

        /// <summary>
        /// Runs at most one iteration of currentAction per call. Example: frequency 3 and
        /// successChance 0.7; a roll of 0.5 applies the action, a roll of 0.8 misses. Either way
        /// the iteration counter moves on, and further calls do nothing once it reaches 3.
        /// </summary>
        public void ProcAction()
        {
            if (state == CharState.Action || state == CharState.AnimateUltimate)
            {
                bool success = currentActionSuccess;

                if (currentActionIteration < currentAction.frequency)
                {
                    double rand = Service.RandomService.NextDouble(objectId);
                    if (currentAction.successChance > rand)
                    {
                        ActionPos posList = currentAction.position;
                        // Dispatches every ActionPos value that shares a bit with position, so a
                        // position made of several flags runs each matching case. Ally targets are
                        // used only when position is exactly AllAlly or UsrSelAlly.
                        foreach (var pos in Enum.GetValues(typeof(ActionPos)))
                        {
                            if (((int)posList & (int)pos) > 0)
                            {
                                if (posList == ActionPos.AllAlly || posList == ActionPos.UsrSelAlly)
                                {
                                    success |= ProcessActionPos((ActionPos)pos, currentAction, allyTarget);
                                }
                                else
                                {
                                    success |= ProcessActionPos((ActionPos)pos, currentAction, target);
                                }
                            }
                        }
                        currentActionSuccess = success;
                    }
                    else// missed
                    {
                        // A miss is shown on the target only when the action is the last in its
                        // chain (nextAction is null).
                        if (target != null && currentAction.nextAction == null)
                        {
                            target.Missed();
                        }
                    }
                    currentActionIteration++;
                }
            }
        }

        /// <summary>
        /// Runs all remaining iterations in one call, then picks the follow-up: nextAction after
        /// any success, nextActionOnFail otherwise.
        /// </summary>
        public void EndAction()
        {
            if (state == CharState.Action || state == CharState.AnimateUltimate)
            {
                bool success = currentActionSuccess;
                while (currentActionIteration < currentAction.frequency)
                {
                    var rand = Service.RandomService.NextDouble(objectId);
                    if (currentAction.successChance > rand)
                    {
                        ActionPos posList = currentAction.position;
                        foreach (var pos in Enum.GetValues(typeof(ActionPos)))
                        {
                            if (((int)posList & (int)pos) > 0)
                            {
                                if (posList == ActionPos.AllAlly || posList == ActionPos.UsrSelAlly)
                                {
                                    success |= ProcessActionPos((ActionPos)pos, currentAction, allyTarget);
                                }
                                else
                                {
                                    success |= ProcessActionPos((ActionPos)pos, currentAction, target);
                                }
                            }
                        }
                        currentActionSuccess = success;
                    }
                    else// missed
                    {
                        if (target != null && currentAction.nextAction == null)
                        {
                            target.Missed();
                        }
                    }
                    currentActionIteration++;
                }

                // An action with frequency 0 rolls nothing and counts as successful, so it always
                // picks nextAction.
                if (currentAction.frequency == 0)
                {
                    currentActionSuccess = true;
                }

                GBattleAction next = null;
                if (currentActionSuccess)
                {
                    next = currentAction.nextAction;
                }
                else
                {
                    next = currentAction.nextActionOnFail;
                }

                // The follow-up starts only if the nextChance roll passes. Power carries over only
                // when percolatePower is set; otherwise it resets to 1. The counter returns to 0,
                // which IterateState reads as "a chained action has started".
                if (next != null && currentAction.nextChance > Service.RandomService.NextDouble(objectId))
                {
                    currentActionPower = currentAction.percolatePower ? currentActionPower : 1;
                    currentAction = next;
                    currentActionIteration = 0;
                    currentActionSuccess = false;
                    OnPropertyChanged("state");
                }
            }
        }

        /// <summary>
        /// Returns true if applying the action to any chosen character succeeded. Ally area shapes
        /// are centred on this character. Opponent circles are centred on target and affect nobody
        /// without one. Opponent lines and crosses are centred on this character.
        /// </summary>
        bool ProcessActionPos(ActionPos pos, GBattleAction bAct, GCharacter actionTarget, bool isTriggeredAction = false)
        {
            var returnValue = false;
            List<GCharacter> list = null;

            switch (pos)
            {
                // All, AllAlly and AllOpp affect every active character in the chosen list, with
                // no distance check.
                case ActionPos.All:
                    foreach (var character in gBattle.characterList)
                    {
                        if (character.isActive == false)
                            continue;
                        returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                    }
                    break;

                case ActionPos.AllAlly:
                    list = (team == Team.TeamA) ? gBattle.teamAList : gBattle.teamBList;
                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;
                        returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                    }
                    break;

                case ActionPos.AllOpp:
                    list = (team == Team.TeamA) ? gBattle.teamBList : gBattle.teamAList;
                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;
                        returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                    }
                    break;

                case ActionPos.Self:
                    returnValue = ProcessActionType(this, bAct, isTriggeredAction);
                    break;

                case ActionPos.UsrSelAlly:
                    returnValue = ProcessActionType(actionTarget, bAct, isTriggeredAction);
                    break;

                case ActionPos.UsrSelOpp:
                    returnValue = ProcessActionType(actionTarget, bAct, isTriggeredAction);
                    break;

                case ActionPos.UsrSel:
                    returnValue = ProcessActionType(actionTarget, bAct, isTriggeredAction);
                    break;

                #region Ally AOEs
                case ActionPos.AllySameTypeCircle1:
                    list = (team == Team.TeamA) ? gBattle.teamAList : gBattle.teamBList;
                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;

                        // The same-type filter keeps a character whose class equals this one's, or
                        // equals this class with the Battleship bit set, or whose class with bit
                        // 16 set equals this class. Everyone else is skipped.
                        if (classType != character.classType && (classType | CharacterClass.Battleship) != character.classType && (int)classType != ((int)character.classType | 16))
                            continue;

                        // Distances are measured to the other character's collider surface by
                        // DistanceFromCharacter, so large colliders fall inside the 780 radius
                        // sooner than their centres would.
                        if (DistanceFromCharacter(character) <= 780)
                        {
                            returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                        }
                    }
                    break;

                case ActionPos.AllySameTypeCircle2:
                    list = (team == Team.TeamA) ? gBattle.teamAList : gBattle.teamBList;
                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;

                        if (classType != character.classType && (classType | CharacterClass.Battleship) != character.classType && (int)classType != ((int)character.classType | 16))
                            continue;

                        if (DistanceFromCharacter(character) <= 325)
                        {
                            returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                        }
                    }
                    break;

                case ActionPos.AllyAllCircle1:
                    list = (team == Team.TeamA) ? gBattle.teamAList : gBattle.teamBList;
                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;

                        if (DistanceFromCharacter(character) <= 780)
                        {
                            returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                        }
                    }
                    break;

                case ActionPos.AllyAllCircle2:
                    list = (team == Team.TeamA) ? gBattle.teamAList : gBattle.teamBList;
                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;

                        if (DistanceFromCharacter(character) <= 325)
                        {
                            returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                        }
                    }
                    break;

                case ActionPos.AllySameTypeLine:
                    list = (team == Team.TeamA) ? gBattle.teamAList : gBattle.teamBList;
                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;

                        if (classType != character.classType && (classType | CharacterClass.Battleship) != character.classType && (int)classType != ((int)character.classType | 16))
                            continue;

                        if (DistanceFromCharacter(character) <= 910)
                        {
                            // Projecting the offset onto right gives the sideways distance from
                            // this character's line. A unit 500 ahead and 30 to the side passes
                            // (500 ≤ 910, 30 < 35); one 40 to the side does not.
                            if (Vector3.Project(character.physicalPos - physicalPos, right).magnitude < 35)
                            {
                                returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                            }
                        }
                    }
                    break;

                case ActionPos.AllyAllLine:
                    list = (team == Team.TeamA) ? gBattle.teamAList : gBattle.teamBList;
                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;

                        if (DistanceFromCharacter(character) <= 910)
                        {
                            if (Vector3.Project(character.physicalPos - physicalPos, right).magnitude < 35)
                            {
                                returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                            }
                        }
                    }
                    break;

                case ActionPos.AllySameTypeCross:
                    list = (team == Team.TeamA) ? gBattle.teamAList : gBattle.teamBList;
                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;

                        if (classType != character.classType && (classType | CharacterClass.Battleship) != character.classType && (int)classType != ((int)character.classType | 16))
                            continue;

                        if (DistanceFromCharacter(character) <= 390)
                        {
                            // A cross shape accepts a character within 50 of either axis, as long
                            // as it is no farther than 390.
                            if (Vector3.Project(character.physicalPos - physicalPos, right).magnitude < 50 || Vector3.Project(character.physicalPos - physicalPos, forward).magnitude < 50)
                            {
                                returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                            }
                        }
                    }
                    break;

                case ActionPos.AllyAllCross:
                    list = (team == Team.TeamA) ? gBattle.teamAList : gBattle.teamBList;
                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;

                        if (DistanceFromCharacter(character) <= 390)
                        {
                            if (Vector3.Project(character.physicalPos - physicalPos, right).magnitude < 50 || Vector3.Project(character.physicalPos - physicalPos, forward).magnitude < 50)
                            {
                                returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                            }
                        }
                    }
                    break;
                #endregion

                #region Opp AOEs
                case ActionPos.OppSameTypeCircle1:
                    list = (team == Team.TeamA) ? gBattle.teamBList : gBattle.teamAList;
                    // Without an enemy target there is no centre, so nothing is affected and the
                    // result stays false.
                    if (target == null)
                        break;

                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;

                        if (classType != character.classType && (classType | CharacterClass.Battleship) != character.classType && (int)classType != ((int)character.classType | 16))
                            continue;

                        if (target.DistanceFromCharacter(character) <= 780)
                        {
                            returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                        }
                    }
                    break;

                case ActionPos.OppSameTypeCircle2:
                    list = (team == Team.TeamA) ? gBattle.teamBList : gBattle.teamAList;
                    if (target == null)
                        break;

                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;

                        if (classType != character.classType && (classType | CharacterClass.Battleship) != character.classType && (int)classType != ((int)character.classType | 16))
                            continue;

                        if (target.DistanceFromCharacter(character) <= 325)
                        {
                            returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                        }
                    }
                    break;

                case ActionPos.OppAllCircle1:
                    list = (team == Team.TeamA) ? gBattle.teamBList : gBattle.teamAList;
                    if (target == null)
                        break;

                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;

                        if (target.DistanceFromCharacter(character) <= 780)
                        {
                            returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                        }
                    }
                    break;

                case ActionPos.OppAllCircle2:
                    list = (team == Team.TeamA) ? gBattle.teamBList : gBattle.teamAList;
                    if (target == null)
                        break;

                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;

                        if (target.DistanceFromCharacter(character) <= 325)
                        {
                            returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                        }
                    }
                    break;

                case ActionPos.OppSameTypeLine:
                    list = (team == Team.TeamA) ? gBattle.teamBList : gBattle.teamAList;
                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;

                        if (classType != character.classType && (classType | CharacterClass.Battleship) != character.classType && (int)classType != ((int)character.classType | 16))
                            continue;

                        if (DistanceFromCharacter(character) <= 910)
                        {
                            // The same-type opponent line is narrower than the other lines: 20
                            // instead of 35.
                            if (Vector3.Project(character.physicalPos - physicalPos, right).magnitude < 20)
                            {
                                returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                            }
                        }
                    }
                    break;

                case ActionPos.OppAllLine:
                    list = (team == Team.TeamA) ? gBattle.teamBList : gBattle.teamAList;
                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;

                        if (DistanceFromCharacter(character) <= 910)
                        {
                            if (Vector3.Project(character.physicalPos - physicalPos, right).magnitude < 35)
                            {
                                returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                            }
                        }
                    }
                    break;

                case ActionPos.OppSameTypeCross:
                    list = (team == Team.TeamA) ? gBattle.teamBList : gBattle.teamAList;
                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;

                        if (classType != character.classType && (classType | CharacterClass.Battleship) != character.classType && (int)classType != ((int)character.classType | 16))
                            continue;

                        if (DistanceFromCharacter(character) <= 585)
                        {
                            if (Vector3.Project(character.physicalPos - physicalPos, right).magnitude < 35 || Vector3.Project(character.physicalPos - physicalPos, forward).magnitude < 35)
                            {
                                returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                            }
                        }
                    }
                    break;

                case ActionPos.OppAllCross:
                    list = (team == Team.TeamA) ? gBattle.teamBList : gBattle.teamAList;
                    foreach (var character in list)
                    {
                        if (character.isActive == false)
                            continue;

                        if (DistanceFromCharacter(character) <= 585)
                        {
                            if (Vector3.Project(character.physicalPos - physicalPos, right).magnitude < 35 || Vector3.Project(character.physicalPos - physicalPos, forward).magnitude < 35)
                            {
                                returnValue |= ProcessActionType(character, bAct, isTriggeredAction);
                            }
                        }
                    }
                    break;
                #endregion

                // Stage affects nobody but counts as a success, so the follow-up chain still moves
                // on.
                case ActionPos.Stage:
                    returnValue = true;
                    break;

                default:
                    returnValue = false;
                    break;
            }

            return returnValue;
        }



        /// <summary>
        /// Crit chance is the action's crit plus the stat crit, capped at 1, and each buff's crit
        /// is added with the cap applied again. Example: 0.15 + 0.10 = 0.25, and a buff of 0.9
        /// brings it to 1. Base and elemental damage both come from BattleService using the current
        /// action power and the crit result. Every call uses up one roll from this character's
        /// random stream.
        /// </summary>
        protected virtual int CalculateDamage(GCharacter actionTarget, GDmgAction act, out bool crit)
        {
            double critChance = Mathf.Min(1f, (float)(act.critC + character.stat.critC));
            foreach (var buff in buffList)
            {
                if (buff.stat.critC != 0)
                    critChance = Mathf.Min(1f, (float)(critChance + buff.stat.critC));
            }
            var dmg = 0;
            var rand = Service.RandomService.NextDouble(objectId);
            crit = critChance >= rand;
            var primaryDamage = Service.BattleService.CalculateDamage(this, actionTarget, act, currentActionPower, crit);
            var secondaryDamage = Service.BattleService.CalculateElemDamage(this, actionTarget, act, currentActionPower, crit);
            dmg = primaryDamage + secondaryDamage;
            return dmg;
        }

        /// <summary>
        /// Triggered actions (isTriggeredAction) skip the attack, hit, crit and hit-received
        /// triggers, so a buff's own effect does not fire those triggers again. Kill, death, heal
        /// and buff triggers still fire.
        /// </summary>
        bool ProcessActionType(GCharacter actionTarget, GBattleAction bAct, bool isTriggeredAction)
        {
            if (actionTarget == null)
                return false;

            switch (bAct.actionType)
            {
                case GameActionType.Damage:
                    var crit = false;
                    var dmg = CalculateDamage(actionTarget, bAct as GDmgAction, out crit);

                    int prevHp = actionTarget.currentHp;

                    if (critted)
                    {                        
                        OnPropertyChanged("critted");
                    }

                    // Attack triggers fire before the damage is applied, so buffs they add or
                    // change can already affect the target when the hit lands.
                    if (!isTriggeredAction)
                    {
                        InvokeTriggers(BattleTrigger.OnAtk, actionTarget);
                        actionTarget.InvokeTriggers(BattleTrigger.OnAtkRcv, this);
                    }

                    attackedEnemy = true;
                    // The shield is subtracted here before ApplyDamage. With shield 50, damage 80
                    // passes amount 30 and shield 0; damage 30 passes amount 0 and leaves shield
                    // 20.
                    if (dmg > actionTarget.shieldHp)
                    {
                        var remainingShieldHp = 0;
                        dmg = dmg - actionTarget.shieldHp;
                        actionTarget.ApplyDamage(this, actionTarget.currentHp, dmg, remainingShieldHp, crit);
                    }
                    else
                    {
                        var remainingShieldHp = actionTarget.shieldHp - dmg;
                        dmg = 0;
                        actionTarget.ApplyDamage(this, actionTarget.currentHp, dmg, remainingShieldHp, crit);
                    }

                    if (!isTriggeredAction)
                    {
                        InvokeTriggers(BattleTrigger.OnHit, actionTarget);
                        if(crit)    InvokeTriggers(BattleTrigger.OnCrit, actionTarget);
                    }

                    // Kill and death triggers fire only when this hit took the target from above 0
                    // HP to 0 or below, so hitting a dead target again does not fire them.
                    if (actionTarget.currentHp <= 0)
                    {
                        if(prevHp > 0)
                        {
                            InvokeTriggers(BattleTrigger.OnKill, actionTarget);
                            actionTarget.InvokeTriggers(BattleTrigger.OnDeath, this);
                        }
                    }
                    else if(!isTriggeredAction)
                    {
                        actionTarget.InvokeTriggers(BattleTrigger.OnHitRcv, this);
                        if(crit)    actionTarget.InvokeTriggers(BattleTrigger.OnCritRcv, this);
                    }
                    return true;

                case GameActionType.Shield:
                    var shieldAct = bAct as GShieldAction;
                    // Example: constant 100, shieldC 2 with power 50, and shieldPerc 0.1 of maxHp
                    // 1000 gives 100 + 100 + 100 = 300, truncated to int.
                    var shield = (int)(shieldAct.constant + shieldAct.shieldC * currentActionPower + shieldAct.shieldPerc * actionTarget.maxHp);
                    actionTarget.ApplyShield(shield, shieldAct.round, shieldAct.duration);
                    return true;

                case GameActionType.Heal:
                    if (actionTarget.state == CharState.Dead)
                        return false;
                    var healAct = bAct as GHealAction;
                    // The missing-HP part uses HP before the heal: at 600 of 1000 HP,
                    // healMissingPerc 0.5 adds 200.
                    var multipliedHeal = healAct.constant + (healAct.healC * currentActionPower + healAct.healPerc * actionTarget.maxHp + healAct.healMissingPerc * (actionTarget.maxHp - actionTarget.currentHp));
                    actionTarget.ApplyHeal(actionTarget.currentHp, (int)multipliedHeal);
                    InvokeTriggers(BattleTrigger.OnHeal, actionTarget);
                    actionTarget.InvokeTriggers(BattleTrigger.OnHealRcv, this);
                    return true;

                case GameActionType.AddBuff:
                    if (actionTarget == null)
                        return false;
                    var addBuffAct = bAct as GAddBuffAction;
                    var cfgB = Service.BattleService.GetBuffFromId(addBuffAct.buffId);
                    
                    var buff = actionTarget.buffList.FirstOrDefault(gb => gb.buffId == cfgB.dataId);
				
					// Iterates a copy because the loop body can queue items from buffList. A
					// different buff with the same status replaces the old one: the old one is
					// queued on the target's buffRemoveList.
					var buffListArray = actionTarget.buffList.ToArray();
					foreach (var b in buffListArray) 
					{
						switch (b.status)
						{
							case StatusEffect.Poison:
                            case StatusEffect.Slow:
                            case StatusEffect.Stunned:
                            case StatusEffect.AtkBuff:
                            case StatusEffect.AtkDebuff:
                            case StatusEffect.DefBuff:
                            case StatusEffect.DefDebuff:
                                if (cfgB.status == b.status && b.buffId != cfgB.dataId)
                                    actionTarget.buffRemoveList.Add(b);
                                break;
                        }
					}
				
                    // A buff with the same id gains a stack instead of being added again. Passing
                    // the old stack count makes the icon counts rise only by the difference.
                    if (buff == null)
                    {
                        buff = new GBuff(cfgB, currentActionPower, addBuffAct.level, 1);
                        actionTarget.buffList.Add(buff);
                    }
                    else
                    {
                        var originalStack = buff.stack;
                        buff.AddStack(currentActionPower);
                        actionTarget.AddAssociatedIcons(buff, originalStack);
                    }

                    if (cfgB.isBuff)
                    {
                        InvokeTriggers(BattleTrigger.OnBuff, actionTarget);
                        actionTarget.InvokeTriggers(BattleTrigger.OnBuffRcv, this);
                    }
                    else
                    {
                        InvokeTriggers(BattleTrigger.OnDebuff, actionTarget);
                        actionTarget.InvokeTriggers(BattleTrigger.OnDebuffRcv, this);
                    }

                    // Notifies about this character's status even though the buff went on
                    // actionTarget.
                    OnPropertyChanged("status");
                    return true;

                case GameActionType.RmBuff:
                    var rmBuffAct = bAct as GRmBuffAction;
                    var rmBuff = Service.BattleService.GetBuffFromId(rmBuffAct.rmBuffId);

                    var gBuff = actionTarget.buffList.FirstOrDefault(gbuff => gbuff.buffId == rmBuff.dataId);
                    if (gBuff != null)
                    {
                        // The activation roll is drawn before consumption, and consumption happens
                        // whether or not the roll passes. Only a passing roll with consumed ≥ 0
                        // multiplies the power: eating 3 stacks triples currentActionPower for the
                        // rest of this action and its chained steps.
                        var activate = (Service.RandomService.NextDouble(objectId) < rmBuffAct.rmBuffChance);
                        var consumed = -1;
                        if (CanConsumeBuff(gBuff, rmBuffAct, actionTarget) || rmBuffAct.rmOnFail)
                        {
                            consumed = ConsumeBuff(gBuff, rmBuffAct, actionTarget);
                        }

                        if (activate && consumed >= 0)
                        {
                            currentActionPower *= Mathf.Max(1, consumed);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }

                default:
                    return false;
            }

        }

        /// <summary>
        /// Iterates a copy because injected trigger actions can add buffs to this same list. Each
        /// matching valid buff runs its trigger action at that buff's base power.
        /// </summary>
        private void InvokeTriggers(BattleTrigger trigger, GCharacter target)
        {
            foreach (var buff in buffList.ToArray())
            {
                if (buff.IsValid && buff.trigger == trigger && buff.triggerAction != null)
                {
                    InjectTriggerAction(buff.triggerAction, target, buff.basePower);
                }
            }
        }

        /// <summary>
        /// Swaps in the trigger's power, runs every iteration at once with isTriggeredAction true,
        /// follows the success or fail chain recursively with the power as it stands then, and
        /// finally restores the skill's own power so the running action is unaffected.
        /// </summary>
        private void InjectTriggerAction(GBattleAction bAct, GCharacter target, double power)
        {
            var recordedActionPower = currentActionPower;
            var i = 0;
            var success = false;

            currentActionPower = power;

            for (; i < bAct.frequency; i++)
            {
                var rand = Service.RandomService.NextDouble(objectId);
                if (bAct.successChance > rand)
                {
                    ActionPos posList = bAct.position;
                    foreach (var pos in Enum.GetValues(typeof(ActionPos)))
                    {
                        if (((int)posList & (int)pos) > 0)
                        {
                            success |= ProcessActionPos((ActionPos)pos, bAct, target, true);
                        }
                    }
                }
            }

            GBattleAction next = null;
            if (success)
            {
                next = bAct.nextAction;
            }
            else
            {
                next = bAct.nextActionOnFail;
            }

            if (next != null && bAct.nextChance > Service.RandomService.NextDouble(objectId))
            {
                InjectTriggerAction(next, target, currentActionPower);
            }

            currentActionPower = recordedActionPower;
        }

        /// <summary>
        /// An invalid buff is queued on the target for removal and cannot be consumed. Otherwise it
        /// needs at least rmMinQty stacks.
        /// </summary>
        static private bool CanConsumeBuff(GBuff gBuff, GRmBuffAction act, GCharacter target)
        {
            if (gBuff.IsValid == false)
            {
                if (!target.buffRemoveList.Contains(gBuff))
                    target.buffRemoveList.Add(gBuff);
                return false;
            }

            if (gBuff.stack >= act.rmMinQty)
                return true;

            return false;
        }

        /// <summary>
        /// Returns the number of stacks counted as consumed, or -1 when nothing was taken. With
        /// rmAll, the whole buff is queued and the result is its full stack if rmScaled is set,
        /// otherwise rmMinQty: a stack of 5 with minimum 2 gives 5 or 2. Otherwise rmQty stacks are
        /// taken, and the buff is queued once its stack reaches 0 or below.
        /// </summary>
        static private int ConsumeBuff(GBuff gBuff, GRmBuffAction act, GCharacter target)
        {
            if (gBuff.IsValid == false)
            {
                if (!target.buffRemoveList.Contains(gBuff))
                    target.buffRemoveList.Add(gBuff);
                return -1;
            }

            if (gBuff.stack >= act.rmMinQty)
            {
                if (act.rmAll)
                {
                    if (!target.buffRemoveList.Contains(gBuff))
                        target.buffRemoveList.Add(gBuff);
                    if (act.rmScaled)
                        return gBuff.stack;
                    else
                        return act.rmMinQty;
                }
                else
                {
                    gBuff.ConsumeStack(act.rmQty);
                    if (gBuff.stack <= 0 && !target.buffRemoveList.Contains(gBuff))
                        target.buffRemoveList.Add(gBuff);

                    return act.rmQty;
                }
            }
            else
            {
                return -1;
            }
        }

        private void TriggerExpiredBuff(GBuff gBuff)
        {
            if (gBuff.trigger == BattleTrigger.OnExpire)
            {
                var bAct = gBuff.triggerAction;
                // Expiry triggers run with no target, so user-selected target cases inside them
                // affect nobody, while self and area cases still apply.
                InjectTriggerAction(bAct, null, gBuff.basePower);
            }
        }

        private void OnGBattleChanged(object sender, PropertyChangedEventArgs e)
        {
            // Takes the property name from a lambda instead of a string literal, so the comparison
            // follows the gameState property's real name.
            Expression<Func<GBattle, GameState>> getter = g => g.gameState;
            var member = getter.Body as MemberExpression;
            if (e.PropertyName == member.Member.Name)
            {
                UpdateGameState();
            }
        }

        private void UpdateGameState()
        {
            // Each time play returns to Active from another state, every buff's timing is extended
            // by gBattle.pausedTime.
            if (prevGameState != GameState.Active && gBattle.gameState == GameState.Active)
            {
                foreach (var buff in buffList)
                {
                    buff.ExtendTime(gBattle.pausedTime);
                }
            }
            prevGameState = gBattle.gameState;
        }
        #endregion

        #region Helper methods
        protected void AddToAgroList(GCharacter attacker)
        {
            foreach (var ch in argoList)
            {
                if (ReferenceEquals(ch, attacker))
                    return;
            }
            argoList.Add(attacker);
        }

        protected void RemoveFromAgroList(GCharacter attacker)
        {
            argoList.Remove(attacker);
        }

        public void ClearArgoList()
        {
            argoList.Clear();
        }

        /// <summary>
        /// _currentHp is the caller's HP value, and updatedShieldHp replaces the shield before any
        /// further absorption. Because the shield is replaced first, damage that only reduces the
        /// shield leaves HP plus shield equal to prevHp, so Hurted is not raised.
        /// </summary>
        public virtual void ApplyDamage(GCharacter sourceChar, int _currentHp, int amount, int updatedShieldHp, bool crit)
        {
            AddToAgroList(sourceChar);
            gBattle.SetLastAttack(sourceChar);

            shieldHp = updatedShieldHp;

            var prevHp = _currentHp + shieldHp;
            var absorbedDamage = Math.Min(shieldHp, amount);
            shieldHp -= absorbedDamage;
            amount -= absorbedDamage;

            var updatedHp = Math.Max(0, _currentHp - amount);

            if (prevHp > updatedHp + shieldHp)
                Hurted(crit);
            currentHp = updatedHp;

            if (sourceChar != null && sourceChar.team != team)
            {
                var stealingProb = Service.BattleService.CalculateSpiritStealProbability(sourceChar, this);
                var rand = Service.RandomService.NextDouble(objectId);
                // A steal needs an enemy source, a passing roll and at least spiritValue spirit.
                // Spirit 0.5 drops to 0.3 and the attacker is recorded as spiritStealer.
                if (stealingProb > rand && currentSpirit >= spiritValue)
                {
                    currentSpirit = Mathf.Clamp(currentSpirit - spiritValue, 0, 1);
                    spiritStealer = sourceChar;
                }
            }

            // A shield used up by this hit gets its Shield status queued, to be removed at the
            // next flush.
            if (shieldHp <= 0)
            {
                foreach (var st in statusList.Where(st => st.status == StatusEffect.Shield && !statusRemoveList.Contains(st)))
                {
                    statusRemoveList.Add(st);
                }
            }

            // On death the character is marked Dead and reported to gBattle. Its non-passive buffs
            // are queued for removal and a KO status is added, which blocks healing through
            // ApplyHeal. The attacker is then told to look for a new enemy.
            if (currentHp <= 0)
            {
                var status = new GStatus(StatusEffect.KO, 0, 0, 1);
                state = CharState.Dead;
                gBattle.CharacterKilled(this);
                ClearBuffs();
                statusList.Add(status);
                sourceChar.TargetDead();
            }
        }

        /// <summary>
        /// Empties the aggro list and asks AIService to pick a new enemy for this character.
        /// </summary>
        protected void TargetDead()
        {
            ClearArgoList();
            Service.AIService.DetectEnemy(this, gBattle);
        }

        /// <summary>
        /// Refills HP and removes only the first KO status. Stopping right after Remove avoids
        /// changing statusList while it is still being enumerated.
        /// </summary>
        public void RestoreHP()
        {
            currentHp = maxHp;
            state = CharState.Idle;

            # region Old Method
            foreach (var status in statusList)
            {
                if (status.status == StatusEffect.KO)
                {
                    statusList.Remove(status);
                    break;
                }
            }
            #endregion
        }

        /// <summary>
        /// A knocked-out character cannot be healed. Otherwise the result is capped at maxHp: 900 +
        /// 300 with a maximum of 1000 gives 1000.
        /// </summary>
        public void ApplyHeal(int _currentHp, int amount)
        {
            if ((status & StatusEffect.KO) == 0)
            {
                currentHp = Math.Min(maxHp, _currentHp + amount);
            }
        }

        /// <summary>
        /// The amount always changes shieldHp, but only a positive amount creates or renews the one
        /// Shield status. A second shield renews the existing entry's rounds and duration instead
        /// of adding another.
        /// </summary>
        public void ApplyShield(int amount, int round, double duration)
        {
            shieldHp += amount;

            if (amount > 0)
            {
                var existingStatus = false;
                foreach (var status in statusList)
                {
                    if (status.status == StatusEffect.Shield)
                    {
                        existingStatus = true;
                        status.RenewStatus(round, duration, 1);
                        break;
                    }
                }
                if (!existingStatus)
                {
                    var newStatus = new GStatus(status: StatusEffect.Shield, round: round, duration: duration, skillPower: 1);
                    statusList.Add(newStatus);
                }
            }
        }

        /// <summary>
        /// Only queues buffs; they leave buffList at the next Update or RemoveStatus. A soft reset
        /// keeps passive buffs. A hard reset queues every buff and every status, KO included.
        /// </summary>
        public void ClearBuffs(bool hardReset = false)
        {
            // Remove buffs
            if (!hardReset) // Battle Start
            {
                var allUnprocessedBuffs = buffList.Where(gb => gb.isPassive == false && !buffRemoveList.Contains(gb));
                buffRemoveList.AddRange(allUnprocessedBuffs);
            }
            else // Battle reset
            {
                var allUnprocessedBuffs = buffList.Where(gb => !buffRemoveList.Contains(gb));
                buffRemoveList.AddRange(allUnprocessedBuffs);
                ClearStatus(true);
            }
        }

        private void ClearStatus(bool hardReset = false)
        {
            // if(Dead but not hardReset) then don't clear
            // else [Dead and hardReset] OR [not Dead]
            if (!statusList.Any(s => s.status == StatusEffect.KO) || hardReset)
            {
                // Like ClearBuffs, this only queues; the statuses stay in the list until the next
                // flush.
                var allUnprocessedStatus = statusList.Where(gs => !statusRemoveList.Contains(gs));
                statusRemoveList.AddRange(allUnprocessedStatus);
            }
        }

        /// <summary>
        /// Called when an action step finishes. For an action state it finishes the remaining
        /// iterations, then either stays in the action state or ends the skill.
        /// </summary>
        public void IterateState()
        {
            switch (state)
            {
                case CharState.Action:
                case CharState.AnimateUltimate:
                    var prevState = state;
                    EndAction();
                    state = CharState.Idle;

                    // A counter of 0 after EndAction means a chained action has just started, or
                    // the action has frequency 0. In both cases the action state is restored and
                    // announced again.
                    if (currentActionIteration == 0)
                    {
                        state = prevState;
                        OnPropertyChanged("state");
                    }
                    else
                    {
                        // If a waiting skill was started, UseSkill has already set the action
                        // state; otherwise the character stays Idle.
                        var endSkill = EndSkill();
                        if (endSkill == false)
                        {
                            state = CharState.Idle;
                        }
                    }
                    break;

                // A dead character finishes its remaining iterations and drops its skills, without
                // any change of state.
                case CharState.Dead:
                    EndAction();
                    if (currentActionIteration != 0)
                        EndSkill();
                    break;

                default:
                    break;
            }
        }

        public void ReadyConfirmedByServer()
        {
            readyConfirmedByServer = true;
        }

        public Data GetData()
        {
            var buffCount = 0;
            // Counts first so the array is the exact size. Only valid, non-passive buffs are
            // written to the snapshot.
            for (int i = 0; i < buffList.Count; i++)
			{
                if (buffList[i].IsValid && !buffList[i].isPassive)
                    buffCount++;
			}
            Model.Battle.GBuff.Data[] buffData = new Model.Battle.GBuff.Data[buffCount];
            buffCount = 0;
            for (int i = 0; i < buffList.Count; i++)
            {
                if (buffList[i].IsValid && !buffList[i].isPassive)
                {
                    buffData[buffCount] = buffList[i].GetData();
                    buffCount++;
                }
            }

            var statusCount = 0;
            for (int i = 0; i < statusList.Count; i++)
            {
                if (statusList[i].IsValid)
                    statusCount++;
            }
            Model.Battle.GStatus.Data[] statusData = new Model.Battle.GStatus.Data[statusCount];
            statusCount = 0;
            for (int i = 0; i < statusList.Count; i++)
            {
                if (statusList[i].IsValid)
                {
                    statusData[statusCount] = statusList[i].GetData();
                    statusCount++;
                }
            }
            return new Data
            {
                maxHp = maxHp,
                currentHp = currentHp,
                shieldHp = shieldHp,
                team = team,
                position = position,
                currentSpirit = currentSpirit,
                buffData = buffData
            };
        }

        /// <summary>
        /// Scalar fields are overwritten. A buff is added only if no buff with its id exists yet,
        /// so existing buffs keep their own state.
        /// </summary>
        public void SetData(Data _status)
        {
            maxHp = _status.maxHp;
            currentHp = _status.currentHp;
            shieldHp = _status.shieldHp;
            team = _status.team;
            position = _status.position;
            currentSpirit = _status.currentSpirit;

            if (_status.buffData != null)
            {
                for (int i = 0; i < _status.buffData.Length; i++)
                {
                    bool found = false;
                    foreach (var buff in buffList)
                    {
                        if (buff.buffId == _status.buffData[i].buffId)
                        {
                            found = true;
                        }
                        if (found)
                            break;
                    }

                    if (!found)
                    {
                        Model.Battle.CfgBuff cf = Service.BattleService.GetBuffFromId(_status.buffData[i].buffId);
                        Model.Battle.GBuff gb = new Model.Battle.GBuff(cf, _status.buffData[i].basePower, _status.buffData[i].stack, 1);

                        gb.SetData(_status.buffData[i]);

                        // Adding the buff runs OnBuffListChanged, which also adds its linked
                        // status and icons. Restoring buffs before statuses lets the status loop
                        // below find those statuses and not add them twice.
                        buffList.Add(gb);
                    }
                }
            }

            if (_status.statusData != null)
            {
                for (int i = 0; i < _status.statusData.Length; i++)
                {
                    bool found = false;
                    foreach (var status in statusList)
                    {
                        // Statuses are matched by their flag value, so at most one restored entry
                        // per flag is added.
                        if (status.status == _status.statusData[i].status)
                        {
                            found = true;
                        }
                        if (found)
                            break;
                    }

                    if (!found)
                    {
                        Model.Battle.GStatus gs = new Model.Battle.GStatus(_status.statusData[i].status, _status.statusData[i].remainingRound, _status.statusData[i].potency, 1);
                        gs.SetData(_status.statusData[i]);

                        statusList.Add(gs);
                    }
                }
            }
        }

        public void GetStolenSpirit()
        {
            // Adds one spiritValue, capped at 1: 0.9 becomes 1.0.
            currentSpirit = Mathf.Clamp(currentSpirit + spiritValue, 0, 1);
        }

        public void Leaving()
        {
            state = CharState.Leaving;
        }

        public void Victory()
        {
            state = CharState.Victory;
        }

        /// <summary>
        /// Confusion picks a new random target from a System.Random seeded from the random stream
        /// for objectId. An empty team list makes ElementAt throw.
        /// </summary>
        private void ConfuseRandomize(ActionPos originalPositions)
        {
            var random = new System.Random((int)(Service.RandomService.NextDouble(objectId) * int.MaxValue));
            var enemyTeam = (team == Team.TeamA) ? _gBattle.teamBList : _gBattle.teamAList;
            var allyTeam = (team == Team.TeamA) ? _gBattle.teamAList : _gBattle.teamBList;
            // All three indices are drawn every time, whichever case applies. UsrSel picks from
            // the whole characterList, allies included. Any other position keeps the current
            // target. SetTarget still routes a same-team choice to allyTarget.
            int enemyIndex = random.Next(enemyTeam.Count());
            int allyIndex = random.Next(allyTeam.Count());

            int randomIndex = random.Next(_gBattle.characterList.Count);

            switch (originalPositions)
            {
                case ActionPos.UsrSel:
                    SetTarget(_gBattle.characterList[randomIndex]);
                    break;
                case ActionPos.UsrSelOpp:
                    SetTarget(enemyTeam.ElementAt(enemyIndex));
                    break;
                case ActionPos.UsrSelAlly:
                    SetTarget(allyTeam.ElementAt(allyIndex));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Queues only the first status whose flag equals the buff's configured status; it is
        /// removed at the next flush.
        /// </summary>
        private void RemoveAssociatedStatus(GBuff buff)
        {
            // If buff is associated with a status, remove that status
            if (buff.cfgBuff.status != StatusEffect.None && buff.cfgBuff.status != StatusEffect.Nil)
            {
                // Remove the status being used by this buff
                var s = statusList.FirstOrDefault(gs => gs.status == buff.cfgBuff.status);
                if (s != null && !statusRemoveList.Contains(s))
                {
                    statusRemoveList.Add(s);
                }
            }
        }

        private void AddAssociatedStatus(GBuff buff)
        {
            // If buff is associated with a status, add that status
            if (buff.cfgBuff.status != StatusEffect.Nil)
            {
                // A buff configured with None works as a cleanse: it queues every status, but
                // nothing is queued while the character holds KO.
                if (buff.cfgBuff.status == StatusEffect.None)
                {
                    ClearStatus();
                }
                else 
                {
                    // Confusion switches on the AI only for a character that has none, and records
                    // that, so removing the status later can switch it off again.
                    if ((buff.cfgBuff.status & StatusEffect.Confuse) > 0 && aiController == null)
                    {
                        ActivateAI();
                        wasHuman = true;
                    }

                    // If invalid status
                    if ((buff.cfgBuff.status & StatusEffect.Negate) > 0)
                    {
                        // A status carrying the Negate bit is created with 0 rounds and 0 duration
                        // instead of the buff's configured timing.
                        statusList.Add(new GStatus(buff.cfgBuff.status, 0, 0, 1));
                    }
                    else    // Else, status is guaranteed to be valid
                    {
                        statusList.Add(new GStatus(buff.cfgBuff.status, buff.cfgBuff.round, buff.cfgBuff.duration, 1));
                    }
                }
            }           
        }

        /// <summary>
        /// Lowers the count for each icon the buff maps to. A key that is missing throws, so every
        /// removal must match an earlier add for the same item.
        /// </summary>
        private void RemoveAssociatedIcons(GBuff buff)
        {
            // Calcs to obtain what icons are associated with this buff
            var rawIcons = Service.BattleService.CalcBuffIcons(buff);

            foreach (var icon in rawIcons)
            {
                if (!renderedBuffStatusDict.ContainsKey(icon.Key))
                {
                    throw new Exception("Trying to remove key but it doesn't exist");
                }
                else
                {
                    renderedBuffStatusDict[icon.Key] -= icon.Value;
                    if (renderedBuffStatusDict[icon.Key] <= 0)
                        renderedBuffStatusDict.Remove(icon.Key);
                }
            }
        }

        private void RemoveAssociatedIcons(GStatus status)
        {
            var rawIcons = Service.BattleService.CalcStatusIcons(status);

            foreach (var icon in rawIcons)
            {
                if (!renderedBuffStatusDict.ContainsKey(icon.Key))
                {
                    throw new NullReferenceException("Trying to remove key but it doesn't exist");
                }
                else
                {
                    renderedBuffStatusDict[icon.Key] -= icon.Value;
                    if (renderedBuffStatusDict[icon.Key] <= 0)
                        renderedBuffStatusDict.Remove(icon.Key);
                }
            }
        }

        /// <summary>
        /// A new key takes the icon's full value. An existing key is raised by value minus
        /// originalStack: a count of 3, a value of 4 and an old stack of 3 give 4.
        /// </summary>
        private void AddAssociatedIcons(GBuff buff, int originalStack = 0)
        {
            var tempPosBuffStatusList = new List<string>();
            var tempNegBuffStatusList = new List<string>();
            //Calcs to obtain what icons are associated with this buff
            var rawIcons = Service.BattleService.CalcBuffIcons(buff);

            //Add or adjust count for represented icons
            foreach (var icon in rawIcons)
            {
                if (!renderedBuffStatusDict.ContainsKey(icon.Key))
                    renderedBuffStatusDict.Add(icon.Key, icon.Value);
                else
                {
                    renderedBuffStatusDict[icon.Key] += icon.Value - originalStack;
                }

                //Determine whether this status is a buff or debuff, and classify it as such. Sloppy.
                if (icon.Key.Contains("up"))
                {
                    tempPosBuffStatusList.Add(icon.Key);
                }
                else if (icon.Key.Contains("down"))
                {
                    tempNegBuffStatusList.Add(icon.Key);
                }
            }

            //Set whole icon lists to their respective temp list.

            renderedPosBuffStatusList = tempPosBuffStatusList;
            // Both lists are replaced with only this buff's icons, not merged with those of other
            // buffs.
            renderedNegBuffStatusList = tempNegBuffStatusList;
        }

        private void AddAssociatedIcons(GStatus status)
        {
            // Status icons are counted in the same dictionary as buff icons, so a key shared by
            // both is removed only once both sides have lowered its count.
            var rawIcons = Service.BattleService.CalcStatusIcons(status);

            foreach (var icon in rawIcons)
            {
                if (!renderedBuffStatusDict.ContainsKey(icon.Key))
                    renderedBuffStatusDict.Add(icon.Key, icon.Value);
                else
                {
                    renderedBuffStatusDict[icon.Key] += icon.Value;
                }
            }
            //Statuses are always bad
            renderedNegBuffStatusList.AddRange(rawIcons.Keys.ToList());
        }

        /// <summary>
        /// Drops the running skill and the waiting one together and returns to Idle. No iteration
        /// or trigger runs.
        /// </summary>
        public void StopAction()
        {
            currentSkill = null;
            currentAction = null;
            nextSkill = null;

            state = CharState.Idle;
        }

        public void UpdateAuto()
        {
            // Team B is always automatic. Team A follows the "Auto Battle" player preference,
            // where any value above 0 means automatic.
            if (team == Team.TeamB || PlayerPrefs.GetInt("Auto Battle", 0) > 0)
            {
                autoMode = true;
            }
            else
            {
                autoMode = false;
            }
        }

        public void TryTriggerUltimate()
        {
            // A dead character or an ultimate that cannot be used yet does nothing.
            if (state == CharState.Dead || !ultimateSkill.canUse)
            {
                return;
            }
            TriggerUltimate();
        }

        public void TriggerUltimate()
        {
            // Each ultimate gets a fresh seed. Setting the battle's waiting ultimate to null ends
            // any wait for it.
            ProcUltimate(Service.RandomService.RandomSeed());
            gBattle.AnimateUltimate(this);
            gBattle.SetUltimateWaiting(null);

            OnPropertyChanged("ultimateTriggered");
        }

        public float DistanceFromCharacter(GCharacter c)
        {
            // Returns 0 for itself and for centres closer than 0.1 apart, where the ray direction
            // would be close to zero.
            if(ReferenceEquals(c, this)) {
                return 0;
            }
            var distance = int.MaxValue + 0.0f;
            
            if((c.physicalPos - physicalPos).magnitude < 0.1f)
                {
                    return 0;
                }
            Ray ray = new Ray(physicalPos, (c.physicalPos - physicalPos));

            RaycastHit hitInfo;

            // The ray aims at the other character's centre and stops at its collider surface.
            // Centres 400 apart with a collider 60 deep give about 340, inside the 390 cross
            // radius. If the ray misses within 50000, the result stays at int.MaxValue, which
            // fails every distance check.
            if (c.collider.Raycast(ray, out hitInfo, 50000))
            {
                distance = Vector3.Distance(physicalPos, hitInfo.point);
            }

            return distance;
        }

        public float Speed()
        {
            // Base speed plus the spd of every valid buff, with no cap.
            var charSpeed = character.stat.spd;
            foreach (var buff in buffList)
            {
                if (buff.IsValid)
                    charSpeed += buff.stat.spd;
            }
            return charSpeed;
        }

        public void StoppingHidden()
        {
            stoppingHidden = true;
        }
        #endregion Helper methods

        #region Data classes
        /// <summary>
        /// Plain snapshot of a character for serialization. GetData builds it and SetData applies
        /// it back, and Serialize and Deserialize convert it to and from Json.NET text.
        /// </summary>
        [Serializable]
        public class Data
        {
            public int maxHp;
            public int currentHp;
            public int shieldHp;
            public Team team;
            public int position;
            public float currentSpirit;
            public Model.Battle.GBuff.Data[] buffData;
            public Model.Battle.GStatus.Data[] statusData;

            // constructor
            public Data()
            {

            }

            // string serialize
            public static string Serialize(Data _data)
            {
                return JsonConvert.SerializeObject(_data).ToString();
            }
            public static Data Deserialize(string _dataString)
            {
                return JsonConvert.DeserializeObject<Data>(_dataString);
            }
        }
        #endregion Data classes
    }
}
