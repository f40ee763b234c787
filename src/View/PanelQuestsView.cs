/*
 * Runs the quests panel. It binds labels for the refresh count, gems, reset time and daily time
 * left, and buttons for closing, refreshing and switching between advanced, daily and regular
 * quest modes. It also drives two wrap grids, one for quests and one for quest rewards, each
 * rebuilt when its view-model array changes. A non-empty rewards list starts effects that fly out
 * from the reward entry. A refresh block Transform is moved onto the last quest row, or onto the
 * quest grid's parent when the list is empty, and Update polls the view model about once per
 * second.
 */
namespace View {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using ViewModel;

    [ViewAttribute("05_Prefabs/UI/Farm/panel quests")]
    public class PanelQuestsView : UIView {
        [SerializeField] private UILabel lblRefresh;
        [SerializeField] private UILabel lblTimeRemainForDailyQuest;
        [SerializeField] private UILabel lblGem;
        [SerializeField] private UILabel lblTimeToReset;

        [SerializeField] private UIButton btnClose;
        [SerializeField] private UIButton btnRefresh;
        [SerializeField] private UIButton btnAdvQuest;
        [SerializeField] private UIButton btnDailyQuest;
        [SerializeField] private UIButton btnRegularQuest;

        [SerializeField] private UIWrapContentMF gridQuest;
        [SerializeField] private List<QuestEntryView> questEntryViewList;

        [SerializeField] private UIWrapContentMF gridReward;
        [SerializeField] private List<QuestRewardEntryView> questRewardEntryViewList;

        [SerializeField] private Transform refresh;

        /// <summary>
        /// Local position of the refresh block once it is parented to the last quest row.
        /// </summary>
        [SerializeField] private Vector3 refreshLocalPos = new Vector3(0f, -80f, 0f);
        /// <summary>
        /// Added to the reward entry's local position to get the spawn point of each reward effect.
        /// </summary>
        [SerializeField] private Vector3 rewardPosOffset = new Vector3(300f, 150f, 0f);

        /// <summary>
        /// Time of the last viewModel.Update poll; Update compares against it to throttle polling.
        /// </summary>
        private DateTime lastUpdateTime = DateTime.Now;

