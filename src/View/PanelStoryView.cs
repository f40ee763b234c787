/*
 * Shows one story message with a speaker name, two optional icons and a Next button, all bound to
 * the view model in Start. Setting clearShadow triggers ClearShadow, which makes the shadow sprite
 * invisible.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute("05_Prefabs/UI/Global/panel story")]
    public class PanelStoryView : UIView
    {
        public new PanelStoryVM viewModel
        {
            get { return (PanelStoryVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField]
        UILabel lblMessage;

        [SerializeField]
        UILabel lblName;

        [SerializeField]
        UIButton btnNext;

        [SerializeField]
        UISprite sptIcon;

        [SerializeField]
        UISprite sptIcon2;

        [SerializeField]
        UISprite sptShadow;

        protected override void Start()
        {
            base.Start();
            Bind(lblMessage, viewModel, vm => vm.message, true);
            Bind(lblName, viewModel, vm => vm.name, true);
            Bind(sptIcon, viewModel, vm => vm.icon);
            // Each icon's GameObject is bound to its own enable flag, apart from its sprite
            // binding, so the two icons can be shown or hidden on their own.
            Bind(sptIcon.gameObject, viewModel, vm => vm.iconEnable);
            Bind(sptIcon2, viewModel, vm => vm.icon2);
            Bind(sptIcon2.gameObject, viewModel, vm => vm.icon2Enable);
            Bind(btnNext, viewModel.Next, "07_sfx/sfx generic click");
            Bind(viewModel, vm => vm.clearShadow, ClearShadow);

        }

        void ClearShadow()
        {
            // Alpha 0 hides the shadow while keeping its GameObject active.
            sptShadow.color = new Color(0, 0, 0, 0);
        }
    }
}
