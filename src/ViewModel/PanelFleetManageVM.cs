using System;
using System.Collections.Generic;
using Model;
using Model.Battle;
using Model.Game;
using Model.Item;
using Service;

namespace ViewModel
{
    /// <summary>
    /// Fleet management over the sector map: the list of the account's map fleets and, for the
    /// fleet chosen in it (FleetEntryVM.Select), its attributes and its commander slots.
    /// </summary>
    [ViewModel(typeof(View.PanelFleetManageView))]
    public class PanelFleetManageVM : MainTopPopupVM
    {
        /// <summary>
        /// The fleets that act on the sector map, in list order.
        /// </summary>
        static readonly FleetType[] mapFleets =
        {
            FleetType.Mothership,
            FleetType.Offense2, FleetType.Offense3, FleetType.Offense4, FleetType.Offense5, FleetType.Offense6,
            FleetType.Mining1, FleetType.Mining2,
            FleetType.Explore1, FleetType.Explore2,
        };

        /// <summary>
        /// Commander slots of one fleet.
        /// </summary>
        static readonly EquipmentSlot[] crewSlots = { EquipmentSlot.Crew1, EquipmentSlot.Crew2, EquipmentSlot.Crew3 };

        public PanelFleetManageVM(VMBundle parameterBundle = null)
        {
            acc = GameAccountService.GetUsrGameAccount();
            var entries = new List<FleetEntryVM.Parameters>();
            foreach (var fleetType in mapFleets)
            {
                entries.Add(new FleetEntryVM.Parameters { fleetType = fleetType });
            }
            fleetEntrys = entries.ToArray();

            Bind(acc, a => a.stageDict, UpdateFleet);
            // FleetEntryVM selects Offense2 by default.
            Select(FleetType.Offense2);
        }

        public FleetEntryVM.Parameters[] fleetEntrys
        {
            get { return _fleetEntrys; }
            private set { SetProperty(ref _fleetEntrys, value, () => fleetEntrys); }
        }

        public List<AttrEntryVM.Parameters> attrEntrys
        {
            get { return _attrEntrys; }
            private set { SetProperty(ref _attrEntrys, value, () => attrEntrys); }
        }

        public List<BtnDeployCrewVM.Parameters> crewEntrys
        {
            get { return _crewEntrys; }
            private set { SetProperty(ref _crewEntrys, value, () => crewEntrys); }
        }

        public string lblCommanders
        {
            get { return _lblCommanders; }
            private set { SetProperty(ref _lblCommanders, value, () => lblCommanders); }
        }

        public void Select(FleetType kFleetType)
        {
            fleetType = kFleetType;
            UpdateFleet();
        }

        /// <summary>
        /// Rebuilds the attribute rows and commander slots of the selected fleet from its stage.
        /// </summary>
        void UpdateFleet()
        {
            UsrStage usrStage = FleetService.GetUsrStage(fleetType.ToString());
            var locked = FleetService.IsFleetLocked(fleetType);

            var attrs = new List<AttrEntryVM.Parameters>();
            if (usrStage != null && usrStage.vals != null)
            {
                foreach (var val in usrStage.vals)
                {
                    attrs.Add(new AttrEntryVM.Parameters { varType = val.Key, val = val.Value });
                }
            }
            attrEntrys = attrs;

            var crews = new List<BtnDeployCrewVM.Parameters>();
            var assigned = 0;
            foreach (var slot in crewSlots)
            {
                UsrEquipment usrCrew = null;
                string usrCrewId;
                if (usrStage != null && usrStage.commanders != null
                    && usrStage.commanders.TryGetValue(slot.ToString(), out usrCrewId) && !string.IsNullOrEmpty(usrCrewId))
                {
                    usrCrew = RepositoryDao<UsrEquipment>.Get(usrCrewId);
                }
                if (usrCrew != null)
                {
                    assigned++;
                }
                crews.Add(new BtnDeployCrewVM.Parameters { usrCrew = usrCrew, slot = slot, usrStage = usrStage, locked = locked });
            }
            crewEntrys = crews;

            lblCommanders = string.Format("{0} {1}/{2} ({3})", Language.Get("Commanders"), assigned, crewSlots.Length,
                Language.Get(FleetService.GetFleetName(fleetType)));
        }

        /// <summary>
        /// The commander chosen for a slot of the selected fleet is sent to the server, the same
        /// way a headquarters commander is assigned; the stage update that comes back refreshes the
        /// slots.
        /// </summary>
        public void UpdateCrew(EquipmentSlot slot, string cfgCrewId)
        {
            Action<bool> callback = (b) =>
            {
                if (!b)
                {
                    MessageVM.CreateMessage("Error", Connector.Instance.error, "OK", null);
                }
                else
                {
                    UpdateFleet();
                }
            };

            var parameters = new Dictionary<string, string>();
            parameters.Add("cfgCrewId", cfgCrewId);
            parameters.Add("slot", slot.ToString());
            parameters.Add("fleetType", fleetType.ToString());
            Connector.Instance.RequestNeedToken("crew/assign_to_fleet", parameters, callback, false, true);
        }

        private FleetEntryVM.Parameters[] _fleetEntrys = new FleetEntryVM.Parameters[0];
        private List<AttrEntryVM.Parameters> _attrEntrys = new List<AttrEntryVM.Parameters>();
        private List<BtnDeployCrewVM.Parameters> _crewEntrys = new List<BtnDeployCrewVM.Parameters>();
        private string _lblCommanders = string.Empty;
        private FleetType fleetType = FleetType.Offense2;
        private UsrGameAccount acc;
    }
}