        // ================================================================================
        public new PanelQuestsVM viewModel {
            get { return (PanelQuestsVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        // ================================================================================
        protected override void Start(){
		    base.Start();

            // [Binding]
            Bind(lblRefresh, viewModel, vm => vm.refresh);
            Bind(lblGem, viewModel, vm => vm.gem);
            Bind(lblTimeToReset, viewModel, vm => vm.timeToReset);
            Bind(viewModel, vm => vm.timeLeftForDailyQuest, UpdateDailyQuestTimeLeft);

            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
            Bind(btnRefresh, viewModel.Refresh, "07_sfx/sfx generic click");
            Bind(btnAdvQuest, viewModel.AdvQuest, "07_sfx/sfx generic click");
            Bind(btnDailyQuest, viewModel.DailyQuest, "07_sfx/sfx generic click");
            Bind(btnRegularQuest, viewModel.RegularQuest, "07_sfx/sfx generic click");

            Bind(viewModel, vm => vm.questEntrys, UpdateQuests);
            Bind(viewModel, vm => vm.questRewardEntrys, UpdateQuestRewards);
            Bind(viewModel, vm => vm.rewards, UpdateRewards);
            
            // Hidden first, so it appears only once UpdateQuests or the last quest row places it.
            refresh.gameObject.SetActive(false);
            UpdateQuests();
            UpdateQuestRewards();
            UpdateDailyQuestTimeLeft();
            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }

        // ================================================================================
        private void UpdateDailyQuestTimeLeft() {
            lblTimeRemainForDailyQuest.text = viewModel.timeLeftForDailyQuest;
            // An empty string hides the label instead of showing a blank one.
            lblTimeRemainForDailyQuest.gameObject.SetActive(viewModel.timeLeftForDailyQuest != String.Empty);
        }

        private void UpdateRewards() {
            // The coroutine empties the list itself, so a later call with an empty list starts
            // nothing.
            if(viewModel.rewards.Count > 0) {
                StartCoroutine(PlayEffects());
            }
        }

        private IEnumerator PlayEffects() {
            // Waits for the next fixed update, then copies and clears the list, so the loop works
            // on a snapshot while new rewards can collect for a later run.
            yield return new WaitForFixedUpdate();
            string[] rewards = viewModel.rewards.ToArray();
            viewModel.rewards.Clear();

            foreach (var icon in rewards) {
                string prefabName = string.Empty;

                // Maps the known resource icon names to their effect prefabs; any other icon, such
                // as a ship or crew icon, uses the generic thing effect.
                switch (icon) {
                    case "icon_res_dm1": prefabName = "fx reward resource3"; break;
                    case "icon_res_metal1": prefabName = "fx reward resource2"; break;
                    case "icon_res_power1": prefabName = "fx reward resource1"; break;

                    case "icon_res_cash1": prefabName = "fx reward money"; break;
                    case "icon_gems1": prefabName = "fx reward gem"; break;
                    case "icon_vip1": prefabName = "fx reward vip"; break;

                    default: prefabName = "fx reward thing"; break;
                }

                // Looks up the prefab by name in the effect pool and spawns a pooled instance of
                // it.
                var trans = PathologicalGames.PoolManager.Pools["effect pool"].prefabs[prefabName];
                var t = PathologicalGames.PoolManager.Pools["effect pool"].Spawn(trans);

                var s = t.GetComponentInChildren<UISprite>();
                // The effect shows the reward's own icon only when it has a sprite child.
                if(s != null) {
                    s.spriteName = icon;
                }

                // The effect is parented to this panel only to set its spawn point in panel space
                // (reward entry position plus rewardPosOffset). It is then detached, and Unity
                // keeps that world position.
                t.transform.parent = this.transform;
                t.transform.localPosition = viewModel.rewardEntryVm.view.transform.localPosition + rewardPosOffset;
                t.transform.parent = null;

                var m = t.GetComponent<MoveObject>();
                if (m != null) {
                    // Ship icons fly to the fleet target and crew icons to the crew target; other
                    // icons keep the target the MoveObject already has.
                    if (icon.Contains("ship")) {
                        m.SetTarget("topbar_fleet");
                    } else if (icon.Contains("crew")) {
                        m.SetTarget("topbar_crew");
                    }
                    m.Animate();
                }

                // Spawns are spaced 0.2 s apart, so three rewards take about 0.4 s from the first
                // spawn to the last.
                yield return new WaitForSeconds(0.2f);
            }
        }

        /// <summary>
        /// Rebuilds the reward grid from the current questRewardEntrys; an empty array gives
        /// maxIndex -1.
        /// </summary>
        private void UpdateQuestRewards() {
            gridReward.onInitializeItem = UpdateQuestRewardEntry;
            gridReward.minIndex = 0;
            gridReward.maxIndex = viewModel.questRewardEntrys.Length - 1;
            gridReward.ForceResetContent();
        }
        /// <summary>
        /// Decides where the refresh block goes when the list is empty, then redraws the quest
        /// list, whose last quest, once drawn, takes the block beneath it.
        /// </summary>
        private void UpdateQuests() {
            gridQuest.onInitializeItem = UpdateQuestEntry;
            gridQuest.minIndex = 0;
            gridQuest.maxIndex = viewModel.questEntrys.Length - 1;

            // In Regular mode with no quests and refresh enabled, the block sits on the grid's
            // parent with its button shown. In Daily mode with no quests, it shows there with the
            // button hidden. Otherwise it is hidden here, and the last quest row may show it
            // again.
            if(viewModel.mode == PanelQuestsVM.Mode.Regular &&
                viewModel.questEntrys.Length == 0 &&
                viewModel.enableRefresh == true) {
                refresh.transform.parent = gridQuest.transform.parent;
                refresh.gameObject.SetActive(true);
                refresh.transform.localPosition = Vector3.one;
                btnRefresh.gameObject.SetActive(true);
            } else if (viewModel.mode == PanelQuestsVM.Mode.Daily &&
                viewModel.questEntrys.Length == 0) {
                refresh.transform.parent = gridQuest.transform.parent;
                refresh.transform.localPosition = Vector3.one;
                refresh.gameObject.SetActive(true);
                btnRefresh.gameObject.SetActive(false);
            } else {
                refresh.gameObject.SetActive(false);
            }
            // The reset runs after placement, so UpdateQuestEntry can reattach the block to the
            // last row when there are quests.
            gridQuest.ForceResetContent();
        }

        private void UpdateQuestEntry(GameObject go, int wrapIndex, int realIndex) {
            if (realIndex >= gridQuest.minIndex && realIndex <= gridQuest.maxIndex) {
                questEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.questEntrys[realIndex]);
                // The row holding the last quest takes the block and shows it only if
                // enableRefresh is true; with 4 quests that is realIndex 3.
                if(realIndex == viewModel.questEntrys.Length - 1) {
                    Helpers.SetParent(refresh, questEntryViewList[wrapIndex].transform);
                    refresh.localPosition = refreshLocalPos;
                    refresh.gameObject.SetActive(viewModel.enableRefresh);
                } else if(refresh.parent == questEntryViewList[wrapIndex].transform) {
                    refresh.gameObject.SetActive(false);
                }
            }
        }
        private void UpdateQuestRewardEntry(GameObject go, int wrapIndex, int realIndex) {
            if (realIndex >= gridReward.minIndex && realIndex <= gridReward.maxIndex) {
                questRewardEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.questRewardEntrys[realIndex]);
            }
        }

        private void Update() {
            // Uses wall-clock time, so the view model is polled roughly once per second whatever
            // the frame rate.
            if ((DateTime.Now - lastUpdateTime).TotalSeconds > 1.0) {
                viewModel.Update();
                lastUpdateTime = DateTime.Now;
            }
        }
    }
}
