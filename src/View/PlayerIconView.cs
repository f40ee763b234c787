/*
 * Displays a player's level and icon sprite, and wires the icon button to the view model's Icon
 * action with a click sound. Start binds whatever view model was assigned before it runs. ChangeVM
 * lets a caller swap in another view model later, and hides the object when it is given null.
 */
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Global/player icon")]
    public class PlayerIconView : UIView
    {
        public new ViewModel.PlayerIconVM viewModel
        {
            get { return base.viewModel as ViewModel.PlayerIconVM; }
            set { base.viewModel = value; }
        }

        #region UI
        [SerializeField]
        private UILabel lblLevel;
        [SerializeField]
        private UIButton icon;
        [SerializeField]
        private UISprite sptIcon;
        #endregion

        protected override void Start()
        {
            base.Start();

            this.Bind(lblLevel, viewModel, vm => vm.level, true);

            this.Bind(sptIcon, viewModel, vm => vm.icon);

            Bind(icon    , viewModel.Icon, "07_sfx/sfx generic click");
        }

        public void ChangeVM(ViewModel.PlayerIconVM iconVm)
        {
            // This runs before the null check, so passing null also clears the existing bindings
            // before the object is hidden.
            ClearAllBindings();
            if (iconVm == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);

                viewModel = iconVm;
                this.Bind(lblLevel, viewModel, vm => vm.level, true);

                this.Bind(sptIcon, viewModel, vm => vm.icon);

                Bind(icon, viewModel.Icon, "07_sfx/sfx generic click");

                VMChanged();
            }
        }
    }
}
