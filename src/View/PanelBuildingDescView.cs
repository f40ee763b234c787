/*
 * Shows a building's title, description and icon from a PanelBuildingDescVM, runs the view model's
 * Action command from its single button, and toggles a highlight object from the view model's
 * highlight flag. All wiring happens once in Start, after the base view has started, and the panel
 * keeps no state of its own beyond these serialized references.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Farm/panel building desc")]
    public class PanelBuildingDescView : UIView
    {
        [SerializeField]
        private UILabel lblTitle;
        [SerializeField]
        private UILabel lblDesc;

        [SerializeField]
        private UIButton btnAction;
        [SerializeField]
        private UISprite sptIcon;
        [SerializeField]
        private GameObject objHighlight;

        public PanelBuildingDescVM viewModel
        {
            get { return (PanelBuildingDescVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        protected override void Start()
        {
            base.Start();

            Bind<PanelBuildingDescVM, string>(lblTitle, viewModel, vm => vm.title, true);
            Bind<PanelBuildingDescVM, string>(lblDesc, viewModel, vm => vm.desc, true);
            Bind(btnAction, viewModel.Action);
            Bind<PanelBuildingDescVM, string>(sptIcon, viewModel, vm => vm.icon);
            Bind<PanelBuildingDescVM, bool>(objHighlight, viewModel, vm => vm.highlight);
        }

        private void Update()
        {
        }
    }
}
