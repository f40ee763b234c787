/*
 * Turns one pet's config and, if the player owns it, its user record into the strings and flags a
 * pet list icon binds to. The owner builds Parameters, passes them through the bundle or later
 * through UpdateContent, and subscribes to onClicked to learn which pet's config id was tapped.
 * Ownership decides between showing the pet's level and showing the level that unlocks it.
 */
using System;
using Model;
using Model.Item;
using Service;

namespace ViewModel
{
    /// <summary>
    /// One pet in the pet list: its picture, class, level, or the level that unlocks it, and
    /// whether it is the main pet or the selected one. A tap reports the pet's config id.
    /// </summary>
    [ViewModel(typeof(View.PetIconView))]
    public class PetIconVM : BaseVM
    {
        /// <summary>
        /// Input for UpdateContent: a null usrPet means the pet is not owned, and only then is
        /// unlockLevel shown.
        /// </summary>
        public class Parameters
        {
            public CfgMonster cfgMonster;
            public UsrThing usrPet;
            public int unlockLevel;
            public bool isMainPet;
            public bool isSelected;
        }

        public PetIconVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        /// <summary>
        /// Receives cfgMonster.repoId; never raised while no config is set.
        /// </summary>
        public event Action<string> onClicked;

        private string _level = string.Empty;
        public string level { get { return _level; } set { SetProperty(ref _level, value, () => level); } }

        private string _unlockLevel = string.Empty;
        public string unlockLevel { get { return _unlockLevel; } set { SetProperty(ref _unlockLevel, value, () => unlockLevel); } }

        private string _petClass = string.Empty;
        public string petClass { get { return _petClass; } set { SetProperty(ref _petClass, value, () => petClass); } }

        private string _type = string.Empty;
        public string type { get { return _type; } set { SetProperty(ref _type, value, () => type); } }

        private string _petIcon = string.Empty;
        public string petIcon { get { return _petIcon; } set { SetProperty(ref _petIcon, value, () => petIcon); } }

        private bool _isMainPet;
        public bool isMainPet { get { return _isMainPet; } set { SetProperty(ref _isMainPet, value, () => isMainPet); } }

        private bool _isSelected;
        public bool isSelected { get { return _isSelected; } set { SetProperty(ref _isSelected, value, () => isSelected); } }

        /// <summary>
        /// Starts locked so an icon with no content yet shows as locked.
        /// </summary>
        private bool _isLocked = true;
        public bool isLocked { get { return _isLocked; } set { SetProperty(ref _isLocked, value, () => isLocked); } }

        /// <summary>
        /// Kept for the click handler; every UpdateContent call replaces it, possibly with null.
        /// </summary>
        private CfgMonster cfgMonster;

        public void UpdateContent(Parameters parameters)
        {
            cfgMonster = parameters.cfgMonster;
            isMainPet = parameters.isMainPet;
            isSelected = parameters.isSelected;
            // Locked exactly when there is no user record, so level and unlockLevel below are
            // never both filled.
            isLocked = parameters.usrPet == null;
            // Example: an owned pet at level 12 shows the localized "lv" text, a space and 12.
            level = parameters.usrPet != null ? string.Format("{0} {1}", Language.Get("lv"), parameters.usrPet.level) : string.Empty;
            unlockLevel = isLocked ? string.Format("{0} {1}", Language.Get("lv"), parameters.unlockLevel) : string.Empty;
            // With no config the picture and class icons keep whatever an earlier call set.
            if (cfgMonster != null)
            {
                petIcon = ItemService.GetItemIcon(cfgMonster);
                petClass = CharacterService.GetClassIcon(cfgMonster.classType);
                type = CharacterService.GetSmallClassIcon(cfgMonster.classType);
            }
        }

        public void OnClickedCommand()
        {
            // A tap on an icon with no config, or with no listener, does nothing.
            if (onClicked != null && cfgMonster != null)
            {
                onClicked(cfgMonster.repoId);
            }
        }
    }
}
