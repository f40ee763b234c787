/*
 * Shows one attack event entry. Level, name, score, time, icon and battle status are bound to the
 * view model, and three toggle buttons switch between the player's lost ships, the opponent's
 * destroyed ships and the rewards. ChangeVM rebinds a reused entry to a new view model, or hides
 * the entry when given null. The tab value decides which list fills the wrap-content grids: both
 * ship tabs share gridShips and the ships item views and swap only the callback that supplies
 * data. Update refreshes the view model about once a minute.
 */
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{
    // 05_Prefabs/UI/Farm/attack event entry
    [View("05_Prefabs/UI/Farm/attack event entry")]
    public class AttackEventEntryView : UIView
    {
        /// <summary>
        /// Toggle group id shared by this entry's three tab buttons.
        /// </summary>
        private int uiToggleGroup;
        /// <summary>
        /// Shared counter that starts at 1000. Each entry takes the next value in Start, so its
        /// three tab toggles form a group of their own and selecting a tab in one entry does not
        /// clear another entry's tab.
        /// </summary>
        static int uiToggleCount = 1000;

        [SerializeField]
        UILabel lblLevel;
        
        [SerializeField]
        UILabel lblName;
        
        [SerializeField]
        UILabel lblScore;
        
        [SerializeField]
        UIButton btnDelete;
        
        [SerializeField]
        UIButton btnReward;
        
        [SerializeField]
        UIButton btnMyShipLost;
        
        [SerializeField]
        UIButton btnEnemyShipDestroyed;
        
        [SerializeField]
        UISprite sptIcon;
        
        [SerializeField]
        UILabel lblBattleStatus;
        
        [SerializeField]
        GameObject objShips;
        [SerializeField]
        GameObject objRewards;

        [SerializeField]
        UIWrapContentMF gridRewards;

        /// <summary>
        /// Item views recycled by gridRewards; they are indexed by wrapIndex, not by the data
        /// index.
        /// </summary>
        [SerializeField]
        List<ThingIconView> rewards;
        
        [SerializeField]
        UIWrapContentMF gridShips;
        
        [SerializeField]
        List<FleetItemWithHpView> ships;

        [SerializeField]
        UILabel lblTime;
        
        /// <summary>
        /// Seconds accumulated since the last view-model refresh.
        /// </summary>
        float timeElapsed;

        public new AttackEventEntryVM viewModel
        {
            get { return (AttackEventEntryVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        
        protected override void Start()
        {
            base.Start();

            uiToggleGroup = uiToggleCount;
            uiToggleCount++;
            var toggle = btnMyShipLost.GetComponent<UIToggle>();
            if (toggle != null)
            {
                toggle.group = uiToggleGroup;
            }

            toggle = btnEnemyShipDestroyed.GetComponent<UIToggle>();
            if (toggle != null)
            {
                toggle.group = uiToggleGroup;
            }

            toggle = btnReward.GetComponent<UIToggle>();
            if (toggle != null)
            {
                toggle.group = uiToggleGroup;
            }
            
            // An entry that was given its view model before Start is bound here; later changes go
            // through ChangeVM directly.
            if (viewModel != null)
            {
                ChangeVM(viewModel);
            }
        }

        public void ChangeVM(AttackEventEntryVM myVM)
        {
            // Clearing first stops a recycled entry from still reacting to its previous view
            // model.
            ClearAllBindings();
            if (myVM == null)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            
            viewModel = myVM;

            Bind<AttackEventEntryVM, string>(lblLevel, viewModel, vm => vm.level, true);
            Bind<AttackEventEntryVM, string>(lblName, viewModel, vm => vm.name, true);
            Bind<AttackEventEntryVM, string>(lblScore, viewModel, vm => vm.score, true);
            Bind<AttackEventEntryVM, string>(lblTime, viewModel, vm => vm.time, true);
            Bind<AttackEventEntryVM, string>(sptIcon, viewModel, vm => vm.icon);
            Bind(btnDelete, viewModel.Delete, "07_sfx/sfx generic click");
            Bind(btnReward, viewModel.Reward, "07_sfx/sfx generic click");
            Bind(btnMyShipLost, viewModel.MyShipLost, "07_sfx/sfx generic click");
            Bind(btnEnemyShipDestroyed, viewModel.EnemyShipDestroyed, "07_sfx/sfx generic click");
            Bind<AttackEventEntryVM, AttackEventEntryVM.Tab>(viewModel, vm => vm.tab, UpdateTab);
            Bind<AttackEventEntryVM, string>(lblBattleStatus, viewModel, vm => vm.battleStatus, true);
            
            // Applies the current tab once; the binding above covers later changes.
            UpdateTab();
            
            VMChanged();
        }

        void Update()
        {
            timeElapsed += Time.deltaTime;

            // Once more than 60 seconds have built up, the counter restarts at zero (the extra
            // fraction is dropped) and the view model refreshes itself.
            if (timeElapsed > 60)
            {
                timeElapsed = 0;
                viewModel.Update();
            }
        }
        
        void UpdateTab()
        {
            switch (viewModel.tab)
            {
                case AttackEventEntryVM.Tab.Me:
                    UpdateMe();
                    // Sending OnClick to the tab's button checks its toggle, so the buttons match
                    // a tab set from the view model.
                    btnMyShipLost.SendMessage("OnClick");
                    break;
                case AttackEventEntryVM.Tab.Opponent:
                    UpdateOpp();
                    btnEnemyShipDestroyed.SendMessage("OnClick");
                    break;
                case AttackEventEntryVM.Tab.Reward:
                    UpdateRewards();
                    btnReward.SendMessage("OnClick");
                    break;
            }
        }
        
        void UpdateRewards()
        {
            objRewards.SetActive(true);
            objShips.SetActive(false);
            gridRewards.onInitializeItem = UpdateRewardEntry; 
            gridRewards.minIndex = 0;
            // maxIndex is Count - 1, so an empty list gives -1; the range check in
            // UpdateRewardEntry then rejects every index and no item is bound.
            gridRewards.maxIndex = viewModel.rewardVms.Count - 1;
            gridRewards.ForceResetContent();
        }
        
        void UpdateMe()
        {
            objRewards.SetActive(false);
            objShips.SetActive(true);
            gridShips.onInitializeItem = UpdateMyShipEntry; 
            gridShips.minIndex = 0;
            gridShips.maxIndex = viewModel.myShipVms.Count - 1;
            gridShips.ForceResetContent();
        }
        
        void UpdateOpp()
        {
            objRewards.SetActive(false);
            objShips.SetActive(true);
            // Uses the same grid and item views as UpdateMe; only the callback and the list length
            // change.
            gridShips.onInitializeItem = UpdateOppShipEntry;
            gridShips.minIndex = 0;
            gridShips.maxIndex = viewModel.oppShipVms.Count - 1;
            gridShips.ForceResetContent();
        }
        
        void UpdateRewardEntry(GameObject go, int wrapIndex, int realIndex)
        {
            // Only indices within minIndex..maxIndex receive a view model; item views asked for
            // other indices keep what they had.
            var visible = (realIndex >= gridRewards.minIndex && realIndex <= gridRewards.maxIndex);

            if (visible)
            {
                rewards[wrapIndex].ChangeVM(viewModel.rewardVms[realIndex]);                
            }
        }
        
        void UpdateMyShipEntry(GameObject go, int wrapIndex, int realIndex)
        {
            var visible = (realIndex >= gridShips.minIndex && realIndex <= gridShips.maxIndex);

            if (visible)
            {
                ships[wrapIndex].ChangeVM(viewModel.myShipVms[realIndex]);                
            }
        }
        
        void UpdateOppShipEntry(GameObject go, int wrapIndex, int realIndex)
        {
            var visible = (realIndex >= gridShips.minIndex && realIndex <= gridShips.maxIndex);

            if (visible)
            {
                ships[wrapIndex].ChangeVM(viewModel.oppShipVms[realIndex]);                
            }
        }
    }
}
