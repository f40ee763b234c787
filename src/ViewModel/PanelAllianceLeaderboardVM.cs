/*
 * Drives the alliance leaderboard popup, which switches between an alliance ranking and a
 * player-might ranking. Alliance rows are built once in the constructor, while player rows are
 * requested only when PlayerMight is called and are filled in by SearchByNameOrTagCallback when
 * RankService answers. Both row arrays start empty rather than null, and the constructor and
 * callback assign the backing fields directly instead of using the property setters.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Model.Multiplayer;
using Service;
using UnityEngine;

namespace ViewModel
{
    [ViewModelAttribute(typeof(View.PanelAllianceLeaderboardView))]
    public class PanelAllianceLeaderboardVM : MainTopPopupVM
    {
        public class Parameters
        {
            public Parameters()
            {
            }
        }

        public enum LeaderBoardType
        {
            Alliance,
            PlayerMight
        }

        private AllianceEntryVM.Parameters[] _allianceEntrys = new AllianceEntryVM.Parameters[0];
        public AllianceEntryVM.Parameters[] allianceEntrys
        {
            get { return _allianceEntrys; }
            set { SetProperty(ref _allianceEntrys, value, () => allianceEntrys); }
        }

        private PlayerRankEntryVM.Parameters _myPlayerRankVm;
        public PlayerRankEntryVM.Parameters myPlayerRankVm
        {
            get { return _myPlayerRankVm; }
            set { SetProperty(ref _myPlayerRankVm, value, () => myPlayerRankVm); }
        }

        private PlayerRankEntryVM.Parameters[] _playerEntrys = new PlayerRankEntryVM.Parameters[0];
        public PlayerRankEntryVM.Parameters[] playerEntrys
        {
            get { return _playerEntrys; }
            set { SetProperty(ref _playerEntrys, value, () => playerEntrys); }
        }

        private LeaderBoardType _leaderboardType;
        public LeaderBoardType leaderboardType
        {
            get { return _leaderboardType; }
            set { SetProperty(ref _leaderboardType, value, () => leaderboardType); }
        }

        /// <summary>
        /// Nothing here changes this value; the callback raises a change notification under this
        /// name after it replaces the player rows.
        /// </summary>
        private bool _updatePlayer;
        public bool updatePlayer
        {
            get { return _updatePlayer; }
            set { SetProperty(ref _updatePlayer, value, () => updatePlayer); }
        }

        public PanelAllianceLeaderboardVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());

            // Wraps each ranking element in its own row parameters, in the order the service
            // returns them; an empty ranking gives a zero-length array.
            var rank = RankService.GetAllianceRankByMight();
            _allianceEntrys = new AllianceEntryVM.Parameters[rank.Count()];
            for (int i = 0; i < _allianceEntrys.Length; i++)
            {
                _allianceEntrys[i] = new AllianceEntryVM.Parameters
                {
                    allianceRank = rank[i]
                };
            }
        }

        /// <summary>
        /// Builds a bundle holding an empty Parameters and passes it to BaseVM.CreateViewModel, so
        /// the constructor receives a non-null bundle.
        /// </summary>
        public static PanelAllianceLeaderboardVM Create()
        {
            VMBundle bundle = new VMBundle();
            PanelAllianceLeaderboardVM.Parameters param = new PanelAllianceLeaderboardVM.Parameters();
            bundle.Write(param);
            return BaseVM.CreateViewModel<PanelAllianceLeaderboardVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
        }

        /// <summary>
        /// Only switches the type, because the alliance rows were already filled when the panel was
        /// built.
        /// </summary>
        public void Alliance()
        {
            leaderboardType = LeaderBoardType.Alliance;
        }

        public void PlayerMight()
        {
            leaderboardType = LeaderBoardType.PlayerMight;
            // playerEntrys is not touched until the callback runs, so the previous rows stay in
            // place meanwhile.
            RankService.SearchByPlayerMight(SearchByNameOrTagCallback);
        }

        private void SearchByNameOrTagCallback(bool status)
        {
            // On failure, the service's status text is shown in a message box and the existing
            // player rows are kept.
            if (!status)
            {
                MessageVM.CreateMessage(
                    "Error",
                    RankService.instance.status,
                    "OK",
                    null,
                    false,
                    string.Empty,
                    null,
                    false,
                    true);
                return;
            }

            var playerRank = RankService.GetPlayerRankByMight();
            _playerEntrys = new PlayerRankEntryVM.Parameters[playerRank.Count()];
            string myUsrGameAccountId = GameAccountService.GetUsrGameAccountId();
            for (int i = 0; i < _playerEntrys.Length; i++)
            {
                _playerEntrys[i] = new PlayerRankEntryVM.Parameters
                {
                    usrRank = playerRank[i]
                };

                // Each entry whose account id equals the current one replaces myPlayerRankVm, so a
                // later duplicate wins; if none matches, the earlier value is kept.
                if (playerRank[i].usrGameAccountId == myUsrGameAccountId)
                {
                    myPlayerRankVm = new PlayerRankEntryVM.Parameters
                    {
                        usrRank = playerRank[i]
                    };
                }
            }

            OnPropertyChanged(() => updatePlayer);
        }
    }
}
