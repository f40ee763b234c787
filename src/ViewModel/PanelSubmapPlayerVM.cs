/*
 * Backs a popup about one fleet position on the submap. Create packs the fleet and the selected
 * grid point into a VMBundle, and the constructor passes them to UpdateContent. UpdateContent
 * fills the labels and binds to the fleet's destination, origin and alliance and to the account's
 * shield timer, so Update, UpdateAlliance and UpdateTimeLeftForShield run again when those values
 * change. Each action button calls a service or the open SubmapVM, and the callbacks either show
 * the service's error status or close the panel. Child popups are tracked so that Close and
 * Dispose can shut them too.
 */
using Gamelogic.Grids2;
using Model;
using Model.Item;
using Model.Multiplayer;
using Model.Game;
using Model.Battle;
using Model.SubMap;
using Service;
using UnityEngine;
using View;
using ViewModel;
using UnityEngine.SceneManagement;

namespace ViewModel
{
    [ViewModel(typeof(PanelSubmapPlayerView))]
    public class PanelSubmapPlayerVM : MainTopPopupVM
    {
        #region parameters

        /// <summary>
        /// The payload that Create writes into the bundle and the constructor reads back out.
        /// </summary>
        public class Parameters
        {
            public UsrFleetPos usrFleetPos;
            public GridPoint2 selectedPoint;
        }

        /// <summary>
        /// UpdateContent sets Self when the fleet belongs to the logged-in account and Enemy
        /// otherwise.
        /// </summary>
        public enum Role
        {
            Self,
            Enemy,
            AllianceMember
        }

        #endregion

        #region properties

        /// <summary>
        /// These placeholder texts stay visible only until UpdateContent and Update overwrite them.
        /// </summary>
        private string _name = "name";
        private string _desc = "desc";
        private string _speedup = string.Empty;
        private string _arriveTime = "arriveTime";
        private bool _speedUpEnabled;
        private bool _recallEnabled;
        private Role _role;
        private string _timeLeftForShield = string.Empty;
        private bool _isMyMothership;
        private bool _hasAlliance;
        /// <summary>
        /// Set by UpdateContent, and read by almost every action, so those actions need a
        /// bundle-built instance.
        /// </summary>
        private UsrFleetPos usrFleetPos;
        private GridPoint2 selectedPoint;
        private UsrStage usrStage;
        private string _icon = string.Empty;
        private string _level = string.Empty;
        private PanelUseConsumableVM useConsumableVm;
        /// <summary>
        /// The logged-in account, fetched in UpdateContent. Shield reads its shield end time, and
        /// its timer is bound for updates.
        /// </summary>
        private UsrGameAccount acc;

        /// <summary>
        /// Every setter goes through SetProperty, passing a lambda that names the property, so the
        /// view sees each change.
        /// </summary>
        public string name { get { return _name; } set { SetProperty(ref _name, value, () => this.name); } }
        public string desc { get { return _desc; } set { SetProperty(ref _desc, value, () => this.desc); } }
        public string speedup { get { return _speedup; } set { SetProperty(ref _speedup, value, () => this.speedup); } }
        public string arriveTime { get { return _arriveTime; } set { SetProperty(ref _arriveTime, value, () => this.arriveTime); } }
        public bool speedUpEnabled { get { return _speedUpEnabled; } set { SetProperty(ref _speedUpEnabled, value, () => this.speedUpEnabled); } }
        public bool recallEnabled { get { return _recallEnabled; } set { SetProperty(ref _recallEnabled, value, () => this.recallEnabled); } }
        public Role role { get { return _role; } set { SetProperty(ref _role, value, () => this.role); } }
        public string timeLeftForShield { get { return _timeLeftForShield; } set { SetProperty(ref _timeLeftForShield, value, () => this.timeLeftForShield); } }
        public bool isMyMothership { get { return _isMyMothership; } set { SetProperty(ref _isMyMothership, value, () => this.isMyMothership); } }
        public bool hasAlliance { get { return _hasAlliance; } set { SetProperty(ref _hasAlliance, value, () => this.hasAlliance); } }
        public string icon { get { return _icon; } set { SetProperty(ref _icon, value, () => this.icon); } }
        public string level { get { return _level; } set { SetProperty(ref _level, value, () => this.level); } }

