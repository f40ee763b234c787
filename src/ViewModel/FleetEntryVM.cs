/*
 * Backs one row of a fleet list: it takes a fleet type, looks up that fleet's stage and stored
 * position, and turns them into observable text and flags for the bound view. UpdateContent binds
 * to the position, and to the stage's cargo, so that UpdateLanded, UpdatePos and UpdateProgress
 * rerun when the model changes. Those three methods share and overwrite the same progress and
 * permission fields. Recall and SpeedUp act on the current position through the sub-map service.
 * Go either focuses the open sub-map or fetches and loads the sub-map scene, and Select keeps one
 * open row selected and tells the fleet-manage panel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Gamelogic.Grids2;
using Model.SubMap;
using Model.Battle;
using Model.Game;
using View;
using Model;

namespace ViewModel
{
    [ViewModel(typeof(FleetEntryView))]
    public class FleetEntryVM : BaseVM
    {
        /// <summary>
        /// With a null bundle the fields keep their placeholder values and no bindings exist until
        /// UpdateContent is called.
        /// </summary>
        public FleetEntryVM(VMBundle parameterBundle = null) : base()
        {
            if (parameterBundle != null)
            {
                FleetEntryVM.Parameters parameters = parameterBundle.Read<FleetEntryVM.Parameters>();
                UpdateContent(parameters);
            }
        }

        #region observeable

        private string _name = "name";
        public string name
        {
            get { return _name; }
            set
            {
                SetProperty(ref _name, value, () => name);
            }
        }

        private string _location = string.Empty;
        public string location
        {
            get { return _location; }
            set
            {
                SetProperty(ref _location, value, () => location);
            }
        }

        private string _progress = "progress";
        public string progress
        {
            get { return _progress; }
            set
            {
                SetProperty(ref _progress, value, () => progress);
            }
        }

        private float _fProgress = 0f;
        public float fProgress
        {
            get { return _fProgress; }
            set
            {
                SetProperty(ref _fProgress, value, () => fProgress);
            }
        }


        private bool _inProgress;
        public bool inProgress
        {
            get { return _inProgress; }
            set
            {
                SetProperty(ref _inProgress, value, () => inProgress);
            }
        }

        private bool _locked;
        public bool locked
        {
            get { return _locked; }
            set
            {
                SetProperty(ref _locked, value, () => locked);
            }
        }

        private bool _landed;
        public bool landed
        {
            get { return _landed; }
            set
            {
                SetProperty(ref _landed, value, () => landed);
            }
        }

        private string _lockedText = string.Empty;
        public string lockedText
        {
            get { return _lockedText; }
            set
            {
                SetProperty(ref _lockedText, value, () => lockedText);
            }
        }

        private bool _canRecall;
        public bool canRecall
        {
            get { return _canRecall; }
            set
            {
                SetProperty(ref _canRecall, value, () => canRecall);
            }
        }


        private bool _canSpeedUp;
        public bool canSpeedUp
        {
            get { return _canSpeedUp; }
            set
            {
                SetProperty(ref _canSpeedUp, value, () => canSpeedUp);
            }
        }

        private bool _selected;
        public bool selected
        {
            get { return _selected; }
            set
            {
                SetProperty(ref _selected, value, () => selected);
            }
        }
        #endregion

        #region action

        /// <summary>
        /// Mining fleets are stopped by repository id and fleet type; every other position type is
        /// recalled by the fleet type's name. Both calls report to RecallCallback.
        /// </summary>
        public void Recall()
        {
            if(usrFleetPos.posType == PosType.MiningFleet)
            {
                Service.SubMapService.StopMine(usrFleetPos.repoId, usrFleetPos.fleetType, RecallCallback);
            }
            else
            {
                Service.SubMapService.Recall(usrFleetPos.fleetType.ToString(), RecallCallback);

            }
        }

        /// <summary>
        /// On failure shows the service's status text with a Retry button that calls Recall again;
        /// on success nothing happens here.
        /// </summary>
        private void RecallCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", Service.SubMapService.status, "Retry", () => Recall(),
                                        true, "Cancel", null, false, true);
            }
        }

        /// <summary>
        /// Builds the delegate the accelerate panel calls with the chosen consumable and the gem
        /// flag. The position is captured when the delegate is built, and PosTypeCanSpeedUp decides
        /// at call time between a speed-up and an instant arrival, the same test SpeedUp uses to
        /// pick the thing type.
        /// </summary>
        private static PanelProgressVM.UpdateProgressDelegate FinishProgessFunc(UsrFleetPos usrFleetPos)
        {
            return (consumableId, stack, byGem) =>
            {
                if (Service.SubMapService.PosTypeCanSpeedUp(usrFleetPos.posType))
                {
                    Service.SubMapService.SpeedUp(usrFleetPos.fleetType.ToString(), consumableId, byGem, (status) => ApiCallback(status, usrFleetPos.id));
                }
                else
                {
                    Service.SubMapService.InstantArrive(usrFleetPos.fleetType.ToString(), consumableId, byGem, (status) => ApiCallback(status, usrFleetPos.id));
                }
            };
        }

        /// <summary>
        /// Static so the returned delegate needs no instance. On success it closes the open
        /// accelerate panel that VMManager finds; on failure it leaves that panel open and shows
        /// the status text.
        /// </summary>
        private static void ApiCallback(bool status, string usrFleetPosId)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", Service.SubMapService.status, "OK", null, false, string.Empty, null, false, true);
            }
            else
            {
                var vm = VMManager.ResolveSingle<PanelAccelerateVM>(e => !e.closed);
                if (vm != null)
                {
                    vm.Close();
                }
            }
        }

        /// <summary>
        /// The thing type and the finish delegate both follow PosTypeCanSpeedUp, so the panel
        /// offers the item type that the delegate will spend.
        /// </summary>
        public void SpeedUp()
        {
            ThingType thingType = ThingType.InstantArrive;
            if(Service.SubMapService.PosTypeCanSpeedUp(usrFleetPos.posType))
            {
                thingType = ThingType.SubMapSpeedMult;
            }
            var f = FinishProgessFunc(usrFleetPos);
            // Reads timeLeftInMin on each call, so the panel gets the minutes remaining at that
            // moment rather than the value passed as the last argument.
            PanelProgressVM.MinuteToFinishCallback minutesCallback = () =>
            {
                return usrFleetPos.timeLeftInMin;
            };
            PanelAccelerateVM.Create(Language.Get("Moving") + " " + Service.FleetService.GetFleetName(usrFleetPos.fleetType), f, minutesCallback, false, false, false, thingType,
                                     usrFleetPos, g => g.progress, g => g.timeLeft, usrFleetPos.timeLeftInMin);
        }

        /// <summary>
        /// If the open sub-map already shows this planet, the map focuses the fleet and the
        /// fleet-manage panel is closed. Otherwise the fleet id is stored under "submap focus"
        /// before the sub-map data is fetched.
        /// </summary>
        public void Go()
        {
            SubmapVM vm = VMManager.ResolveSingle<SubmapVM>();
            if (vm != null && vm.planetId == usrFleetPos.planetId)
            {
                vm.Focus(usrFleetPos);
                // pop it back
                var fleetVM = VMManager.ResolveSingle<PanelFleetManageVM>();
                if (fleetVM != null)
                {
                    fleetVM.Close();
                }
            }
            else
            {
                PlayerPrefs.SetString("submap focus", usrFleetPos.id);
                GetUsrSubmap(usrFleetPos.planetId);
            }
        }

        /// <summary>
        /// Keeps the planet so the Retry button and LoadSubMapScene can use it after the
        /// asynchronous call returns.
        /// </summary>
        string planetIdChosen = string.Empty;
        public void GetUsrSubmap(string planetId)
        {
            planetIdChosen = planetId;
            string gameAccountId = Service.GameAccountService.GetUsrGameAccountId();
            var usrFleetPoss = RepositoryDao<UsrFleetPos>.GetAll().Values;
            // Drops cached fleet positions that belong to another game account before fetching, so
            // the repository holds only the current account's positions.
            foreach (var usrFleetPos in usrFleetPoss)
            {
                if (usrFleetPos.usrGameAccountId != gameAccountId)
                {
                    RepositoryDao<UsrFleetPos>.RemoveFromDict(usrFleetPos.repoId);
                }
            }

            Service.SubMapService.GetUsrSubMap(planetId, GetUsrSubMapCallback);
        }

        private void GetUsrSubMapCallback(bool status)
        {
            if (status)
            {
                LoadSubMapScene();
            }
            else
            {
                MessageVM.CreateMessage("Error", Service.SubMapService.status, "Retry",
                        () => GetUsrSubmap(planetIdChosen), true, "Cancel", null, false, true);
            }
        }

        /// <summary>
        /// The preference values are written before AppVM.LoadLevel, so they are already stored
        /// when the "SubMap" level starts.
        /// </summary>
        private void LoadSubMapScene()
        {
            PlayerPrefs.SetInt("Home Show Land", 1);
            PlayerPrefs.SetInt("Home Show Map", 0);
            PlayerPrefs.SetString("SubMap planet", planetIdChosen);
            AppVM.LoadLevel("SubMap");
        }

        /// <summary>
        /// Marks this row and clears the flag on every other open row, so among open rows only this
        /// one stays selected. The fleet-manage panel, if open, is told which fleet type was
        /// picked.
        /// </summary>
        public void Select()
        {
            this.selected = true;
            IEnumerable<FleetEntryVM> fleetEntryVMs = VMManager.ResolveMult<FleetEntryVM>(e => !e.closed && e != this);
            foreach (var fleetEntryVM in fleetEntryVMs)
            {
                fleetEntryVM.selected = false;
            }

            var selectedCellVM = VMManager.ResolveSingle<PanelFleetManageVM>(e => !e.closed);
            if (selectedCellVM != null)
            {
                selectedCellVM.Select(fleetType);
            }
        }
        #endregion

        #region helper

        /// <summary>
        /// Set by UpdateContent. usrFleetPos is null when no position is stored for the fleet.
        /// </summary>
        private FleetType fleetType;
        private UsrStage usrStage;
        private UsrFleetPos usrFleetPos;

        /// <summary>
        /// Makes the default selection happen on the first UpdateContent call alone.
        /// </summary>
        private bool initiated = false;
        /// <summary>
        /// A moving fleet, with progress strictly between 0 and 1, shows its remaining-time text.
        /// At 0 or 1 the text depends on the state: no valid origin gives "Stand By", a landed
        /// mining fleet shows how much of its cargo has been taken, and spying and offense fleets
        /// get fixed labels.
        /// </summary>
        private void UpdateProgress()
        {
            fProgress = usrFleetPos.progress;
            if (usrFleetPos.progress < 1f && usrFleetPos.progress > 0f)
            {
                progress = usrFleetPos.timeLeft;
            }
            else
            {
                if (!usrFleetPos.from.IsValid())
                {
                    progress = "Stand By";
                }
                else if (usrFleetPos.posType == PosType.MiningFleet)
                {
                    if (landed)
                    {
                        // Example: cargo 200 and cargoLeft 50 give 1 − 0.25 = 0.75 and the text
                        // "75.00%". A missing stage or a cargo of 0 skips the division and gives 1
                        // and "100.00%".
                        fProgress = 1f - (usrStage == null || usrStage.cargo == 0? 0f : (float)usrStage.cargoLeft / (float)usrStage.cargo);
                        progress = string.Format("{0:N2}%", 100 * fProgress);
                        canSpeedUp = false;
                        canRecall = true;
                    }
                }
                else if (usrFleetPos.posType == PosType.SpyingFleet)
                {
                    progress = "Spying";
                }
                else if (usrFleetPos.posType == PosType.OffenseFleet)
                {
                    progress = "Stationed";
                    canRecall = true;
                }
            }
        }

        /// <summary>
        /// A fleet counts as landed when its origin point is valid. A landed fleet that is not the
        /// mothership stays in progress while finishedAt lies in the future, and can then be sped
        /// up or recalled. Once it has finished, a mining fleet shows cargo progress and an offense
        /// fleet can only be recalled. A fleet that has not landed, and the mothership, are reset
        /// to "Stand By" with full progress and no actions.
        /// </summary>
        private void UpdateLanded()
        {
            landed = usrFleetPos.from.IsValid();
            if (landed && usrFleetPos.fleetType != FleetType.Mothership && usrFleetPos.from.IsValid())
            {
                double manufacturingTimeRemainMin = Service.TimeService.TimeRemain(usrFleetPos.finishedAt).TotalMinutes;
                if (manufacturingTimeRemainMin > 0)
                {
                    inProgress = true;
                    canSpeedUp = true;
                    canRecall = true;
                }
                else if(usrFleetPos.posType == PosType.MiningFleet)
                {
                    fProgress = 1f - (usrStage == null || usrStage.cargo == 0? 0f : (float)usrStage.cargoLeft / (float)usrStage.cargo);
                    progress = string.Format("{0:N2}%", 100 * fProgress);
                    canSpeedUp = false;
                    canRecall = true;
                }
                else if(usrFleetPos.posType == PosType.OffenseFleet)
                {
                    canSpeedUp = false;
                    canRecall = true;
                    inProgress = false;
                }
            }
            else
            {
                progress = "Stand By";
                fProgress = 1;
                inProgress = false;
                canRecall = false;
                canSpeedUp = false;
            }
        }

        /// <summary>
        /// Shows the planet name and the current grid cell, e.g. "Name (12.7)" for cell (12,7).
        /// Without a valid origin the location is blank.
        /// </summary>
        private void UpdatePos()
        {
            if (usrFleetPos.from.IsValid())
            {
                location = string.Format("{0} ({1}.{2})", Service.MapService.GetPlanetName(usrFleetPos.planetId),
                                                        usrFleetPos.currentGridPos.X, usrFleetPos.currentGridPos.Y);
            }
            else
            {
                location = string.Empty;
            }
        }

        /// <summary>
        /// Wraps the fleet type in a bundle, which the constructor reads back through the
        /// view-model factory.
        /// </summary>
        public static FleetEntryVM Create(FleetType fleetType)
        {
            VMBundle parameterBundle = new VMBundle();
            Parameters parameters = new Parameters()
            {
                fleetType = fleetType
            };
            parameterBundle.Write<Parameters>(parameters);
            return CreateViewModel<FleetEntryVM>(parameterBundle);
        }

        /// <summary>
        /// ClearBindings runs first, so a repeated call for another fleet does not leave the old
        /// position's bindings firing alongside the new ones.
        /// </summary>
        public void UpdateContent(FleetEntryVM.Parameters parameters)
        {
            ClearBindings();
            this.fleetType = parameters.fleetType;
            if (!initiated)
            {
                initiated = true;
                // Offense2 starts selected.
                selected = (fleetType == FleetType.Offense2);
            }
            this.name = Service.FleetService.GetFleetName(fleetType);

            UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();
            if (acc.stageDict.ContainsKey(fleetType.ToString()))
                this.usrStage = acc.stageDict[fleetType.ToString()];

            this.locked = Service.FleetService.IsFleetLocked(fleetType);
            if (locked)
            {
                // The fleet type's numeric value minus one is used as the required ground-fleet
                // count level, e.g. a value of 3 gives level 2.
                int requiredLvl = ((int)fleetType) - 1;
                this.lockedText = Service.GameAccountService.GetUnlockFeatureText(VarType.GroundFleetCount, requiredLvl);
            }

            usrFleetPos = RepositoryDao<UsrFleetPos>.Get(Service.SubMapService.GetUsrFleetPosId(fleetType.ToString()));
            if (usrFleetPos != null)
            {
                // The origin is bound twice, to UpdateProgress and to UpdateLanded, because both
                // depend on it.
                this.Bind<UsrFleetPos, GridPoint2>(usrFleetPos, u => u.currentGridPos,
                                                                UpdatePos);
                this.Bind<UsrFleetPos, string>(usrFleetPos, u => u.timeLeft,
                                                            UpdateProgress);
                this.Bind<UsrFleetPos, MapPoint2MF>(usrFleetPos, u => u.from,
                                                            UpdateProgress);
                this.Bind<UsrFleetPos, float>(usrFleetPos, u => u.progress,
                                                            UpdateProgress);
                this.Bind<UsrFleetPos, MapPoint2MF>(usrFleetPos, u => u.from,
                                                            UpdateLanded);
                this.Bind<UsrFleetPos, MapPoint2MF>(usrFleetPos, u => u.to,
                                                            UpdateLanded);
                if (usrStage != null)
                    this.Bind<UsrStage, long>(usrStage, u => u.cargoLeft,
                                                                UpdateProgress);
                // UpdateLanded runs before UpdateProgress because the mining branch of
                // UpdateProgress reads landed, which UpdateLanded sets.
                UpdateLanded();
                UpdatePos();
                UpdateProgress();
            }
            else
            {
                // With no fleet position, the location and the fProgress values from an
                // earlier fleet are not reset here.
                landed = false;
                canSpeedUp = false;
                inProgress = false;
                canRecall = false;
                progress = "Stand By";
            }
        }

        /// <summary>
        /// Carries the single input of a row: the fleet it shows.
        /// </summary>
        public class Parameters
        {
            public FleetType fleetType;
        }

        #endregion
    }
}
