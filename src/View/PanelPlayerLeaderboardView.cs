/*
 * Leaderboard panel with a close button, three buttons that call the view model's ByMight, ByWin
 * and ByCupWin actions, and a recycling grid of player rank rows. The grid's range comes from the
 * length of the playerRankEntrys array at Start, and UpdatePlayerRankEntry copies the entry at
 * realIndex into the pooled row at wrapIndex whenever the grid repositions a row.
 */
using System.Collections.Generic;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Player/panel player leaderboard")]
    public class PanelPlayerLeaderboardView : UIView
    {
        public ViewModel.PanelPlayerLeaderboardVM viewModel
        {
            get { return (ViewModel.PanelPlayerLeaderboardVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField] UILabel lblTitle;
        [SerializeField] UIButton btnClose;
        [SerializeField] UIButton btn0Might;
        [SerializeField] UIButton btn1Win;
        [SerializeField] UIButton btn2CupWin;
        [SerializeField] UIWrapContentMF grid;
        [SerializeField] PlayerRankEntryView myPlayerRank;
        [SerializeField] List<PlayerRankEntryView> playerRankEntryViewList;


        protected override void Start()
        {
            base.Start();

            Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            Bind(btn0Might, viewModel.ByMight, "07_sfx/sfx generic click");
            Bind(btn1Win, viewModel.ByWin, "07_sfx/sfx generic click");
            Bind(btn2CupWin, viewModel.ByCupWin, "07_sfx/sfx generic click");
            grid.onInitializeItem = new UIWrapContentMF.OnInitializeItem(UpdatePlayerRankEntry);
            grid.minIndex = 0;
            // maxIndex is the last array index, so an empty array gives -1 and the range check
            // below then rejects every index.
            grid.maxIndex = viewModel.playerRankEntrys.Length - 1;
        }

        void UpdatePlayerRankEntry(GameObject go, int wrapIndex, int realIndex)
        {
            // Only indices inside 0 to maxIndex are passed on; for example, with 5 entries
            // realIndex 5 is ignored instead of reading past the array.
            bool valid = (realIndex >= grid.minIndex && realIndex <= grid.maxIndex);
            if (valid)
            {
                playerRankEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.playerRankEntrys[realIndex]);
            }
        }
    }
}
