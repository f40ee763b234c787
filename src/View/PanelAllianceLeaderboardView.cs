/*
 * Switches between two rankings, alliances and players by might, each shown in its own recycling
 * grid with a pool of entry views. Start wires both grids, binds refreshes to the view model's
 * allianceEntrys array and updatePlayer flag, and shows the panel that matches leaderboardType.
 * The player panel also has a separate row for the viewer's own rank.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
    using ViewModel;

    [View("05_Prefabs/UI/Alliance/panel alliance leaderboard")]
    public class PanelAllianceLeaderboardView : UIView {

        #region Variables
        [SerializeField] private UIButton btnClose = null;
        [SerializeField] private UIButton btnAllianceMight = null;
        [SerializeField] private UIButton btnPlayerMight = null;
        [SerializeField] private GameObject objAlliance;
        [SerializeField] private GameObject objPlayers;
        [SerializeField] private UIWrapContentMF grid = null;
        [SerializeField] private List<AllianceEntryView> allianceEntryViewList = null;
        [SerializeField] private UIWrapContentMF gridPlayers = null;
        [SerializeField] private List<PlayerRankEntryView> playerRankViewList=null;
        [SerializeField] private PlayerRankEntryView myRank = null;
        #endregion

        #region Properties
        public PanelAllianceLeaderboardVM viewModel
        {
            get { return (PanelAllianceLeaderboardVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        #endregion

        protected override void Start()
        {
            base.Start();
            this.Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            this.Bind<PanelAllianceLeaderboardVM, AllianceEntryVM.Parameters[]>(viewModel, vm => vm.allianceEntrys, this.UpdateAllianceEntrys);
            grid.onInitializeItem = new UIWrapContentMF.OnInitializeItem(UpdateAllianceEntry);
            grid.minIndex = 0;
            grid.maxIndex = this.viewModel.allianceEntrys.Length - 1;
            // Called directly so the alliance grid is reset once when the panel opens, and not
            // only after the array changes.
            this.UpdateAllianceEntrys();

            // The player grid only gets its bounds here. Its content is reset when UpdatePlayer
            // runs through the updatePlayer binding.
            gridPlayers.onInitializeItem = new UIWrapContentMF.OnInitializeItem(UpdatePlayerEntry);
            gridPlayers.minIndex = 0;
            gridPlayers.maxIndex = this.viewModel.playerEntrys.Length - 1;
            this.Bind<PanelAllianceLeaderboardVM, bool>(viewModel, vm => vm.updatePlayer, this.UpdatePlayer);

            // Binding leaderboardType lets the tab buttons switch panels through the view model.
            // The direct UpdateBoardType call at the end of Start sets the initial state.
            this.Bind<PanelAllianceLeaderboardVM, PanelAllianceLeaderboardVM.LeaderBoardType>(viewModel, vm => vm.leaderboardType, this.UpdateBoardType);
            this.Bind(btnAllianceMight, viewModel.Alliance, "07_sfx/sfx generic click");
            this.Bind(btnPlayerMight, viewModel.PlayerMight, "07_sfx/sfx generic click");

            this.UpdateBoardType();
        }

        /// <summary>
        /// Each panel is active only for its own type, so a value that matches neither type hides
        /// both.
        /// </summary>
        private void UpdateBoardType()
        {
            this.objAlliance.SetActive(viewModel.leaderboardType == PanelAllianceLeaderboardVM.LeaderBoardType.Alliance);
            this.objPlayers.SetActive(viewModel.leaderboardType == PanelAllianceLeaderboardVM.LeaderBoardType.PlayerMight);
        }

        /// <summary>
        /// Recomputes the bounds and resets the grid. For example, 8 alliances give indices 0 to 7,
        /// while none gives maxIndex -1 and no entry is filled.
        /// </summary>
        void UpdateAllianceEntrys() {
            this.grid.minIndex = 0;
            this.grid.maxIndex = this.viewModel.allianceEntrys.Length - 1;
            this.grid.ForceResetContent();
        }

        void UpdateAllianceEntry(GameObject go, int wrapIndex, int realIndex)
        {
            bool isValid = realIndex >= this.grid.minIndex && realIndex <= this.grid.maxIndex;

            if (isValid) {
                // wrapIndex selects the pooled view and realIndex selects the data row.
                this.allianceEntryViewList[wrapIndex].viewModel.UpdateContent(this.viewModel.allianceEntrys[realIndex]);
            }
        }
        void UpdatePlayerEntry(GameObject go, int wrapIndex, int realIndex)
        {
            bool isValid = realIndex >= this.gridPlayers.minIndex && realIndex <= this.gridPlayers.maxIndex;
            if (isValid)
            {
                this.playerRankViewList[wrapIndex].viewModel.UpdateContent(this.viewModel.playerEntrys[realIndex]);
            }
        }
        /// <summary>
        /// Resets the player grid the same way UpdateAllianceEntrys resets the alliance grid, then
        /// refreshes the viewer's own rank row. When myPlayerRankVm is null, that row keeps its
        /// previous content.
        /// </summary>
        private void UpdatePlayer()
        {
            this.gridPlayers.minIndex = 0;
            this.gridPlayers.maxIndex = this.viewModel.playerEntrys.Length - 1;
            this.gridPlayers.ForceResetContent();
            if (viewModel.myPlayerRankVm != null) {
                myRank.viewModel.UpdateContent(viewModel.myPlayerRankVm);
            }
        }
    }
}
