/*
 * View model behind the leaderboard panel. UpdateContent runs from the constructor when a bundle
 * is given. It loads the planet's config and user state, starts at the current period and builds
 * reward rows from the config's reward ids, then calls UpdateRanks and Update. Prev and Next move
 * the period within 0..currentPeriod and repeat those two steps. UpdateRanks announces
 * refreshContent so the view reloads its grids.
 */
using System.Linq;
using Model;
using Model.Atlas;
using Model.Multiplayer;
using Service;

namespace ViewModel
{
    /// <summary>
    /// A planet's ranking: the top players of a ranking period, the account's own row, the
    /// rewards by rank and the time left in the period. With showNext, Prev and Next step through
    /// the earlier periods up to the current one. The ranks come from MapService.Leaderboard,
    /// which the opener calls first.
    /// </summary>
    [ViewModel(typeof(View.PanelLeaderboardView))]
    public class PanelLeaderboardVM : MainTopPopupVM
    {
        public class Parameters
        {
            public string cfgPlanetId;
            public bool showNext;
        }

        /// <summary>
        /// Without a bundle nothing is loaded: the lists stay empty and noPlayers stays true.
        /// </summary>
        public PanelLeaderboardVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string title { get { return _title; } private set { SetProperty(ref _title, value, () => title); } }
        public string time { get { return _time; } private set { SetProperty(ref _time, value, () => time); } }
        public bool noPlayers { get { return _noPlayers; } private set { SetProperty(ref _noPlayers, value, () => noPlayers); } }
        public bool showNext { get { return _showNext; } private set { SetProperty(ref _showNext, value, () => showNext); } }

        /// <summary>
        /// Raised after the rows below are rebuilt.
        /// </summary>
        public bool refreshContent { get { return _refreshContent; } }

        public PlayerRankEntryVM.Parameters[] playerRankEntrys { get { return _playerRankEntrys; } private set { SetProperty(ref _playerRankEntrys, value, () => playerRankEntrys); } }
        public RewardEntryVM.Parameters[] rewardEntrys { get { return _rewardEntrys; } private set { SetProperty(ref _rewardEntrys, value, () => rewardEntrys); } }
        public PlayerRankEntryVM.Parameters myPlayerRankVm { get { return _myPlayerRankVm; } private set { SetProperty(ref _myPlayerRankVm, value, () => myPlayerRankVm); } }

        /// <summary>
        /// Create packs both arguments into a bundle, so construction goes through UpdateContent.
        /// </summary>
        public static PanelLeaderboardVM Create(string kCfgPlanetId, bool kShowNext)
        {
            var bundle = new VMBundle();
            bundle.Write(new Parameters { cfgPlanetId = kCfgPlanetId, showNext = kShowNext });
            return CreateViewModel<PanelLeaderboardVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            cfgPlanetId = parameters.cfgPlanetId;
            showNext = parameters.showNext;
            cfgPlanet = MapService.GetCfgPlanet(cfgPlanetId);
            usrPlanet = MapService.GetUsrPlanet(cfgPlanetId);
            // With no user planet the period is 0, and Next can never advance.
            period = usrPlanet != null ? usrPlanet.currentPeriod : 0;
            title = string.Format("{0} {1}", MapService.GetPlanetName(cfgPlanetId), Language.Get("Leaderboard"));

            // Reward ranks follow the order of the config ids, so three ids give ranks 1, 2 and 3;
            // a missing planet config or id list gives no rewards.
            var rewards = cfgPlanet != null && cfgPlanet.cfgRewardValIds != null ? cfgPlanet.cfgRewardValIds : new string[0];
            rewardEntrys = rewards.Select((id, i) => new RewardEntryVM.Parameters { cfgRewardValId = id, rank = i + 1 }).ToArray();
            UpdateRanks();
            Update();
        }

        void UpdateRanks()
        {
            playerRankEntrys = MapService.GetUsrRankForLeaderBoard(cfgPlanetId, period)
                .Select(e => new PlayerRankEntryVM.Parameters { usrRank = e }).ToArray();
            // The account's own row is built even when the list is empty; the view hides it
            // through noPlayers.
            myPlayerRankVm = new PlayerRankEntryVM.Parameters
            {
                usrRank = MapService.GetUsrRank(GameAccountService.GetUsrGameAccountId(), cfgPlanetId, period)
            };
            noPlayers = playerRankEntrys.Length == 0;
            // Only the change notification is raised here; the view's bound RefreshContent then
            // re-reads the arrays.
            OnPropertyChanged(() => refreshContent);
        }

        /// <summary>
        /// Called by the view once a second: the time left until the ranking of the planet's
        /// schedule ends. Earlier periods are over.
        /// </summary>
        public void Update()
        {
            var usrSchedule = usrPlanet != null && !string.IsNullOrEmpty(usrPlanet.usrScheduleId)
                ? RepositoryDao<UsrSchedule>.Get(usrPlanet.usrScheduleId) : null;
            // A past period shows Ended first. The current period shows the remaining time only
            // while rankEndAt is more than zero minutes away; otherwise the text is empty.
            if (usrPlanet != null && period < usrPlanet.currentPeriod)
            {
                time = Language.Get("Ended");
            }
            else if (usrSchedule != null && TimeService.TimeRemain(usrSchedule.rankEndAt).TotalMinutes > 0)
            {
                time = string.Format("{0} {1}", Language.Get("Ends in"), Helpers.FormatTime(TimeService.TimeRemain(usrSchedule.rankEndAt).TotalMinutes));
            }
            else
            {
                time = string.Empty;
            }
        }

        public void Prev()
        {
            // Example: at period 3 with currentPeriod 3, Prev moves to 2, reloads the rows and
            // sets the time text to Ended; at period 0 Prev does nothing.
            if (period > 0)
            {
                period--;
                UpdateRanks();
                Update();
            }
        }

        public void Next()
        {
            // Next stops at currentPeriod, so it never goes past the running period.
            if (usrPlanet != null && period < usrPlanet.currentPeriod)
            {
                period++;
                UpdateRanks();
                Update();
            }
        }

        private string cfgPlanetId = string.Empty;
        private CfgPlanet cfgPlanet;
        private UsrPlanet usrPlanet;
        /// <summary>
        /// The ranking period being shown, kept between 0 and usrPlanet.currentPeriod by Prev and
        /// Next.
        /// </summary>
        private int period;
        private string _title = string.Empty;
        private string _time = string.Empty;
        private bool _noPlayers = true;
        private bool _showNext;
        private bool _refreshContent;
        private PlayerRankEntryVM.Parameters[] _playerRankEntrys = new PlayerRankEntryVM.Parameters[0];
        private RewardEntryVM.Parameters[] _rewardEntrys = new RewardEntryVM.Parameters[0];
        private PlayerRankEntryVM.Parameters _myPlayerRankVm = new PlayerRankEntryVM.Parameters();
    }
}
