/*
 * View model behind the submap screen's HUD. Once the account login is done, LoginDone picks the
 * planet to show, fills the planet's tile prefix, capital sprite, weather status, reputation and
 * landed flag, and binds to the account, planet and mothership position so these refresh when
 * those models change. UpdateZoomIfNeeded and the landing helpers turn the selected adventure
 * quest into a quest-aid prompt (text, icon, scale) and a QuestAidType, which QuestAid later
 * forwards as a tap to the open SubmapVM. The remaining public methods are button handlers that
 * focus the submap, leave it for the Home level or open panels. Most of them read acc or planetId,
 * which are only set by LoginDone.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Atlas;
using Model.Game;
using Model.SubMap;
using UnityEngine;
using View;
using ZeroFormatter;

#endregion

namespace ViewModel
{
    /// <summary>
    /// Ties this view model to UiSubmapView through the ViewModel attribute.
    /// </summary>
    [ViewModel(typeof (UiSubmapView))]
    public class UiSubmapVM : PopupContainerVM
    {

        #region Parameters

        /// <summary>
        /// Has no members; Create writes an instance into the bundle, the constructor reads it back
        /// and UpdateContent ignores it.
        /// </summary>
        public class Parameters
        {
        }

        #endregion

        #region Private variables

        /// <summary>
        /// Mirrors GameAccountService.loginDone; set in the constructor and again after a
        /// successful LoginCallback.
        /// </summary>
        private bool _loginDone;
        private bool _questAid;
        private string _questAidInstruction;
        private string _questAidIcon;
        private float _questAidIconScale;
        private SubmapPlayerVM _mothership;
        private bool _highlightInternalBtn;
        /// <summary>
        /// Rows for the planet attribute list, rebuilt in place by UpdatePlanetStatus.
        /// </summary>
        private List<PlanetValVM.Parameters> _planetStatus = new List<PlanetValVM.Parameters>();
        private string _planetStatusIcon;
        private string _planetStatusName;
        private bool _showPlanetStatusDetail;
        private string _reputationShort;
        private string _reputationLevel;
        private string _reputationPoint;
        private bool _showReputation;
        private string _planetId = string.Empty;
        private string _capitalSprite = string.Empty;
        private string _tilePrefix = string.Empty;
        private bool _landed;
        /// <summary>
        /// Chooses which SubmapVM tap QuestAid performs; it starts as None and is set only to
        /// FindLandingPort or FindDestination here, with nothing in this class setting it back.
        /// </summary>
        private QuestAidType questAidType;

        /// <summary>
        /// Filled once by AssignMotherShipVM; its being non-null stops the from binding from being
        /// added a second time.
        /// </summary>
        private UsrFleetPos mothershipPos;
        /// <summary>
        /// The open top panel found at login; its battle button is turned off in LoginDone and back
        /// on in Dispose.
        /// </summary>
        private PanelMainTopVM mainTopVm;
        /// <summary>
        /// Stays null until LoginDone, so CurrentTradingFleet, ShowAidIfNotLanded and
        /// UpdateZoomIfNeeded must not run before it.
        /// </summary>
        private UsrGameAccount acc;
        private UsrPlanet usrPlanet;

        #endregion

        #region Constructor

        /// <summary>
        /// The bundle is optional; when the account is already logged in, LoginDone runs here,
        /// otherwise it only runs after Login succeeds through LoginCallback.
        /// </summary>
        public UiSubmapVM(VMBundle parameterBundle = null)
        {

            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            loginDone = Service.GameAccountService.loginDone;
            if (loginDone)
            {
                LoginDone();
            }
        }

        #endregion

        #region Public properties

        public bool loginDone
        {
            get { return _loginDone; }
            private set { SetProperty(ref _loginDone, value, () => loginDone); }
        }

        public bool questAid
        {
            get { return _questAid; }
            private set { SetProperty(ref _questAid, value, () => questAid); }
        }

        public string questAidInstruction
        {
            get { return _questAidInstruction; }
            private set { SetProperty(ref _questAidInstruction, value, () => questAidInstruction); }
        }

        public string questAidIcon
        {
            get { return _questAidIcon; }
            private set { SetProperty(ref _questAidIcon, value, () => questAidIcon); }
        }

        public float questAidIconScale
        {
            get { return _questAidIconScale; }
            private set { SetProperty(ref _questAidIconScale, value, () => questAidIconScale); }
        }

        public SubmapPlayerVM mothership
        {
            get { return _mothership; }
            private set { SetProperty(ref _mothership, value, () => mothership); }
        }

        public bool highlightInternalBtn
        {
            get { return _highlightInternalBtn; }
            private set { SetProperty(ref _highlightInternalBtn, value, () => highlightInternalBtn); }
        }

        public List<PlanetValVM.Parameters> planetStatus
        {
            get { return _planetStatus; }
            // UpdatePlanetStatus changes this list with Clear and Add rather than assigning a new
            // one, so SetProperty is not reached for those updates.
            set { SetProperty(ref _planetStatus, value, () => planetStatus); }
        }

        public string planetStatusIcon
        {
            get { return _planetStatusIcon; }
            private set { SetProperty(ref _planetStatusIcon, value, () => planetStatusIcon); }
        }

        public string planetStatusName
        {
            get { return _planetStatusName; }
            private set { SetProperty(ref _planetStatusName, value, () => planetStatusName); }
        }

        public bool showPlanetStatusDetail
        {
            get { return _showPlanetStatusDetail; }
            private set { SetProperty(ref _showPlanetStatusDetail, value, () => showPlanetStatusDetail); }
        }

        public string planetId
        {
            get { return _planetId; }
            set { SetProperty(ref _planetId, value, () => planetId); }
        }

        public string capitalSprite
        {
            get { return _capitalSprite; }
            set { SetProperty(ref _capitalSprite, value, () => capitalSprite); }
        }

        public string reputationShort
        {
            get { return _reputationShort; }
            private set { SetProperty(ref _reputationShort, value, () => reputationShort); }
        }

        public string reputationLevel
        {
            get { return _reputationLevel; }
            private set { SetProperty(ref _reputationLevel, value, () => reputationLevel); }
        }

        public string reputationPoint
        {
            get { return _reputationPoint; }
            private set { SetProperty(ref _reputationPoint, value, () => reputationPoint); }
        }

        public bool showReputation
        {
            get { return _showReputation; }
            private set { SetProperty(ref _showReputation, value, () => showReputation); }
        }

        public string tilePrefix
        {
            get { return _tilePrefix; }
            set { SetProperty(ref _tilePrefix, value, () => tilePrefix); }
        }

        public bool landed
        {
            get { return _landed; }
            private set { SetProperty(ref _landed, value, () => landed); }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Counts the account's fleet positions that are not the mothership and whose target id is
        /// not the empty string. A null target id also counts, since only the empty string is
        /// excluded. For example, a mothership plus two fleets, one of them targeting an entity,
        /// gives 1.
        /// </summary>
        private int CurrentTradingFleet()
        {
            var count = 0;
            // Scans every stored UsrFleetPos and keeps those whose account id matches acc.id.
            var fleetList = RepositoryDao<UsrFleetPos>.GetAll().Values.Where(e => e.usrGameAccountId == acc.id);
            foreach (var fleetPos in fleetList)
            {
                if (fleetPos.posType != PosType.Mothership && fleetPos.targetEntityId != string.Empty)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// True only when the service reports a mothership position and an open SubmapVM exists and
        /// says the mothership is on a public port; if no open submap is found, the answer is
        /// false.
        /// </summary>
        private bool IsMothershipOnPublicPort()
        {
            var motherFleetPos = Service.SubMapService.GetMothershipPos();
            var submap = VMManager.ResolveSingle<SubmapVM>(e => !e.closed);
            if (motherFleetPos != null && submap != null && submap.IsMothershipOnPublicPort())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the landing-port prompt only when the planet on screen is the account's current
        /// planet and the service says it is not landed there; in every other case the aid is
        /// hidden.
        /// </summary>
        public void ShowAidIfNotLanded()
        {
            if (acc.currentPlanetId == planetId && !Service.SubMapService.IsLanded(planetId))
            {
                ChoosePortToLand();
            }
            else
            {
                questAid = false;
            }
        }

        /// <summary>
        /// Bound to changes of the selected adventure quest and also scheduled once at the end of
        /// LoginDone. Nothing happens without a selected quest, and each branch acts only while
        /// achieved is below req. In the LandBattle and Trade branches, when a fleet is already
        /// trading or the quest is complete, questAid keeps whatever value it had before.
        /// </summary>
        public void UpdateZoomIfNeeded()
        {
            if (acc.selectedAdvQuest != null)
            {
                switch (acc.selectedAdvQuest.questType)
                {
                    case QuestType.LandBattle:
                        highlightInternalBtn = false;
                        if (acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req)
                        {
                            if (CurrentTradingFleet() == 0)
                            {
                                questAid = true;
                                // On a public port the prompt asks for a landing port and clears
                                // the icon; otherwise it shows the target entity's icon at 0.7
                                // scale.
                                if (IsMothershipOnPublicPort())
                                {
                                    questAidInstruction = "Select from where to enter the planet";
                                    questAidIcon = string.Empty;
                                    questAidType = QuestAidType.FindLandingPort;
                                }
                                else
                                {
                                    questAidInstruction = "Find the following and tap to fight";
                                    var planetSubMap = RepositoryDao<CfgSubMap>.Get(acc.currentPlanetId);
                                    // Takes the key of the first NPC entry of the current planet's
                                    // submap; with no entries First throws.
                                    var targetId = planetSubMap.npcEntityIds.First().Key;
                                    var targetEntity = RepositoryDao<CfgEntity>.Get(targetId);
                                    questAidIconScale = .7f;
                                    questAidIcon = targetEntity.icon;
                                }
                            }
                        }
                        break;
                    case QuestType.Trade:
                        highlightInternalBtn = false;
                        if (acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req)
                        {
                            if (CurrentTradingFleet() == 0)
                            {
                                questAid = true;
                                if (IsMothershipOnPublicPort())
                                {
                                    questAidInstruction = "Select from where to enter the planet";
                                    questAidIcon = string.Empty;
                                    questAidType = QuestAidType.FindLandingPort;
                                }
                                else
                                {
                                    questAidInstruction = "Find the following and tap to trade";
                                    var planetSubMap = RepositoryDao<CfgSubMap>.Get(acc.currentPlanetId);
                                    // Reads the second city entry, so the submap needs at least
                                    // two city ids or the index lookup throws.
                                    var targetId = planetSubMap.cityEntityIds[1]; //include home 
                                    var targetEntity = RepositoryDao<CfgEntity>.Get(targetId);
                                    questAidIconScale = .7f;
                                    questAidIcon = targetEntity.icon;
                                }
                            }
                        }
                        break;
                    // For these quest types the internal button is highlighted while the quest is
                    // unfinished; once finished, this branch leaves the highlight as it was.
                    case QuestType.ForgeModifier:
                    case QuestType.TransformTroop:
                    case QuestType.LandDefense:
                    case QuestType.PvpSpace:
                    case QuestType.PveSpace:
                    case QuestType.SpaceDefense:
                    case QuestType.Building:
                    case QuestType.ShipBuilding:
                    case QuestType.Battle:
                        if (acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req)
                        {
                            // Writes the backing field and raises the notification directly, so a
                            // change event goes out on every pass through this branch, even when
                            // the flag was already true.
                            _highlightInternalBtn = true;
                            OnPropertyChanged(() => highlightInternalBtn);
                        }
                        break;
                    // Hides the quest aid while the quest is unfinished and leaves the highlight
                    // untouched.
                    case QuestType.ExamineLand:
                        if (acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req)
                        {
                            questAid = false;
                        }
                        break;
                    // Any other quest type clears the highlight but keeps the current quest-aid
                    // state.
                    default:
                        highlightInternalBtn = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Unlike the public-port branch of UpdateZoomIfNeeded, this shows the planet's port sprite
        /// as the icon at 0.5 scale.
        /// </summary>
        public void ChoosePortToLand()
        {
            questAid = true;
            questAidInstruction = "Select from where to enter the planet";
            var planet = RepositoryDao<CfgSubMap>.Get(planetId);
            questAidIcon = planet.portSprite;
            questAidIconScale = 0.5f;
            questAidType = QuestAidType.FindLandingPort;
        }

        /// <summary>
        /// Builds the icon name by appending "000000" to the planet's tile prefix, so a prefix
        /// "abc" gives "abc000000". The icon scale keeps its last value because it is not set here.
        /// </summary>
        public void ChooseDestinationToLand()
        {
            questAid = true;
            questAidInstruction = "Select landing destination";
            var planet = RepositoryDao<CfgSubMap>.Get(planetId);
            questAidIcon = planet.tilePrefix + "000000";
            questAidType = QuestAidType.FindDestination;
        }

        public void SetQuestAid(bool status)
        {
            questAid = status;
        }

        /// <summary>
        /// Restores the battle button only when LoginDone found an open top panel, then lets the
        /// base class dispose.
        /// </summary>
        public override void Dispose()
        {
            if (mainTopVm != null)
            {
                mainTopVm.SetBattleBtn(true);
            }
            base.Dispose();
        }

        #endregion

        #region Public methods

        private enum QuestAidType
        {
            None,
            FindLandingPort,
            FindDestination
        }

        /// <summary>
        /// Factory that wraps an empty Parameters in a bundle and builds the view model through
        /// CreateViewModel.
        /// </summary>
        public static UiSubmapVM Create()
        {
            var vmBundle = new VMBundle();
            var parameters = new Parameters();
            vmBundle.Write(parameters);
            return CreateViewModel<UiSubmapVM>(vmBundle);
        }

        public void UpdateContent(Parameters parameters)
        {
        }

        /// <summary>
        /// Registers the ZeroFormatter types before starting the login flow; the result arrives in
        /// LoginCallback.
        /// </summary>
        public void Login()
        {
            ZeroFormatterInitializer.Register();
            Service.GameAccountService.LoginFlow(LoginCallback);
        }

        /// <summary>
        /// Prompts a retry dialog if there is an error.
        /// </summary>
        /// <param name="status">Login result.</param>
        private void LoginCallback(bool status)
        {

            if (!status)
            {
                // The Retry button calls Login again, so a failing login keeps offering the dialog
                // until one attempt succeeds.
                MessageVM.CreateMessage("Error", Service.GameAccountService.instance.status,
                    "Retry", Login, false, string.Empty, null, false, true);
            }
            else
            {
                // After initialising the connecting panel, the flag is read back from the service
                // before LoginDone sets up the screen.
                PanelConnectingVM.Init();
                loginDone = Service.GameAccountService.loginDone;
                LoginDone();
            }

        }

        /// <summary>
        /// Sets up the screen after login. The account must be fetched before the bindings and
        /// before planetId is chosen, and planetId must be set before the tile prefix, capital
        /// sprite, status, landed flag and reputation are read.
        /// </summary>
        private void LoginDone()
        {
            mainTopVm = VMManager.ResolveSingle<PanelMainTopVM>(e => !e.closed);
            if (mainTopVm != null)
            {
                mainTopVm.SetBattleBtn(false);
            }

            acc = Service.GameAccountService.GetUsrGameAccount();
            Bind(acc, g => g.selectedAdvQuest, UpdateZoomIfNeeded);
            Bind(acc, g => g.reputations, UpdateReputation);
            var fleetPosId = PlayerPrefs.GetString("submap focus", string.Empty);
            UsrFleetPos ufp = null;
            if (fleetPosId != string.Empty)
            {
                ufp = RepositoryDao<UsrFleetPos>.Get(fleetPosId);
                planetId = ufp.planetId;
            }
            // A non-empty "SubMap planet" preference takes the planet id; otherwise the account's
            // current planet is used.
            if (PlayerPrefs.GetString("SubMap planet", string.Empty) != string.Empty)
            {
                planetId = PlayerPrefs.GetString("SubMap planet", string.Empty);
            }
            else
            {
                planetId = acc.currentPlanetId;
            }
            // Loads the submap config of the chosen planet to get its tile prefix.
            var planetSubMap = RepositoryDao<CfgSubMap>.Get(planetId);
            tilePrefix = planetSubMap.tilePrefix;

            // UI update
            AssignCapitalName();
            usrPlanet = Service.MapService.GetUsrPlanet(planetId);
            // The status binding and update are made only when a user planet exists.
            if (usrPlanet != null) Bind(usrPlanet, u => u.status, UpdatePlanetStatus);
            // Landed state and the landing prompt are worked out before the planet status and
            // reputation texts are filled.
            UpdateLanded();
            ShowAidIfNotLanded();
            if (usrPlanet != null) UpdatePlanetStatus();
            UpdateReputation();

            // Hooks up the mothership view model, then schedules UpdateZoomIfNeeded through
            // AppVM.CallCoroutine with a zero delay instead of calling it directly.
            AssignMotherShipVM();
            AppVM.CallCoroutine(UpdateZoomIfNeeded, 0f);
        }

        /// <summary>
        /// Builds the long and short reputation texts from localized words and the level for
        /// planetId; with level 3, the short form is the localized "lv" followed by 3 with no
        /// space. Also bound to changes of the account's reputations.
        /// </summary>
        private void UpdateReputation()
        {
            reputationLevel = string.Format("{0} {1} {2}", Language.Get("Reputation"), Language.Get("lv"),
                Service.GameAccountService.GetReputationLevel(planetId));
            reputationPoint = Service.GameAccountService.GetReputationPointInString(planetId);
            reputationShort = string.Format("{0}{1}", Language.Get("lv"), Service.GameAccountService.GetReputationLevel(planetId));
        }

        public void ToggleReputation()
        {
            showReputation = !showReputation;
        }

        public void CloseReputation()
        {
            showReputation = false;
        }

        /// <summary>
        /// Copies the capital sprite from the planet's submap config.
        /// </summary>
        private void AssignCapitalName()
        {
            var planetSubMap = RepositoryDao<CfgSubMap>.Get(planetId);
            capitalSprite = planetSubMap.capitalSprite;
        }

        /// <summary>
        /// Needs usrPlanet to be non-null; LoginDone checks that before binding and calling it.
        /// </summary>
        private void UpdatePlanetStatus()
        {
            if (usrPlanet.status == PlanetStatus.Normal)
            {
                planetStatusIcon = string.Empty;
                planetStatusName = string.Empty;
            }
            else
            {
                // The icon name is built from the status's integer value, so a status whose value
                // is 2 gives "v8_weather_icon2"; a Normal status clears both texts.
                planetStatusIcon = string.Format("v8_weather_icon{0}", (int) usrPlanet.status);
                planetStatusName = usrPlanet.status.ToString();
            }

            // Clears and rebuilds the rows, adding one per entry in usrPlanet.vals, each with the
            // attribute's icon and its name followed by the colour-formatted value.
            planetStatus.Clear();
            foreach (var item in usrPlanet.vals)
            {
                planetStatus.Add(new PlanetValVM.Parameters
                {
                    iconResult = Service.FarmService.GetAttributeIcon(item.Key),
                    result = string.Format("{0} {1}", Service.FarmService.GetAttributeName(item.Key),
                        Service.FarmService.FormatAttributeColored(item.Key, item.Value))
                });
            }
        }

        public void TogglePlanetStatusDetail()
        {
            showPlanetStatusDetail = !showPlanetStatusDetail;
        }

        public void ClosePlanetStatusDetail()
        {
            showPlanetStatusDetail = false;
        }

        /// <summary>
        /// Looks up the account's mothership view model only while none is held; this is public, so
        /// it can be called again later to retry the lookup.
        /// </summary>
        public void AssignMotherShipVM()
        {
            if (mothership == null)
            {
                mothership = VMManager.ResolveSingle<SubmapPlayerVM>(
                    e => e.usrFleetPos.usrGameAccountId == Service.GameAccountService.GetUsrGameAccountId()
                         && e.usrFleetPos.posType == PosType.Mothership);
                if ((mothership != null) && mothershipPos == null) // if (mothership != null) will bind repeatedly "from" event
                {
                    // Keeps the fleet position so that later landed updates follow changes of its
                    // from value.
                    mothershipPos = mothership.usrFleetPos;
                    Bind(mothershipPos,m => m.from, UpdateLanded);
                    UpdateLanded();
                }
            }
        }

        /// <summary>
        /// Asks the submap service whether the account is landed on planetId.
        /// </summary>
        private void UpdateLanded()
        {
            landed = Service.SubMapService.IsLanded(planetId);
        }

        /// <summary>
        /// Capital, Mothership and TakeOff resolve a SubmapVM without the closed filter used
        /// elsewhere and do nothing when none is found.
        /// </summary>
        public void Capital()
        {
            var submap = VMManager.ResolveSingle<SubmapVM>();
            if (submap != null)
            {
                submap.FocusCapital();
            }
        }

        public void Mothership()
        {
            var p = VMManager.ResolveSingle<SubmapVM>();
            if (p != null)
            {
                p.FocusMothership();
            }
        }

        /// <summary>
        /// Home and Galaxy differ only in the "Home Show Map" value, 0 here and 1 in Galaxy; both
        /// leave the submap before loading the Home level.
        /// </summary>
        public void Home()
        {
            PlayerPrefs.SetInt("Home Show Land", 0);
            PlayerPrefs.SetInt("Home Show Map", 0);
            Service.SubMapService.LeaveSubMap();
            AppVM.LoadLevel("Home", true, true);
        }

        public void Galaxy()
        {
            PlayerPrefs.SetInt("Home Show Land", 0);
            PlayerPrefs.SetInt("Home Show Map", 1);
            Service.SubMapService.LeaveSubMap();
            AppVM.LoadLevel("Home", true, true);
        }

        public void ManageFleet()
        {
            Create<PanelFleetManageVM>();
        }

        public void TakeOff()
        {
            var p = VMManager.ResolveSingle<SubmapVM>();
            if (p != null)
            {
                p.FocusNextLandingPort();
            }
        }

        /// <summary>
        /// Replays the quest aid as a tap on the submap; with None or no submap resolved, nothing
        /// happens.
        /// </summary>
        public void QuestAid()
        {
            var p = VMManager.ResolveSingle<SubmapVM>();
            switch (questAidType)
            {
                case QuestAidType.FindLandingPort:
                    if (p != null)
                    {
                        p.TapLandingPort();
                    }
                    break;
                case QuestAidType.FindDestination:
                    if (p != null)
                    {
                        p.TapLandingDestination();
                    }
                    break;
            }
        }

        /// <summary>
        /// Opens at most one minimap: a new panel is created only when no open PanelMiniMapVM
        /// exists, and it is given the config and user submap of planetId.
        /// </summary>
        public void MiniMap()
        {
            var miniMapVM = VMManager.ResolveSingle<PanelMiniMapVM>(e => !e.closed);
            if (miniMapVM == null)
            {
                var cfgSubMap = RepositoryDao<CfgSubMap>.Get(planetId);
                var usrSubMap = RepositoryDao<UsrSubMap>.Get(Service.SubMapService.GetUsrSubMapId(planetId));
                var vmBundle = new VMBundle();
                var parameters = new PanelMiniMapVM.Parameters
                {
                    cfgSubMap = cfgSubMap,
                    usrSubMap = usrSubMap
                };
                vmBundle.Write(parameters);
                Create<PanelMiniMapVM>(vmBundle);
            }
        }

        #endregion
    }
}
