/*
 * Backs one row of the alliance help list. Given a member's UsrInfo and an AllianceHelp request,
 * it fills bindable strings for the member's icon, name, grade icon, a localized task description
 * and a received/max counter, and it decides whether the local player may help. UpdateContent is
 * the entry point, and the constructor calls it when Create supplies a bundle. UpdateContent also
 * binds the alliance's help lists and the account's help hashes, so the counter and button state
 * are recomputed when those change. Help sends the request to AllianceService, and HelpCallback
 * either reports the error or shows the rewards.
 */
namespace ViewModel
{
    using Model;
    using Model.Game;
    using Model.Multiplayer;
    using Service;
    using System;
    using System.Linq;
    using View;


    [ViewModel(typeof (MemberHelpRowView))]
    public class MemberHelpRowVM : BaseVM
    {
        /// <summary>
        /// Fraction of the help cap already received, set by UpdateHelpCount; for example, 3 of 5
        /// gives 0.6.
        /// </summary>
        private float _helpProgress;
        private bool _helpEnabled;
        private UsrInfo _usrInfo;
        private AllianceHelp _allianceHelp;
        private PlayerIconVM.Parameters _iconParam;
        private string _name = string.Empty;
        private string _desc = "desc";
        private string _helpCount = "helpCount";
        private string _verb = "verb";
        private string _gradeIcon = "gradeIcon";
        private string _btnText = string.Empty;
        /// <summary>
        /// The local account and its alliance are kept so that the bound update handlers can read
        /// them after UpdateContent returns.
        /// </summary>
        private UsrGameAccount acc;
        private UsrAlliance usrAlliance;

