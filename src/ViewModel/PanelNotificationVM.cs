/*
 * Shows a fixed list of notification toggles and sends each change to NotificationService. Twelve
 * rows use OnNotificationChange, which sends the change without a result callback. Seven rows use
 * OnPushNotificationChange, which waits for the result, saves the choice to PlayerPrefs on success
 * and offers a retry on failure. The last push request is held in two fields so the retry button
 * can resend it. Create passes empty parameters, and the constructor then assigns the full list.
 */
using Model;
using System.Collections.Generic;
using View;

namespace ViewModel
{
    [ViewModel(typeof(PanelNotificationView))]
    public class PanelNotificationVM: PopupVM
    {
        /// <summary>
        /// Holds the rows shown by the view; the constructor's fixed list replaces any value set
        /// from the bundle.
        /// </summary>
        private NotifyChoiceVM.Parameters[] _notifyChoices;
        /// <summary>
        /// Type and state of the most recent push request. The retry resends these, so a newer
        /// request overwrites what a pending retry would send.
        /// </summary>
        private Service.NotificationService.NotifyType typeToBeChanged = Service.NotificationService.NotifyType.MothershipArrive;
        private bool statusToBeChnged;

        public class Parameters
        {
            public NotifyChoiceVM.Parameters[] notifyChoices;
        }

        public NotifyChoiceVM.Parameters[] notifyChoices
        {
            get
            {
                return this._notifyChoices;
            }
            set
            {
                base.SetProperty<NotifyChoiceVM.Parameters[]>(ref _notifyChoices, value, () => notifyChoices);
            }
        }

        /// <summary>
        /// UpdateContent runs first and the fixed list below is assigned after it, so the view ends
        /// up with these rows whatever the bundle held.
        /// </summary>
        public PanelNotificationVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                this.UpdateContent(parameterBundle.Read<PanelNotificationVM.Parameters>());
            }

            // Rows are shown in this order. The onClick handler chosen for each row decides
            // whether a change takes the push path, with a result check and retry, or the direct
            // path.
            List<NotifyChoiceVM.Parameters> ps = new List<NotifyChoiceVM.Parameters>();
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.Building, name = "When building upgrade is finished", onClick = OnNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.Research, name = "When research is finished", onClick = OnNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.ShipBuildingBs, name = "When production of battlehsip is finished", onClick = OnNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.ShipBuildingTank, name = "When production of tank is finished", onClick = OnNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.ShipBuildingSpeeder, name = "When production of speeder is finished", onClick = OnNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.ShipBuildingRanger, name = "When production of ranger is finished", onClick = OnNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.Mining, name = "When mining is finished", onClick = OnNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.Scouting, name = "When scouting is finished", onClick = OnNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.InternalAffair, name = "When an internal affair is finished", onClick = OnNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.FreeChest, name = "When free chest is available", onClick = OnNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.ApFull, name = "When action point(AP) is full", onClick = OnNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.Repair, name = "When repair of ships is finished", onClick = OnNotificationChange });

            // From here on each row uses the push handler, whose result is checked.
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.MothershipArrive, name = "When your mothership arrives destination", onClick = OnPushNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.TradingEnded, name = "When one of your fleets has finished trading", onClick = OnPushNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.AttackResult, name = "When a battle result on planet is received", onClick = OnPushNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.SpyAlert, name = "When someone is spying you.", onClick = OnPushNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.SpyInfo, name = "When spy info is received", onClick = OnPushNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.AttackAlert, name = "When you are under attack on a planet", onClick = OnPushNotificationChange });
            ps.Add(new NotifyChoiceVM.Parameters { choice = Service.NotificationService.NotifyType.CapitalAttackAlert, name = "When one of your alliance capital is under attack", onClick = OnPushNotificationChange });
            this.notifyChoices = ps.ToArray();
        }

        /// <summary>
        /// Stores the request first so RetryPushChange can repeat it.
        /// </summary>
        public void OnPushNotificationChange(Service.NotificationService.NotifyType notifyType, bool enabled)
        {
            typeToBeChanged = notifyType;
            statusToBeChnged = enabled;
            // The type is sent by its enum name, so server-side keys must match these names. On success the choice is
            // kept where the row reads it (PlayerPrefs "Push X").
            Service.NotificationService.EnableNotification(typeToBeChanged.ToString(), enabled, (succeeded) =>
            {
                if (succeeded)
                    UnityEngine.PlayerPrefs.SetInt(string.Format("Push {0}", notifyType), enabled ? 1 : 0);
                EnableNotificationCallback(succeeded);
            });
        }

        /// <summary>
        /// Success needs no action here because the preference was already saved in the callback;
        /// failure shows the service's status text with a Retry button.
        /// </summary>
        private void EnableNotificationCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", Service.NotificationService.status, "Retry", RetryPushChange);
            }
        }

        /// <summary>
        /// Called from the error dialog. It re-enters OnPushNotificationChange, so a repeated
        /// failure shows the dialog again and the user can retry as often as needed.
        /// </summary>
        private void RetryPushChange()
        {
            OnPushNotificationChange(typeToBeChanged, statusToBeChnged);
        }
        /// <summary>
        /// No callback is passed, so this panel does not check results on this path. Example:
        /// switching the Mining row off sends three requests, for Mining1, Mining2 and Mining, each
        /// with enabled false.
        /// </summary>
        public void OnNotificationChange(Service.NotificationService.NotifyType notifyType, bool enabled)
        {
            // Mining and Scouting rows each map to two underlying notification types; every row's own
            // type is saved too, which is what the row reads.
            if (notifyType == Service.NotificationService.NotifyType.Mining)
            {
                Service.NotificationService.EnableNotification(Service.NotificationService.NotifyType.Mining1, enabled);
                Service.NotificationService.EnableNotification(Service.NotificationService.NotifyType.Mining2, enabled);
            }
            else if (notifyType == Service.NotificationService.NotifyType.Scouting) 
            {
                Service.NotificationService.EnableNotification(Service.NotificationService.NotifyType.Scouting1, enabled);
                Service.NotificationService.EnableNotification(Service.NotificationService.NotifyType.Scouting2, enabled);
            }
            Service.NotificationService.EnableNotification(notifyType, enabled);

        }

        /// <summary>
        /// The parameters carry a null choice array; UpdateContent sets it, and the constructor
        /// then replaces it with its fixed list.
        /// </summary>
        public static PanelNotificationVM Create()
        {
            VMBundle bundle = new VMBundle();
            PanelNotificationVM.Parameters args = new PanelNotificationVM.Parameters();      
            bundle.Write<PanelNotificationVM.Parameters>(args);
            return BaseVM.CreateViewModel<PanelNotificationVM>(bundle);
        }

        /// <summary>
        /// Assigns through the property so the view is notified; a null array is taken as is.
        /// </summary>
        public void UpdateContent(PanelNotificationVM.Parameters parameters)
        {
            this.notifyChoices = parameters.notifyChoices;
        }
    }
}
