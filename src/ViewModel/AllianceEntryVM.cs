/*
 * Backs one row of an alliance list: it turns an AllianceRank record into display strings and runs
 * the row's search and join actions. UpdateContent is the only place the display properties get
 * real values. The constructor calls it only when the bundle carries a non-null rank, so a row
 * built by Create keeps its placeholder strings until UpdateContent is called with a rank. Search
 * and Apply both read allianceRank.allianceId, so they depend on UpdateContent having run. Each
 * action sends a request through AllianceService and ends in a callback. On failure the callback
 * shows the service's status text; on success it reads the alliance back from RepositoryDao by the
 * same id.
 */
namespace ViewModel
{
    using Model;
    using Model.Game;
    using Model.Multiplayer;
    using System;
    using Service;
    using View;

    [ViewModel(typeof(AllianceEntryView))]
    public class AllianceEntryVM : BaseVM
    {
        public class Parameters
        {
            public AllianceRank allianceRank;
        }

        /// <summary>
        /// Placeholder texts held until UpdateContent replaces them; rank and button text start
        /// empty and the button starts disabled.
        /// </summary>
        private string _name = "name";
        private string _might = "might";
        private string _giftLevel = "giftLevel";
        private string _defaultLanguage = "defaultLanguage";
        private string _playerCount = "playerCount";
        private string _logo = "logo";
        private string _logoBg = "logoBg";
        private string _rank = string.Empty;
        private string _btnText = string.Empty;
        private bool _btnEnabled = false;
        private AllianceRank _allianceRank = null;

        public AllianceEntryVM(VMBundle parameterBundle = null) : base(null)
        {
            // A null bundle, or a bundle whose rank is null, leaves every property at its initial
            // value.
            if (parameterBundle != null)
            {
                var parameters = parameterBundle.Read<AllianceEntryVM.Parameters>();
                if (parameters.allianceRank != null)
                {
                    this.UpdateContent(parameters);
                }
            }
        }

