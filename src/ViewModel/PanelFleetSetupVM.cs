/*
 * Drives the popup where the player sets up one fleet. It shows the account's troop and bs counts,
 * the fleet's power and name, a description and a help toggle, and it submits the setup. The
 * constructor resets the local fleet map for the type, loads account data and bindings, and opens
 * a fleet map panel and a fleet choice panel that Close later shuts. Ok either sends the stage
 * update at once or, for mining and explore fleets with ships placed locally, opens a deploy
 * confirmation. UpdateStageCallback then closes the panels on success or offers a retry, and help
 * visibility per fleet type is kept in PlayerPrefs.
 */
using System;
using System.Linq.Expressions;
using UnityEngine;
using Model;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelFleetSetupView))]
    public class PanelFleetSetupVM : MainTopPopupVM
    {
        public class Parameters
        {
            public FleetType fleetType;
        }

        public PanelFleetSetupVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            // The local map for this type is removed and then rebuilt, so the editor starts from
            // what UpdateFleetMapToLocal supplies and not from leftover local entries.
            Service.FleetService.RemoveFleetMapFromLocal(fleetType);
            Service.FleetService.UpdateFleetMapToLocal(fleetType);

            LoadData();

            // fleetType must already be set from the bundle, since both child panels are created
            // for it. Both are closed in Close.
            fleetMapVm = FleetMapVM.Create(fleetType, false);
            panelFleetChoiceVm = PanelFleetChoiceVM.Create(fleetType, PanelFleetChoiceVM.Mode.Normal);
            // The description fills in a count per type: 2 for Mining1-4 and Explore1-4, and 12
            // for Defense1. Any other type, including Mining5-6 and Explore5-6, keeps desc empty.
            switch (fleetType)
            {
                case FleetType.Mining1:
                case FleetType.Mining2:
                case FleetType.Mining3:
                case FleetType.Mining4:
                case FleetType.Explore1:
                case FleetType.Explore2:
                case FleetType.Explore3:
                case FleetType.Explore4:
                    desc = string.Format(Language.Get("fleet setup desc mining"), 2);
                    break;
                case FleetType.Defense1:
                    desc = string.Format(Language.Get("fleet setup desc defense"), 12);
                    break;
            }

            CheckShow();
        }

        public Action onClose;

        public string bcCount
        {
            get { return _bcCount; }
            set { SetProperty(ref _bcCount, value, () => bcCount); }
        }

        public string troopCount
        {
            get { return _troopCount; }
            set { SetProperty(ref _troopCount, value, () => troopCount); }
        }

        public string fleet
        {
            get { return _fleet; }
            set { SetProperty(ref _fleet, value, () => fleet); }
        }

        public string power
        {
            get { return _power; }
            set { SetProperty(ref _power, value, () => power); }
        }

        public FleetType fleetType
        {
            get { return _fleetType; }
            set { SetProperty(ref _fleetType, value, () => fleetType); }
        }

        public bool updateAllowed
        {
            get { return _updateAllowed; }
            set { SetProperty(ref _updateAllowed, value, () => updateAllowed); }
        }

        public string desc
        {
            get { return _desc; }
            set { SetProperty(ref _desc, value, () => desc); }
        }

        public bool show
        {
            get { return _show; }
            set { SetProperty(ref _show, value, () => show); }
        }

        public bool hasShipAssigned
        {
            get { return _hasShipAssigned; }
            set { SetProperty(ref _hasShipAssigned, value, () => hasShipAssigned); }
        }

        public bool autoFill
        {
            get { return _autoFill; }
            set { SetProperty(ref _autoFill, value, () => autoFill); }
        }

        public bool autoFillHelp
        {
            get { return _autoFillHelp; }
            set { SetProperty(ref _autoFillHelp, value, () => autoFillHelp); }
        }

        /// <summary>
        /// The key is built from the enum name, for example "fleet setup help Mining1". With no
        /// stored value, the default of 1 makes the help visible the first time.
        /// </summary>
        private void CheckShow()
        {
            show = PlayerPrefs.GetInt("fleet setup help " + fleetType.ToString(), 1) > 0;
        }

        /// <summary>
        /// Persists the choice as 1 or 0 under the same key that CheckShow reads.
        /// </summary>
        public void Show(bool status)
        {
            show = status;
            PlayerPrefs.SetInt("fleet setup help " + fleetType.ToString(), show ? 1 : 0);
        }

        /// <summary>
        /// Does nothing until login is done. ClearBindings comes first because Clear calls LoadData
        /// again, so the four bindings are set anew each time.
        /// </summary>
        private void LoadData()
        {
            if (Service.GameAccountService.loginDone)
            {
                ClearBindings();
                var usrGameAcc = Service.GameAccountService.GetUsrGameAccount();
                // Runs before the count updates below read troopRemain and bsRemain.
                usrGameAcc.InitTroopNBsRemain();

                Bind(usrGameAcc, g => g.troopRemain, UpdateTroopCount);
                Bind(usrGameAcc, g => g.troopMax, UpdateTroopCount);
                Bind(usrGameAcc, g => g.bsRemain, UpdateBsCount);
                Bind(usrGameAcc, g => g.bsMax, UpdateBsCount);



                fleet = Language.Get(Service.FleetService.GetFleetName(fleetType));
                // Both count updates write power from local data, but the lines after them
                // overwrite it from the account. Right after loading, power therefore reflects
                // GetPowerFromAcc, and later binding changes switch it back to GetPowerFromLocal.
                UpdateTroopCount();
                UpdateBsCount();

                var powerVal = Service.FleetService.GetPowerFromAcc(fleetType);
                // N0 gives a whole number with group separators; for example, 12345.6 becomes
                // "12,346" under an English culture.
                power = string.Format("{0:N0}", powerVal);

                // Only Mining1, Mining2, Explore1 and Explore2 lock editing once their stage has
                // started. Every other type may always be updated.
                if (fleetType == FleetType.Mining1 || fleetType == FleetType.Mining2 ||
                    fleetType == FleetType.Explore1 || fleetType == FleetType.Explore2)
                {
                    updateAllowed = !Service.FleetService.IsStageStarted(fleetType);
                }
                else
                {
                    updateAllowed = true;
                }

                autoFill = Service.FleetService.IsStageAutoFill(fleetType);
            }
        }

        private void UpdateTroopCount()
        {
            var usrGameAcc = Service.GameAccountService.GetUsrGameAccount();
            troopCount = string.Format("{0}/{1}", usrGameAcc.troopRemain, usrGameAcc.troopMax);
            var powerVal = Service.FleetService.GetPowerFromLocal(fleetType, true);
            power = string.Format("{0:N0}", powerVal);
            // True when either remain value differs from its maximum. Troops at 3/5 with bs at 2/2
            // give true, while 5/5 with 2/2 gives false.
            hasShipAssigned = usrGameAcc.troopRemain != usrGameAcc.troopMax || usrGameAcc.bsRemain != usrGameAcc.bsMax;
        }

        private void UpdateBsCount()
        {
            var usrGameAcc = Service.GameAccountService.GetUsrGameAccount();
            bcCount = string.Format("{0}/{1}", usrGameAcc.bsRemain, usrGameAcc.bsMax);
            var powerVal = Service.FleetService.GetPowerFromLocal(fleetType, true);
            power = string.Format("{0:N0}", powerVal);
            hasShipAssigned = usrGameAcc.troopRemain != usrGameAcc.troopMax || usrGameAcc.bsRemain != usrGameAcc.bsMax;
        }

        public void UpdatePower()
        {
            var powerVal = Service.FleetService.GetPowerFromLocal(fleetType, true);
            power = string.Format("{0:N0}", powerVal);
        }

        /// <summary>
        /// With nothing placed locally for this type, the stage is sent with 0. Otherwise, mining
        /// and explore types go through a PanelConfirmDeployVM kept in popupVm. Every other type,
        /// such as Defense1, is sent directly with the fixed value 1440000. Both direct paths
        /// report to UpdateStageCallback.
        /// </summary>
        public void Ok()
        {
            if (Service.FleetService.GetLocalCount(fleetType.ToString()) == 0)
            {
                Service.FleetService.UpdateUsrStage(fleetType.ToString(), 0, fleet, autoFill, UpdateStageCallback);
            }
            else
            {
                switch (fleetType)
                {
                    case FleetType.Mining1:
                    case FleetType.Mining2:
                    case FleetType.Mining3:
                    case FleetType.Mining4:
                    case FleetType.Mining5:
                    case FleetType.Mining6:
                    case FleetType.Explore1:
                    case FleetType.Explore2:
                    case FleetType.Explore3:
                    case FleetType.Explore4:
                    case FleetType.Explore5:
                    case FleetType.Explore6:
                        popupVm = PanelConfirmDeployVM.Create(fleetType);
                        break;
                    default:
                        Service.FleetService.UpdateUsrStage(fleetType.ToString(), 1440000, fleet, autoFill, UpdateStageCallback);
                        break;
                }
            }
        }

        /// <summary>
        /// Empties the local map, then resets the open fleet map and choice panels and reloads the
        /// counts and power so all three agree.
        /// </summary>
        public void Clear()
        {
            Service.FleetService.RemoveFleetMapFromLocal(fleetType);
            var fleetMapVm = VMManager.ResolveSingle<PanelFleetMapVM>();
            fleetMapVm.RemoveAll();

            LoadData();
            var fleetChoiceVm = VMManager.ResolveSingle<PanelFleetChoiceVM>();
            fleetChoiceVm.Reset();
        }

        public BaseVM popupVm;
        /// <summary>
        /// On success the fleet list panel is closed and this popup closes itself. On failure an
        /// error message is shown whose Retry button calls Ok again. AutoPlayVM is told the result
        /// in both cases.
        /// </summary>
        private void UpdateStageCallback(bool status)
        {
            if (status)
            {
                var panelFleetVM = VMManager.ResolveSingle<PanelFleetVM>(e => e.closed == false);
                if (panelFleetVM != null)
                {
                    panelFleetVM.Close();
                }

                if (fleetType == FleetType.Defense1)
                {
                    MessageVM.CreateMessage("Info", "Your mothership is now under protection of the Space Defense Fleet.", "OK", null);
                }

                Close();
            }
            else
            {
                MessageVM.CreateMessage("Error", Service.FleetService.status, "Retry", Ok, true, "Cancel", null);
            }

            Instance<AutoPlayVM>().MiningCallback(status);
        }

        public static PanelFleetSetupVM Create(FleetType fleetType)
        {
            var bundle = new VMBundle();
            var param = new Parameters() { fleetType = fleetType };
            bundle.Write(param);

            return CreateViewModel<PanelFleetSetupVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            fleetType = parameters.fleetType;
        }

        private string _bcCount = "bcCount";
        private string _troopCount = "troopCount";
        private string _fleet = "fleet";
        private string _power = "power";
        private string _desc = string.Empty;
        private FleetType _fleetType;
        private bool _updateAllowed;
        private bool _show;
        private bool _hasShipAssigned;
        private FleetMapVM fleetMapVm;
        private PanelFleetChoiceVM panelFleetChoiceVm;
        private bool _autoFill;
        private bool _autoFillHelp;

        /// <summary>
        /// Closes both child panels, brings back the still-open fleet list and the galaxy map, and
        /// closes any confirmation popup. It then runs onClose before the base close.
        /// </summary>
        public override void Close()
        {
            if (fleetMapVm != null)
            {
                fleetMapVm.Close();
            }
            if (panelFleetChoiceVm != null)
            {
                panelFleetChoiceVm.Close();
            }
            var panelFleetVM = VMManager.ResolveSingle<PanelFleetVM>(e => e.closed == false);
            if (panelFleetVM != null)
            {
                panelFleetVM.Show();
            }
            var galaxyMapVM = VMManager.ResolveSingle<GalaxyMapVM>();
            if (galaxyMapVM != null)
            {
                galaxyMapVM.Show();
            }

            if (popupVm != null)
            {
                popupVm.Close();
                popupVm = null;
            }

            if (onClose != null)
            {
                onClose();
            }
            
            base.Close();
        }

        /// <summary>
        /// Forwards the request to the open left-side fleet map panel and to the open fleet choice
        /// panel. Either step is skipped if its panel is not found.
        /// </summary>
        public void LastForm()
        {
            var panelFleetMapVM = VMManager.ResolveSingle<PanelFleetMapVM>(e => e.closed == false && e.side == PanelFleetMapVM.Side.Left);
            if (panelFleetMapVM != null)
            {
                panelFleetMapVM.LastForm();
            }

            var fleetChoiceVm = VMManager.ResolveSingle<PanelFleetChoiceVM>(e => e.closed == false);
            if (fleetChoiceVm != null)
            {
                fleetChoiceVm.LastForm();
            }
        }

        public void ToggleAutoFill()
        {
            autoFill = !autoFill;
        }

        public void ToggleAutoFillHelp()
        {
            autoFillHelp = !autoFillHelp;
        }

        public void CloseAutoFillHelp()
        {
            autoFillHelp = false;
        }
    }
}
