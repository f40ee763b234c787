/*
 * Drives the stage selection panel. Labels, buttons and several visibility flags are bound to
 * PanelStageVM. A recycling grid shows the stage list by reusing a fixed pool of StageEntryView
 * instances, and UpdateEntry loads the stage for each data index into its pooled view. Whenever
 * stageEntries changes, ForceUpdateStageEntry resets the grid range and may start a delayed spring
 * scroll to scrollToRow. The Update methods are called once at the end of Start so the lock, event
 * and quest controls match the view model from the first frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Battle/panel stage")]
    public class PanelStageView : UIView
    {
        [SerializeField] private UILabel labelWin;
        [SerializeField] private UILabel lblCost;
        [SerializeField] private UILabel lblPlanet;
        [SerializeField] private UIButton btnClose;
        [SerializeField] private UIButton btnFight;
        [SerializeField] private UIButton btnQuestInOtherPlanets;
        [SerializeField] private GameObject objLock;
        [SerializeField] private UILabel labelPvpLevelLock;

        [SerializeField] private List<StageEntryView> stageEntryViewList;
        [SerializeField] private UIWrapContentMF grid;

        [SerializeField] private UIButton btnQuests;
        [SerializeField] private UIButton btnEvent;
        [SerializeField] private UILabel labelEventTimeLeft;
        [SerializeField] private GameObject objEventAvailable;
        
        [SerializeField] private UIButton btnNext;
        [SerializeField] private UIButton btnPrev;
        
        /// <summary>
        /// Seconds to wait before the highlight scroll starts.
        /// </summary>
        [SerializeField]
        private float scrollDelayWhenHighlight = .1f;
        
        /// <summary>
        /// Vertical distance the scroll moves per row, in the local units of the grid's parent.
        /// </summary>
        [SerializeField]
        private float scrollFactor = 120f;

        public new PanelStageVM viewModel
        {
            get { return (PanelStageVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            // bindings
            Bind(labelWin, viewModel, vm => vm.win);
            Bind(lblCost, viewModel, vm => vm.cost);
            Bind(lblPlanet, viewModel, vm => vm.planetName);
            // bind button
            Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            Bind(btnFight, viewModel.Fight, "07_sfx/sfx generic click");
            Bind(btnQuests, viewModel.Quests, "07_sfx/sfx generic click");
            Bind(btnEvent, viewModel.Event, "07_sfx/sfx generic click");
            Bind(btnNext, viewModel.Next, "07_sfx/sfx generic click");
            Bind(btnPrev, viewModel.Prev, "07_sfx/sfx generic click");
            Bind(btnQuestInOtherPlanets, viewModel.QuestInOtherPlanets, "07_sfx/sfx generic click");

            // The fight button's active state follows pvpUnlocked. UpdateLock shows objLock for
            // the opposite value, so exactly one of the two is visible.
            Bind(btnFight.gameObject, viewModel, vm => vm.pvpUnlocked);
            Bind(viewModel, vm => vm.pvpUnlocked, UpdateLock);
            Bind(labelPvpLevelLock, viewModel, vm => vm.pvpLevel);

            Bind(labelEventTimeLeft, viewModel, vm => vm.eventTimeLeft);

            Bind(viewModel, vm => vm.questInOtherPlanetsLocked, UpdateQuestInOtherPlanets);
            Bind(viewModel, vm => vm.eventAvailable, UpdateEventButton);
            Bind(viewModel, vm => vm.eventStage, UpdateIfEventStage);
            Bind(viewModel, vm => vm.stageEntries, ForceUpdateStageEntry);

            Bind(objEventAvailable, viewModel, vm => vm.eventAvailable);
            
            Bind(btnNext.gameObject, viewModel, vm => vm.nextEnabled);
            Bind(btnPrev.gameObject, viewModel, vm => vm.prevEnabled);            

            // Fakes a tap by sending OnClick to the quests button, so a clickQuest change from the
            // view model takes the same path a user tap would.
            Bind(viewModel, vm => vm.clickQuest, () => { btnQuests.SendMessage("OnClick"); });

            UpdateQuestInOtherPlanets();
            UpdateLock();
            UpdateEventButton();
            UpdateIfEventStage();            

            // Assigned before the first ForceUpdateStageEntry call, so any item initialisation
            // caused by that reset already reaches UpdateEntry.
            grid.onInitializeItem = UpdateEntry;
            ForceUpdateStageEntry();
        }

        private void ForceUpdateStageEntry()
        {
            grid.minIndex = 0;
            // With an empty stage list maxIndex becomes -1, and UpdateEntry then rejects every
            // index.
            grid.maxIndex = viewModel.stageEntries.Count - 1;
            grid.ForceResetContent();
            // A row of 0 or less leaves the scroll position where it is.
            if (viewModel.scrollToRow > 0)
                StartCoroutine(Scroll());
        }

        private void UpdateIfEventStage()
        {
            // This only controls visibility. UpdateQuestInOtherPlanets controls whether the button
            // can be pressed, so it may be enabled yet hidden on an event stage.
            btnQuestInOtherPlanets.gameObject.SetActive(!viewModel.eventStage);
        }

        private void UpdateEventButton()
        {
            btnEvent.isEnabled = viewModel.eventAvailable;
        }

        private IEnumerator Scroll()
        {
            yield return new WaitForSeconds(scrollDelayWhenHighlight);
            // The target height is the row times scrollFactor. For example, row 3 with the default
            // 120 springs the grid's parent to y = 360 at strength 35.
            SpringPanel.Begin(grid.transform.parent.gameObject, new Vector3(0f, viewModel.scrollToRow * scrollFactor, 0f), 35f);
        }

        private void UpdateEntry(GameObject go, int wrapIndex, int realIndex)
        {
            // wrapIndex picks a pooled view and realIndex picks the data. For example, wrapIndex 2
            // with realIndex 7 shows stageEntries[7] in stageEntryViewList[2]. The list needs one
            // view per wrap slot.
            if (realIndex >= grid.minIndex && realIndex <= grid.maxIndex)
                stageEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.stageEntries[realIndex]);
        }

        private void UpdateQuestInOtherPlanets()
        {
            btnQuestInOtherPlanets.isEnabled = !viewModel.questInOtherPlanetsLocked;
        }

        private void UpdateLock()
        {
            objLock.SetActive(!viewModel.pvpUnlocked);
        }
    }
}
