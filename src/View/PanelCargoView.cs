/*
 * Shows a single cargo text from a PanelCargoVM and fades the panel in. The close button runs the
 * view model's fade-out-and-close command, with a generic cancel sound path passed alongside it to
 * the binding.
 */
using System;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;
using ViewModel;
using Random = UnityEngine.Random;

namespace View
{
    [View("05_Prefabs/UI/Farm/panel cargo")]
    public class PanelCargoView : UIView
    {
        [SerializeField]
        private UILabel lblCargo;
        [SerializeField]
        private UIButton btnClose;

        public PanelCargoVM viewModel
        {
            get { return (PanelCargoVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind<PanelCargoVM, string>(lblCargo, viewModel, vm => vm.cargo, true);

            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");

            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn);
        }
    }
}
