/*
 * Shows one selectable modifier button with the name, description and icon from its view model.
 * Clicking it calls the view model's Pick, and the icon sprite is hidden whenever the view model's
 * icon name is empty.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Farm/btn cfg modifier")]
    public class BtnCfgModifierView : UIView
    {
        [SerializeField] private UIButton btnCfgModifier;
        [SerializeField] private UISprite sptIcon;
        [SerializeField] private UILabel  lblName;
        [SerializeField] private UILabel  lblDesc;

        public new BtnCfgModifierVM viewModel
        {
            get { return (BtnCfgModifierVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            Bind(viewModel, vm => vm.icon, UpdateIcon);
            Bind(lblName, viewModel, vm => vm.name, true);
            Bind(lblDesc, viewModel, vm => vm.desc, true);
            Bind(btnCfgModifier, viewModel.Pick, "07_sfx/sfx generic click");
            // Sets the icon's starting state once; the binding above handles later changes.
            UpdateIcon();
        }

        private void UpdateIcon()
        {
            if (viewModel.icon != string.Empty)
            {
                sptIcon.gameObject.SetActive(true);
                sptIcon.spriteName = viewModel.icon;
            }
            else
            {
                sptIcon.gameObject.SetActive(false);
            }
        }
    }
}