        /// <summary>
        /// Every property setter passes its backing field by ref to BaseVM.SetProperty, together
        /// with an expression that names the property.
        /// </summary>
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                base.SetProperty<string>(ref this._name, value, () => this.name);
            }
        }

        public string might
        {
            get
            {
                return this._might;
            }
            set
            {
                base.SetProperty<string>(ref this._might, value, () => this.might);
            }
        }

        public string giftLevel
        {
            get
            {
                return this._giftLevel;
            }
            set
            {
                base.SetProperty<string>(ref this._giftLevel, value, () => this.giftLevel);
            }
        }

        public string defaultLanguage
        {
            get
            {
                return this._defaultLanguage;
            }
            set
            {
                base.SetProperty<string>(ref this._defaultLanguage, value, () => this.defaultLanguage);
            }
        }

        public string playerCount
        {
            get
            {
                return this._playerCount;
            }
            set
            {
                base.SetProperty<string>(ref this._playerCount, value, () => this.playerCount);
            }
        }

        public string logo
        {
            get
            {
                return this._logo;
            }
            set
            {
                base.SetProperty<string>(ref this._logo, value, () => this.logo);
            }
        }

        public string logoBg
        {
            get
            {
                return this._logoBg;
            }
            set
            {
                base.SetProperty<string>(ref this._logoBg, value, () => this.logoBg);
            }
        }

        public string rank
        {
            get
            {
                return this._rank;
            }
            set
            {
                base.SetProperty<string>(ref this._rank, value, () => this.rank);
            }
        }

        public string btnText
        {
            get
            {
                return this._btnText;
            }
            set
            {
                base.SetProperty<string>(ref this._btnText, value, () => this.btnText);
            }
        }

        public bool btnEnabled
        {
            get
            {
                return this._btnEnabled;
            }
            set
            {
                base.SetProperty<bool>(ref this._btnEnabled, value, () => this.btnEnabled);
            }
        }

        public AllianceRank allianceRank
        {
            get
            {
                return this._allianceRank;
            }
            set
            {
                base.SetProperty<AllianceRank>(ref this._allianceRank, value, () => this.allianceRank);
            }
        }

        /// <summary>
        /// Needs allianceRank to have been set by UpdateContent; the result comes back through
        /// SearchCallback.
        /// </summary>
        public void Search()
        {
            AllianceService.Find(allianceRank.allianceId, SearchCallback);
        }

        /// <summary>
        /// The repository is read only after Find reports success; on failure the message text is
        /// AllianceService.instance.status.
        /// </summary>
        void SearchCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", AllianceService.instance.status, "OK", null, false, string.Empty, null, false, true);
            }
            else
            {
                var usrAlliance = RepositoryDao<Model.Multiplayer.UsrAlliance>.Get(allianceRank.allianceId);
                PanelOtherAllianceVM.Create(usrAlliance);
            }
        }

        /// <summary>
        /// Joining is gated by IsAllianceEnabled; when it is off, only an info message is shown and
        /// no request is sent.
        /// </summary>
        public void Apply()
        {
            if (GameAccountService.IsAllianceEnabled())
            {
                AllianceService.Join(allianceRank.allianceId, ApplyCallback);
            }
            else
            {
                // The level in the message is pvpLevelLock of the CfgGame record stored under the
                // key "1". For example, a value of 5 fills the localized template as "level 5".
                var config = RepositoryDao<CfgGame>.Get("1");
                var restrictedText = string.Format(Language.Get("This feature is not available until level {0}"), config.pvpLevelLock);
                MessageVM.CreateMessage("Info", restrictedText, "OK", null, false, string.Empty, null, false, true);
            }
        }

        /// <summary>
        /// A successful request does not by itself mean membership. If the reread alliance is
        /// missing, or its memberList lacks the player's game account id, the request counts as
        /// pending and a delivery notice naming the alliance is shown. Otherwise the player is
        /// already a member, and the open join panels are closed.
        /// </summary>
        void ApplyCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", AllianceService.instance.status, "OK", null, false, string.Empty, null, false, true);
            }
            else
            {
                var gameAccount = GameAccountService.GetUsrGameAccountId();
                var usrAlliance = RepositoryDao<Model.Multiplayer.UsrAlliance>.Get(allianceRank.allianceId);
                if (usrAlliance == null || !usrAlliance.memberList.Contains(gameAccount))
                {
                    MessageVM.CreateMessage("Info", string.Format(Language.Get("Your request is delivered to {0}."), allianceRank.name), "OK", null, false, string.Empty, null, false, true);
                }
                else
                {
                    // Only a join panel that is not already closed is resolved. The join-or-create
                    // panel is resolved with a null filter, and either panel may be absent, hence
                    // the null checks.
                    var joinPanel = VMManager.ResolveSingle<PanelJoinAllianceVM>(panel => !panel.closed);
                    if (joinPanel != null)
                    {
                        joinPanel.Close();
                    }
                    var joinOrCreatePanel = VMManager.ResolveSingle<PanelJoinOrCreateAllianceVM>(null);
                    if (joinOrCreatePanel != null)
                    {
                        joinOrCreatePanel.Close();
                    }
                }
            }
        }

        /// <summary>
        /// The bundle holds an empty Parameters with a null rank, so the constructor skips
        /// UpdateContent; the caller fills the row later.
        /// </summary>
        public static AllianceEntryVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new AllianceEntryVM.Parameters();
            bundle.Write<AllianceEntryVM.Parameters>(parameters);
            return CreateViewModel<AllianceEntryVM>(bundle);
        }

        /// <summary>
        /// The parameters must carry a non-null allianceRank. It is assigned first because every
        /// later line reads from it.
        /// </summary>
        public void UpdateContent(AllianceEntryVM.Parameters parameters)
        {
            allianceRank = parameters.allianceRank;
            name = GameAccountService.PlayerName(allianceRank.name, allianceRank.tag);
            // N0 adds group separators and drops decimals; for example, might 1234567 becomes
            // "1,234,567" under a culture that uses commas.
            might = string.Format("{0:N0}", allianceRank.might);
            giftLevel = string.Empty;
            defaultLanguage = allianceRank.language.ToString();
            // Shows the member count over the service-wide maximum; for example, 12 members and a
            // PlayerMax of 50 give "12/50".
            playerCount = string.Format("{0}/{1}", allianceRank.member, AllianceService.PlayerMax());
            // Sprite names are a fixed prefix plus the stored number; for example, logoCrest 3
            // gives "flag_logo3" and logoBase 1 gives "flag_bg1".
            logo = string.Format("flag_logo{0}", allianceRank.logoCrest);
            logoBg = string.Format("flag_bg{0}", allianceRank.logoBase);
            var usrGameAccount = GameAccountService.GetUsrGameAccount();
            // If the player already belongs to this alliance, the button reads "Joined" and is
            // disabled. Otherwise it is enabled and reads "Join" when the alliance auto-approves,
            // or "Apply" when it does not.
            if (usrGameAccount.allianceId == allianceRank.allianceId)
            {
                btnText = "Joined";
                btnEnabled = false;
            }
            else
            {
                btnEnabled = true;
                btnText = allianceRank.autoApprove ? "Join" : "Apply";
            }

            rank = allianceRank.rank.ToString();
        }
    }
}
