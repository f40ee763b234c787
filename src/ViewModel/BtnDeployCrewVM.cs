/*
 * Drives a crew slot button for a fleet. It shows the assigned crew's icon, star sprite and level,
 * blanks them when the slot is empty, and opens a crew picker when pressed. DeployCrew refuses
 * while the fleet is locked, or while its stage has started unless the stage type is Mothership.
 * Otherwise it closes every open PanelCrewsVM and opens a new one whose pick is routed to
 * ChooseCrew. ChooseCrew passes the picked config id and this button's slot to an open deploy
 * panel, falling back to an open fleet-manage panel. The picker it opened is kept so Dispose can
 * close it.
 */
using Model;
using Model.Item;
using Model.Game;
using Model.Battle;

using Service;
using View;

namespace ViewModel
{
    [ViewModel(typeof(BtnDeployCrewView))]
    public class BtnDeployCrewVM : BaseVM
    {
        private UsrEquipment _usrCrew;
        private EquipmentSlot _slot;
        private bool _isEmpty;
        private bool _locked;
        /// <summary>
        /// The crew picker opened by DeployCrew, held so Dispose can close it when this button goes
        /// away first.
        /// </summary>
        private BaseVM popupVm;

        /// <summary>
        /// The stage the fleet belongs to; when it is set and started, crew changes are blocked
        /// unless its type is Mothership.
        /// </summary>
        private UsrStage usrStage;
        
        private string _crewStar = "crewStar";
        public string crewStar
        {
            get { return _crewStar; }
            set { SetProperty(ref _crewStar, value, () => crewStar); }
        }

        private string _crewIcon = string.Empty;
        public string crewIcon
        {
            get { return _crewIcon ;}
            set { SetProperty(ref _crewIcon, value, () => crewIcon); }
        }

        private string _level = string.Empty;
        public string level
        {
            get { return _level; }
            set { SetProperty(ref _level, value, () => level); }
        }

        public UsrEquipment usrCrew
        {
            get { return _usrCrew; }
            set { SetProperty(ref _usrCrew, value, () => usrCrew); }
        }

        public EquipmentSlot slot
        {
            get { return _slot; }
            set { SetProperty(ref _slot, value, () => slot); }
        }

        public bool isEmpty
        {
            get { return _isEmpty; }
            set { SetProperty(ref _isEmpty, value, () => isEmpty); }
        }

        public bool locked
        {
            get { return _locked; }
            set { SetProperty(ref _locked, value, () => locked); }
        }

        public BtnDeployCrewVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                var parameters = parameterBundle.Read<Parameters>();
                UpdateContent(parameters);
            }
            else
            {
                // Without a bundle no crew has been assigned yet, so this always marks the slot
                // empty.
                isEmpty = (usrCrew ==null);
            }
        }

        public void DeployCrew()
        {
            if (locked)
            {
                MessageVM.CreateMessage(
                    "Notice",
                    "This fleet is currently locked.",
                    "OK"
                );
            }
            else if (usrStage!=null && usrStage.started && usrStage.stageType != FleetType.Mothership)
            {
                // Reached only when unlocked; a null stage or a stage that has not started skips
                // this branch.
                MessageVM.CreateMessage(
                    "Notice",
                    "You cannot change commander when the fleet is under operation.",
                    "OK"
                );
            }
            else
            {
                // Closing the existing pickers first keeps at most one open before the new one is
                // created.
                var panelCrewsVms = VMManager.ResolveMult<PanelCrewsVM>(
                    e => !e.closed
                );

                foreach (var vm in panelCrewsVms)
                {
                    vm.Close();
                }

                // ChooseCrew is handed to the picker as its callback and receives the picked
                // crew's config id.
                popupVm = PanelCrewsVM.Create(true, ChooseCrew);
            }
        }
        
		public override void Dispose()
        {
            if (popupVm != null)
            {
                popupVm.Close();
            }

            base.Dispose();
        }
        
        public void ChooseCrew(string cfgCrewId)
        {
            // The deploy panel takes priority. The fleet-manage panel is used only when no open
            // deploy panel exists, and if neither is open the choice is dropped.
            PanelDeployFleetVM deployFleetVm = VMManager.ResolveSingle<PanelDeployFleetVM>(
                e => !e.closed
            );
            
            if (deployFleetVm != null)
            {
                deployFleetVm.UpdateCrew(slot, cfgCrewId);
            }
            else
            {
                PanelFleetManageVM fleetManageVm = VMManager.ResolveSingle<PanelFleetManageVM>(
                    e => !e.closed
                );

                if (fleetManageVm != null)
                {
                    fleetManageVm.UpdateCrew(slot, cfgCrewId);
                }
            }
        }

        public static BtnDeployCrewVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new Parameters();
            bundle.Write(parameters);

            return CreateViewModel<BtnDeployCrewVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            this.slot = parameters.slot;
            this.usrStage = parameters.usrStage;
            this.locked = parameters.locked;
            
            this.Update(parameters.usrCrew);
        }

        /// <summary>
        /// Sets the crew and refreshes the derived display strings. A null crew clears all three
        /// strings to empty, and isEmpty is recomputed on every call so it always matches usrCrew.
        /// </summary>
        private void Update(UsrEquipment kUsrCrew)
        {
            usrCrew = kUsrCrew;
            if (usrCrew!=null)
            {
                crewIcon = usrCrew.icon;
                crewStar = ItemService.GetStarSprite(usrCrew.star);
                level = usrCrew.level.ToString();
            }
            else
            {
                crewIcon = string.Empty;
                crewStar = string.Empty;
                level = string.Empty;
            }
            
            isEmpty = (usrCrew == null);
        }
        
        public class Parameters
        {
            public UsrEquipment usrCrew;
            public EquipmentSlot slot;
            public UsrStage usrStage;
            public bool locked;
        }
    }
}
