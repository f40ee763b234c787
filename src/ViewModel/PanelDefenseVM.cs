/*
 * Popup view model that exposes a single fleet button for the Defense1 fleet type. Create writes
 * an empty Parameters bundle, and the constructor hands it to UpdateContent, which ignores it and
 * builds the BtnFleetVM.
 */
using Model;
using View;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(PanelDefenseView))]
    public class PanelDefenseVM : MainTopPopupVM
    {
        public BtnFleetVM btnFleetVm
        {
            get { return _btnFleetVm; }
            set { SetProperty (ref _btnFleetVm, value, () => btnFleetVm); }
        }
        BtnFleetVM _btnFleetVm;

        public PanelDefenseVM (VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent (parameterBundle.Read<Parameters> ());
            }
        }

        public static PanelDefenseVM Create ()
        {
            var bundle = new VMBundle ();
            var parameters = new Parameters ();
            bundle.Write (parameters);
            return CreateViewModel<PanelDefenseVM> (bundle);
        }

        public void UpdateContent (Parameters parameters)
        {
            var bundle = new VMBundle ();
            var param = new BtnFleetVM.Parameters { fleetType = FleetType.Defense1 };
            bundle.Write (param);
            // Assigned through the property so that a bound view is told about the new button.
            btnFleetVm = new BtnFleetVM (bundle);
        }

        public class Parameters
        {
        }
    }
}
