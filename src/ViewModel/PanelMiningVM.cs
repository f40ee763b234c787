/*
 * View model for the mining log panel. UpdateContent resolves the fleet's display name and its
 * stage and binds the stage's incidents and thingStack, so later changes there rebuild the lists.
 * It also builds both lists once straight away. Each rebuild makes a new list and assigns it
 * through the property the view is bound to. Without a stage both lists stay empty.
 */
using System.Collections.Generic;
using Model;
using Model.Battle;
using Service;

namespace ViewModel
{
    /// <summary>
    /// A mining fleet's log: the incidents of its operation and the things it has gathered so
    /// far, both read from the fleet's stage and refreshed when the stage changes.
    /// </summary>
    [ViewModel(typeof(View.PanelMiningView))]
    public class PanelMiningVM : MainTopPopupVM
    {
        public class Parameters
        {
            public FleetType fleetType;
        }

        public PanelMiningVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string title { get { return _title; } private set { SetProperty(ref _title, value, () => title); } }
        public List<IncidentRowVM> incidentRows { get { return _incidentRows; } private set { SetProperty(ref _incidentRows, value, () => incidentRows); } }
        public List<ThingIconVM> thingIcons { get { return _thingIcons; } private set { SetProperty(ref _thingIcons, value, () => thingIcons); } }

        public static PanelMiningVM Create(FleetType kFleetType)
        {
            var bundle = new VMBundle();
            bundle.Write(new Parameters { fleetType = kFleetType });
            return CreateViewModel<PanelMiningVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            fleetType = parameters.fleetType;
            title = Language.Get(FleetService.GetFleetName(fleetType));
            // The stage is looked up by the fleet type's enum name.
            usrStage = FleetService.GetUsrStage(fleetType.ToString());
            // With no stage no bindings are made, so the lists are built once below, empty, and
            // not rebuilt by stage changes.
            if (usrStage != null)
            {
                Bind(usrStage, s => s.incidents, UpdateIncidents);
                Bind(usrStage, s => s.thingStack, UpdateThings);
            }
            UpdateIncidents();
            UpdateThings();
        }

        void UpdateIncidents()
        {
            var rows = new List<IncidentRowVM>();
            if (usrStage != null && usrStage.incidents != null)
            {
                foreach (var usrIncident in usrStage.incidents)
                {
                    var bundle = new VMBundle();
                    bundle.Write(new IncidentRowVM.Parameters { usrIncident = usrIncident });
                    // Each incident gets its own row view model, created from a bundle.
                    rows.Add(new IncidentRowVM(bundle));
                }
            }
            incidentRows = rows;
        }

        /// <summary>
        /// One icon per gathered thing with its count; keys that are no thing config are left out.
        /// </summary>
        void UpdateThings()
        {
            var icons = new List<ThingIconVM>();
            if (usrStage != null && usrStage.thingStack != null)
            {
                foreach (var kpair in usrStage.thingStack)
                {
                    var cfgThing = ItemService.GetCfgThingByCfgId(kpair.Key);
                    if (cfgThing != null)
                    {
                        // The count uses group separators and no decimals; for example, 12345
                        // becomes 12,345 under an English culture.
                        icons.Add(ThingIconVM.New(cfgThing, null, string.Format("{0:N0}", kpair.Value)));
                    }
                }
            }
            // A new list is assigned each time rather than the old one being edited in place.
            thingIcons = icons;
        }

        private FleetType fleetType;
        private UsrStage usrStage;
        private string _title = string.Empty;
        private List<IncidentRowVM> _incidentRows = new List<IncidentRowVM>();
        private List<ThingIconVM> _thingIcons = new List<ThingIconVM>();
    }
}
