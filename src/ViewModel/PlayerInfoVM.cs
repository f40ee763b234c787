/*
 * Shows one alliance application mail, with the sender's name, might, icon and how long ago it was
 * sent, and lets the player accept or reject it. Accept and Reject pass the mail id to
 * AllianceService and share one callback. On success that callback refreshes an open application
 * list panel from the service's current applications. UpdateContent stops early when no mail is
 * given, which is what Create produces.
 */
using System;
using UnityEngine;
using Model;
using Model.Multiplayer;
using Model.Game;
using Service;


namespace ViewModel
{
    [ViewModel(typeof(View.PlayerInfoView))]//PlayerInfo
    public class PlayerInfoVM : BaseVM
    {
        public class Parameters
        {
            public UsrMail usrMail;
        }

        #region variable assignment (Automatically assigned.DO NOT MODIFY!!!)

        private PlayerIconVM.Parameters _playerIcon;
        private string _name = "name";
        /// <summary>
        /// Held so that Accept and Reject can send its id; null until UpdateContent receives a
        /// mail.
        /// </summary>
        private UsrMail _usrMail;
        private string _might = "might";
        private string _time = "time";

        #endregion


        #region constructor

        public PlayerInfoVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }
        #endregion


        #region property setter and getter

        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => name); }
        }
        public string might
        {
            get { return _might; }
            set { SetProperty(ref _might, value, () => might); }
        }
        public string time
        {
            get { return _time; }
            set { SetProperty(ref _time, value, () => time); }
        }
        public PlayerIconVM.Parameters playerIcon
        {
            get { return _playerIcon; }
            set { SetProperty(ref _playerIcon, value, () => playerIcon); }
        }
        public UsrMail usrMail
        {
            get { return _usrMail; }
            set { SetProperty(ref _usrMail, value, () => usrMail); }
        }
        #endregion


        #region Action

        public void Accept()
        {
            AllianceService.Accept(usrMail.id, Callback);
        }

        public void Reject()
        {
            AllianceService.Reject(usrMail.id, Callback);
        }

        /// <summary>
        /// A failed request shows the service status in an error box and stops. On success, the
        /// open application panel returned by ResolveSingle has its list rebuilt from
        /// GetAllianceApplication, and MailUpdated is called after the new content is set. If no
        /// such panel is open, nothing else happens.
        /// </summary>
        void Callback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", AllianceService.instance.status, "OK", null, false, string.Empty, null, false, true);
                return;
            }

            PanelAllianceApplicationVM panelAllianceApplicationVM = VMManager.ResolveSingle<PanelAllianceApplicationVM>(e => e.closed == false);
            if (panelAllianceApplicationVM != null)
            {
                PanelAllianceApplicationVM.Parameters parameters = new PanelAllianceApplicationVM.Parameters
                {
                    usrMails = AllianceService.GetAllianceApplication()
                };
                panelAllianceApplicationVM.UpdateContent(parameters);
                panelAllianceApplicationVM.MailUpdated();
            }
        }
        #endregion

        /// <summary>
        /// The parameters built here carry no usrMail, so UpdateContent leaves the texts as they are
        /// and content must be supplied through UpdateContent before display.
        /// </summary>
        public static PlayerInfoVM Create()
        {
            VMBundle vmBundle = new VMBundle();
            Parameters parameters = new Parameters
            {

            };
            vmBundle.Write(parameters);
            return BaseVM.CreateViewModel<PlayerInfoVM>(vmBundle);
        }


        public void UpdateContent(Parameters parameters)
        {
            usrMail = parameters.usrMail;
            if (usrMail == null)
            {
                return;
            }
            name = usrMail.senderInfo.name;
            // Only the sender's might is shown here, grouped with no decimals, e.g. 98765 becomes
            // "98,765" under a comma-grouping culture.
            might = string.Format("{0:N0}", usrMail.senderInfo.might);
            playerIcon = new PlayerIconVM.Parameters
            {
                icon = usrMail.senderInfo.icon,
                iconType = PlayerIconVM.IconType.Player,
                level = usrMail.senderInfo.level.ToString(),
                playerId = usrMail.senderInfo.id
            };
            // The time elapsed since the mail was created is turned into text by
            // Helpers.TimeElapse and placed into the localized "Requested {0}" template.
            time = string.Format(Language.Get("Requested {0}"), Helpers.TimeElapse(TimeService.TimeElapsed(usrMail.createdAt)));

        }
    }
}
