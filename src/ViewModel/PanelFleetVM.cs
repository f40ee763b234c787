/*
 * Builds the fleet list popup for a set of fleet types, with one BtnFleetVM per type. Create packs
 * the array into a VMBundle, and the constructor reads it back, then picks the header text and
 * image from the first type.
 */
using Model;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelFleetView))]
    public class PanelFleetVM : MainTopPopupVM
    {
        public class Parameters
        {
            public FleetType[] fleetTypes;
        }

        public PanelFleetVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            // Requires at least one fleet type, since the first element picks the header. Mining1
            // first gives the mining title, desc and image v8_image01, while any other first type
            // gives the scouting set with image v8_image02.
            var param = new VMBundle();
            if (fleetTypes[0] == FleetType.Mining1)
            {
                title = "Mining Fleets";
                desc = "mining fleet desc";
                image = "v8_image01";
            }
            else
            {
                title = "Scouting Fleets";
                desc = "scouting fleet desc";
                image = "v8_image02";
            }

            // One bundle is reused for every button, and each pass writes that type's Parameters
            // into it just before constructing the button. For [Mining1, Mining2], btnFleets ends
            // with two buttons in that order.
            for (int i = 0; i < fleetTypes.Length; i++)
            {
                var btnFleetParam = new BtnFleetVM.Parameters { fleetType = fleetTypes[i] };
                param.Write(btnFleetParam);
                btnFleets.Add(new BtnFleetVM(param));
            }
        }

        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        public string desc
        {
            get { return _desc; }
            set { SetProperty(ref _desc, value, () => desc); }
        }

        public string image
        {
            get { return _image; }
            set { SetProperty(ref _image, value, () => image); }
        }

        public FleetType[] fleetTypes
        {
            get { return _fleetTypes; }
            set { SetProperty(ref _fleetTypes, value, () => fleetTypes); }
        }

        public List<BtnFleetVM> btnFleets
        {
            get { return _btnFleets; }
            set { SetProperty(ref _btnFleets, value, () => btnFleets); }
        }

        /// <summary>
        /// This is the entry point that supplies the fleetTypes array the constructor depends on.
        /// </summary>
        public static PanelFleetVM Create(FleetType[] kFleetTypes)
        {
            var bundle = new VMBundle();
            var param = new Parameters() { fleetTypes = kFleetTypes };
            bundle.Write(param);
            
            return CreateViewModel<PanelFleetVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            fleetTypes = parameters.fleetTypes;
        }

        /// <summary>
        /// These defaults are overwritten by the constructor's header choice.
        /// </summary>
        private string _title = "Mining Fleets";
        private string _desc = "Mining Fleets";
        private string _image = string.Empty;
        private FleetType[] _fleetTypes;
        private List<BtnFleetVM> _btnFleets = new List<BtnFleetVM>();
    }
}
