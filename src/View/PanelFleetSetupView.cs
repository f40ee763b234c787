/*
 * Fleet setup panel. Labels for counts, fleet and power follow the view model, and buttons call
 * its Close, Clear, Ok and LastForm. A description box opens and closes through the view model's
 * show flag. Auto-fill controls are wired only for the Defense1 fleet type and hidden for any
 * other. Start brings both toggled parts to their current state before fading the panel in.
 */
using UnityEngine;
using Model;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Map/panel fleet setup")]
    public class PanelFleetSetupView : UIView
    {
        [SerializeField] UILabel lblBcCount;
        [SerializeField] UILabel lblTroopCount;
        [SerializeField] UILabel lblFleet;
        [SerializeField] UILabel lblPower;
        [SerializeField] UIButton btnBack;
        [SerializeField] UIButton btnOk;
        [SerializeField] UIButton btnClear;
        UICamera uiCamera;
        [SerializeField] UILabel lblDesc;
        [SerializeField] UIButton btnShowDesc;
        [SerializeField] UIButton btnHideDesc;
        [SerializeField] GameObject objDesc;
        [SerializeField] UIButton btnLastForm;
        [SerializeField] UIToggle utToggleAutoFill;
        [SerializeField] UIButton btnAutoFill;

        public new PanelFleetSetupVM viewModel { get { return (PanelFleetSetupVM)base.viewModel; } set { base.viewModel = value; } }

        protected override void Start()
        {
            base.Start();

            Bind(lblBcCount, viewModel, vm => vm.bcCount, usekeyPopTextWhenChange: true);
            Bind(lblTroopCount, viewModel, vm => vm.troopCount, usekeyPopTextWhenChange: true);
            Bind(lblFleet, viewModel, vm => vm.fleet, usekeyPopTextWhenChange: true);
            Bind(lblPower, viewModel, vm => vm.power, usekeyPopTextWhenChange: true);
            Bind(btnBack, viewModel.Close, "07_sfx/sfx generic click");
            Bind(btnClear, viewModel.Clear, "07_sfx/sfx generic click");
            Bind(btnOk, viewModel.Ok, "07_sfx/sfx generic click");
            Bind(btnLastForm, viewModel.LastForm, "07_sfx/sfx generic click");
            BindEnable(btnOk, viewModel, vm => vm.updateAllowed);
            Bind(lblDesc, viewModel, vm => vm.desc, usekeyPopTextWhenChange: true);
            Bind(viewModel, vm => vm.show, UpdateDesc);
            // The show and hide buttons only set the view model's flag; the bound UpdateDesc then
            // decides which of the button and the description object is visible.
            Bind(btnShowDesc, () => { viewModel.Show(true); }, "07_sfx/sfx generic click");
            Bind(btnHideDesc, () => { viewModel.Show(false); }, "07_sfx/sfx generic click");
            BindEnable(btnOk, viewModel, vm => vm.hasShipAssigned);

            // Only Defense1 gets a working auto-fill button and a bound toggle; for any other
            // fleet type the button object is deactivated and the toggle is never updated.
            if (viewModel.fleetType == FleetType.Defense1)
            {
                Bind(btnAutoFill, viewModel.ToggleAutoFill, "07_sfx/sfx generic click");
                Bind(viewModel, vm => vm.autoFill, UpdateAutoFill);
                UpdateAutoFill();
            }
            else
            {
                btnAutoFill.gameObject.SetActive(false);
            }

            UpdateDesc();
            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }

        void UpdateAutoFill()
        {
            // In NGUI the second argument of UIToggle.Set turns off change notification, so
            // showing the view model's value does not fire the toggle's own callbacks.
            utToggleAutoFill.Set(viewModel.autoFill, false);
        }

        void UpdateDesc()
        {
            // The show button and the description object are always in opposite states: show true
            // hides the button and opens the description.
            btnShowDesc.gameObject.SetActive(!viewModel.show);
            objDesc.gameObject.SetActive(viewModel.show);
        }
    }
}