        /// <summary>
        /// Without a bundle the row keeps its placeholder values until UpdateContent is called
        /// directly.
        /// </summary>
        public MemberHelpRowVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle == null) return;
            UpdateContent(parameterBundle.Read<Parameters>());
        }

        public string name
        {
            get => this._name;
            set
            {
                SetProperty(ref this._name, value, () => name);
            }
        }

        public string desc
        {
            get => this._desc;
            set
            {
                SetProperty(ref this._desc, value, () => desc);
            }
        }

        public string helpCount
        {
            get => this._helpCount;
            set
            {
                SetProperty(ref this._helpCount, value, () => helpCount);
            }
        }

        public string verb
        {
            get => this._verb;
            set
            {
                SetProperty(ref this._verb, value, () => verb);
            }
        }

        public string gradeIcon
        {
            get => this._gradeIcon;
            set
            {
                SetProperty(ref this._gradeIcon, value, () => gradeIcon);
            }
        }

        public string btnText
        {
            get => this._btnText;
            set
            {
                SetProperty(ref this._btnText, value, () => btnText);
            }
        }

        public float helpProgress
        {
            get => _helpProgress;
            set { SetProperty(ref this._helpProgress, value, () => this.helpProgress); }
        }

        public bool helpEnabled
        {
            get => _helpEnabled;
            set { SetProperty(ref this._helpEnabled, value, () => this.helpEnabled); }
        }

        public UsrInfo usrInfo
        {
            get => this._usrInfo;
            set { SetProperty(ref this._usrInfo, value, () => this.usrInfo); }
        }

        public AllianceHelp allianceHelp
        {
            get => this._allianceHelp;
            set { SetProperty(ref this._allianceHelp, value, () => this.allianceHelp); }
        }

        public PlayerIconVM.Parameters iconParam
        {
            get => this._iconParam;
            set
            {
                SetProperty(ref this._iconParam, value, () => iconParam);
            }
        }

        /// <summary>
        /// Sends the request's account, position, config thing and level from allianceHelp, so
        /// UpdateContent must have run first; the result arrives in HelpCallback.
        /// </summary>
        public void Help()
        {
            AllianceService.HelpAMember(this.allianceHelp.usrGameAccountId, this.allianceHelp.positionId,
                this.allianceHelp.cfgThingId, this.allianceHelp.level, this.HelpCallback);
        }

        /// <summary>
        /// On failure this shows the service's status text as an error; on success it opens a
        /// rewards panel only when the item service returns a reward bundle.
        /// </summary>
        private void HelpCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error",
                    AllianceService.instance.status, "OK", null, false, string.Empty, null, false, true);
            }
            else
            {
                UsrRewardBundle bundle = ItemService.GetUsrRewardBundleWithoutUsrStage();
                if (bundle != null)
                {
                    PanelRewardsVM.CreateIfNone(bundle, Language.Get("Rewards for help"));
                }
            }
        }

        /// <summary>
        /// Both arguments are wrapped in a Parameters bundle, so the constructor runs UpdateContent
        /// during creation.
        /// </summary>
        public static MemberHelpRowVM Create(UsrInfo kUsrInfo, AllianceHelp kAllianceHelp)
        {
            VMBundle vmBundle = new VMBundle();
            Parameters content = new Parameters
            {
                usrInfo = kUsrInfo,
                allianceHelp = kAllianceHelp
            };
            vmBundle.Write(content);
            return CreateViewModel<MemberHelpRowVM>(vmBundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            // Drops the bindings made by an earlier UpdateContent, so a reused row does not keep
            // handlers tied to its old content.
            ClearBindings();
            usrInfo = parameters.usrInfo;
            allianceHelp = parameters.allianceHelp;

            iconParam = new PlayerIconVM.Parameters
            {
                playerId = usrInfo.playerId,
                icon = usrInfo.icon,
                iconType = PlayerIconVM.IconType.Player,
                level = usrInfo.level.ToString()
            };

            name = usrInfo.NameFormatted;
            
            MemberType memberType = AllianceService.GetMemberType(usrInfo.usrGameAccountId, usrInfo.allianceId);
            gradeIcon = AllianceService.GetMemberTypeIcon(memberType);

            // An empty positionId marks a research request and anything else a building request.
            // Before translation, a level 3 building yields "Build: lv 3" followed by the thing's
            // localized name.
            if (allianceHelp.positionId == string.Empty)
            {
                verb = "Research";
            }
            else
            {
                verb = "Build";
            }
            desc = string.Format ("{0}: {1} {2} {3}", Language.Get(verb), Language.Get("lv"), allianceHelp.level,
                Language.Get(FarmService.GetCfgThing(allianceHelp.cfgThingId).name));

            // A change to either alliance help list re-runs UpdateHelpCount, which re-reads the
            // counts on the allianceHelp object this row holds.
            usrAlliance = AllianceService.MyAlliance();
            Bind(usrAlliance, u => u.buildingHelps, this.UpdateHelpCount);
            Bind(usrAlliance, u => u.researchHelps, this.UpdateHelpCount);
            UpdateHelpCount();
            
            // The button state is recomputed whenever the account's helpHashes change.
            acc = GameAccountService.GetUsrGameAccount();
            Bind(acc, g => g.helpHashes, this.UpdateHelpEnabled);
            UpdateHelpEnabled();
        }

        /// <summary>
        /// Help is disabled if the local account already helped, if the request is the player's
        /// own, or if received has reached max. For example, helpMax 5 with helpReceived 5 gives
        /// false even for a new helper.
        /// </summary>
        private void UpdateHelpEnabled()
        {
            if (allianceHelp.helpedAccIds.Contains(acc.repoId))
            {
                helpEnabled = false;
            }
            else
            {
                helpEnabled = acc.repoId != allianceHelp.usrGameAccountId &&
                              allianceHelp.helpMax > allianceHelp.helpReceived;
            }
        }

        /// <summary>
        /// Shows "received/max", such as "3/5", with the matching fraction 0.6. With helpMax 0 the
        /// float division gives NaN or infinity rather than throwing.
        /// </summary>
        private void UpdateHelpCount()
        {
            helpCount = string.Format("{0}/{1}", allianceHelp.helpReceived, allianceHelp.helpMax);
            helpProgress = (float) allianceHelp.helpReceived / (float) allianceHelp.helpMax;
        }

        /// <summary>
        /// Payload carried in the bundle from Create to the constructor.
        /// </summary>
        public class Parameters
        {
            public UsrInfo usrInfo;
            public AllianceHelp allianceHelp;
        }
    }
}
