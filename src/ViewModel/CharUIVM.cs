/*
 * Shows one GCharacter's hit points and an identifier line on a CharUIVIew, alongside a
 * BattleCharVM for the same avatar. UpdateContent, called from the constructor or later, stores
 * the avatar view model and calls ChangeAvatar, which drops the previous character's bindings,
 * binds currentHp and maxHp to the new one and rewrites name and detail.
 */
using System.ComponentModel;
using Model.Battle;
using Model.Character;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(View.CharUIVIew))]
    public class CharUIVM : BaseVM
    {
        /// <summary>
        /// Bundle payload: character supplies the bound values, and worldAvatarVm is exposed as it
        /// is.
        /// </summary>
        public class Parameters
        {
            public GCharacter character;
            public BattleCharVM worldAvatarVm;
        }

        private GCharacter character;
        /// <summary>
        /// Accumulated handlers from the HP bindings, kept so the next ChangeAvatar can unbind
        /// them.
        /// </summary>
        PropertyChangedEventHandler avatarHandler;

        private BattleCharVM _worldAvatarVm;
        public BattleCharVM worldAvatarVm
        {
            get
            {
                return _worldAvatarVm;
            }
            // Only UpdateContent assigns this, so it changes together with the character.
            private set
            {
                this.SetProperty(ref _worldAvatarVm, value, () => worldAvatarVm);
            }
        }

        private string _name = "name";
        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                this.SetProperty(ref _name, value, () => name);
            }
        }

        private int _currentHp;
        public int currentHp
        {
            get
            {
                return _currentHp;
            }
            set
            {
                this.SetProperty(ref _currentHp, value, () => currentHp);
            }
        }

        private int _maxHp;
        public int maxHp
        {
            get
            {
                return _maxHp;
            }
            set
            {
                this.SetProperty(ref _maxHp, value, () => maxHp);
            }
        }

        private string _detail = "detail";
        public string detail
        {
            get
            {
                return _detail;
            }
            set
            {
                this.SetProperty(ref _detail, value, () => detail);
            }
        }

        private bool _focus;
        public bool focus
        {
            get
            {
                return _focus;
            }
            set
            {
                this.SetProperty(ref _focus, value, () => focus);
            }
        }

        public CharUIVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        void DefaultCallback(bool pStatus)
        {

        }

        public void UpdateContent(Parameters parameters)
        {
            worldAvatarVm = parameters.worldAvatarVm;
            ChangeAvatar(parameters.character);
        }

        /// <summary>
        /// Unbinds and clears the old handler chain first, so repeated UpdateContent calls leave
        /// bindings only on the latest character.
        /// </summary>
        private void ChangeAvatar(GCharacter _character)
        {
            if (character != null)
            {
                Unbind(character, avatarHandler);
                avatarHandler = null;
            }

            character = _character;

            avatarHandler += this.BindValue(character, c => c.currentHp, () => currentHp);
            avatarHandler += this.BindValue(character, c => c.maxHp, () => maxHp);

            // name is reset to fixed text, and detail shows the object id, e.g. objectId 7 gives
            // "photonId: 7".
            name = "name";
            detail = string.Format("photonId: {0}", character.objectId);
        }
    }
}
