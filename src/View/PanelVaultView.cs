/*
 * Shows a vault panel with the money and three resource amounts from the view model and a close
 * button. Start binds the four labels and the button, then fades the panel in.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute("05_Prefabs/UI/Farm/panel vault")]
    public class PanelVaultView : UIView
    {
        [SerializeField]
        private UILabel lblMoney;
        [SerializeField]
        private UILabel lblRes1;
        [SerializeField]
        private UILabel lblRes2;
        [SerializeField]
        private UILabel lblRes3;
        [SerializeField]
        private UIButton btnClose;

        public ViewModel.PanelVaultVM viewModel
        {
            get
            {
                return base.viewModel as ViewModel.PanelVaultVM;
            }
            set
            {
                base.viewModel = value;
            }
        }

        /// <summary>
        /// Everything is set up through bindings here; nothing changes the labels directly.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            //Bind binds text in the View to the model.
            Bind(lblMoney, viewModel, vm => vm.money, true);
            Bind(lblRes1, viewModel, vm => vm.res1, true);
            Bind(lblRes2, viewModel, vm => vm.res2, true);
            Bind(lblRes3, viewModel, vm => vm.res3, true);

            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f, null);
        }

        private void Update()
        {
        }
    }

}
