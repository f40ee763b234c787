/*
 * Backs the top bar of the main game screen. It exposes bindable values for level, experience,
 * resources and their fill ratios, countdown texts, badge counters and button highlights, and it
 * keeps a list of progress panels for ongoing work. Nearly everything comes from the logged-in
 * account held in acc. OnLoginDone fetches that account, binds its properties one by one to update
 * methods and then refreshes every value once, so most handlers assume OnLoginDone has already
 * run. The progress list is kept in step with account state by panel id through AddProgress and
 * RemoveProgress. Subscriptions taken in the constructor and in OnLoginDone are released in
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Model;

namespace ViewModel
{
    /// <summary>
    /// The ViewModel attribute ties this class to PanelMainTopView by type.
    /// </summary>
    [ViewModel(typeof(View.PanelMainTopView))]
    public class PanelMainTopVM : PopupContainerVM
    {
        /// <summary>
        /// Every property in this class follows one pattern. The getter returns the backing field,
        /// and the setter passes the field by reference to SetProperty together with the new value
        /// and an expression naming the property, so views bound to that name are notified.
        /// Properties with a private setter are written only from inside this class.
        /// </summary>
        private string _icon = string.Empty;
        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }


        /// <summary>
        /// Bound to acc.vipTier in OnLoginDone. UpdateVip raises its notification again after a
        /// language change without changing the value.
        /// </summary>
        private int _vip;
        public int vip
        {
            get { return _vip; }
            set { SetProperty(ref _vip, value, () => vip); }
        }

        /// <summary>
        /// Starts at 1, so the experience bar shows full until UpdateExp computes the real ratio
        /// after login.
        /// </summary>
        private float _expPercent = 1f;
        public float expPercent
        {
            get { return _expPercent; }
            set { SetProperty(ref _expPercent, value, () => expPercent); }
        }

        /// <summary>
        /// Level as display text, written by UpdateLevel from acc.level.
        /// </summary>
        private string _lv;
        public string lv
        {
            get { return _lv; }
            set { SetProperty(ref _lv, value, () => lv); }
        }

        /// <summary>
        /// Recomputed through GetCurrentMight whenever acc.vals changes, and once more near the end
        /// of the OnLoginDone refresh.
        /// </summary>
        private int _might;
        public int might
        {
            get { return _might; }
            set { SetProperty(ref _might, value, () => might); }
        }

        /// <summary>
        /// Mirrors acc.energy and is written by UpdateAp together with apPercent.
        /// </summary>
        private int _ap;
        public int ap
        {
            get { return _ap; }
            set { SetProperty(ref _ap, value, () => ap); }
        }

        /// <summary>
        /// The three resource amounts and coinAmount are copied from the account by UpdateRes1,
        /// UpdateRes2, UpdateRes3 and UpdateMoney, each next to its fill ratio.
        /// </summary>
        private long _resource1;
        public long resource1
        {
            get { return _resource1; }
            set { SetProperty(ref _resource1, value, () => resource1); }
        }
        private long _resource2;
        public long resource2
        {
            get { return _resource2; }
            set { SetProperty(ref _resource2, value, () => resource2); }
        }
        private long _resource3;
        public long resource3
        {
            get { return _resource3; }
            set { SetProperty(ref _resource3, value, () => resource3); }
        }
        private long _coinAmount;
        public long coinAmount
        {
            get { return _coinAmount; }
            set { SetProperty(ref _coinAmount, value, () => coinAmount); }
        }
        /// <summary>
        /// Bound directly to acc.gemCount. It has no ratio or tip, unlike the other amounts.
        /// </summary>
        private long _gemAmount;
        public long gemAmount
        {
            get { return _gemAmount; }
            set { SetProperty(ref _gemAmount, value, () => gemAmount); }
        }

        /// <summary>
        /// Starts true. It is switched from outside through the static ShowMisc method.
        /// </summary>
        private bool _showMisc = true;
        public bool showMisc
        {
            get { return _showMisc; }
            set { SetProperty(ref _showMisc, value, () => showMisc); }
        }

        private bool _hideMainCamera;
        public bool hideMainCamera
        {
            get { return _hideMainCamera; }
            set { SetProperty(ref _hideMainCamera, value, () => hideMainCamera); }
        }


        /// <summary>
        /// notice and longNotice are filled by UpdateNotice and UpdateLongNotice. Those methods
        /// write the backing field directly and then raise the notification, so the view is told
        /// even when the text has not changed.
        /// </summary>
        private string _notice;
        public string notice
        {
            get { return _notice; }
            private set { SetProperty(ref _notice, value, () => notice); }
        }
        private string _longNotice;

        public string longNotice
        {
            get { return _longNotice; }
            private set { SetProperty(ref _longNotice, value, () => longNotice); }
        }

        /// <summary>
        /// The fill ratios are amount divided by cap, clamped to the range 0 to 1 in UpdateMoney,
        /// UpdateRes1, UpdateRes2, UpdateRes3 and UpdateAp.
        /// </summary>
        private float _moneyPercent;
        public float moneyPercent
        {
            get { return _moneyPercent; }
            set { SetProperty(ref _moneyPercent, value, () => moneyPercent); }
        }
        private float _res1Percent;
        public float res1Percent
        {
            get { return _res1Percent; }
            set { SetProperty(ref _res1Percent, value, () => res1Percent); }
        }
        private float _res2Percent;
        public float res2Percent
        {
            get { return _res2Percent; }
            set { SetProperty(ref _res2Percent, value, () => res2Percent); }
        }
        private float _res3Percent;
        public float res3Percent
        {
            get { return _res3Percent; }
            set { SetProperty(ref _res3Percent, value, () => res3Percent); }
        }
        private float _apPercent;
        public float apPercent
        {
            get { return _apPercent; }
            set { SetProperty(ref _apPercent, value, () => apPercent); }
        }

        /// <summary>
        /// Starts true until UpdateNewMails compares acc.newMails with zero after login.
        /// </summary>
        private bool _newMail = true;
        public bool newMail
        {
            get { return _newMail; }
            set { SetProperty(ref _newMail, value, () => newMail); }
        }

        /// <summary>
        /// Badge counters that are created with the instance and never replaced. questRewardVm
        /// follows acc.questRewardCount through its own binding in OnLoginDone, unreadMailVm is set
        /// by UpdateMailCount, and helpCountVm is set by UpdateHelpCount.
        /// </summary>
        public CounterVM questRewardVm = CounterVM.New();
        public CounterVM unreadMailVm = CounterVM.New();
        public CounterVM helpCountVm = CounterVM.New();

        /// <summary>
        /// AllianceLock toggles this flag. Alliance forces it to true when the alliance feature is
        /// not enabled yet.
        /// </summary>
        private bool _showAllianceLocked;
        public bool showAllianceLocked
        {
            get { return _showAllianceLocked; }
            set { SetProperty(ref _showAllianceLocked, value, () => showAllianceLocked); }
        }

        /// <summary>
        /// Written only by Alliance, just before it shows the locked notice.
        /// </summary>
        private string _lblAllianceLock;
        public string lblAllianceLock
        {
            get { return _lblAllianceLock; }
            private set { SetProperty(ref _lblAllianceLock, value, () => lblAllianceLock); }
        }


        /// <summary>
        /// Bound to acc.questRewardCount, the same source that questRewardVm uses for its badge.
        /// </summary>
        private int _questRewardCount;
        public int questRewardCount
        {
            get { return _questRewardCount; }
            set { SetProperty(ref _questRewardCount, value, () => questRewardCount); }
        }

        /// <summary>
        /// Texture path built by UpdateLanded, in the form skyNNN/skyNNN.
        /// </summary>
        private string _skyBox;
        public string skyBox
        {
            get { return _skyBox; }
            private set { SetProperty(ref _skyBox, value, () => skyBox); }
        }

        /// <summary>
        /// These three highlights are driven by quests. UpdateZoomIfNeeded only switches them on,
        /// and pressing Fleet, Crew or Battle switches the matching one off. A quest outside the
        /// listed types also clears the battle and crew highlights.
        /// </summary>
        private bool _highlightFleetBtn;
        public bool highlightFleetBtn
        {
            get { return _highlightFleetBtn; }
            private set { SetProperty(ref _highlightFleetBtn, value, () => highlightFleetBtn); }
        }

        private bool _highlightBattleBtn;
        public bool highlightBattleBtn
        {
            get { return _highlightBattleBtn; }
            private set { SetProperty(ref _highlightBattleBtn, value, () => highlightBattleBtn); }
        }

        private bool _highlightCrewBtn;
        public bool highlightCrewBtn
        {
            get { return _highlightCrewBtn; }
            private set { SetProperty(ref _highlightCrewBtn, value, () => highlightCrewBtn); }
        }


        /// <summary>
        /// True when any ship can level up or star up. crewReadyToLevelUp applies the same two
        /// tests to crew. Both are refreshed by CheckBSOrCrew whenever acc.consumableDict changes.
        /// </summary>
        private bool _bsReadyToLevelUp;

        public bool bsReadyToLevelUp
        {
            get { return _bsReadyToLevelUp; }
            private set { SetProperty(ref _bsReadyToLevelUp, value, () => bsReadyToLevelUp); }
        }

        private bool _crewReadyToLevelUp;

        public bool crewReadyToLevelUp
        {
            get { return _crewReadyToLevelUp; }
            private set { SetProperty(ref _crewReadyToLevelUp, value, () => crewReadyToLevelUp); }
        }

        /// <summary>
        /// Copy of acc.usrScheduleAvailable, made by UpdateEventSchedule.
        /// </summary>
        private bool _eventAvailable;
        public bool eventAvailable
        {
            get { return _eventAvailable; }
            private set { SetProperty(ref _eventAvailable, value, () => eventAvailable); }
        }

        /// <summary>
        /// The countdown texts here and below start empty and are bound directly to the matching
        /// account fields in OnLoginDone.
        /// </summary>
        private string _timeLeftForUsrSchedule = string.Empty;

        public string timeLeftForUsrSchedule
        {
            get { return _timeLeftForUsrSchedule; }
            set { SetProperty(ref _timeLeftForUsrSchedule, value, () => timeLeftForUsrSchedule); }
        }

        private string _timeLeftForShield = string.Empty;

        public string timeLeftForShield
        {
            get { return _timeLeftForShield; }
            set { SetProperty(ref _timeLeftForShield, value, () => timeLeftForShield); }
        }

        private string _timeLeftToDrawLot = string.Empty;

        public string timeLeftToDrawLot
        {
            get { return _timeLeftToDrawLot; }
            set { SetProperty(ref _timeLeftToDrawLot, value, () => timeLeftToDrawLot); }
        }

        private string _timeLeftForDarkTrader = string.Empty;

        public string timeLeftForDarkTrader
        {
            get { return _timeLeftForDarkTrader; }
            set { SetProperty(ref _timeLeftForDarkTrader, value, () => timeLeftForDarkTrader); }
        }

        /// <summary>
        /// Bound to acc.freeDrawLot.
        /// </summary>
        private bool _freeDrawLot;

        public bool freeDrawLot
        {
            get { return _freeDrawLot; }
            private set { SetProperty(ref _freeDrawLot, value, () => freeDrawLot); }
        }


        /// <summary>
        /// Shows the description for the ap bar. APDesc opens it after hiding the tips, and Money,
        /// Res1, Res2, Res3 and HideTip close it.
        /// </summary>
        private bool _apDesc;

        public bool apDesc
        {
            get { return _apDesc; }
            private set { SetProperty(ref _apDesc, value, () => apDesc); }
        }


        /// <summary>
        /// activeFleet and the flags below it are set from outside through FleetActive, CrewActive
        /// and the similar methods. While activeFleet, activeCrew, activeInventory, activeQuest or
        /// activeMail is true, the matching button handler returns at once, so repeated presses do
        /// not open the same panel again.
        /// </summary>
        private bool _activeFleet;

        public bool activeFleet
        {
            get { return _activeFleet; }
            private set { SetProperty(ref _activeFleet, value, () => activeFleet); }
        }


        private bool _activeCrew;

        public bool activeCrew
        {
            get { return _activeCrew; }
            private set { SetProperty(ref _activeCrew, value, () => activeCrew); }
        }


        private bool _activeInventory;

        public bool activeInventory
        {
            get { return _activeInventory; }
            private set { SetProperty(ref _activeInventory, value, () => activeInventory); }
        }


        private bool _activeQuest;

        public bool activeQuest
        {
            get { return _activeQuest; }
            private set { SetProperty(ref _activeQuest, value, () => activeQuest); }
        }


        private bool _activeGuild;

        public bool activeGuild
        {
            get { return _activeGuild; }
            private set { SetProperty(ref _activeGuild, value, () => activeGuild); }
        }


        private bool _activeMail;

        public bool activeMail
        {
            get { return _activeMail; }
            private set { SetProperty(ref _activeMail, value, () => activeMail); }
        }

        /// <summary>
        /// Copied from acc.timeLeftForTimeLimitedOffer by UpdateTimeLimitedOffer.
        /// </summary>
        private string _timeLeftForTimeLimitedOffer = string.Empty;
        public string timeLeftForTimeLimitedOffer
        {
            get { return _timeLeftForTimeLimitedOffer; }
            set { SetProperty(ref _timeLeftForTimeLimitedOffer, value, () => timeLeftForTimeLimitedOffer); }
        }

        /// <summary>
        /// True exactly when the offer countdown text is not empty. It is set to false during login
        /// when no offer exists.
        /// </summary>
        private bool _activeTimeLimitefOffer;

        public bool activeTimeLimitefOffer
        {
            get { return _activeTimeLimitefOffer; }
            private set { SetProperty(ref _activeTimeLimitefOffer, value, () => activeTimeLimitefOffer); }
        }

        /// <summary>
        /// Tip contents for the three resources and money. UpdateResouceTip rebuilds them as new
        /// objects once at login and again whenever acc.buildingDict changes.
        /// </summary>
        private ResourceTipVM.Parameters _resourcesTipRes1;

        public ResourceTipVM.Parameters resourcesTipRes1
        {
            get { return _resourcesTipRes1; }
            private set { SetProperty(ref _resourcesTipRes1, value, () => resourcesTipRes1); }
        }

        private ResourceTipVM.Parameters _resourcesTipRes2;

        public ResourceTipVM.Parameters resourcesTipRes2
        {
            get { return _resourcesTipRes2; }
            private set { SetProperty(ref _resourcesTipRes2, value, () => resourcesTipRes2); }
        }

        private ResourceTipVM.Parameters _resourcesTipRes3;

        public ResourceTipVM.Parameters resourcesTipRes3
        {
            get { return _resourcesTipRes3; }
            private set { SetProperty(ref _resourcesTipRes3, value, () => resourcesTipRes3); }
        }
        private ResourceTipVM.Parameters _resourcesTipMoney;
        public ResourceTipVM.Parameters resourcesTipMoney
        {
            get { return _resourcesTipMoney; }
            private set { SetProperty(ref _resourcesTipMoney, value, () => resourcesTipMoney); }
        }

        /// <summary>
        /// Progress panels currently listed in the bar. AddProgress and RemoveProgress change this
        /// list in place and raise the notification themselves, because the list reference stays
        /// the same and the setter never runs.
        /// </summary>
        private List<PanelProgressVM> _panelProgressVms = new List<PanelProgressVM>();
        public List<PanelProgressVM> panelProgressVms
        {
            get { return _panelProgressVms; }
            set { SetProperty(ref _panelProgressVms, value, () => panelProgressVms); }
        }

        /// <summary>
        /// Money, Res1, Res2 and Res3 each set one of these four flags and clear the other three,
        /// so after any of those calls exactly one tip is shown. HideTip clears all four.
        /// </summary>
        private bool _showTipRes1;
        public bool showTipRes1
        {
            get { return _showTipRes1; }
            set { SetProperty(ref _showTipRes1, value, () => showTipRes1); }
        }
        private bool _showTipRes2;
        public bool showTipRes2
        {
            get { return _showTipRes2; }
            set { SetProperty(ref _showTipRes2, value, () => showTipRes2); }
        }
        private bool _showTipRes3;
        public bool showTipRes3
        {
            get { return _showTipRes3; }
            set { SetProperty(ref _showTipRes3, value, () => showTipRes3); }
        }
        private bool _showTipMoney;
        public bool showTipMoney
        {
            get { return _showTipMoney; }
            set { SetProperty(ref _showTipMoney, value, () => showTipMoney); }
        }

        /// <summary>
        /// Icon of the first material of the active schedule, set by UpdateEvent together with
        /// eventActive.
        /// </summary>
        private string _eventShard = string.Empty;
        public string eventShard
        {
            get { return _eventShard; }
            set { SetProperty(ref _eventShard, value, () => eventShard); }
        }

        private bool _eventActive;
        public bool eventActive
        {
            get { return _eventActive; }
            set { SetProperty(ref _eventActive, value, () => eventActive); }
        }

        /// <summary>
        /// Starts true until GetUsrGameAccount data allows CanSkipTutorial to be evaluated at
        /// login. It is evaluated again when adventure quests or the skipped flag change.
        /// </summary>
        private bool _canSkipTutorial = true;
        public bool canSkipTutorial
        {
            get { return _canSkipTutorial; }
            set { SetProperty(ref _canSkipTutorial, value, () => canSkipTutorial); }
        }

        /// <summary>
        /// Number of pending join requests. It is updated only while the account is its alliance's
        /// leader, and UpdateAlliance resets it to 0 when the account has no alliance.
        /// </summary>
        private int _joinAllianceReqCount;
        public int joinAllianceReqCount
        {
            get { return _joinAllianceReqCount; }
            set { SetProperty(ref _joinAllianceReqCount, value, () => joinAllianceReqCount); }
        }

        /// <summary>
        /// Set to true during login if a submap UI is open. CreateMap and CreateMapOrFarm clear it,
        /// and SetBattleBtn sets it to the inverse of its argument.
        /// </summary>
        private bool _hideBattleBtn;

        public bool hideBattleBtn
        {
            get { return _hideBattleBtn; }
            set { SetProperty(ref _hideBattleBtn, value, () => hideBattleBtn); }
        }

        /// <summary>
        /// Bound to acc.sptDrawLot.
        /// </summary>
        private string _sptDrawLot = string.Empty;
        public string sptDrawLot
        {
            get { return _sptDrawLot; }
            set { SetProperty(ref _sptDrawLot, value, () => sptDrawLot); }
        }

        /// <summary>
        /// Shown whenever the alliance has any building or research help entries, including the
        /// account's own entries. See UpdateHelpCount.
        /// </summary>
        private bool _showMemberHelpBtn;
        public bool showMemberHelpBtn
        {
            get { return _showMemberHelpBtn; }
            set { SetProperty(ref _showMemberHelpBtn, value, () => showMemberHelpBtn); }
        }
        /// <summary>
        /// True for any non-empty account status, not only the fire status. See UpdateStatus.
        /// </summary>
        private bool _onFire;

        public bool onFire
        {
            get { return _onFire; }
            set { SetProperty(ref _onFire, value, () => onFire); }
        }
        
        /// <summary>
        /// Bound to acc.timeLeftForFire. The property keeps its mixed-case name timeLeftForFIre,
        /// which is also what bindings must use.
        /// </summary>
        private string _timeLeftForFire = string.Empty;
        public string timeLeftForFIre
        {
            get { return _timeLeftForFire; }
            set { SetProperty(ref _timeLeftForFire, value, () => timeLeftForFIre); }
        }



        /// <summary>
        /// True only while the account status equals ShipStatus.OnFire.
        /// </summary>
        private bool _showFireBtn;

        public bool showFireBtn
        {
            get { return _showFireBtn; }
            set { SetProperty(ref _showFireBtn, value, () => showFireBtn); }
        }

        /// <summary>
        /// Fixed warning text that is shown by default.
        /// </summary>
        private string _fireWarningText = "Mothership is on fire. Resources production is stopped until you complete the fire extinguishing procedure.";

        public string fireWarningText
        {
            get { return _fireWarningText; }
            set { SetProperty(ref _fireWarningText, value, () => fireWarningText); }
        }

        /// <summary>
        /// Account fetched in OnLoginDone and null before login. UpdateEvent,
        /// UpdateTimeLimitedOffer and the resource updaters check it for null, while most other
        /// methods read it directly.
        /// </summary>
        private Model.Game.UsrGameAccount acc;
        /// <summary>
        /// Alliance bound by UpdateAlliance. It is null while the account has no alliance or when
        /// MyAlliance returns none.
        /// </summary>
        private Model.Multiplayer.UsrAlliance usrAlliance;
        /// <summary>
        /// Schedule picked by UpdateEventSchedule. Event and EventDetail do nothing while it is
        /// null.
        /// </summary>
        private Model.Atlas.UsrSchedule usrSchedule;
        /// <summary>
        /// Per-account update record found by BindIfUsrUpdateNull. Once it is set, that method
        /// stops searching.
        /// </summary>
        private Model.Game.UsrUpdate usrUpdate;
        /// <summary>
        /// Offer looked up during login. Its presence decides whether the offer countdown is bound
        /// at all.
        /// </summary>
        private Model.Game.CfgIapPackage timelLimitedOffer;
        /// <summary>
        /// Vip tier last seen, taken from the account at login. PopupVipIfNeeded compares new tiers
        /// with it and advances it after showing the popup.
        /// </summary>
        private int vipTierPrev;

        /// <summary>
        /// Offer panel opened by TimeLimitedOffer. It is kept so that TimeLimitedOfferClose reacts
        /// only to that instance, and so that OnLoginDone holds back MetaGameVM once an offer panel
        /// has been opened.
        /// </summary>
        private PanelIapTimeLimitedVM panelIaptimeLimitedVm;
        /// <summary>
        /// Handlers returned by Bind are combined here, so a whole group of bindings can later be
        /// passed to Unbind together.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler allianceEventHandler;
        private System.ComponentModel.PropertyChangedEventHandler usrUpdateEventHandler;


        /// <summary>
        /// The optional bundle is read as Parameters and passed to UpdateContent. A null bundle
        /// skips that step.
        /// </summary>
        public PanelMainTopVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
            // The subscription is made before loginDone is checked. An instance created after
            // login is therefore set up at once, and one created earlier is set up when login
            // finishes.
            Service.GameAccountService.onLoginDone += OnLoginDone;
            if (Service.GameAccountService.loginDone)
            {
                OnLoginDone();
            }

            // On a language change these three refresh the offer state, the event state and the
            // vip display. Dispose removes all three.
            PanelLanguageVM.onLocalize += UpdateTimeLimitedOffer;
            PanelLanguageVM.onLocalize += UpdateEvent;
            PanelLanguageVM.onLocalize += UpdateVip;
            AppVM.LoadBgm("bgm space 2b");
        }

        public void Profile()
        {
            Create<PanelPlayerVM>(null);
        }

        public void Shop()
        {
            PanelIapVM.Create();
        }

        public void Setting()
        {
            Create<PanelSettingVM>(null);
        }
        public void News()
        {
            Create<PanelAnnounceVM>();
        }

        public void DarkTrader()
        {
            this.Create<PanelDarkTraderVM>(null);
        }

        /// <summary>
        /// On success this refreshes the account's schedule before opening the events panel. On
        /// failure it shows the service status text in an error message.
        /// </summary>
        private void EventCallback(bool status)
        {
            if (status) {
                acc.UpdateUsrSchedule();
                this.Create<PanelEventsVM>(null);
            } else {
                MessageVM.CreateMessage("Error", Service.GameAccountService.instance.status, "Retry", new EventDelegate.Callback(DarkTrader), true, string.Empty);
            }
        }

        /// <summary>
        /// Opens the event detail panel only when UpdateEventSchedule has found a schedule.
        /// </summary>
        public void Event()
        {
            if (usrSchedule != null)
            {
                EventDetail();
            }
        }

        /// <summary>
        /// If a farm view is open, this sets the home preferences to show the map instead of land,
        /// opens a galaxy map, asks it to recommend a planet and closes the farm. Otherwise it asks
        /// an already open galaxy map, if there is one, for the recommendation.
        /// </summary>
        private void LocateClosePlanetForEvent()
        {
            var f = VMManager.ResolveSingle<FarmVM>(e => !e.closed);
            if (f != null)
            {
                PlayerPrefs.SetInt("Home Show Land", 0);
                PlayerPrefs.SetInt("Home Show Map", 1);
                var gm = GalaxyMapVM.Create(string.Empty, 0, true);
				gm.RecommendPlanetForEvent ();
                f.Close();
            }
            else
            {
                var gm = VMManager.ResolveSingle<GalaxyMapVM>(e => !e.closed);
                if (gm != null)
					gm.RecommendPlanetForEvent();
            }
        }

        /// <summary>
        /// Wraps the current schedule in the detail panel's parameters, because panels receive
        /// their input through a VMBundle.
        /// </summary>
        private void EventDetail()
        {
            if (usrSchedule == null)
                return;
            var parameterBundle = new VMBundle();
            var p = new PanelEventDetailVM.Parameters
            {
                usrSchedule = usrSchedule
            };
            parameterBundle.Write(p);
            this.Create<PanelEventDetailVM>(parameterBundle);
        }

        public void BonusOffer()
        {

        }

        /// <summary>
        /// The guard stops a second panel while the fleet panel reports itself active. The
        /// highlight is cleared before the fade starts.
        /// </summary>
        public void Fleet()
        {
            if (activeFleet)
                return;
            highlightFleetBtn = false;
            CallWithFade(() => { Create<PanelBattleshipTechVM>(); });
        }

        /// <summary>
        /// Starts the login flow only when login has not completed yet. LoginFlow itself checks the
        /// same condition again.
        /// </summary>
        public void Login()
        {
            if (!Service.GameAccountService.loginDone)
                LoginFlow();
        }

        public void Vip()
        {
            Create<PanelVipVM>(null);
        }

        /// <summary>
        /// The parameter bundle is built inside the fade callback, so it is created only when the
        /// fade actually runs the callback.
        /// </summary>
        public void Crew()
        {
            if (activeCrew)
                return;
            highlightCrewBtn = false;
            CallWithFade(() =>
            {
                var parameterBundle = new VMBundle();
                var p = new PanelCrewsVM.Parameters
                {
                    unlockedOnly = false,
                    callback = null
                };

                parameterBundle.Write(p);
                Create<PanelCrewsVM>(parameterBundle);
            });
        }

        /// <summary>
        /// Opens the inventory in SpeedUp mode.
        /// </summary>
        public void Inventory()
        {
            if (activeInventory)
                return;

            CallWithFade(() =>
            {
                var parameterBundle = new VMBundle();
                var p = new PanelInventoryVM.Parameters
                {
                    mode = PanelInventoryVM.Mode.SpeedUp
                };

                parameterBundle.Write(p);
                Create<PanelInventoryVM>(parameterBundle);
            });
        }

        public void Quest()
        {
            if (activeQuest)
                return;
            CallWithFade(() => { Create<PanelQuestsVM>(null); });
        }

        /// <summary>
        /// Opens the fleet panel limited to the Mining1 and Mining2 fleet types. Unlike the other
        /// buttons, it has no active flag guarding it.
        /// </summary>
        public void Mining()
        {
            VMBundle vMBundle = new VMBundle();
            vMBundle.Write(new PanelFleetVM.Parameters { fleetTypes = new FleetType[2] { FleetType.Mining1, FleetType.Mining2 } });
            CallWithFade(() => { this.Create<PanelFleetVM>(vMBundle); });
        }

        public void Guild()
        {

        }

        /// <summary>
        /// Despite its name, this opens PanelAttackEventsVM.
        /// </summary>
        public void Mail()
        {
            if (activeMail)
                return;

            CallWithFade(() =>
            {
                Create<PanelAttackEventsVM>(null);
            });
        }

        public void UpdateContent(Parameters parameters)
        {

        }

		/// <summary>
		/// Creates a new top bar only when no open one exists, so at most one open instance comes
		/// from this path.
		/// </summary>
		public static void ShowInstance()
        {
            var panelMainTopVm = VMManager.ResolveSingle<PanelMainTopVM>(e => !e.closed);
            if (panelMainTopVm == null)
            {
                panelMainTopVm = CreateViewModel<PanelMainTopVM>();
            }
        }

        public static void CloseInstance()
        {
            var panelMainTopVm = VMManager.ResolveSingle<PanelMainTopVM>(e => !e.closed);
            if (panelMainTopVm != null)
            {
                panelMainTopVm.Close();
            }
        }

        /// <summary>
        /// The lookup passes no filter, unlike ShowInstance and CloseInstance, which skip closed
        /// instances.
        /// </summary>
        public static void ShowMisc(bool active)
        {
            var panelMainTopVm = VMManager.ResolveSingle<PanelMainTopVM>(null);
            if (panelMainTopVm != null)
            {
                panelMainTopVm.showMisc = active;
            }
        }

        /// <summary>
        /// Handler for repository changes, registered in OnLoginDone. It unsubscribes itself as
        /// soon as a record has been bound, so later repository changes no longer trigger the
        /// search.
        /// </summary>
        private void BindUsrUpdate()
        {
            if (BindIfUsrUpdateNull())
            {
                RepositoryDao<Model.Game.UsrUpdate>.RepositoryChanged -= BindUsrUpdate;
            }
        }

        /// <summary>
        /// Returns true only when this call found and bound the record. It returns false both when
        /// a record was already bound and when none matches yet, so BindUsrUpdate stays subscribed
        /// until the record appears.
        /// </summary>
        private bool BindIfUsrUpdateNull()
        {
            if (usrUpdate == null)
            {
                // Scans every stored update record for the one whose usrGameAccountId matches the
                // logged-in account id.
                usrUpdate = RepositoryDao<Model.Game.UsrUpdate>.GetAll().Values.FirstOrDefault(e => e.usrGameAccountId == Service.GameAccountService.GetUsrGameAccountId());

                if (usrUpdate != null)
                {
                    // Changes to either event id list recompute the mail badge, because
                    // UpdateMailCount adds attack and defend event counts to the unread mails.
                    usrUpdateEventHandler += Bind(usrUpdate, u => u.defendEventIds, UpdateMailCount);
                    usrUpdateEventHandler += Bind(usrUpdate, u => u.attackEventIds, UpdateMailCount);
                    UpdateMailCount();
                    return true;
                }
            }

            return false;
        }

		/// <summary>
		/// Runs after each successful login, either from the onLoginDone event or directly from the
		/// constructor. It first drops old bindings, then binds account properties to update
		/// methods, refreshes everything once, and finally opens the home map or farm and the
		/// companion view models.
		/// </summary>
		public void OnLoginDone()
        {
            // Clearing first keeps a repeated login from stacking a second set of handlers on the
            // same properties.
            ClearBindings();
            RepositoryDao<Model.Game.UsrUpdate>.RepositoryChanged += BindUsrUpdate;

            // Every later step reads acc, so it must be assigned before any binding or update.
            acc = Service.GameAccountService.GetUsrGameAccount();
            acc.UpdateUsrSchedule();
            // Records the tier at login, so a later increase in vipTier can be detected by
            // PopupVipIfNeeded.
            vipTierPrev = acc.vipTier;
            // Each Bind call ties an account property to an update method. The explicit update
            // calls after the bindings fill the fields from the current state straight away.
            Bind(acc, h => h.expCurrent, UpdateExp);
            Bind(acc, g => g.researchInProgress, UpdateResearch);
            Bind(acc, g => g.buildingInProgress, UpdateBuilding);
            Bind(acc, g => g.prodInProgress, UpdateProduction);
            Bind(acc, g => g.repairList, UpdateRepair);
            Bind(acc, g => g.targetPlanetId, UpdateTravel);
            Bind(acc, g => g.movingFleetPosIds, UpdateFleetPos);
            Bind(acc, g => g.stageDict, UpdateStage);
            Bind(acc, g => g.cfgSmugglingId, UpdateSmuggling);
            BindValue(acc, g => g.icon, () => icon);
            BindValue(acc, g => g.gemCount, () => gemAmount);
            // Might is not stored on the account. It is recomputed from the service whenever
            // acc.vals changes.
            Bind(acc, g => g.vals, () =>
            {
                might = Service.GameAccountService.GetCurrentMight();
            });

            BindValue(acc, g => g.icon, () => icon);
            BindValue(acc, g => g.vipTier, () => vip);
            Bind(acc, g => g.notice, UpdateNotice);
            Bind(acc, g => g.longNotice, UpdateLongNotice);
            BindValue(acc, g => g.questRewardCount, () => questRewardCount);
            BindValue(acc, g => g.timeLeftForUsrSchedule, () => timeLeftForUsrSchedule);
            BindValue(acc, g => g.timeLeftForShield, () => timeLeftForShield);
            BindValue(acc, g => g.timeLeftForFreeDrawLot, () => timeLeftToDrawLot);
            BindValue(acc, g => g.timeLeftForDarkTrader, () => timeLeftForDarkTrader);
            BindValue(acc, g => g.timeLeftForFire, () => timeLeftForFIre);
            BindValue(acc, g => g.freeDrawLot, () => freeDrawLot);
            BindValue(acc, g => g.sptDrawLot, () => sptDrawLot);
            Bind(acc, g => g.money, UpdateMoney);
            Bind(acc, g => g.resource1, UpdateRes1);
            Bind(acc, g => g.resource2, UpdateRes2);
            Bind(acc, g => g.resource3, UpdateRes3);
            Bind(acc, g => g.newMails, UpdateNewMails);
            Bind(acc, g => g.energy, UpdateAp);
            // A newly selected adventure quest may switch on a button highlight through
            // UpdateZoomIfNeeded.
            Bind(acc, g => g.selectedAdvQuest, UpdateZoomIfNeeded);
            Bind(acc, g => g.consumableDict, CheckBSOrCrew);
            // Besides the direct vip value binding above, a change of vipTier also checks whether
            // the level-up popup should appear.
            Bind(acc, g => g.vipTier, PopupVipIfNeeded);
            Bind(acc, g => g.usrScheduleAvailable, UpdateEventSchedule);
            // Building changes can move storage caps and hourly production, so the resource tips
            // are rebuilt.
            Bind(acc, g => g.buildingDict, UpdateResouceTip);
            Bind(acc, g => g.adventureQuests, () => { canSkipTutorial = Service.GameAccountService.CanSkipTutorial(); });

            // When the skipped flag changes, the tutorial hint UI is refreshed in addition to the
            // skip availability.
            Bind(acc, g => g.tutorialSkipped, () =>
            {
                canSkipTutorial = Service.GameAccountService.CanSkipTutorial();
                UITutorialHint.UpdateHint();
            });

            Bind(acc, g => g.status, UpdateStatus);
            // The shield time is recalculated on the account before the refresh block, whose bound
            // timeLeftForShield text shows the result.
            Service.GameAccountService.UpdateShieldTime();
            UpdateResouceTip();
            UpdateZoomIfNeeded();
            UpdateExp();
            might = Service.GameAccountService.GetCurrentMight();
            UpdateMoney();
            UpdateRes1();
            UpdateRes2();
            UpdateRes3();
            UpdateBuilding();
            UpdateResearch();
            UpdateProduction();
            UpdateStage();
            UpdateRepair();
            UpdateTravel();
            UpdateFleetPos();
            UpdateNewMails();
            UpdateAp();
            UpdateSmuggling();
            UpdateEventSchedule();
            UpdateStatus();
            CheckBSOrCrew();
            Service.GameAccountService.UpdateDarkTrader();

            // The countdown binding is made only when an offer exists. The offer is then pushed
            // into the account and shown once. Without an offer the flag is simply set to false.
            timelLimitedOffer = Service.IapService.GetTimeLimitedOffer();

            if (timelLimitedOffer != null)
            {
                Bind(acc, g => g.timeLeftForTimeLimitedOffer, UpdateTimeLimitedOffer);
                var timeLimitedOffer = Service.IapService.GetTimeLimitedOffer();
                acc.UpdateTimeLimitedOffer(timeLimitedOffer);
                UpdateTimeLimitedOffer();
            }
            else
            {
                activeTimeLimitefOffer = false;
            }
            // The mail badge depends on four account lists and counts, so each of them triggers
            // UpdateMailCount.
            Bind(acc, g => g.newMails, UpdateMailCount);
            Bind(acc, g => g.shownMails, UpdateMailCount);
            Bind(acc, g => g.shownAttackEvents, UpdateMailCount);
            Bind(acc, g => g.shownDefendEvents, UpdateMailCount);
            Bind(acc, g => g.activeUsrSchedule, UpdateEvent);
            Bind(acc, g => g.allianceId, UpdateAlliance);
            Bind(acc, g => g.level, UpdateLevel);
            UpdateLevel();
            UpdateEvent();
            UpdateMailCount();
            // The quest reward badge binds the account value straight to the counter's countI,
            // bypassing this view model.
            questRewardVm.BindValue(acc, g => g.questRewardCount, () => questRewardVm.countI);

            var mothershipPlanet = Service.MapService.GetCfgPlanet(acc.currentPlanetId);
            // The sky box follows the mothership's from value, so it changes when the ship lands
            // or leaves.
            var mothership = Service.SubMapService.GetMothershipPos();
            if (mothership != null)
            {
                Bind(mothership, m => m.from, UpdateLanded);
            }

            // The handler is reset before the search. BindIfUsrUpdateNull binds only if usrUpdate
            // is still null, and BindUsrUpdate keeps retrying on repository changes otherwise.
            usrUpdateEventHandler = null;

            BindIfUsrUpdateNull();
            UpdateLanded();

            // In the Home scene the land view preference is reset before choosing between map and
            // farm.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Home")
            {
                PlayerPrefs.SetInt("Home Show Land", 0);
                CreateMapOrFarm();
            }

            if (usrSchedule != null)
            {
                var schedule = RepositoryDao<Model.Atlas.CfgSchedule>.Get(usrSchedule.cfgScheduleId);
            }

            // An open submap UI hides the battle button.
            var ui = VMManager.ResolveSingle<UiSubmapVM>(e => !e.closed);
            if (ui != null)
            {
                hideBattleBtn = true;
            }

            // This check comes after UpdateTimeLimitedOffer may already have opened an offer
            // panel. In that case MetaGameVM is shown later by TimeLimitedOfferClose.
            if (panelIaptimeLimitedVm == null)
            {
                Instance<MetaGameVM>(true).Show();
            }
            canSkipTutorial = Service.GameAccountService.CanSkipTutorial();
            UpdateAlliance();

            Instance<IapVM>(true).Show();
            Instance<ChatVM>(true).Show();
        }

        private void UpdateLevel()
        {
            lv = acc.level.ToString();
        }

        /// <summary>
        /// onFire is true for any non-empty status, while the fire button appears only for OnFire.
        /// A single progress panel with id "Fire" exists only while the status is FightingFire, and
        /// every other status removes it.
        /// </summary>
        void UpdateStatus()
        {
            onFire = acc.status != string.Empty;
            showFireBtn = acc.status == ShipStatus.OnFire.ToString();
            var togglePanel = VMManager.ResolveSingle<PanelProgressVM>(e => e.id == "Fire");
            if (acc.status ==  ShipStatus.FightingFire.ToString())
            {
                if (togglePanel == null)
                    AddProgress(PanelFireProgressVM.Create());
            }else
            {
                RemoveProgress("Fire");
            }
        }

        /// <summary>
        /// A landed mothership always uses the sky011 texture. Otherwise the planet's system number
        /// is padded to three digits, so system 7 gives "sky007/sky007".
        /// </summary>
        private void UpdateLanded()
        {
            var mothershipPlanet = Service.MapService.GetCfgPlanet(acc.currentPlanetId);
            var mothership = Service.SubMapService.GetMothershipPos();
            if (mothership != null && mothership.IsLanded())
            {
                skyBox = "sky011/sky011";
            }
            else
            {
                skyBox = string.Format("sky{0:D3}/sky{0:D3}", mothershipPlanet.system);
            }
        }

        /// <summary>
        /// Without an alliance id, this unbinds the stored handlers and resets the request count
        /// and the alliance. With one, it binds join requests only when the account is the leader,
        /// and binds the help lists for any member.
        /// </summary>
        private void UpdateAlliance()
        {
            if (acc.allianceId == string.Empty)
            {
                if (usrAlliance != null && allianceEventHandler != null)
                {
                    Unbind(usrAlliance, allianceEventHandler);
                }
                allianceEventHandler = null;
                joinAllianceReqCount = 0;
                usrAlliance = null;
            }
            else
            {
                usrAlliance = Service.AllianceService.MyAlliance();
                if (usrAlliance != null && usrAlliance.leader == acc.id)
                {
                    // Handlers are added to allianceEventHandler, so that leaving the alliance can
                    // unbind the whole group in one call.
                    allianceEventHandler += Bind(usrAlliance, u => u.joinRequests, UpdateRequestCount);
                    UpdateRequestCount();
                }

                if (usrAlliance != null)
                {
                    allianceEventHandler += Bind(usrAlliance, u => u.buildingHelps, UpdateHelpCount);
                    allianceEventHandler += Bind(usrAlliance, u => u.researchHelps, UpdateHelpCount);
                    UpdateHelpCount();
                }
            }
        }

        /// <summary>
        /// Counts help entries the account can still answer. An entry is skipped if it is the
        /// account's own, if it is full (helpReceived at least helpMax), or if the account has
        /// already helped it. For example, entries of own, 5 of 5 received, and another member's
        /// open request give a count of 1.
        /// </summary>
        private int CountHelpNeeded(Dictionary<string, Model.Multiplayer.AllianceHelp> helps)
        {
            var count = 0;
            foreach (var pair in helps)
            {
                var help = pair.Value;
                if (help.usrGameAccountId == acc.repoId)
                    continue;
                if (help.helpMax <= help.helpReceived)
                    continue;
                if (help.helpedAccIds.Contains(acc.repoId))
                    continue;
                count++;
            }
            return count;
        }

        /// <summary>
        /// The badge counts only entries the account can still help, but the button shows whenever
        /// any entry exists. The button can therefore appear with a badge of 0 when all entries are
        /// the account's own.
        /// </summary>
        private void UpdateHelpCount()
        {
            var count = 0;
            count += CountHelpNeeded(usrAlliance.buildingHelps);
            count += CountHelpNeeded(usrAlliance.researchHelps);
            helpCountVm.countI = count;
            showMemberHelpBtn = usrAlliance.researchHelps.Count + usrAlliance.buildingHelps.Count > 0;
        }

        /// <summary>
        /// Recounts the pending join requests. It does nothing when no alliance is bound.
        /// </summary>
        private void UpdateRequestCount()
        {
            if (usrAlliance != null) {
                joinAllianceReqCount = usrAlliance.joinRequests.Count();
            }
        }

        /// <summary>
        /// Shows pending rewards only while a farm or galaxy map is open. The return value tells
        /// the caller whether that happened.
        /// </summary>
        public bool TryCreatePanelRewards()
        {
            var f = VMManager.ResolveSingle<FarmVM>(e => !e.closed);
            var gm = VMManager.ResolveSingle<GalaxyMapVM>(e => !e.closed);
            if (f != null || gm != null)
            {
                CreatePanelRewardVM();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the first material of the active schedule supplies the shard icon. If the schedule
        /// lists no materials or the item config is missing, the previous icon and flag stay as
        /// they were.
        /// </summary>
        private void UpdateEvent()
        {
            if (acc == null)
                return;
            if (acc.activeUsrSchedule != null)
            {
                var cfgSchedule = RepositoryDao<Model.Atlas.CfgSchedule>.Get(acc.activeUsrSchedule.cfgScheduleId);
                if (cfgSchedule.materials.Length > 0)
                {
                    var cfgThing = RepositoryDao<Model.Item.CfgThing>.Get(cfgSchedule.materials.First());
                    if (cfgThing != null)
                    {
                        eventShard = cfgThing.icon;
                        eventActive = true;
                    }
                }
            }
            else
            {
                eventShard = string.Empty;
                eventActive = false;
            }
        }

        /// <summary>
        /// Sum of unread mails and the attack and defend event counts. For example, 2 mails, 1
        /// attack and 3 defends show 6.
        /// </summary>
        public void UpdateMailCount()
        {
            unreadMailVm.countI = acc.newMails + Service.GameAccountService.GetAttackEventCount() + Service.GameAccountService.GetDefendEventCount();
        }

        /// <summary>
        /// Caps and hourly output are formatted with N0, which gives group separators and no
        /// decimals in the current culture. For example, 12345 becomes "12,345" under an English
        /// culture.
        /// </summary>
        private void UpdateResouceTip()
        {
            resourcesTipRes1 = new ResourceTipVM.Parameters
            {
                storage = string.Format("{0:N0}", acc.Res1Cap()),
                hourlyProduction = string.Format("{0:N0}", acc.Res1HourlyProd())
            };
            resourcesTipRes2 = new ResourceTipVM.Parameters
            {
                storage = string.Format("{0:N0}", acc.Res2Cap()),
                hourlyProduction = string.Format("{0:N0}", acc.Res2HourlyProd())
            };
            resourcesTipRes3 = new ResourceTipVM.Parameters
            {
                storage = string.Format("{0:N0}", acc.Res3Cap()),
                hourlyProduction = string.Format("{0:N0}", acc.Res3HourlyProd())
            };
            resourcesTipMoney = new ResourceTipVM.Parameters
            {
                storage = string.Format("{0:N0}", acc.MoneyCap()),
                hourlyProduction = string.Format("{0:N0}", acc.MoneyHourlyProd())
            };
        }

        /// <summary>
        /// Copies the countdown text and treats any non-empty text as an active offer. The popup
        /// opens at most once per app start, and only when the events feature is unlocked.
        /// </summary>
        private void UpdateTimeLimitedOffer()
        {
            if (acc == null)
                return;
            timeLeftForTimeLimitedOffer = acc.timeLeftForTimeLimitedOffer;
            activeTimeLimitefOffer = timeLeftForTimeLimitedOffer != string.Empty;
            if (activeTimeLimitefOffer)
            {
                // The "just started" preference is cleared here on first use, so later calls in
                // the same run do not pop the offer again.
                var justStarted = PlayerPrefs.GetInt("just started", 0) == 1;
                if (justStarted)
                {
                    PlayerPrefs.SetInt("just started", 0);
                    var dontShowToday = PlayerPrefs.GetInt("dontShowToday", 0) == 1;
                    var showDate = PlayerPrefs.GetString("ShowTimeLimitedOfferAt", string.Empty);
                    if (acc.featureUnlocked.ContainsKey("events"))
                    {
                        // The offer is suppressed only when "dontShowToday" is set and the stored
                        // value equals today's day of the month. It is stored again each time the
                        // offer is shown.
                        if (!dontShowToday || showDate != DateTime.Now.Day.ToString())
                        {
                            PlayerPrefs.SetString("ShowTimeLimitedOfferAt", DateTime.Now.Day.ToString());
                            TimeLimitedOffer();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When events are available, this picks the first stored schedule whose rankStatus is
        /// RankStarted. When none is found, or events are unavailable, the previous usrSchedule is
        /// left as it was.
        /// </summary>
        private void UpdateEventSchedule()
        {
            eventAvailable = acc.usrScheduleAvailable;
            if (eventAvailable)
            {
                var schedules = RepositoryDao<Model.Atlas.UsrSchedule>.GetAll().Where(e => (e.Value.rankStatus == EventStatus.RankStarted));
                if (schedules.Count() > 0)
                {
                    usrSchedule = schedules.First().Value;
                }
            }
        }

        /// <summary>
        /// Opens the level-up popup only when the tier rises, passing the old tier. vipTierPrev
        /// then advances, so the same increase does not trigger the popup twice.
        /// </summary>
        private void PopupVipIfNeeded()
        {
            if (acc.vipTier > vipTierPrev)
            {
                popupVm = PanelVipUpVM.CreateIfNone(vipTierPrev);
                vipTierPrev = acc.vipTier;
            }
        }

        /// <summary>
        /// Each flag is true if any member of its group can either level up or star up.
        /// </summary>
        private void CheckBSOrCrew()
        {
            bsReadyToLevelUp = acc.IsAnyShipCanLevelUp() || acc.IsAnyShipCanStarUp();
            crewReadyToLevelUp = acc.IsAnyCrewCanLevelUp() || acc.IsAnyCrewCanStarUp();
        }

        /// <summary>
        /// Reacts to the selected adventure quest. Only unfinished quests (achieved below req) of
        /// the listed types switch on a highlight. A quest of any other type clears the battle and
        /// crew highlights, and no quest at all leaves every highlight as it was.
        /// </summary>
        private void UpdateZoomIfNeeded()
        {
            if (acc.selectedAdvQuest != null)
            {
                switch (acc.selectedAdvQuest.questType)
                {
                    case QuestType.PvpSpace:
                    case QuestType.PveSpace:
                    case QuestType.Battle:
                        if (acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req)
                        {
                            highlightBattleBtn = true;
                        }
                        break;
                    case QuestType.CrewStar:
                    case QuestType.CrewLevel:
                        if (acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req)
                        {
                            highlightCrewBtn = true;
                        }
                        break;
                    case QuestType.ShipStar:
                    case QuestType.ShipLevel:
                    case QuestType.EquipACrew:
                    case QuestType.EquipModifer:
                        if (acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req)
                        {
                            highlightFleetBtn = true;
                        }
                        break;
                    default:
                        highlightBattleBtn = false;
                        highlightCrewBtn = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Shows the new-mail marker whenever at least one new mail exists.
        /// </summary>
        void UpdateNewMails()
        {
            newMail = (acc.newMails > 0) ? true : false;
        }

        /// <summary>
        /// Makes sure a farm view is open, creating one only when none is, and shows the battle
        /// button.
        /// </summary>
        private void CreateMap()
        {
            var f = VMManager.ResolveSingle<FarmVM>(e => !e.closed);
            if (f == null)
            {
                FarmVM.Create();
            }
            hideBattleBtn = false;
        }

        /// <summary>
        /// While the "map" feature is locked, the farm is always used. Once it is unlocked, the
        /// "Home Show Map" preference chooses the galaxy map (value 1) or the farm. In each case an
        /// existing open view is reused instead of creating a second one.
        /// </summary>
        private void CreateMapOrFarm()
        {
            if (!acc.featureUnlocked.ContainsKey("map"))
            {
                var f = VMManager.ResolveSingle<FarmVM>(e => !e.closed);
                if (f == null)
                {
                    FarmVM.Create();
                }
                hideBattleBtn = false;
            }
            else
            {
                hideBattleBtn = false;
                if (PlayerPrefs.GetInt("Home Show Map", 0) == 1)
                {
                    var gm = VMManager.ResolveSingle<GalaxyMapVM>(e => !e.closed);
                    if (gm == null)
                    {
                        GalaxyMapVM.Create(string.Empty, 0, false);
                    }
                }
                else
                {
                    var f = VMManager.ResolveSingle<FarmVM>(e => !e.closed);
                    if (f == null)
                    {
                        FarmVM.Create();
                    }
                }
            }
        }

        /// <summary>
        /// With energy 30 and a cap of 120, apPercent is 0.25. Energy above the cap is clamped to
        /// 1.
        /// </summary>
        private void UpdateAp()
        {
            if (acc != null)
            {
                apPercent = Mathf.Clamp((float)acc.energy / (float)acc.EnergyCap(), 0f, 1f);
                ap = acc.energy;
            }
        }

        /// <summary>
        /// With money 9000 and a cap of 6000, the raw ratio 1.5 is clamped to 1, while coinAmount
        /// still shows 9000.
        /// </summary>
        private void UpdateMoney()
        {
            if (acc != null)
            {
                moneyPercent = Mathf.Clamp((float)acc.money / (float)acc.MoneyCap(), 0f, 1f);
                coinAmount = acc.money;
            }
        }

        private void UpdateRes1()
        {
            if (acc != null)
            {
                res1Percent = Mathf.Clamp((float)acc.resource1 / (float)acc.Res1Cap(), 0f, 1f);
                resource1 = acc.resource1;
            }
        }

        private void UpdateRes2()
        {
            if (acc != null)
            {
                res2Percent = Mathf.Clamp((float)acc.resource2 / (float)acc.Res2Cap(), 0f, 1f);
                resource2 = acc.resource2;
            }
        }

        private void UpdateRes3()
        {
            if (acc != null)
            {
                res3Percent = Mathf.Clamp((float)acc.resource3 / (float)acc.Res3Cap(), 0f, 1f);
                resource3 = acc.resource3;
            }
        }

        /// <summary>
        /// Reads the account from the service instead of the acc field. The ratio is not clamped,
        /// so expCurrent 250 with expToNext 1000 gives 0.25.
        /// </summary>
        private void UpdateExp()
        {
            var acc = Service.GameAccountService.GetUsrGameAccount();
            expPercent = (float)acc.expCurrent / (float)acc.expToNext;
        }

        /// <summary>
        /// Time when the latest login attempt started, set by LoginFlow.
        /// </summary>
        private System.DateTime loginStartAt;
        /// <summary>
        /// Shows the connecting panel, then starts the service login. LoginFlowCallback hides the
        /// panel again on both success and failure.
        /// </summary>
        public void LoginFlow()
        {
            if (!Service.GameAccountService.loginDone)
            {
                loginStartAt = DateTime.Now;
                Instance<PanelConnectingVM>(true).Show();
                Service.GameAccountService.LoginFlow(LoginFlowCallback);
            }
        }

        /// <summary>
        /// On success, this initialises the connecting panel state, shows pending rewards and opens
        /// the notice link if one is set. On failure, a zero server status with a notice link opens
        /// that link. Otherwise an error with a Retry button that calls LoginFlow again is shown.
        /// </summary>
        private void LoginFlowCallback(bool pStatus)
        {
            Instance<PanelConnectingVM>(true).Hide();
            if (pStatus) {
                PanelConnectingVM.Init();
                CreatePanelRewardVM();
                if (Connector.Instance.noticeUrl != string.Empty)
                {
                    AppVM.OpenURL(Connector.Instance.noticeUrl);
                }
            } else {
                if (Connector.Instance.serverStatus == 0 && Connector.Instance.noticeUrl != string.Empty)
                {
                    AppVM.OpenURL(Connector.Instance.noticeUrl, true);
                }else
                    MessageVM.CreateMessage("Error", Service.GameAccountService.instance.status, "Retry", new EventDelegate.Callback(LoginFlow), false, string.Empty);
            }      
        }

        /// <summary>
        /// Shows a rewards panel only when the item service has a reward bundle to offer.
        /// CreateIfNone keeps a second panel from opening.
        /// </summary>
        public void CreatePanelRewardVM()
        {
            var usrWSU = Service.ItemService.GetUsrRewardBundleWithoutUsrStage();
            if (usrWSU != null)
            {
                PanelRewardsVM.CreateIfNone(usrWSU, string.Empty);
            }
        }

        private LoginTestVM loginTestVm;
        /// <summary>
        /// Set by PopUp. Dispose checks it to decide whether the socket and the login test view
        /// model must be closed.
        /// </summary>
        private bool poppedUp;

        /// <summary>
        /// Creates the login test view model only once per instance and marks this instance as
        /// having opened it.
        /// </summary>
        public void PopUp()
        {
            poppedUp = true;
            if (loginTestVm == null)
            {
                loginTestVm = CreateViewModel<LoginTestVM>();
            }
        }

        /// <summary>
        /// Raises the vip notification without changing the value, so bound views can redraw after
        /// a language change.
        /// </summary>
        private void UpdateVip()
        {
            OnPropertyChanged(() => vip);
        }

        /// <summary>
        /// Static event subscriptions are removed first, so no callback can reach this instance
        /// while it is being torn down. The progress panels and popup it opened are closed before
        /// base.Dispose runs.
        /// </summary>
        public override void Dispose()
        {
            Service.GameAccountService.onLoginDone -= OnLoginDone;
            RepositoryDao<Model.Game.UsrUpdate>.RepositoryChanged -= BindUsrUpdate;
            PanelLanguageVM.onLocalize -= UpdateTimeLimitedOffer;
            PanelLanguageVM.onLocalize -= UpdateEvent;
            PanelLanguageVM.onLocalize -= UpdateVip;

            // The socket and the login test view model are closed only if PopUp was called on this
            // instance.
            if (poppedUp)
            {
                if (Connector.Instance.serverConnected)
                    Connector.Instance.CloseSocket();
                if (loginTestVm != null)
                {
                    loginTestVm.Close();
                    loginTestVm = null;
                }
            }
            foreach (var vm in panelProgressVms)
                vm.Close();
            if (popupVm != null)
                popupVm.Close();
            base.Dispose();
        }

        /// <summary>
        /// Brings research progress panels in line with acc.researchInProgress, whose entries map
        /// to panel ids "Research" plus the id. The first pass removes open panels with that prefix
        /// and no matching entry. The second pass adds a panel for each entry that has none. For
        /// example, entries {a, b} and open panels Researcha and Researchc remove Researchc and add
        /// Researchb.
        /// </summary>
        private void UpdateResearch()
        {
            var acc = Service.GameAccountService.GetUsrGameAccount();
            // Open panels are collected from VMManager, not only from this bar's list. They are
            // copied into an array so removals cannot disturb the iteration.
            var panelProgressVms = VMManager.ResolveMult<PanelProgressVM>(e => !e.closed).ToArray();
            foreach (var vm in panelProgressVms)
            {
                bool exists = false;
                foreach (var rid in acc.researchInProgress)
                {
                    if ("Research" + rid == vm.id)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    if (vm.id.StartsWith("Research"))
                    {
                        RemoveProgress(vm.id);
                    }
                }
            }
            foreach (var rid in acc.researchInProgress)
            {
                bool exists = false;
                foreach (var pvm in panelProgressVms)
                {
                    if ("Research" + rid == pvm.id)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    // The panel type depends on which account dictionary holds the id. Things and
                    // equipment use the thing panel, ships use the ship level panel, and regular
                    // quests use the quest panel. An id found in none of them gets no panel.
                    if (acc.thingDict.ContainsKey(rid))
                    {
                        AddProgress(PanelThingProgressVM.Create(rid));
                    }
                    else if (acc.shipDict.ContainsKey(rid))
                    {
                        AddProgress(PanelShipLevelProgressVM.Create(rid));
                    }
                    else if (acc.equipmentDict.ContainsKey(rid))
                    {
                        AddProgress(PanelThingProgressVM.Create(rid));
                    }
                    else if (acc.regularQuests.ContainsKey(rid))
                    {
                        AddProgress(PanelRegularQuestProgressVM.Create(rid));
                    }
                }
            }
        }

        /// <summary>
        /// Keeps exactly one "Repair" panel while the repair list has entries and removes it when
        /// the list is null or empty.
        /// </summary>
        private void UpdateRepair()
        {
            var acc = Service.GameAccountService.GetUsrGameAccount();
            if (acc.repairList != null && acc.repairList.Count > 0)
            {
                var panelProgressVms = VMManager.ResolveMult<PanelProgressVM>(e => !e.closed).ToArray();
                foreach (var vm in panelProgressVms)
                {
                    if (vm.id == "Repair")
                    {
                        return;
                    }
                }
                AddProgress(PanelShipRepairProgressVM.Create());
            }
            else
            {
                RemoveProgress("Repair");
            }
        }

        /// <summary>
        /// A non-empty smuggling id adds a single "Smuggling" panel if none is open. An empty id
        /// removes it, but only after confirming that one is open.
        /// </summary>
        private void UpdateSmuggling()
        {
            if (acc.cfgSmugglingId != string.Empty)
            {
                var panelProgressVms = VMManager.ResolveMult<PanelProgressVM>(e => !e.closed).ToArray();
                foreach (var vm in panelProgressVms)
                {
                    if (vm.id == "Smuggling")
                    {
                        return;
                    }
                }
                AddProgress(SmuggleProgressVM.Create());
            }
            else
            {
                bool exists = false;
                var panelProgressVms = VMManager.ResolveMult<PanelProgressVM>(e => !e.closed).ToArray();
                foreach (var vm in panelProgressVms)
                {
                    if (vm.id == "Smuggling")
                    {
                        exists = true;
                        break;
                    }
                }
                if (exists)
                {
                    RemoveProgress("Smuggling");
                }
            }
        }

        /// <summary>
        /// Works like UpdateResearch, using panel ids "Building" plus the id. Every building entry
        /// gets a PanelBuildProgressVM, with no type lookup.
        /// </summary>
        private void UpdateBuilding()
        {
            var buildingInProgress = acc.buildingInProgress;
            var panelProgressVms = VMManager.ResolveMult<PanelProgressVM>(e => !e.closed).ToArray();
            foreach (var vm in panelProgressVms)
            {
                bool exists = false;
                foreach (var bid in buildingInProgress)
                {
                    if ("Building" + bid == vm.id)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    if (vm.id.StartsWith("Building"))
                    {
                        RemoveProgress(vm.id);
                    }
                }
            }
            foreach (var bid in buildingInProgress)
            {
                bool exists = false;
                foreach (var pvm in panelProgressVms)
                {
                    if (pvm.id == "Building" + bid)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    AddProgress(PanelBuildProgressVM.Create(bid));
                }
            }
        }

        /// <summary>
        /// Works like UpdateBuilding, using panel ids "Producing" plus the id and ship production
        /// panels.
        /// </summary>
        private void UpdateProduction()
        {
            var acc = Service.GameAccountService.GetUsrGameAccount();
            var prodInProgress = acc.prodInProgress;
            var panelProgressVms = VMManager.ResolveMult<PanelProgressVM>(e => !e.closed).ToArray();
            foreach (var vm in panelProgressVms)
            {
                bool exists = false;
                foreach (var pid in prodInProgress)
                {
                    if ("Producing" + pid == vm.id)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    if (vm.id.StartsWith("Producing"))
                    {
                        RemoveProgress(vm.id);
                    }
                }
            }
            foreach (var pid in prodInProgress)
            {
                bool exists = false;
                foreach (var pvm in panelProgressVms)
                {
                    if ("Producing" + pid == pvm.id)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    AddProgress(PanelShipProdProgressVM.Create(pid));
                }
            }
        }

        /// <summary>
        /// Only the Mining1 to Mining4 and Explore1 to Explore4 stages get panels, and each panel's
        /// id is the enum name. A started stage without a panel gains one, and a stopped stage with
        /// a panel loses it.
        /// </summary>
        private void UpdateStage()
        {
            var acc = Service.GameAccountService.GetUsrGameAccount();
            foreach (var pair in acc.stageDict)
            {
                var stg = pair.Value;
                if (stg.stageType == FleetType.Mining1
                    || stg.stageType == FleetType.Mining2
                    || stg.stageType == FleetType.Mining3
                    || stg.stageType == FleetType.Mining4
                    || stg.stageType == FleetType.Explore1
                    || stg.stageType == FleetType.Explore2
                    || stg.stageType == FleetType.Explore3
                    || stg.stageType == FleetType.Explore4)
                {
                    var stage = stg.stageType.ToString();
                    var vm = VMManager.ResolveSingle<PanelProgressVM>(e => e.id == stage);
                    if (vm == null)
                    {
                        if (stg.started)
                        {
                            AddProgress(PanelMiningProgressVM.Create(stage));
                        }
                    }
                    else
                    {
                        if (!stg.started)
                        {
                            RemoveProgress(stage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A single "Travel" panel exists while a target planet is set and is removed once the
        /// target id is empty.
        /// </summary>
        private void UpdateTravel()
        {
            var acc = Service.GameAccountService.GetUsrGameAccount();
            var vm = VMManager.ResolveSingle<PanelProgressVM>(e => e.id == "Travel");
            if (acc.targetPlanetId != string.Empty)
            {
                if (vm == null)
                {
                    AddProgress(PanelTravelProgressVM.Create());
                }
            }
            else
            {
                RemoveProgress("Travel");
            }
        }

        /// <summary>
        /// Adds to the backing list and raises the notification by hand, because the list object
        /// itself does not change.
        /// </summary>
        public void AddProgress(PanelProgressVM vm)
        {
            _panelProgressVms.Add(vm);
            OnPropertyChanged(() => panelProgressVms);
        }

        /// <summary>
        /// Closes and removes only the first panel with the given id. An unknown id changes
        /// nothing.
        /// </summary>
        public void RemoveProgress(string id)
        {
            foreach (var vm in panelProgressVms)
            {
                if (vm.id == id)
                {
                    _panelProgressVms.Remove(vm);
                    vm.Close();
                    OnPropertyChanged(() => panelProgressVms);
                    // Leaving the loop right after Remove matters, because a List enumerator
                    // throws if the list is changed while it is still being enumerated.
                    break;
                }
            }
        }

        /// <summary>
        /// Toggles the locked notice shown by Alliance.
        /// </summary>
        public void AllianceLock()
        {
            showAllianceLocked = !showAllianceLocked;
        }

        /// <summary>
        /// When alliances are enabled, this opens the join-or-create panel if the account has no
        /// alliance and the alliance panel otherwise. When they are not enabled, it shows the lock
        /// text with the unlock level.
        /// </summary>
        public void Alliance()
        {
            if (Service.GameAccountService.IsAllianceEnabled())
            {
                if (Service.AllianceService.MyAlliance() == null)
                {
                    this.Create<PanelJoinOrCreateAllianceVM>(null);
                }
                else
                {
                    this.Create<PanelAllianceVM>(null);
                }
            }
            else
            {
                // The level is inserted into the localized format string, so a PvpLevelLock of 10
                // gives the text "Alliance - Unlock at Lvl 10" in English.
                lblAllianceLock = Language.Get("Alliance") + " - " + string.Format(Language.Get("Unlock at Lvl {0}"), Service.GameAccountService.PvpLevelLock);
                showAllianceLocked = true;
            }
        }

        /// <summary>
        /// Opens the stage panel only if some ship has stack above 0. Without ships, the warning
        /// depends on whether any of the four yard types is at level 1 or more, and each warning's
        /// OK button runs a helper that points the player at the next step.
        /// </summary>
        public void Battle()
        {
            highlightBattleBtn = false;
            var airShipCount = false;
            foreach (var pair in acc.shipDict)
            {
                var ship = pair.Value;
                if (ship.stack > 0)
                {
                    airShipCount = true;
                    break;
                }
            }
            if (!airShipCount)
            {
                var yardExist = false;
                foreach (var pair in acc.buildingDict)
                {
                    var building = pair.Value;
                    if ((building.thingType == ThingType.CvYard && building.level >= 1)
                        || (building.thingType == ThingType.DsYard && building.level >= 1)
                        || (building.thingType == ThingType.FgYard && building.level >= 1)
                        || (building.thingType == ThingType.BsYard && building.level >= 1))
                    {
                        yardExist = true;
                        break;
                    }
                }
                if (!yardExist)
                {
                    MessageVM.CreateMessage("Warning", "Build shipyard(s) so that you can deploy ships in battle", "OK", AssistBuildShipyard);
                }
                else
                {
                    MessageVM.CreateMessage("Warning", "Your fleet must at least have one ship.", "OK", AssistBuildShip);
                }
            }
            else
            {
                this.Create<PanelStageVM>(null);
            }
        }

        /// <summary>
        /// Selects the first adventure quest of type ShipBuilding. The selectedAdvQuest binding
        /// made in OnLoginDone then runs UpdateZoomIfNeeded, which treats this type as the default
        /// case.
        /// </summary>
        private void AssistBuildShip()
        {
            foreach (var pair in acc.adventureQuests)
            {
                var quest = pair.Value;
                if (quest.questType == QuestType.ShipBuilding)
                {
                    acc.selectedAdvQuest = quest;
                    return;
                }
            }
        }

        /// <summary>
        /// Highlights and scrolls to the first area whose initial building includes a CvYard. If
        /// there is no such area and a galaxy map UI is open, it switches that UI to the farm.
        /// </summary>
        private void AssistBuildShipyard()
        {
            var cvys = VMManager.ResolveMult<AreaVM>(e => e.initialBuilding != null && e.initialBuilding.thingTypes.Contains(ThingType.CvYard));
            if (cvys.Count() > 0)
            {
                cvys.First().Highlight();
                cvys.First().SpringTo();
            }
            else
            {
                var gm = VMManager.ResolveSingle<UiGalaxyMapVM>(e => !e.closed);
                if (gm != null)
                {
                    gm.Farm();
                }
            }
        }

        public void ToggleAuto()
        {
            Instance<AutoPlayVM>(true).ToogleAutoPlay();
        }

        /// <summary>
        /// The shield is treated as active whenever its countdown text differs from the localized
        /// "Off". In that case the local end date and time are shown. Otherwise the consumable
        /// panel opens, filtered to shields.
        /// </summary>
        public void Shield()
        {
            if (timeLeftForShield != Language.Get("Off"))
            {
                var msg = string.Format(Language.Get("Your fleets will be free from attack until {0} {1}."), Service.TimeService.ToLocalTime(acc.shieldEndAt).ToShortDateString(), Service.TimeService.ToLocalTime(acc.shieldEndAt).ToShortTimeString());
				MessageVM.CreateMessage("Info", msg, "OK", null, false, string.Empty);
            }
            else
            {
                var parameterBundle = new VMBundle();
                var p = new PanelUseConsumableVM.Parameters
                {
                    thingType = ThingType.Shield
                };
                parameterBundle.Write(p);
                this.Create<PanelUseConsumableVM>(parameterBundle);
            }
        }

        public void DrawLot()
        {
            this.Create<PanelDrawLotVM>(null);
        }

        /// <summary>
        /// Closes any resource tip before showing the description, so only one overlay is visible.
        /// </summary>
        public void APDesc()
        {
            HideTip();
            apDesc = true;
        }

        public void APDescClose()
        {
            apDesc = false;
        }

        /// <summary>
        /// FleetActive and the methods below let the opened panels report their state, which the
        /// matching button handlers check before opening another one.
        /// </summary>
        public void FleetActive(bool status)
        {
            activeFleet = status;
        }

        public void CrewActive(bool status)
        {
            activeCrew = status;
        }

        public void InventoryActive(bool status)
        {
            activeInventory = status;
        }

        public void QuestActive(bool status)
        {
            activeQuest = status;
        }

        public void GuildActive(bool status)
        {
            activeGuild = status;
        }

        public void MailActive(bool status)
        {
            activeMail = status;
        }

        /// <summary>
        /// After creating the panel, this looks up the open instance and stores it, so that
        /// TimeLimitedOfferClose and OnLoginDone can recognise it.
        /// </summary>
        public void TimeLimitedOffer()
        {
            var parameterBundle = new VMBundle();
            var p = new PanelIapVM.Parameters
            {
                timeLimitedOfferOnly = true
            };
            parameterBundle.Write(p);
            this.Create<PanelIapTimeLimitedVM>(parameterBundle);
            panelIaptimeLimitedVm = VMManager.ResolveSingle<PanelIapTimeLimitedVM>(e => !e.closed);
        }

        /// <summary>
        /// Money and Res1 to Res3 write the backing fields directly and then raise all four
        /// notifications together, so the view receives a full set of flags in which exactly one is
        /// true.
        /// </summary>
        public void Money()
        {
            apDesc = false;
            _showTipMoney = true;
            _showTipRes1 = false;
            _showTipRes2 = false;
            _showTipRes3 = false;
            OnPropertyChanged(() => showTipRes1);
            OnPropertyChanged(() => showTipRes2);
            OnPropertyChanged(() => showTipRes3);
            OnPropertyChanged(() => showTipMoney);
        }

        public void Res1()
        {
            apDesc = false;
            _showTipMoney = false;
            _showTipRes1 = true;
            _showTipRes2 = false;
            _showTipRes3 = false;
            OnPropertyChanged(() => showTipRes1);
            OnPropertyChanged(() => showTipRes2);
            OnPropertyChanged(() => showTipRes3);
            OnPropertyChanged(() => showTipMoney);
        }

        public void Res2()
        {
            apDesc = false;
            _showTipMoney = false;
            _showTipRes1 = false;
            _showTipRes2 = true;
            _showTipRes3 = false;
            OnPropertyChanged(() => showTipRes1);
            OnPropertyChanged(() => showTipRes2);
            OnPropertyChanged(() => showTipRes3);
            OnPropertyChanged(() => showTipMoney);
        }

        public void Res3()
        {
            apDesc = false;
            _showTipMoney = false;
            _showTipRes1 = false;
            _showTipRes2 = false;
            _showTipRes3 = true;
            OnPropertyChanged(() => showTipRes1);
            OnPropertyChanged(() => showTipRes2);
            OnPropertyChanged(() => showTipRes3);
            OnPropertyChanged(() => showTipMoney);
        }

        /// <summary>
        /// Reacts only to the stored offer panel, and only while the app is running and this bar is
        /// still open. It then shows MetaGameVM and the rewards that were held back during login.
        /// </summary>
        public void TimeLimitedOfferClose(PanelIapTimeLimitedVM inst)
        {
            if (inst == panelIaptimeLimitedVm && !applicationQuits && !closed)
            {
                Instance<MetaGameVM>(true).Show();
                CreatePanelRewardVM();
            }
        }

        /// <summary>
        /// Unlike Money and Res1 to Res3, this goes through the setters, so each flag notifies on
        /// its own.
        /// </summary>
        public void HideTip()
        {
            apDesc = false;
            showTipMoney = false;
            showTipRes1 = false;
            showTipRes2 = false;
            showTipRes3 = false;
        }

        /// <summary>
        /// First step of a two-step confirmation. "Yes" keeps the tutorial and does nothing, while
        /// "No" moves on to SkipTutorialWarning.
        /// </summary>
        public void SkipTutorial()
        {
            MessageVM.CreateMessage("Tutorial Rewards", "By following the tutorial you'll be granted various resources and GEMS; do you want to continue the tutorial?", "Yes", () => { }, true, "No", SkipTutorialWarning, true);
        }

        private void SkipTutorialWarning()
        {
            MessageVM.CreateMessage("Confirmation", "Are you sure you want to skip the tutorial? Be warned, there's no turning back!", "Yes", SkipTutorialConfirmed, true, "No", null, false);
        }

        /// <summary>
        /// Asks the service to skip the tutorial. A failure offers a retry through
        /// SkillTutorialCallback.
        /// </summary>
        private void SkipTutorialConfirmed()
        {
            Service.GameAccountService.SkipTutorial(true, SkillTutorialCallback);
        }

        private void SkillTutorialCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", Service.GameAccountService.instance.status, "Retry", SkipTutorialConfirmed, true, "No", null, false);
            }
        }

        /// <summary>
        /// The ids of fleet position panels are the fleet position ids themselves. The first loop
        /// drops panels whose id is no longer in acc.movingFleetPosIds, and the second adds a panel
        /// for each moving id that has none.
        /// </summary>
        private void UpdateFleetPos()
        {
            var acc = Service.GameAccountService.GetUsrGameAccount();
            var panelProgressVms = this.panelProgressVms.ToArray();
            foreach (var vm in panelProgressVms)
            {
                if (vm.id.StartsWith("UsrFleetPos"))
                {
                    if (!acc.movingFleetPosIds.Contains(vm.id))
                    {
                        RemoveProgress(vm.id);
                        break; // Update next time
                    }
                }
            }
            foreach (var id in acc.movingFleetPosIds)
            {
                // The record is fetched by id and passed straight to the new panel.
                var flp = RepositoryDao<Model.SubMap.UsrFleetPos>.Get(id);
                var vm = VMManager.ResolveSingle<PanelProgressVM>(e => e.id == id);
                if (vm == null)
                {
                    AddProgress(PanelUsrFleetPosProgressVM.Create(flp));
                }
            }
        }

        /// <summary>
        /// Copies the account notice and announces it even when it is unchanged.
        /// </summary>
        private void UpdateNotice()
        {
            _notice = acc.notice;
            OnPropertyChanged(() => notice);
        }

        private void UpdateLongNotice()
        {
            _longNotice = acc.longNotice;
            OnPropertyChanged(() => longNotice);
        }

        /// <summary>
        /// Runs the alliance might search first and opens the leaderboard only when the search
        /// succeeds.
        /// </summary>
        public void AllianceLeaderboard()
        {
            Service.RankService.SearchByAllianceMight(SearchByNameOrTagCallback);
        }

        private void SearchByNameOrTagCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", Service.AllianceService.instance.status, "OK", null, false, string.Empty);
            }
            else
            {
                this.Create<PanelAllianceLeaderboardVM>(null);
            }
        }

        /// <summary>
        /// Inverts its argument, because the stored flag hides the button rather than showing it.
        /// </summary>
        public void SetBattleBtn(bool active)
        {
            hideBattleBtn = !active;
        }

        public void Hint()
        {
            this.Create<PanelHintVM>();
        }

        /// <summary>
        /// Loads the members that need help from the service before opening the panel. On failure
        /// it shows the alliance service status instead.
        /// </summary>
        public void GetMembersNeedHelp()
        {
            Service.AllianceService.GetAllianceMembersNeedHelp(GetMembersNeedHelpCallback);
        }

        private void GetMembersNeedHelpCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", Service.AllianceService.instance.status, "OK", null, false, string.Empty);
            }
            else
            {
                this.Create<PanelMemberHelpsVM>(null);
            }
        }

        /// <summary>
        /// Asks the farm service to fight the fire. Only failures are reported here, and status
        /// changes reach the bar through the acc.status binding.
        /// </summary>
        public void StopFire() {
            Service.FarmService.FightFire(FightFireCallback);
        }

        void FightFireCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", Service.FarmService.status, "OK", null, false, string.Empty);
            }
        }

        /// <summary>
        /// Input type read from the constructor's bundle. It declares no members.
        /// </summary>
        public class Parameters
        {
        }
    }
}
