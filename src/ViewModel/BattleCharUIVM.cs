/*
 * Presents one battle character to a BattleCharUIView. The constructor reads a Parameters bundle,
 * creates the target list and calls ChangeCharacter, which points the view model at a GCharacter
 * and binds its hit points, shield, team, state and hit flags, plus its battle's showUI flag. Each
 * bound change either feeds a property of the same meaning or runs a callback that derives or
 * re-announces one, such as the shield fraction. Handlers from those bindings are kept in two
 * delegate fields, so a later ChangeCharacter can detach them from the previous character and its
 * battle before binding the new one.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Model;
using Model.Battle;
using Model.Character;
using Service;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(View.BattleCharUIView))]
    public class BattleCharUIVM : BaseVM
    {
        /// <summary>
        /// Bundle payload read by the constructor: gCharacter is handed to ChangeCharacter, and
        /// fleetNo decides the fleet icon.
        /// </summary>
        public class Parameters
        {
            public GCharacter gCharacter;
            public int fleetNo;
        }

        public GCharacter character { get; private set; }
        /// <summary>
        /// Combined handlers returned by the bindings on the character, kept so Unbind can remove
        /// them when the character changes.
        /// </summary>
        private PropertyChangedEventHandler characterHandler;
        /// <summary>
        /// Handler bound on character.gBattle rather than on the character, so it is unbound
        /// against that object separately.
        /// </summary>
        private PropertyChangedEventHandler battleHandler;

        public BattleCharUIVM(VMBundle parameterBundle = null) : base(parameterBundle)
        {
            // With no bundle the constructor stops here, leaving character and targetList null and
            // the fleet fields at their defaults.
            if (parameterBundle == null)
            {
                return;

            }
            var bundle = parameterBundle.Read<Parameters>();
            // The list exists before its PropertyChanged is subscribed; changes to its contents
            // are then relayed as changes of targetList through OntargetListChange.
            targetList = new ObservableCollection<bool>();
            ((INotifyPropertyChanged)targetList).PropertyChanged += OntargetListChange;
            ChangeCharacter(bundle.gCharacter);
            fleetNo = bundle.fleetNo;
            // A positive fleet number picks an icon name by suffix, e.g. fleetNo 3 gives
            // "battle_icon_bs3"; zero or a negative number clears the icon.
            if (fleetNo > 0)
            {
                fleetNoIcon = $"battle_icon_bs{fleetNo}";
            }
            else
            {
                fleetNoIcon = string.Empty;
            }
        }

        private int _characterCurrentHP;
        public int characterCurrentHP
        {
            get
            {
                return _characterCurrentHP;
            }

            set
            {
                this.SetProperty(ref _characterCurrentHP, value, () => characterCurrentHP);
            }
        }

        private int _characterMaxHP = 1;
        public int characterMaxHP
        {
            get
            {
                return _characterMaxHP;
            }

            set
            {
                this.SetProperty(ref _characterMaxHP, value, () => characterMaxHP);
            }
        }

        private float _shPercent;
        public float shPercent
        {
            get
            {
                return _shPercent;
            }
            set
            {
                this.SetProperty(ref _shPercent, value, () => shPercent);
            }
        }

        private Team _team = Team.Neutral;
        public Team team
        {
            get
            {
                return _team;
            }
            set
            {
                this.SetProperty(ref _team, value, () => team);
            }
        }

        private ObservableCollection<bool> _targetList;
        public ObservableCollection<bool> targetList
        {
            get
            {
                return _targetList;
            }
            set
            {
                this.SetProperty(ref _targetList, value, () => targetList);
            }
        }

        private bool _showUI;
        public bool showUI
        {
            get
            {
                return _showUI;
            }
            set
            {
                this.SetProperty(ref _showUI, value, () => showUI);
            }
        }

        private bool _showEnemyUI;
        public bool showEnemyUI
        {
            get
            {
                return _showEnemyUI;
            }
            set
            {
                this.SetProperty(ref _showEnemyUI, value, () => showEnemyUI);
            }
        }

        private CharacterClass _classType;
        public CharacterClass classType
        {
            get
            {
                return _classType;
            }
            set
            {
                this.SetProperty(ref _classType, value, () => classType);
            }
        }

        private CharState _state;
        public CharState state
        {
            get
            {
                return _state;
            }
            set
            {
                this.SetProperty(ref _state, value, () => state);
            }
        }

        private bool _missed;
        public bool missed
        {
            get
            {
                return _missed;
            }
            set
            {
                this.SetProperty(ref _missed, value, () => missed);
            }
        }

        private bool _criticalHit;
        public bool critted
        {
            get
            {
                return _criticalHit;
            }
            set
            {
                this.SetProperty(ref _criticalHit, value, () => critted);
            }
        }

        private string _fleetNoIcon;
        public string fleetNoIcon
        {
            get
            {
                return _fleetNoIcon;
            }
            set
            {
                this.SetProperty(ref _fleetNoIcon, value, () => fleetNoIcon);
            }
        }

        private int _fleetNo;
        public int fleetNo
        {
            get
            {
                return _fleetNo;
            }
            set
            {
                this.SetProperty(ref _fleetNo, value, () => fleetNo);
            }
        }

        /// <summary>
        /// Removes the previous character's and battle's handlers and clears both fields before the
        /// swap, so the += chains below hold only bindings for the new character.
        /// </summary>
        public void ChangeCharacter(GCharacter character)
        {
            if (this.character != null)
            {
                Unbind(this.character, characterHandler);
                Unbind(this.character.gBattle, battleHandler);
                characterHandler = null;
                battleHandler = null;
            }

            this.character = character;

            // classType is read through a GShip cast, so the character passed in is expected to be
            // a GShip.
            var target = character as GShip;
            classType = target.classType;

            // BindValue pairs a character member with a property of this view model, while Bind
            // pairs a member with a callback that is used where the value is derived or only a
            // notification is raised.
            characterHandler += this.BindValue(character, c => c.currentHp, () => characterCurrentHP);
            characterHandler += this.BindValue(character, c => c.maxHp, () => characterMaxHP);
            characterHandler += this.Bind(character, c => c.shieldHp, UpdateShield);
            characterHandler += this.BindValue(character, c => c.team, () => team);
            characterHandler += this.BindValue(character, c => c.state, () => state);
            characterHandler += this.Bind(character, c => c.missed, missedCh);
            characterHandler += this.Bind(character, c => c.critted, criCh);

            battleHandler += this.Bind(character.gBattle, gb => gb.showUI, UpdateShowUI);
        }

        /// <summary>
        /// Computed in float so integer division doesn't truncate it, then clamped to 0..1, e.g.
        /// shieldHp 30 with maxHp 120 gives 0.25, and shieldHp 150 gives 1.
        /// </summary>
        public void UpdateShield()
        {
            shPercent = Mathf.Clamp(character.shieldHp / (float)character.maxHp, 0f, 1f);
        }

        private void UpdateShowUI()
        {
            showUI = character.gBattle.showUI;
        }

        /// <summary>
        /// Relays the collection's own PropertyChanged as a change of the targetList property, so
        /// views bound to targetList see edits to its items.
        /// </summary>
        private void OntargetListChange(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(() => targetList);
        }

        /// <summary>
        /// Callbacks for the character's missed and critted bindings; each raises a change
        /// notification for the matching property.
        /// </summary>
        private void missedCh()
        {
            this.OnPropertyChanged(() => missed);
        }

        private void criCh()
        {
            this.OnPropertyChanged(() => critted);
        }
    }
}