        #endregion
        
        /// <summary>
        /// Holds the player info panel opened by PlayerDetailCallback, so that Close can shut it
        /// along with this panel.
        /// </summary>
        BaseVM popupVm;

        public void PlayerDetail()
        {
            // The lookup is asynchronous. The info is read in the callback, not here.
            FriendService.GetUserInfo(usrFleetPos.usrGameAccountId, PlayerDetailCallback);
        }

        /// <summary>
        /// On failure it shows FriendService's status text. On success it reads the cached info for
        /// the same account id, and it opens nothing if that info is null.
        /// </summary>
        void PlayerDetailCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", FriendService.instance.status, "OK", null);
                return;
            }

            UsrInfo customInfo = FriendService.GetUsrInfo(usrFleetPos.usrGameAccountId);

            if (customInfo != null)
            {
                popupVm = PanelUsrInfoVM.Create(customInfo);
            }
        }

        public override void Close()
        {
            // The child is closed first and the reference cleared, so a second Close does not
            // close it again.
            if (popupVm != null)
            {
                popupVm.Close();
                popupVm = null;
            }

            base.Close();
        }
        
        /// <summary>
        /// With a null bundle no fields are filled, and the actions that dereference usrFleetPos
        /// would then fail.
        /// </summary>
        public PanelSubmapPlayerVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }
        
        /// <summary>
        /// This uses the same PosTypeCanSpeedUp test as the speedup label in UpdateContent, so the
        /// button text always matches the consumable offered: a speed multiplier, or an instant
        /// arrival.
        /// </summary>
        public void SpeedUp()
        {
            if (SubMapService.PosTypeCanSpeedUp(usrFleetPos.posType))
            {
                useConsumableVm = PanelUseConsumableVM.Create(ThingType.SubMapSpeedMult, usrFleetPos, SpeedUpConfirmed);
            }
            else
            {
                useConsumableVm = PanelUseConsumableVM.Create(ThingType.InstantArrive, usrFleetPos, InstantArriveConfirmed);
            }
        }

        void SpeedUpConfirmed(string consumableId, bool byGem)
        {
            // The fleet is identified to the service by its fleetType name, not its id. On success
            // the panel closes.
            SubMapService.SpeedUp(usrFleetPos.fleetType.ToString(), consumableId, byGem, (status) =>
            {
                if (!status)
                {
                    MessageVM.CreateMessage("Error", SubMapService.status, "OK", null);
                }
                else
                {
                    Close();
                }
            });
        }

        void InstantArriveConfirmed(string consumableId, bool byGem)
        {
            // Mirrors SpeedUpConfirmed, but calls InstantArrive for positions that cannot be sped
            // up.
            SubMapService.InstantArrive(usrFleetPos.fleetType.ToString(), consumableId, byGem, (status) =>
            {
                if (!status)
                {
                    MessageVM.CreateMessage("Error", SubMapService.status, "OK", null);
                }
                else
                {
                    Close();
                }
            });
        }

        public void Recall()
        {
            // Failures go to RecallCallback, which offers a retry.
            SubMapService.StopMine(usrFleetPos.repoId, usrFleetPos.fleetType, RecallCallback);
        }

        public void Attack()
        {
            // Only a SubmapVM that has not been closed is used. If there is none, the attack is
            // skipped but the panel still closes.
            var vm = VMManager.ResolveSingle<SubmapVM>((e) =>
             {
                 return !e.closed;
             });
            if (vm != null)
            {
                vm.Attack(usrFleetPos.id, string.Empty);
            }

            Close();
        }

        public void Shield()
        {
            // timeLeftForShield equals the plain localized "Shield" label only when the account's
            // timer reads "Off". Any other value means a shield is active, so the end time is
            // shown instead of offering a shield item.
            if (timeLeftForShield != Language.Get("Shield"))
            {
                string message = string.Format(
                    Language.Get("Your fleets will be free from attack until {0} {1}."),
                    TimeService.ToLocalTime(acc.shieldEndAt).ToShortDateString(),
                    TimeService.ToLocalTime(acc.shieldEndAt).ToShortTimeString()
                );
                MessageVM.CreateMessage("Info", message, "OK", null);
            }
            else
            {
                // Opens the shield consumable picker with no fleet and no callback, then closes
                // this panel.
                PanelUseConsumableVM.Create(ThingType.Shield, null, null);
                Close();
            }
        }
        
        public void Spy()
        {
            var vm = VMManager.ResolveSingle<SubmapVM>((e) =>
             {
                 return !e.closed;
             });
            if (vm != null)
            {
                // Uses the grid point passed to Create rather than a point derived from the fleet.
                vm.Spy(selectedPoint, usrFleetPos.repoId);
            }

            Close();
        }
        
        /// <summary>
        /// Disposing closes the consumable picker opened by SpeedUp, if there is one.
        /// </summary>
        public override void Dispose()
        {
            if (useConsumableVm != null)
            {
                useConsumableVm.Close();
            }

            useConsumableVm = null;

            base.Dispose();
        }

        void RecallCallback(bool status)
        {
            if (!status)
            {
                // Retry calls Recall again and goes back through this callback. Cancel does
                // nothing.
                MessageVM.CreateMessage("Error", SubMapService.status, "Retry", () =>
                {
                    Recall();
                }, true, "Cancel", null);
                return;
            }
            
            Close();
        }

        /// <summary>
        /// Builds the bundle, then lets CreateViewModel construct the instance, which triggers
        /// UpdateContent.
        /// </summary>
        public static PanelSubmapPlayerVM Create(UsrFleetPos kUsrFleetPos, GridPoint2 kSelectedPoint)
        {
            var bundle = new VMBundle();
            Parameters parameters = new Parameters
            {
                usrFleetPos = kUsrFleetPos,
                selectedPoint = kSelectedPoint
            };
            bundle.Write(parameters);
            return CreateViewModel<PanelSubmapPlayerVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            // These must be stored before the label and role logic below, and before the bindings,
            // which reference this same fleet object.
            usrFleetPos = parameters.usrFleetPos;
            selectedPoint = parameters.selectedPoint;
            
            if (SubMapService.PosTypeCanSpeedUp(usrFleetPos.posType))
            {
                speedup = "Speed Up";
            }
            else
            {
                speedup = "Instant Arrive";
            }
            
            // Ownership is decided by comparing the fleet's account id with the logged-in account
            // id.
            if (usrFleetPos.usrGameAccountId == GameAccountService.GetUsrGameAccountId())
            {
                isMyMothership = usrFleetPos.fleetType == FleetType.Mothership;
                role = Role.Self;
            }
            else
            {
                role = Role.Enemy;

                // Update also sets recallEnabled, so this only covers the moment before Update
                // runs.
                recallEnabled = false;
            }

            if (usrFleetPos.fleetType == FleetType.Mothership)
            {
                name = usrFleetPos.Name();
            }
            else
            {
                // A non-mothership fleet shows as "fleet name (localized fleet type)". A
                // mothership shows its name alone.
                name = string.Format("{0} ({1})", usrFleetPos.Name(), Language.Get(FleetService.GetFleetName(usrFleetPos.fleetType)));
            }

            // Changes to the destination or origin rerun Update, which may close the panel.
            Bind(usrFleetPos, f => f.to, Update);
            Bind(usrFleetPos, f => f.from, Update);
            Bind(usrFleetPos, f => f.allianceId, UpdateAlliance);
            
            level = usrFleetPos.level.ToString();
            icon = usrFleetPos.icon;
            acc = GameAccountService.GetUsrGameAccount();
            Bind(acc, g => g.timeLeftForShield, UpdateTimeLeftForShield);
            
            // Called once here, because the bindings above react only to later changes.
            UpdateTimeLeftForShield();
            Update();
            UpdateAlliance();
        }

        void UpdateAlliance()
        {
            // Only an exact empty string counts as having no alliance.
            hasAlliance = usrFleetPos.allianceId != string.Empty;
        }

        void UpdateTimeLeftForShield()
        {
            // An active timer is shown under the label: for example, a timer of "01:30" gives
            // "Shield" on one line and "01:30" on the next.
            if (acc.timeLeftForShield != Language.Get("Off"))
            {
                timeLeftForShield = string.Format("{0}\n{1}", Language.Get("Shield"), acc.timeLeftForShield);
            }
            else
            {
                timeLeftForShield = Language.Get("Shield");
            }
        }
        
        public void Update()
        {
            // Update runs first from UpdateContent and then on every bound change. It closes the
            // panel as soon as IsLanded returns false and skips the rest.
            if (!usrFleetPos.IsLanded())
            {
                Close();
                return;
            }


            // Shows "Destination: X:x Y:y" for a valid target, and "Destination: None" otherwise.
            if (usrFleetPos.to.IsValid())
            {
                desc = string.Format("{0}: X:{1} Y:{2}", Language.Get("Destination"), usrFleetPos.to.x, usrFleetPos.to.y);
            }
            else
            {
                desc = string.Format("{0}: {1}", Language.Get("Destination"), Language.Get("None"));
            }

            float seconds = (float) TimeService.TimeRemain(usrFleetPos.finishedAt).TotalSeconds;
            double timeRemainMinutes = TimeService.TimeRemain(usrFleetPos.finishedAt).TotalMinutes;
            // Any positive time remaining counts as still travelling. For example, 90 minutes left
            // gives "Arrive in: " followed by Helpers.FormatTime(90).
            if (timeRemainMinutes > 0)
            {
                arriveTime = string.Format("{0}: {1}", Language.Get("Arrive in"), Helpers.FormatTime(timeRemainMinutes));
            
                if (usrFleetPos.usrGameAccountId == GameAccountService.GetUsrGameAccountId())
                {
                    speedUpEnabled = true;

                    // Recall is enabled only when the target fleet position belongs to a different
                    // account than this fleet. Moving toward one's own position cannot be
                    // recalled.
                    if (usrFleetPos.usrGameAccountId != SubMapService.UsrFleetPosIdToGameAccountId(usrFleetPos.targetUsrFleetPos))
                    {
                        recallEnabled = true;
                    }
                    else
                    {
                        recallEnabled = false;
                    }
                }
                else
                {
                    recallEnabled = false;
                }
            }
            else
            {
                // Once the fleet has arrived, or the finish time has passed, the arrival text is
                // blanked and both buttons are disabled.
                arriveTime = string.Empty;
                speedUpEnabled = false;
                recallEnabled = false;
            }
        }

        public void Alliance()
        {
            // Does nothing when the fleet has no alliance, which matches the hasAlliance flag.
            if (usrFleetPos.allianceId != string.Empty)
            {
                AllianceService.Find(usrFleetPos.allianceId, AllianceCallback);
            }
        }

        void AllianceCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", AllianceService.instance.status, "OK", null);
                return;
            }

            // After a successful Find, the alliance is read from the repository by the same id and
            // shown in PanelOtherAllianceVM.
            UsrAlliance usrAlliance = RepositoryDao<UsrAlliance>.Get(usrFleetPos.allianceId);
            
            PanelOtherAllianceVM.Create(usrAlliance);
        }
    }
}
