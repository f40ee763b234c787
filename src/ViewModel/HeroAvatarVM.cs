/*
 * Holds the hero an avatar view shows and a zoom flag, both as change-notifying properties filled
 * from the constructor's Parameters bundle. ChangeHero clears the existing bindings, assigns the
 * new hero and then raises a change for hero explicitly.
 */
using View;
using Model.Character;

namespace ViewModel
{
    [ViewModelAttribute(typeof(HeroAvatarView))]
	public class HeroAvatarVM: BaseVM 
	{
        public class Parameters
        {
            public GShip hero;
            public bool isZoomedIn;
        }

        /// <summary>
        /// Reads Parameters from the bundle and binds its hero and zoom flag.
        /// </summary>
        public HeroAvatarVM(VMBundle parameterBundle = null) : base(parameterBundle)
        {
            var p = parameterBundle.Read<Parameters>();
            BindHero(p.hero);

            isZoomedIn = p.isZoomedIn;
        }

        GShip _hero;
        public GShip hero
        {
            get
            {
                return _hero;
            }
            set
            {
                SetProperty(ref _hero, value, () => hero);
            }
        }

        bool _isZoomedIn;
        public bool isZoomedIn
        {
            get
            {
                return _isZoomedIn;
            }
            set
            {
                SetProperty(ref _isZoomedIn, value, () => isZoomedIn);
            }
        }

        private void BindHero(GShip hero)
        {
            this.hero = hero;
        }

        public void ChangeHero(GShip hero)
        {
            // Bindings are cleared before the new hero is bound. UpdateHero then notifies
            // listeners about hero directly, on top of the setter's SetProperty.
            ClearBindings();
            BindHero(hero);
            UpdateHero();
        }

        private void UpdateHero()
        {
            OnPropertyChanged(() => this.hero);
        }

        public void ChangeWeapon(string _cfgItemId)
        {

        }

        public void ChangeArmor(string _cfgItemId)
        {

        }

        public void ChangeHelmet(string _cfgItemId)
        {

        }



    }
}
