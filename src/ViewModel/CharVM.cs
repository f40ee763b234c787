/*
 * Holds the view-facing state of one character: the bound GCharacter, whether it is a battleship,
 * an engine state, and a prefab plus an object popped from the ship pool under the prefab's name.
 * The constructor reads Parameters from the bundle, binds the avatar, starts the engine Stopped
 * and then takes the pooled object. Every property setter goes through SetProperty so that the
 * view is notified. ChangeAvatar swaps in another character and re-raises the character change.
 */
using UnityEngine;
using View;
using Model;
using Model.Character;

namespace ViewModel
{
    [ViewModel(typeof(CharView))]
    public class CharVM : BaseVM
    {
        private GCharacter _character;
        private EngineState _engineState;
        private GameObject _prefab;
        private GameObject _preLoadedObject;
        private bool _isBattleShip;
        private string _prefabName = string.Empty;

        public CharVM(VMBundle parameterBundle = null)
            : base(parameterBundle)
        {
            // The caller's Parameters supply the avatar, the prefab and the name used for the pool
            // lookup below.
            var p = parameterBundle.Read<Parameters>();
            this.prefab = p.prefab;
            this.prefabName = p.prefabName;
            BindAvatar(p.avatar);
            engineState = EngineState.Stopped;

            // This must run after prefabName is assigned, because Pop is keyed by that name.
            var pool = Instance<ShipPoolVM>(true);
            preLoadedObject = pool.Pop(prefabName);
        }


        public GCharacter character
        {
            get
            {
                return _character;
            }

            set
            {
                SetProperty(ref _character, value, () => character);
            }
        }


        public EngineState engineState
        {
            get
            {
                return this._engineState;
            }

            set
            {
                this.SetProperty(ref this._engineState, value, () => this.engineState);
            }
        }

        public GameObject prefab
        {
            get
            {
                return _prefab;
            }

            private set
            {
                SetProperty(ref this._prefab, value, () => this.prefab);
            }
        }

        public GameObject preLoadedObject
        {
            get
            {
                return _preLoadedObject;
            }

            private set
            {
                SetProperty(ref this._preLoadedObject, value, () => this.preLoadedObject);
            }
        }


        public string prefabName
        {
            get
            {
                return _prefabName;
            }

            set
            {
                SetProperty(ref this._prefabName, value, () => prefabName);
            }
        }

        public bool isBattleShip
        {
            get
            {
                return _isBattleShip;
            }

            set
            {
                SetProperty(ref this._isBattleShip, value, () => isBattleShip);
            }
        }

        /// <summary>
        /// These are the constructor inputs, read from the VMBundle rather than passed as
        /// arguments.
        /// </summary>
        public class Parameters
        {
            public GCharacter avatar;
            public GameObject prefab;
            public string prefabName;
        }

        public enum EngineState
        {
            Stopped,
            Slow,
            Fast
        }

        void BindAvatar(GCharacter character)
        {
            this.character = character;
            // This is true whenever the Battleship bit is among the class flags, even alongside
            // other flags.
            this.isBattleShip = character.classType.HasFlag(CharacterClass.Battleship);
        }

        public void ChangeAvatar(GCharacter _character)
        {
            // Existing bindings are cleared before the new character is bound, so the rebinding
            // starts fresh.
            ClearBindings();
            BindAvatar(_character);
            UpdateAvatar();
        }

        void UpdateAvatar()
        {
            // The character change is raised again explicitly after rebinding, whatever the setter
            // already raised.
            OnPropertyChanged(() => this.character);
        }


    }
}
