/*
 * Shows one crew member's detail panel. Start connects labels, sprites, buttons and effect objects
 * to a PanelCrewDetailVM, and the view model's change notifications drive the remaining handlers.
 * Requirement icons come through a wrapping grid whose slots map onto thingIcons, while two skill
 * entry views receive the first two crewSkillEntries. A tab switch or a reset request scrolls the
 * detail panel back to its origin, retargets the box collider helper to whichever of objSpecial or
 * objStat is active, and refreshes the entries' stat lists after a short delay. A level-up replays
 * both level-up effect objects and then forces the stat tab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Farm/panel crew detail")]
    public class PanelCrewDetailView : UIView
    {
        [SerializeField]
        private UILabel lblName;

        [SerializeField]
        private UILabel lblLevel;

        [SerializeField]
        private UILabel lblShardCount;

        [SerializeField]
        private UILabel lblStatNames;

        [SerializeField]
        private UILabel lblStatValues;

        [SerializeField]
        private UILabel lblCrewDesc;

        [SerializeField]
        private UIButton btnClose;

        [SerializeField]
        private UIButton btnEvolve;

        [SerializeField]
        private UIButton btnAddShard;

        [SerializeField]
        private UIButton btnUpgrade;

        [SerializeField]
        private UIButton btnRight;

        [SerializeField]
        private UIButton btnLeft;

        [SerializeField]
        private UIButton btnStatTab;

        [SerializeField]
        private UIButton btnSkillTab;

        [SerializeField]
        private UISprite sptIcon;

        [SerializeField]
        private UISprite sptStar;

        [SerializeField]
        private UISprite sptEvolveProgress;

        [SerializeField]
        private UISprite sptShardIcon;

        [SerializeField]
        private UILabel lblAp;

        [SerializeField]
        private UILabel lblSkillCost;

        /// <summary>
        /// Pool of icon views addressed by the grid's wrapIndex, so it needs at least as many
        /// entries as the grid has wrap slots.
        /// </summary>
        [SerializeField]
        private ThingIconView[] thingIcons;

        [SerializeField]
        private UIWrapContentMF grid;

        [SerializeField]
        private GameObject objHighlightUpgrade;

        [SerializeField]
        private GameObject objLevelUpBtnFx;

        [SerializeField]
        private GameObject objStarUpBtnFx;

        [SerializeField]
        private GameObject objLevelUpFx;

        [SerializeField]
        private GameObject objLevelUpFx2;

        [SerializeField]
        private UIButton btnHelp;

        [SerializeField]
        private UIButton btnHelpClose;

        [SerializeField]
        private GameObject objHelp;

        [SerializeField]
        private GameObject objStat;

        [SerializeField]
        private GameObject objSpecial;

        [SerializeField]
        private UIPanel panelDetail;

        /// <summary>
        /// Only elements 0 and 1 are ever used, so both this array and viewModel.crewSkillEntries
        /// must hold at least two items.
        /// </summary>
        [SerializeField]
        private CrewSkillEntryView[] crewSkillEntryViews;

        /// <summary>
        /// Recalculated against objSpecial or objStat, whichever is active, each time the skill
        /// entries or the detail panel are refreshed.
        /// </summary>
        [SerializeField]
        private BoxColliderCal boxColliderCal;

        public ViewModel.PanelCrewDetailVM viewModel
        {
            get { return (ViewModel.PanelCrewDetailVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            // Both level-up effects start hidden, so they appear only when LevelUp switches them
            // on.
            objLevelUpFx.SetActive(false);
            objLevelUpFx2.SetActive(false);

            Bind(lblName, viewModel, vm => vm.name, true);
            
            Bind(lblLevel, viewModel, vm => vm.level, true);
            
            Bind(lblShardCount, viewModel, vm => vm.shardCount, true);
            
            Bind(lblStatNames, viewModel, vm => vm.statNames, true);
            
            Bind(lblStatValues, viewModel, vm => vm.statValues, true);
            
            Bind(lblCrewDesc, viewModel, vm => vm.crewDesc, true);
            
            Bind(sptIcon, viewModel, vm => vm.icon);
            
            Bind(sptStar, viewModel, vm => vm.star);
            
            Bind(lblAp, viewModel, vm => vm.ap, true);
            
            Bind(lblSkillCost, viewModel, vm => vm.skillCost, true);
            
            // UpdateEvolveProgress is also called directly below, so the fill matches the current
            // value at Start regardless of when the bound handler first runs.
            Bind(viewModel, vm => vm.evolveProgress, UpdateEvolveProgress);
            UpdateEvolveProgress();
            
            Bind(sptShardIcon, viewModel, vm => vm.shardIcon);

            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
            Bind(btnEvolve, viewModel.Evolve, "07_sfx/sfx generic click");
            Bind(btnHelp, viewModel.Help, "07_sfx/sfx generic click");
            Bind(btnHelpClose, viewModel.HelpClose, "07_sfx/sfx generic click");
            
            // canLevelUp and canEolve each drive two things: the button's enabled state here and
            // an effect object further down.
            BindEnable(btnUpgrade, viewModel, vm => vm.canLevelUp);
            
            BindEnable(btnEvolve, viewModel, vm => vm.canEolve);

            Bind(btnAddShard, viewModel.AddShard, "07_sfx/sfx generic click");
            Bind(btnUpgrade, viewModel.Upgrade, "07_sfx/sfx generic click");
            Bind(btnRight, viewModel.Right, "07_sfx/sfx generic click");
            Bind(btnLeft, viewModel.Left, "07_sfx/sfx generic click");
            // Both tabs run the same reset, and ResetPanelDetail chooses the collider target from
            // objSpecial's active state.
            Bind(btnStatTab, ResetPanelDetail, "07_sfx/sfx generic click");
            Bind(btnSkillTab, ResetPanelDetail, "07_sfx/sfx generic click");
            
            Bind(viewModel, vm => vm.reqVms, UpdateReq);

            Bind(objHighlightUpgrade, viewModel, vm => vm.highlightUpgrade);
            
            Bind(objLevelUpBtnFx, viewModel, vm => vm.canLevelUp);
            
            Bind(objStarUpBtnFx, viewModel, vm => vm.canEolve);
            
            Bind(objHelp, viewModel, vm => vm.help);

            Bind(viewModel, vm => vm.levelUp, LevelUp);

            Bind(viewModel, vm => vm.resetDetailPanel, ResetPanelDetail);
            
            Bind(viewModel, vm => vm.crewSkillEntries, UpdateSillEntries);

            // Fills the requirement grid once with the initial reqVms, since the binding above
            // only covers later changes.
            UpdateReq();

            // 새 리스트아이템은 fixedupdate 후에 UI들의 Rect 값이 변경 되는 이슈 대응 위해 강제 대기
            StartCoroutine(AssignSkillEntriesAsync());
            
            AddFadeInToPanel();
        }

        // 새로 추가된 리스트 아이템이 즉시 업데이트 되지 않는 현상 대응.
        // fixedupdate 후에 UI들의 Rect값이 변경 되는 현상에 대한 대기.
        IEnumerator AssignSkillEntriesAsync()
        {
            yield return new WaitForFixedUpdate();
            UpdateSillEntries();
        }

        void UpdateSillEntries()
        {
            // Maps the two skill entry views onto the first two view-model entries; fewer than two
            // items in either array throws IndexOutOfRangeException.
            crewSkillEntryViews[0].viewModel.UpdateContent(viewModel.crewSkillEntries[0]);
            crewSkillEntryViews[1].viewModel.UpdateContent(viewModel.crewSkillEntries[1]);

            // The collider helper follows whichever content object is visible, so it is retargeted
            // before every recalculation.
            if (objSpecial.activeSelf)
            {
                boxColliderCal.target = objSpecial;
            }
            else
            {
                boxColliderCal.target = objStat;
            }

            boxColliderCal.Recalculate();
        }

        void LevelUp()
        {
            // Turning each effect off before on restarts it even while it is still active from an
            // earlier level-up, because Unity reruns OnEnable only on a real off-to-on change.
            objLevelUpFx2.SetActive(false);
            objLevelUpFx2.SetActive(true);
            objLevelUpFx.SetActive(false);
            objLevelUpFx.SetActive(true);

            // Sends OnClick to the stat tab button's GameObject as a tap would, so the panel
            // returns to the stat view after leveling up.
            btnStatTab.SendMessage("OnClick");
        }
        
        void UpdateReq()
        {
            // The callback and bounds are all set before ForceResetContent so the reset uses the
            // current reqVms. With 3 requirements maxIndex becomes 2, and an empty array gives -1,
            // which leaves no realIndex in range.
            grid.onInitializeItem = UpdateIcon;
            grid.minIndex = 0;
            grid.maxIndex = viewModel.reqVms.Length - 1;
            grid.ForceResetContent();
        }
        
        void UpdateIcon(GameObject go, int wrapIndex, int realIndex)
        {
            // The grid can ask for slots past either end. This check keeps realIndex inside
            // reqVms; for example, realIndex 3 with maxIndex 2 is skipped and that slot keeps its
            // old content.
            if (realIndex >= grid.minIndex && realIndex <= grid.maxIndex)
            {
                thingIcons[wrapIndex].viewModel.UpdateContent(viewModel.reqVms[realIndex]);
            }
        }

        void UpdateEvolveProgress()
        {
            // evolveProgress serves as the sprite's fill fraction, where 0 is empty and 1 is full.
            sptEvolveProgress.fillAmount = viewModel.evolveProgress;
        }

        void ResetPanelDetail()
        {
            // Stops any running spring first so it cannot move the panel after the reset below.
            panelDetail.GetComponent<UIScrollView>().DisableSpring();
            // In NGUI clipping the panel's local position and clipOffset offset each other, so
            // both are zeroed together to return the scroll to its start without shifting the clip
            // window.
            panelDetail.transform.localPosition = Vector3.zero;
            panelDetail.clipOffset = Vector2.zero;
            if (objSpecial.activeSelf)
            {
                boxColliderCal.target = objSpecial;
            }
            else
            {
                boxColliderCal.target = objStat;
            }
            boxColliderCal.Recalculate();

            // Each call starts its own coroutine, so several tab taps within 0.2 s run the stat
            // refresh more than once.
            StartCoroutine(UpdateStatEntries());
        }

        IEnumerator UpdateStatEntries()
        {
            // Waits 0.2 s of scaled time before rebuilding the HQ and land stat lists of both
            // entries.
            yield return new WaitForSeconds(0.2f);
            crewSkillEntryViews[0].UpdateHqStatEntries();
            crewSkillEntryViews[1].UpdateHqStatEntries();
            crewSkillEntryViews[0].UpdateLandStatEntries();
            crewSkillEntryViews[1].UpdateLandStatEntries();
        }
    }
}
