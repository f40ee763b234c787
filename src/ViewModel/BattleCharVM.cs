/*
 * Bridges one battle combatant's model object to its 3D view: it mirrors the character's state,
 * status, targets, HP and current action into notifying properties, spawns one ship view per unit
 * in a ship stack, and feeds the view's transform back into the model. Construction reads a
 * Parameters bundle and stores the battle. ChangeCharacter then binds every mirrored model
 * property and builds the ship views, and ChangeAvatar repeats that for a new character after
 * clearing all bindings. Each frame, Update accumulates time and, once per interval, copies the
 * first ship view's position and axes into the character, runs its update and AI, and recomputes
 * the engine flag. The static attackingVMs list is shared by every instance and drives the battle
 * loop sound.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Model.Character;
using Model.Battle;
using Model;
using Model.Item;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq.Expressions;

namespace ViewModel
{
    /// <summary>
    /// The attribute ties this view model to BattleCharView. One instance exists per combatant, and
    /// all of them resolve each other through VMManager to find targets, area-of-effect victims and
    /// spirit stealers.
    /// </summary>
    [ViewModel(typeof(View.BattleCharView))]
    public class BattleCharVM : BaseVM
    {
        /// <summary>
        /// Shared by every instance. A view model joins when it is alive, its target is alive and
        /// it is within battleRange, and it leaves only in Close. While the list is non-empty and
        /// the game state is Active, Update keeps the battle loop sound playing.
        /// </summary>
        private static List<BattleCharVM> attackingVMs = new List<BattleCharVM>();

        #region properties
        private GCharacter _character;
        private GBattle _battle;

        /// <summary>
        /// One CharVM per unit in a ship stack, built in OnOldCharacterLeft. Index 0 is the view
        /// whose transform Update and the cross and line shape filters read.
        /// </summary>
        private CharVM[] _charVms;
        private CharUIVM _charUIVm;

        /// <summary>
        /// Cached view models of the character's opponent and ally targets, refreshed by
        /// UpdateTarget and UpdateTargetAlly. actionTargetVMList returns them for the user-selected
        /// positions.
        /// </summary>
        public BattleCharVM targetVm;
        public BattleCharVM targetAllyVm;

        /// <summary>
        /// Count and size start at 1 until OnOldCharacterLeft reads the real stack count and model
        /// size from a ship.
        /// </summary>
        private int _count = 1;
        private double _size = 1;
        private int _star;

        private bool _stunned;
        private bool _confused;

        /// <summary>
        /// Mirrors the character's explosionOverride through a binding made in ChangeCharacter.
        /// </summary>
        private string _explosionOverride = string.Empty;

        private bool _highlight;

        /// <summary>
        /// Its setter raises no change notification; Update rewrites it once per AI interval.
        /// </summary>
        private float _distFromTarget;

        private bool _engineOn;

        private bool _isInMainTeam;
        #endregion

        #region forwarded Variables
        /// <summary>
        /// These mirror the character's own values. Each is filled by a binding set up in
        /// ChangeCharacter or by UpdateAction, so views can listen on this object instead of the
        /// model.
        /// </summary>
        private CharState _state;
        private StatusEffect _status;
        private Team _team;
        private int _position;
        private int _frequency;

        private GCharacter _target;
        private GCharacter _targetAlly;

        private string _animation;
        private string _nextAnimation;

        private bool _missed;
        private bool _hurted;
        private int _characterCurrentHP;
        private int _characterMaxHP;
        private bool _critted;

        private bool _isTargetedByMain;

        private GameState _gameState;
        private GameState _prevGameState;
        private ActionPos _actionPos;

        private string _pName;
        private bool _isUltimateProjectile;
        private List<string> _sName;
        private string _eName;
        private float _pSpeed;
        private bool _pWait;
        private bool _pFromSelf;
        private bool _pToSelf;

        private bool _attackedByMain;

        private string _pFromPos;
        private string _pToPos;
        private List<bool> _sSelf;
        private List<string> _sPos;
        #endregion
        private GCharacter mainCharacter;

        /// <summary>
        /// Derived in ChangeCharacter from the basic skill's range. It is compared with the target
        /// distance both for the engine flag and for joining attackingVMs.
        /// </summary>
        private float _battleRange;
        private string _atkEfect;
        private string _atkHit;
        /// <summary>
        /// Grows in Update while the battle's game state is anything other than Active.
        /// </summary>
        private float _timeWithoutUltimate;

        private BattleCharVM _spiritStealerVM;
        private List<GCharacter> spiritStealerList = new List<GCharacter>();

        /// <summary>
        /// Collects every binding made against the current character, so ChangeCharacter can remove
        /// them all with one Unbind before switching.
        /// </summary>
        PropertyChangedEventHandler characterHandler;
        /// <summary>
        /// Holds the bindings on the battle's gameState. ChangeAvatar replaces this handler rather
        /// than adding to it.
        /// </summary>
        PropertyChangedEventHandler gBattleHandler;
        /// <summary>
        /// Looked up once in the constructor as the open AudioVM playing the battle loop clip.
        /// Update only ever switches it on.
        /// </summary>
        AudioVM battleLoopAudioVm;
        public BattleCharVM(VMBundle parameterBundle = null) : base(parameterBundle)
        {
            // battle is assigned before ChangeCharacter so it is in place while the ship views are
            // built. The two gameState bindings then mirror the value and reset the AI timer on
            // every change.
            Parameters p = parameterBundle.Read<Parameters>();
            battle = p.battle;
            ChangeCharacter(p.character);
            gBattleHandler += this.BindValue<GBattle, GameState>(character.gBattle, b => b.gameState, () => gameState);
            gBattleHandler += this.Bind(character.gBattle, b => b.gameState, UpdateGameState);

            battleLoopAudioVm = VMManager.ResolveSingle<AudioVM>(e => !e.closed && e.bgm == "sfx battle loop");
        }

        /// <summary>
        /// accumulatedTime starts equal to the interval, so the first Update with any positive
        /// frame time already exceeds it. For example, 0.2 + 0.016 = 0.216 &gt; 0.2, so the AI runs
        /// on the first frame.
        /// </summary>
        float accumulatedTime = 0.2f;
        float evaluateAIInteval = 0.2f;
        /// <summary>
        /// Restarting the timer on each game state change delays the next AI evaluation by a full
        /// interval.
        /// </summary>
        private void UpdateGameState()
        {
            accumulatedTime = 0f;
        }

        public GCharacter character
        {
            get { return _character; }
            set { SetProperty(ref _character, value, () => character); }
        }
        public GBattle battle
        {
            get { return _battle; }
            set { SetProperty(ref _battle, value, () => battle); }
        }
        public CharVM[] charVms
        {
            get { return _charVms; }
            private set { SetProperty(ref _charVms, value, () => charVms); }
        }
        public CharUIVM charUIVm
        {
            get { return _charUIVm; }
            private set { SetProperty(ref _charUIVm, value, () => charUIVm); }
        }

        public int count
        {
            get { return _count; }
            private set { SetProperty(ref _count, value, () => count); }
        }
        public double size
        {
            get { return _size; }
            private set { SetProperty(ref _size, value, () => size); }
        }
        public int star
        {
            get { return _star; }
            private set { SetProperty(ref _star, value, () => star); }
        }
        public bool stunned
        {
            get { return _stunned; }
            private set { SetProperty(ref _stunned, value, () => stunned); }
        }
        public bool confused
        {
            get { return _confused; }
            private set { SetProperty(ref _confused, value, () => confused); }
        }

        public string explosionOverride
        {
            get { return _explosionOverride; }
            private set { SetProperty(ref _explosionOverride, value, () => explosionOverride); }
        }

        public bool highlight
        {
            get { return _highlight; }
            private set { SetProperty(ref _highlight, value, () => highlight); }
        }

        public float distFromTarget
        {
            get { return _distFromTarget; }
            private set { _distFromTarget = value; }
        }

        public bool engineOn
        {
            get { return _engineOn; }
            private set { SetProperty(ref _engineOn, value, () => engineOn); }
        }

        /// <summary>
        /// Resolves, on each read, the view models hit by the character's current action. It
        /// returns null when there is no action, for Stage, and for any position not listed. The
        /// team-wide cases keep only active characters. The user-selected cases return a
        /// one-element array holding the cached target view model, which may itself be null.
        /// </summary>
        public IEnumerable<BattleCharVM> actionTargetVMList
        {
            get
            {
                if (character.currentAction != null)
                {
                    // Opponent circles are centred on the current target, falling back to the
                    // caster when there is none. Every other shape is measured from the caster.
                    GCharacter refChar = target;

                    switch (character.currentAction.position)
                    {
                        case ActionPos.All:
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive));
                        case ActionPos.AllAlly:
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.team == character.team && vm.character.isActive));
                        case ActionPos.AllOpp:
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.team != character.team && vm.character.isActive));
                        case ActionPos.Self:
                            return new[] { this };
                        case ActionPos.UsrSelAlly:
                            return new[] { targetAllyVm };
                        case ActionPos.UsrSelOpp:
                            return new[] { targetVm };
                        case ActionPos.UsrSel:
                            return new[] { targetVm };
                        case ActionPos.Stage:
                            return null;

                        // Circle1 keeps active allies within 780 units of the caster, and Circle2
                        // keeps those within 325.
                        case ActionPos.AllyAllCircle1:
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive && vm.character.team == character.team && character.DistanceFromCharacter(vm.character) <= 780f));
                        case ActionPos.AllySameTypeCircle1:
                            // The same-type test passes in three cases: the ally's class equals
                            // the caster's; OR-ing Battleship into the ally's class gives the
                            // caster's class; or the ally's class equals the caster's class with
                            // bit 16 set.
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive && vm.character.team == character.team && (vm.character.classType == character.classType || (vm.character.classType | CharacterClass.Battleship) == character.classType || (int)vm.character.classType == ((int)character.classType | 16)) && character.DistanceFromCharacter(vm.character) <= 780f));
                        case ActionPos.AllyAllCircle2:
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive && vm.character.team == character.team && character.DistanceFromCharacter(vm.character) <= 325f));
                        case ActionPos.AllySameTypeCircle2:
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive && vm.character.team == character.team && (vm.character.classType == character.classType || (vm.character.classType | CharacterClass.Battleship) == character.classType || (int)vm.character.classType == ((int)character.classType | 16)) && character.DistanceFromCharacter(vm.character) <= 325f));
                        // Cross shapes project the offset between the two first ship views onto
                        // the caster's right and forward axes. A unit qualifies when either
                        // component is under 20 units, which means it lies near one of the two
                        // axis lines through the caster. Example: an ally 15 units right and 300
                        // ahead has a right component of 15 and is inside, within the 910 cap.
                        case ActionPos.AllySameTypeCross:
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive && vm.character.team == character.team && (vm.character.classType == character.classType || (vm.character.classType | CharacterClass.Battleship) == character.classType || (int)vm.character.classType == ((int)character.classType | 16)) && character.DistanceFromCharacter(vm.character) <= 910f &&
                                                                             (Vector3.Project(vm.charVms[0].view.transform.position - charVms[0].view.transform.position, charVms[0].view.transform.right).magnitude < 20f || Vector3.Project(vm.charVms[0].view.transform.position - charVms[0].view.transform.position, charVms[0].view.transform.forward).magnitude < 20f)));
                        // This cross uses the same 20-unit axis test as above, but only reaches
                        // 221 units and ignores class.
                        case ActionPos.AllyAllCross:
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive && vm.character.team == character.team && character.DistanceFromCharacter(vm.character) <= 221f &&
                                                                             (Vector3.Project(vm.charVms[0].view.transform.position - charVms[0].view.transform.position, charVms[0].view.transform.right).magnitude < 20f || Vector3.Project(vm.charVms[0].view.transform.position - charVms[0].view.transform.position, charVms[0].view.transform.forward).magnitude < 20f)));
                        // Line shapes keep only the right-axis check. A unit counts when it is
                        // within 20 units sideways of the caster's forward line, up to 910 units
                        // away.
                        case ActionPos.AllySameTypeLine:
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive && vm.character.team == character.team && (vm.character.classType == character.classType || (vm.character.classType | CharacterClass.Battleship) == character.classType || (int)vm.character.classType == ((int)character.classType | 16)) && character.DistanceFromCharacter(vm.character) <= 910f &&
                                                                             Vector3.Project(vm.charVms[0].view.transform.position - charVms[0].view.transform.position, charVms[0].view.transform.right).magnitude < 20f));
                        case ActionPos.AllyAllLine:
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive && vm.character.team == character.team && character.DistanceFromCharacter(vm.character) <= 910f &&
                                                                             Vector3.Project(vm.charVms[0].view.transform.position - charVms[0].view.transform.position, charVms[0].view.transform.right).magnitude < 20f));

                        // Unlike the ally circles, distance here is taken from refChar, and the !=
                        // team filter lets only opponents pass.
                        case ActionPos.OppAllCircle1:
                            if (refChar == null) refChar = character;
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive && vm.character.team != character.team && refChar.DistanceFromCharacter(vm.character) <= 780f));
                        case ActionPos.OppSameTypeCircle1:
                            if (refChar == null) refChar = character;
                            // The class comparison still uses the caster's class, not the
                            // target's, even though the circle is centred on the target.
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive && vm.character.team != character.team && (vm.character.classType == character.classType || (vm.character.classType | CharacterClass.Battleship) == character.classType || (int)vm.character.classType == ((int)character.classType | 16)) && refChar.DistanceFromCharacter(vm.character) <= 780f));
                        case ActionPos.OppAllCircle2:
                            if (refChar == null) refChar = character;
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive && vm.character.team != character.team && refChar.DistanceFromCharacter(vm.character) <= 325f));
                        case ActionPos.OppSameTypeCircle2:
                            if (refChar == null) refChar = character;
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive && vm.character.team != character.team && (vm.character.classType == character.classType || (vm.character.classType | CharacterClass.Battleship) == character.classType || (int)vm.character.classType == ((int)character.classType | 16)) && refChar.DistanceFromCharacter(vm.character) <= 325f));
                        // Opponent cross and line shapes ignore refChar and measure from the
                        // caster: 390 units for crosses and 910 for lines, with the same 20-unit
                        // axis test.
                        case ActionPos.OppSameTypeCross:
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive && vm.character.team != character.team && (vm.character.classType == character.classType || (vm.character.classType | CharacterClass.Battleship) == character.classType || (int)vm.character.classType == ((int)character.classType | 16)) && character.DistanceFromCharacter(vm.character) <= 390f &&
                                                                            (Vector3.Project(vm.charVms[0].view.transform.position - charVms[0].view.transform.position, charVms[0].view.transform.right).magnitude < 20f || Vector3.Project(vm.charVms[0].view.transform.position - charVms[0].view.transform.position, charVms[0].view.transform.forward).magnitude < 20f)));
                        case ActionPos.OppAllCross:
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive && vm.character.team != character.team && character.DistanceFromCharacter(vm.character) <= 390f &&
                                                                             (Vector3.Project(vm.charVms[0].view.transform.position - charVms[0].view.transform.position, charVms[0].view.transform.right).magnitude < 20f || Vector3.Project(vm.charVms[0].view.transform.position - charVms[0].view.transform.position, charVms[0].view.transform.forward).magnitude < 20f)));
                        case ActionPos.OppSameTypeLine:
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive && vm.character.team != character.team && (vm.character.classType == character.classType || (vm.character.classType | CharacterClass.Battleship) == character.classType || (int)vm.character.classType == ((int)character.classType | 16)) && character.DistanceFromCharacter(vm.character) <= 910f &&
                                                                             Vector3.Project(vm.charVms[0].view.transform.position - charVms[0].view.transform.position, charVms[0].view.transform.right).magnitude < 20f));
                        case ActionPos.OppAllLine:
                            return VMManager.ResolveMult<BattleCharVM>(vm => (vm.character.isActive && vm.character.team != character.team && character.DistanceFromCharacter(vm.character) <= 910f &&
                                                                             Vector3.Project(vm.charVms[0].view.transform.position - charVms[0].view.transform.position, charVms[0].view.transform.right).magnitude < 20f));

                        default:
                            return null;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        public bool isInMainTeam
        {
            get { return _isInMainTeam; }
            set { SetProperty(ref _isInMainTeam, value, () => isInMainTeam); }
        }

        public CharState state
        {
            get { return _state; }
            set { SetProperty(ref _state, value, () => state); }
        }
        public StatusEffect status
        {
            get { return _status; }
            set { SetProperty(ref _status, value, () => status); }
        }
        public Team team
        {
            get { return _team; }
            set { SetProperty(ref _team, value, () => team); }
        }
        public int position
        {
            get { return _position; }
            set { SetProperty(ref _position, value, () => position); }
        }
        public int frequency
        {
            get { return _frequency; }
            set { SetProperty(ref _frequency, value, () => frequency); }
        }

        public GCharacter target
        {
            get { return _target; }
            set { SetProperty(ref _target, value, () => target); }
        }
        public GCharacter targetAlly
        {
            get { return _targetAlly; }
            set { SetProperty(ref _targetAlly, value, () => targetAlly); }
        }

        public string animation
        {
            get { return _animation; }
            set { SetProperty(ref _animation, value, () => animation); }
        }
        public string nextAnimation
        {
            get { return _nextAnimation; }
            set { SetProperty(ref _nextAnimation, value, () => nextAnimation); }
        }

        public bool missed
        {
            get { return _missed; }
            set { SetProperty(ref _missed, value, () => missed); }
        }
        public bool hurted
        {
            get { return _hurted; }
            set { SetProperty(ref _hurted, value, () => hurted); }
        }
        public int characterCurrentHP
        {
            get { return _characterCurrentHP; }
            set { SetProperty(ref _characterCurrentHP, value, () => characterCurrentHP); }
        }
        public int characterMaxHP
        {
            get { return _characterMaxHP; }
            set { SetProperty(ref _characterMaxHP, value, () => characterMaxHP); }
        }
        public bool critted
        {
            get { return _critted; }
            set { SetProperty(ref _critted, value, () => critted); }
        }

        public bool isTargetedByMain
        {
            get { return _isTargetedByMain; }
            set { SetProperty(ref _isTargetedByMain, value, () => isTargetedByMain); }
        }

        /// <summary>
        /// The previous value is copied before SetProperty on every assignment, so assigning the
        /// same state twice leaves prevGameState equal to the current state.
        /// </summary>
        public GameState gameState
        {
            get { return _gameState; }
            set { _prevGameState = _gameState; SetProperty(ref _gameState, value, () => gameState); }
        }

        public GameState prevGameState
        {
            get { return _prevGameState; }
        }

        public ActionPos actionPos
        {
            get { return _actionPos; }
            set { SetProperty(ref _actionPos, value, () => actionPos); }
        }

        public string pName
        {
            get { return _pName; }
            set { SetProperty(ref _pName, value, () => pName); }
        }
        public bool isUltimateProjectile
        {
            get { return _isUltimateProjectile; }
            set { SetProperty(ref _isUltimateProjectile, value, () => isUltimateProjectile); }
        }
        public List<string> sName
        {
            get { return _sName; }
            set { SetProperty(ref _sName, value, () => sName); }
        }
        public string eName
        {
            get { return _eName; }
            set { SetProperty(ref _eName, value, () => eName); }
        }
        public float pSpeed
        {
            get { return _pSpeed; }
            set { SetProperty(ref _pSpeed, value, () => pSpeed); }
        }
        public bool pWait
        {
            get { return _pWait; }
            set { SetProperty(ref _pWait, value, () => pWait); }
        }
        public bool pFromSelf
        {
            get { return _pFromSelf; }
            set { SetProperty(ref _pFromSelf, value, () => pFromSelf); }
        }
        public bool pToSelf
        {
            get { return _pToSelf; }
            set { SetProperty(ref _pToSelf, value, () => pToSelf); }
        }

        public bool attackedByMain
        {
            get { return _attackedByMain; }
            set { SetProperty(ref _attackedByMain, value, () => attackedByMain); }
        }

        public string pFromPos
        {
            get { return _pFromPos; }
            set { SetProperty(ref _pFromPos, value, () => pFromPos); }
        }
        public string pToPos
        {
            get { return _pToPos; }
            set { SetProperty(ref _pToPos, value, () => pToPos); }
        }
        public List<bool> sSelf
        {
            get { return _sSelf; }
            set { SetProperty(ref _sSelf, value, () => sSelf); }
        }
        public List<string> sPos
        {
            get { return _sPos; }
            set { SetProperty(ref _sPos, value, () => sPos); }
        }

        public float battleRange
        {
            get { return _battleRange; }
            set { SetProperty(ref _battleRange, value, () => battleRange); }
        }

        public string atkEfect
        {
            get { return _atkEfect; }
            set { SetProperty(ref _atkEfect, value, () => atkEfect); }
        }

        public string atkHit
        {
            get { return _atkHit; }
            set { SetProperty(ref _atkHit, value, () => atkHit); }
        }

        public float timeWithoutUltimate
        {
            get { return _timeWithoutUltimate; }
            set { SetProperty(ref _timeWithoutUltimate, value, () => timeWithoutUltimate); }
        }

        /// <summary>
        /// Assigning the same view model again still raises the change notification, so listeners
        /// see each repeated steal.
        /// </summary>
        public BattleCharVM spiritStealerVM
        {
            get { return _spiritStealerVM; }
            set
            {
                if (value == spiritStealerVM)
                {
                    OnPropertyChanged(() => spiritStealerVM);
                }
                else
                {
                    SetProperty(ref _spiritStealerVM, value, () => spiritStealerVM);
                }
            }
        }

        /// <summary>
        /// Removing itself from the shared list stops a closed view model from keeping the battle
        /// loop sound alive.
        /// </summary>
        public override void Close()
        {
            base.Close();
            if (attackingVMs.Contains(this))
                attackingVMs.Remove(this);
        }

        /// <summary>
        /// Releases the old character's bindings and ship views, then binds the new character.
        /// battleRange is the basic skill's range times rangeMult times 13; for example, range 30
        /// and rangeMult 1.0 give 390. Target fields are not pulled here and update only when the
        /// character next reports a target change.
        /// </summary>
        public void ChangeCharacter(GCharacter character)
        {
            bool previousCharacterAvailable = this.character != null;
            if (previousCharacterAvailable)
            {
                Unbind(this.character, characterHandler);
                characterHandler = null;
                // The old ship views are closed here, and OnOldCharacterLeft replaces the array
                // only when the new character is a ship.
                foreach (var charVM in charVms) charVM.Close();
            }

            battleRange = (float)(character.basicSkill.gAction.cfgBattleAction.range * character.rangeMult * 13 * 1);

            // Bind runs the given method when the named model property changes. BindValue copies
            // the model value into the named property of this object.
            characterHandler += this.Bind(character, c => c.state, UpdateState);
            characterHandler += this.Bind(character, c => c.target, UpdateTarget);
            characterHandler += this.Bind(character, c => c.allyTarget, UpdateTargetAlly);
            characterHandler += this.BindValue(character, c => c.position, () => position);
            characterHandler += this.BindValue(character, c => c.team, () => team);
            characterHandler += this.BindValue(character, c => c.currentHp, () => characterCurrentHP);
            characterHandler += this.BindValue(character, c => c.maxHp, () => characterMaxHP);
            characterHandler += this.BindValue(character, c => c.highlight, () => highlight);

            // For missed, hurted and critted only the change notification is forwarded; their
            // backing fields are not written here.
            characterHandler += this.Bind(character, c => c.missed, () =>
             {
                 OnPropertyChanged(() => missed);
             });
            characterHandler += this.Bind(character, c => c.hurted, () =>
             {
                 OnPropertyChanged(() => hurted);
             });
            characterHandler += this.Bind(character, c => c.critted, () =>
             {
                 OnPropertyChanged(() => critted);
             });
            characterHandler += this.Bind(character, c => c.currentAction, UpdateAction);

            characterHandler += this.Bind(character, c => c.spiritStealer, UpdateSpiritStealer);
            characterHandler += this.Bind(character, c => c.ultimateTriggered, UltimateTrigger);

            characterHandler += this.Bind(character, c => c.status, UpdateStatus);
            characterHandler += this.BindValue(character, c => c.explosionOverride, () => explosionOverride);

            // This must come before UpdateState, UpdateStatus and OnOldCharacterLeft, which all
            // read this.character.
            this.character = character;

            UpdateState();
            UpdateStatus();
            // Ship models are spawned here for the current character.
            OnOldCharacterLeft();
        }

        /// <summary>
        /// The view model and the model reference are refreshed together, so actionTargetVMList and
        /// Update agree on the target.
        /// </summary>
        private void UpdateTarget()
        {
            targetVm = VMManager.ResolveSingle<BattleCharVM>(e => e.character == character.target);
            target = character.target;
        }
        private void UpdateTargetAlly()
        {
            targetAlly = character.allyTarget;
            targetAllyVm = VMManager.ResolveSingle<BattleCharVM>(e => e.character == targetAlly);
        }

        /// <summary>
        /// The death sound plays only on the transition into Dead, because state still holds the
        /// previous mirrored value at the comparison. The backing field is then written directly,
        /// and the notification is raised even when the value did not change.
        /// </summary>
        void UpdateState()
        {
            // play explosion sound when die
            if (state != character.state && character.state == CharState.Dead)
            {
                AppVM.PlaySfx("sfx battle fleet explo");
            }

            _state = character.state;
            OnPropertyChanged(() => state);
        }

        void UpdateStatus()
        {
            // Stunned maps to stunned and Confuse to confused. Other flags reach only status.
            stunned = (int)(character.status & StatusEffect.Stunned) > 0;
            confused = (int)(character.status & StatusEffect.Confuse) > 0;
            // The backing field is written directly, so status listeners are notified on every
            // call, after stunned and confused are already set.
            _status = character.status;
            OnPropertyChanged(() => status);
        }

        /// <summary>
        /// For ships only, this reads the stack size and count and looks up the star rating by the
        /// ship's config id. It then loads the body prefab from the Ships resources folder and
        /// creates one CharVM per unit, all sharing the same template. Example: countCurrent 3
        /// gives three CharVMs. Other character kinds leave the ship fields and charVms untouched.
        /// </summary>
        public void OnOldCharacterLeft()
        {
            if (character is GShip)
            {
                GShip s = (GShip)character;
                size = s.usrShip.size;
                count = s.countCurrent;

                CfgShip cfgShip = RepositoryDao<CfgShip>.Get(s.usrShip.cfgThingId);
                star = cfgShip.star;

                string prefab = BodyPrefab();
                GameObject template = (GameObject)UnityEngine.Resources.Load("05_Prefabs/Ships/" + prefab);

                charVms = new CharVM[count];
                for (int i = 0; i < charVms.Length; ++i)
                {
                    VMBundle b = new VMBundle();
                    CharVM.Parameters p = new CharVM.Parameters() { avatar = character, prefab = template, prefabName = prefab };
                    b.Write(p);
                    charVms[i] = CreateViewModel<CharVM>(b);
                }

                atkEfect = s.atkEfect;
                atkHit = s.atkHit;
            }
        }

        /// <summary>
        /// On TeamB a ship uses the second model entry when exactly two exist, and otherwise the
        /// first. For example, entries a and b give b on TeamB and a elsewhere, while a single
        /// entry a gives a on both teams. Non-ships get an empty string.
        /// </summary>
        public string BodyPrefab()
        {
            if (character is GShip)
            {
                GShip s = (GShip)character;
                CfgShip cfgShip = s.usrShip.cfgShip;
                if (team == Team.TeamB)
                {
                    if (cfgShip.model3D.Length == 2)
                        return cfgShip.model3D[1];
                    else
                        return cfgShip.model3D[0];
                }
                else
                {
                    return cfgShip.model3D[0];
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// gBattleHandler is reassigned with = so delegates from the earlier battle binding are
        /// dropped. The following += then adds the timer reset for the new battle.
        /// </summary>
        public void ChangeAvatar(GCharacter _character)
        {
            // All bindings are cleared before rebinding to the new character and its battle.
            ClearBindings();
            ChangeCharacter(_character);
            gBattleHandler = this.BindValue<GBattle, GameState>(character.gBattle, b => b.gameState, () => gameState);
            gBattleHandler += this.Bind(character.gBattle, b => b.gameState, UpdateGameState);
        }

        /// <summary>
        /// Raises the character change notification without replacing the reference.
        /// </summary>
        void UpdateAvatar()
        {
            OnPropertyChanged(() => character);
        }

        /// <summary>
        /// Closes the child views after the base disposal. Null slots in charVms are skipped, and
        /// charUIVm may be null.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            for (int i = 0; i < charVms.Length; ++i)
            {
                if (charVms[i] != null)
                    charVms[i].Close();
            }
            if (charUIVm != null)
                charUIVm.Close();
        }

        /// <summary>
        /// A null action returns early, so the previous action's projectile settings stay in place.
        /// isUltimateProjectile is taken from the character's state at the moment the action
        /// changes. The remaining values are copied straight from the action for the view to read.
        /// </summary>
        void UpdateAction()
        {
            GBattleAction action = character.currentAction;
            if (action == null)
                return;

            frequency = character.currentAction.frequency;
            animation = character.currentAction.animation;

            actionPos = character.currentAction.position;

            pName = action.pName;
            sName = action.sName;
            isUltimateProjectile = (character.state == CharState.AnimateUltimate);
            eName = action.eName;
            pSpeed = (float)action.pSpeed;
            pWait = action.pWait;
            pFromSelf = action.pFromSelf;
            pToSelf = action.pToSelf;
            pFromPos = action.pFromPos;
            pToPos = action.pToPos;
            sSelf = action.sSelf;
            sPos = action.sPos;
        }


        /// <summary>
        /// Each change of spiritStealer queues the new value, null included, and points
        /// spiritStealerVM at its view model. UpdateSpiritStolen consumes the queue oldest first.
        /// </summary>
        void UpdateSpiritStealer()
        {
            spiritStealerList.Add(character.spiritStealer);
            spiritStealerVM = VMManager.ResolveSingle<BattleCharVM>(vm => vm.character == character.spiritStealer);
        }

        /// <summary>
        /// Advances the character through IterateState; the model decides what the next state is.
        /// </summary>
        public void FinishAnimation()
        {
            character.IterateState();
        }

        /// <summary>
        /// Only damage actions are applied through ProcAction here. Any other action type, or no
        /// action, does nothing.
        /// </summary>
        public void UpdateAttackLanded()
        {
            if (character.currentAction != null && character.currentAction.cfgBattleAction is CfgDmgAction)
            {
                character.ProcAction();
            }
        }

        /// <summary>
        /// Each call must follow a matching UpdateSpiritStealer. On an empty list the index throws
        /// ArgumentOutOfRangeException, and a queued null throws NullReferenceException.
        /// </summary>
        public void UpdateSpiritStolen()
        {
            spiritStealerList[0].GetStolenSpirit();
            spiritStealerList.RemoveAt(0);
        }

        public override void Update(float deltaTime)
        {
            // This reads the battle directly rather than the mirrored gameState property.
            if (character.gBattle.gameState != GameState.Active)
            {
                timeWithoutUltimate += deltaTime;
            }

            // The timer advances by Unity's Time.deltaTime rather than the deltaTime argument, and
            // the model update receives the whole accumulated span.
            accumulatedTime += Time.deltaTime;
            if (accumulatedTime > evaluateAIInteval)
            {
                // The first ship view's transform is pushed into the model before the AI runs, so
                // its distance and direction checks use current positions.
                character.physicalPos = charVms[0].view.transform.position;
                character.forward = charVms[0].view.transform.forward;
                character.right = charVms[0].view.transform.right;
                character.Update(accumulatedTime);
                character.EvaluateAI();
                accumulatedTime = 0f;

                distFromTarget = DistanceFromTarget();
                if (target != null)
                {
                    // The engine stays on until the ship is 10 units inside its range. With
                    // battleRange 390, a distance of 385 keeps it on (385 >= 380) and 370 turns it
                    // off.
                    engineOn = distFromTarget >= battleRange - 10f;
                }
                else
                {
                    engineOn = true;
                }
            }

            // A live, visible character with a live target joins attackingVMs once within
            // battleRange, and the Contains check keeps it from being added twice.
            if (state != CharState.Dead && target != null && target.state != CharState.Dead && !character.isHidden)
            {
                // Battle Range 안에 들어왔을 경우 배틀 사운드 싱글톤으로 돌아야함
                if (character.DistanceFromCharacter(character.target) <= battleRange && !attackingVMs.Contains(this))
                {
                    attackingVMs.Add(this);
                }
            }

            // Sound is only started here, never stopped, and only while this instance's mirrored
            // game state is Active.
            if (attackingVMs.Count > 0 && gameState == GameState.Active)
            {
                if (!battleLoopAudioVm.play)
                    battleLoopAudioVm.play = true;
            }
        }

        /// <summary>
        /// Opens the ultimate panel for this view model, then starts BattleUltimateVM with the
        /// battle, the caster and an aoe flag. Nothing is created when there is no current action.
        /// </summary>
        void UltimateTrigger()
        {
            if (character.currentAction == null)
                return;

            VMBundle b = new VMBundle();
            PanelUltimateVM.Parameters p = new PanelUltimateVM.Parameters() { battleCharVm = this };
            b.Write(p);
            CreateViewModel<PanelUltimateVM>(b);

            ActionPos pos = character.currentAction.position;
            GCharacter refChar = character.allyTarget;
            if ((pos & ActionPos.All) == ActionPos.All ||
                (pos & ActionPos.AllOpp) == ActionPos.AllOpp ||
                (pos & ActionPos.UsrSel) == ActionPos.UsrSel ||
                (pos & ActionPos.UsrSelOpp) == ActionPos.UsrSelOpp ||
                (pos & ActionPos.OppAllCircle1) == ActionPos.OppAllCircle1 ||
                (pos & ActionPos.OppAllCircle2) == ActionPos.OppAllCircle2 ||
                (pos & ActionPos.OppAllCross) == ActionPos.OppAllCross ||
                (pos & ActionPos.OppAllLine) == ActionPos.OppAllLine ||
                (pos & ActionPos.OppSameTypeCircle1) == ActionPos.OppSameTypeCircle1 ||
                (pos & ActionPos.OppSameTypeCircle2) == ActionPos.OppSameTypeCircle2 ||
                (pos & ActionPos.OppSameTypeCross) == ActionPos.OppSameTypeCross ||
                (pos & ActionPos.OppSameTypeLine) == ActionPos.OppSameTypeLine)
            {
                refChar = character.target;
            }
            else if ((pos & ActionPos.Caster) == ActionPos.Caster)
            {
                refChar = character;
            }

            // Each test of the form (pos & X) == X is true when pos carries every bit of X. aoe is
            // set for AllAlly, AllOpp and the opponent circle, cross and line shapes. Any other
            // position gives false unless its bits include one of these values.
            bool aoe = ((pos & ActionPos.OppAllCircle1) == ActionPos.OppAllCircle1 ||
                (pos & ActionPos.OppAllCircle2) == ActionPos.OppAllCircle2 ||
                (pos & ActionPos.OppAllCross) == ActionPos.OppAllCross ||
                (pos & ActionPos.OppAllLine) == ActionPos.OppAllLine ||
                (pos & ActionPos.AllAlly) == ActionPos.AllAlly ||
                (pos & ActionPos.AllOpp) == ActionPos.AllOpp ||
                (pos & ActionPos.OppSameTypeCircle1) == ActionPos.OppSameTypeCircle1 ||
                (pos & ActionPos.OppSameTypeCircle2) == ActionPos.OppSameTypeCircle2 ||
                (pos & ActionPos.OppSameTypeCross) == ActionPos.OppSameTypeCross ||
                (pos & ActionPos.OppSameTypeLine) == ActionPos.OppSameTypeLine);

            b = new VMBundle();
            BattleUltimateVM.Parameters p2 = new BattleUltimateVM.Parameters() { battle = battle, from = character, aoe = aoe };
            b.Write(p2);
            CreateViewModel<BattleUltimateVM>(b);
        }

        /// <summary>
        /// Only this caster's own camera is ended: the first open BattleUltimateVM is checked and
        /// finished over one second when its fromCharVm is this instance.
        /// </summary>
        public void EndBattleCameraIfNeeded()
        {
            var cam = VMManager.ResolveSingle<BattleUltimateVM>(e => !e.closed);
            if (cam != null && cam.fromCharVm == this)
            {
                cam.CameraFinishIn(1f);
            }
        }

        /// <summary>
        /// Hands the view's collider to the model.
        /// </summary>
        public void SetCollider(Collider c)
        {
            character.collider = c;
        }

        /// <summary>
        /// Returns 500000 when there is no target. In that case Update does not use the value and
        /// turns the engine on anyway.
        /// </summary>
        public float DistanceFromTarget()
        {
            if (target != null)
                return character.DistanceFromCharacter(target);
            return 500000;
        }

        /// <summary>
        /// This is the bundle payload read by the constructor; both fields are needed before any
        /// binding is made.
        /// </summary>
        public class Parameters
        {
            public GCharacter character;
            public GBattle battle;
        }
    }
}
