/*
 * Leaderboard panel. Two wrap grids page through the view model's player rank and reward arrays, a
 * separate row shows the account's own rank, and buttons step between periods. Start sets the grid
 * index ranges, and RefreshContent sets them again whenever the view model signals refreshContent;
 * RefreshContent also reloads both grids and the own row. A coroutine calls the view model's
 * Update about once a second until it reports closed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Model;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Map/panel leaderboard")]
    public class PanelLeaderboardView : UIView
    {
        [SerializeField] UILabel lblTime;
        [SerializeField] UILabel lblNoPlayer;
        [SerializeField] UILabel lblTitle;
        [SerializeField] UIButton btnClose;
        [SerializeField] UIButton btnPrev;
        [SerializeField] UIButton btnNext;
        [SerializeField] UIWrapContentMF gridPlayers;
        [SerializeField] PlayerRankEntryView myPlayerRankEntryView;
        [SerializeField] List<PlayerRankEntryView> playerRankEntryViewList;
        [SerializeField] UIWrapContentMF gridRewards;
        [SerializeField] List<RewardEntryView> rewardEntryViewList;
        [SerializeField] GameObject objNoPlayers;

        public new PanelLeaderboardVM viewModel { get { return (PanelLeaderboardVM)base.viewModel; } set { base.viewModel = value; } }

        protected override void Start()
        {
            base.Start();

            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
            Bind(lblTime, viewModel, vm => vm.time, usekeyPopTextWhenChange: true);
            Bind(lblNoPlayer, viewModel, vm => vm.time, usekeyPopTextWhenChange: true);
            Bind(lblTitle, viewModel, vm => vm.title, usekeyPopTextWhenChange: true);
            Bind(objNoPlayers, viewModel, vm => vm.noPlayers);
            Bind(btnPrev.gameObject, viewModel, vm => vm.showNext);
            Bind(btnNext.gameObject, viewModel, vm => vm.showNext);
            Bind(btnPrev, viewModel.Prev, "07_sfx/sfx generic click");
            Bind(btnNext, viewModel.Next, "07_sfx/sfx generic click");
            Bind(viewModel, vm => vm.noPlayers, UpdateMyPlayer);
            Bind(viewModel, vm => vm.refreshContent, RefreshContent);


            // The grids ask the two entry methods below to fill each slot; maxIndex is Length - 1,
            // so an empty array gives -1 and no slot passes their range check.
            gridPlayers.onInitializeItem = UpdatePlayerRankEntry;
            gridPlayers.minIndex = 0;
            gridPlayers.maxIndex = viewModel.playerRankEntrys.Length - 1;

            gridRewards.onInitializeItem = UpdateRewardEntry;
            gridRewards.minIndex = 0;
            gridRewards.maxIndex = viewModel.rewardEntrys.Length - 1;

            // The own row is filled in this coroutine after one fixed-update wait, not at once.
            StartCoroutine(UpdatePlayerRank());

            UpdateMyPlayer();

            StartCoroutine(UpdateLoop());

            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }

        IEnumerator UpdatePlayerRank()
        {
            yield return new WaitForFixedUpdate();
            // The own row is filled one fixed step after Start, and only if its view model exists
            // by then; RefreshContent later updates it directly.
            if (myPlayerRankEntryView.viewModel != null)
            {
                myPlayerRankEntryView.viewModel.UpdateContent(viewModel.myPlayerRankVm);
            }
        }

        void RefreshContent()
        {
            gridPlayers.onInitializeItem = UpdatePlayerRankEntry;
            gridPlayers.minIndex = 0;
            gridPlayers.maxIndex = viewModel.playerRankEntrys.Length - 1;

            gridRewards.onInitializeItem = UpdateRewardEntry;
            gridRewards.minIndex = 0;
            gridRewards.maxIndex = viewModel.rewardEntrys.Length - 1;

            // The ranges are reset before ForceResetContent so that the grids rebuild over the new
            // period's arrays.
            gridPlayers.ForceResetContent();
            gridRewards.ForceResetContent();

            myPlayerRankEntryView.viewModel.UpdateContent(viewModel.myPlayerRankVm);
        }

        void UpdateMyPlayer()
        {
            myPlayerRankEntryView.gameObject.SetActive(!viewModel.noPlayers);
        }

        IEnumerator UpdateLoop()
        {
            // elapsed adds the wall-clock time between fixed steps. For example, steps 0.4, 0.4
            // and 0.3 s apart reach 1.1 s, which passes the check, calls Update and restarts from
            // zero, so time past one second is dropped.
            var elapsed = 0d;
            var lastUpdateTime = DateTime.Now;
            // closed is checked once per fixed step, so the loop can run one more step after the
            // panel closes.
            while (!viewModel.closed)
            {
                yield return new WaitForFixedUpdate();
                elapsed += (DateTime.Now - lastUpdateTime).TotalSeconds;
                lastUpdateTime = DateTime.Now;
                if (elapsed > 1)
                {
                    elapsed = 0;
                    viewModel.Update();
                }
            }
        }

        /// <summary>
        /// wrapIndex picks the pooled view in playerRankEntryViewList and realIndex the entry in
        /// playerRankEntrys, so the list needs one view per wrap slot; any realIndex outside
        /// minIndex..maxIndex is ignored.
        /// </summary>
        void UpdatePlayerRankEntry(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= gridPlayers.minIndex && realIndex <= gridPlayers.maxIndex)
            {
                playerRankEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.playerRankEntrys[realIndex]);
            }
        }

        /// <summary>
        /// Same mapping for rewards: wrapIndex into rewardEntryViewList, realIndex into
        /// rewardEntrys.
        /// </summary>
        void UpdateRewardEntry(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= gridRewards.minIndex && realIndex <= gridRewards.maxIndex)
            {
                rewardEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.rewardEntrys[realIndex]);
            }
        }

    }
}
