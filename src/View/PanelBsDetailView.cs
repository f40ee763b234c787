/*
 * Drives the ship detail panel from a PanelBsDetailVM. Start binds labels, sprites, visibility
 * objects and buttons to view-model properties and commands, then calls each Update method once so
 * the panel shows current state before any change arrives. Two wrap grids, one for requirement
 * icons and one for modifier entries, reuse a fixed pool of child views and map a pool slot to a
 * data index. The ship model is instantiated from a resource path under modelRoot and replaced
 * whenever the prefab name changes. Tab buttons share a handler that resets the scrolling detail
 * panel, and view-model signals can switch tabs by sending a click message.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Farm/panel bs detail")]
    public class PanelBsDetailView : UIView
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
        private UILabel lblShipDesc;

        [SerializeField]
        private UILabel lblCrewName;
        [SerializeField]
        private UILabel lblCrewAp;
        [SerializeField]
        private UILabel lblCrewButtonText;

        [SerializeField]
        private UILabel lblCrewStatValues;
        [SerializeField]
        private UILabel lblCrewStatNames;

        [SerializeField]
        private UILabel[] lblSkillNames;
        [SerializeField]
        private UILabel[] lblSkillDescs;

        [SerializeField]
        private UIButton btnClose;
        [SerializeField]
        private UIButton btnEvolve;
        [SerializeField]
        private UIButton btnAddShard;
        [SerializeField]
        private UIButton btnChangeCrew;
        [SerializeField]
        private UIButton btnChangeCrew2;

        [SerializeField]
        private UIButton btnCrewTab;
        [SerializeField]
        private UIButton btnStatTab;
        [SerializeField]
        private UIButton btnEquipmentTab;
        [SerializeField]
        private UIButton btnModifierTab;

        [SerializeField]
        private UIButton btnLeft;
        [SerializeField]
        private UIButton btnRight;

        [SerializeField]
        private UISprite sptIcon;
        [SerializeField]
        private UISprite sptStarBg;
        [SerializeField]
        private UISprite[] sptStars;
        [SerializeField]
        private UISprite sptStar;

        [SerializeField]
        private UISprite sptEvolveProgress;
        [SerializeField]
        private UISprite sptShardIcon;
        [SerializeField]
        private UISprite sptCrewStarBg;
        [SerializeField]
        private UISprite sptAp;
        [SerializeField]
        private UISprite sptCrewStar;
        [SerializeField]
        private UISprite sptCrewIcon;

        [SerializeField]
        private Transform modelRoot;
        [SerializeField]
        private UIButton btnLevelUp;

        [SerializeField]
        private ThingIconView[] thingIcons;
        [SerializeField]
        private UIWrapContentMF grid;

        [SerializeField]
        private GameObject objHighlightCrew;
        [SerializeField]
        private GameObject objHighlightUpgrade;
        [SerializeField]
        private GameObject objHighlightExtension;

        [SerializeField]
        private GameObject objLevelUpBtnFx;
        [SerializeField]
        private GameObject objStarUpBtnFx;

        [SerializeField]
        private GameObject objLevelUpFx;
        [SerializeField]
        private GameObject objLevelUpFx2;

        [SerializeField]
        private GameObject objSkillNextStar;

        [SerializeField]
        private UIWrapContentMF gridModifier;
        [SerializeField]
        private ModifierEntryView[] modifierEntrys;

        [SerializeField]
        private UIPanel panelDetail;

        [SerializeField]
        private GameObject objCrewStatIcons;

        /// <summary>
        /// Ship model instance currently shown under modelRoot; UpdatePrefab destroys it before
        /// creating the next one, so this field holds at most one built model.
        /// </summary>
        private GameObject model3D;

        /// <summary>
        /// Typed access to the base view model; the cast throws if the base view model holds a
        /// different type.
        /// </summary>
        public PanelBsDetailVM viewModel
        {
            get { return (PanelBsDetailVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            // Both level-up effects start hidden so that the off-then-on toggle in LevelUp is what
            // makes them appear.
            objLevelUpFx.SetActive(false);
            objLevelUpFx2.SetActive(false);

            Bind<PanelBsDetailVM, string>(lblName, viewModel, vm => vm.name, true);
            Bind<PanelBsDetailVM, string>(lblLevel, viewModel, vm => vm.level, true);
            Bind<PanelBsDetailVM, string>(lblShardCount, viewModel, vm => vm.shardCount, true);
            Bind<PanelBsDetailVM, string>(lblStatNames, viewModel, vm => vm.statNames, true);
            Bind<PanelBsDetailVM, string>(lblStatValues, viewModel, vm => vm.statValues, true);
            Bind<PanelBsDetailVM, string>(lblShipDesc, viewModel, vm => vm.shipDesc, true);
            Bind<PanelBsDetailVM, string>(lblCrewName, viewModel, vm => vm.crewName, true);
            Bind<PanelBsDetailVM, string>(lblCrewButtonText, viewModel, vm => vm.crewButtonText, true);
            Bind<PanelBsDetailVM, string>(lblCrewStatValues, viewModel, vm => vm.crewStatValues, true);
            Bind<PanelBsDetailVM, string>(lblCrewStatNames, viewModel, vm => vm.crewStatNames, true);
            Bind<PanelBsDetailVM, string>(sptIcon, viewModel, vm => vm.icon);
            Bind<PanelBsDetailVM, string>(sptStar, viewModel, vm => vm.star);
            Bind<PanelBsDetailVM, string>(lblCrewAp, viewModel, vm => vm.ap, true);
            // evolveProgress only reaches the fill bar through a callback, so it is applied once
            // by hand right after binding; the other callback bindings get the same initial call
            // near the end of Start.
            Bind<PanelBsDetailVM, float>(viewModel, vm => vm.evolveProgress, UpdateEvolveProgress);
            UpdateEvolveProgress();
            Bind<PanelBsDetailVM, string>(sptShardIcon, viewModel, vm => vm.shardIcon);
            Bind<PanelBsDetailVM, string>(sptCrewStar, viewModel, vm => vm.crewStar);

            Bind(btnClose, viewModel.Close);
            Bind(btnEvolve, viewModel.Evolve);
            Bind(btnLevelUp, viewModel.LevelUp);
            Bind(btnAddShard, viewModel.AddShard);
            // Both crew buttons run the same command and further down share the canAssignCrew
            // visibility.
            Bind(btnChangeCrew, viewModel.ChangeCrew);
            Bind(btnChangeCrew2, viewModel.ChangeCrew);
            Bind(btnLeft, viewModel.Left);   
            Bind(btnRight, viewModel.Right);

            // Each tab button resets the scroll position of panelDetail, so a newly selected tab
            // does not open scrolled to where the previous tab left it.
            Bind(btnCrewTab, ResetPanelDetail);
            Bind(btnEquipmentTab, ResetPanelDetail);
            Bind(btnModifierTab, ResetPanelDetail);

            // The modifier tab carries two handlers: the scroll reset above and the view model's
            // OnModifierTab.
            Bind(btnModifierTab, viewModel.OnModifierTab);

            Bind(btnStatTab, ResetPanelDetail);

            Bind<PanelBsDetailVM, string[]>(viewModel, vm => vm.skillNames, UpdateSkillNames);
            Bind<PanelBsDetailVM, string[]>(viewModel, vm => vm.skillDescs, UpdateSkillDescs);
            Bind<PanelBsDetailVM, string>(viewModel, vm => vm.prefab, UpdatePrefab);
            Bind<PanelBsDetailVM, string>(viewModel, vm => vm.crewIcon, UpdateCrew);
            Bind<PanelBsDetailVM, bool>(viewModel, vm => vm.displayModel, DisplayModel);
            Bind<PanelBsDetailVM, ThingIconVM.Parameters[]>(viewModel, vm => vm.reqVms, UpdateReq);
            Bind<PanelBsDetailVM, ModifierEntryVM.Parameters[]>(viewModel, vm => vm.modifierVms, UpdateModifier);
            // canEvolve and canLevelUp each drive both the button's enabled state and a matching
            // effect object, so the effect is shown only while that action is possible.
            BindEnable<PanelBsDetailVM, bool>(btnEvolve, viewModel, vm => vm.canEvolve);
            BindEnable<PanelBsDetailVM, bool>(btnLevelUp, viewModel, vm => vm.canLevelUp);

            Bind<PanelBsDetailVM, bool>(objHighlightCrew, viewModel, vm => vm.highlightCrew);
            Bind<PanelBsDetailVM, bool>(objHighlightUpgrade, viewModel, vm => vm.highlightUpgrade);
            Bind<PanelBsDetailVM, bool>(objHighlightExtension, viewModel, vm => vm.highlightExtension);
            Bind<PanelBsDetailVM, bool>(btnChangeCrew.gameObject, viewModel, vm => vm.canAssignCrew);
            Bind<PanelBsDetailVM, bool>(btnChangeCrew2.gameObject, viewModel, vm => vm.canAssignCrew);
            Bind<PanelBsDetailVM, bool>(objLevelUpBtnFx, viewModel, vm => vm.canLevelUp);
            Bind<PanelBsDetailVM, bool>(objStarUpBtnFx, viewModel, vm => vm.canEvolve);

            Bind<PanelBsDetailVM, bool>(objCrewStatIcons, viewModel, vm => vm.crewEquipped);

            // star is bound twice: as the sptStar sprite name above and as the trigger for
            // refreshing the two-part star display.
            Bind<PanelBsDetailVM, string>(viewModel, vm => vm.star, UpdateStars);
            // levelUp and crewUpdated are not displayed; their changes act as signals that replay
            // effects or switch tabs.
            Bind<PanelBsDetailVM, bool>(viewModel, vm => vm.levelUp, LevelUp);

            Bind<PanelBsDetailVM, bool>(viewModel, vm => vm.crewUpdated, CrewUpdated);

            // Callback bindings are applied once here so the skill labels, model, crew, stars,
            // grids and model visibility reflect the view model without waiting for a later change
            // notification.
            UpdateSkillNames();
            UpdateSkillDescs();
            UpdatePrefab();
            UpdateCrew();
            UpdateStars();
            UpdateReq();
            UpdateModifier();
            DisplayModel();

            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn);
        }

        /// <summary>
        /// Copies the first two entries of starSprites into the first two star sprites, so both
        /// arrays need at least two elements. The object for the next star's skill is hidden once
        /// isStarMax is true.
        /// </summary>
        private void UpdateStars()
        {
            sptStars[0].spriteName = viewModel.starSprites[0];
            sptStars[1].spriteName = viewModel.starSprites[1];

            objSkillNextStar.SetActive(!viewModel.isStarMax);
        }

        /// <summary>
        /// Switching each effect off before on restarts it even when it is still active from an
        /// earlier level-up, so repeated level-ups replay it. The stat tab is then selected by
        /// sending it the OnClick message a click would send.
        /// </summary>
        private void LevelUp()
        {
            objLevelUpFx2.SetActive(false);
            objLevelUpFx2.SetActive(true);
            objLevelUpFx.SetActive(false);
            objLevelUpFx.SetActive(true);
            btnStatTab.SendMessage("OnClick");
        }

        /// <summary>
        /// Points the modifier grid at UpdateModifierEntry, sets its index range from the data
        /// length and forces the visible items to rebuild. For 3 modifiers the range is 0 to 2; for
        /// none maxIndex becomes -1, below minIndex, so no entry gets content.
        /// </summary>
        private void UpdateModifier()
        {
            gridModifier.onInitializeItem = UpdateModifierEntry;
            gridModifier.minIndex = 0;
            gridModifier.maxIndex = viewModel.modifierVms.Length - 1;
            gridModifier.ForceResetContent();
        }

        /// <summary>
        /// wrapIndex selects the pooled entry view and realIndex the data element; indices outside
        /// the current range are ignored so pooled entries scrolled past either end of the data are
        /// not filled. modifierEntrys needs an element for each pooled slot the grid reports.
        /// </summary>
        private void UpdateModifierEntry(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= gridModifier.minIndex && realIndex <= gridModifier.maxIndex)
            {
                modifierEntrys[wrapIndex].viewModel.UpdateContent(viewModel.modifierVms[realIndex]);
            }
        }

        /// <summary>
        /// Same grid pattern as UpdateModifier for the requirement icons; an empty reqVms gives a
        /// range of 0 to -1 and no icon is filled.
        /// </summary>
        private void UpdateReq()
        {
            grid.onInitializeItem = UpdateIcon;
            grid.minIndex = 0;
            grid.maxIndex = viewModel.reqVms.Length - 1;
            grid.ForceResetContent();
        }

        /// <summary>
        /// Fills the pooled icon at wrapIndex with requirement realIndex, skipping indices outside
        /// the range set in UpdateReq.
        /// </summary>
        private void UpdateIcon(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= grid.minIndex && realIndex <= grid.maxIndex)
            {
                thingIcons[wrapIndex].viewModel.UpdateContent(viewModel.reqVms[realIndex]);
            }
        }

        /// <summary>
        /// evolveProgress is used directly as the sprite fill amount, which NGUI keeps between 0
        /// and 1, so 0.5 shows the bar half full.
        /// </summary>
        private void UpdateEvolveProgress()
        {
            sptEvolveProgress.fillAmount = viewModel.evolveProgress;
        }

        /// <summary>
        /// Writes one skill name per label; labels beyond the names array are cleared, so with 3
        /// labels and 2 names the third shows an empty string. Names beyond the label count are not
        /// shown.
        /// </summary>
        private void UpdateSkillNames()
        {
            for (int i = 0; i < lblSkillNames.Length; i++)
            {
                lblSkillNames[i].text = viewModel.skillNames.Length > i ? viewModel.skillNames[i] : string.Empty;
            }
        }

        /// <summary>
        /// Same rule as UpdateSkillNames, applied to the description labels.
        /// </summary>
        private void UpdateSkillDescs()
        {
            for (int i = 0; i < lblSkillDescs.Length; i++)
            {
                lblSkillDescs[i].text = viewModel.skillDescs.Length > i ? viewModel.skillDescs[i] : string.Empty;
            }
        }

        /// <summary>
        /// Replaces the displayed ship: the old instance is destroyed, then the prefab named by
        /// viewModel.prefab is loaded from 05_Prefabs/Ships, instantiated and placed under
        /// modelRoot. A prefab must exist at that path, because the loaded object is instantiated
        /// without a check.
        /// </summary>
        private void UpdatePrefab()
        {
            if (model3D != null)
            {
                // Destroy takes effect at the end of the frame, so the old model can still exist
                // alongside the new one for the rest of this frame.
                Destroy(model3D);
            }

            model3D = (GameObject)Instantiate(Resources.Load("05_Prefabs/Ships/" + viewModel.prefab));
            Helpers.SetParent(model3D.transform, modelRoot);
            // Only the first particle system and the first trail renderer found in the model are
            // switched off; any further ones keep running.
            ParticleSystem ps = model3D.GetComponentInChildren<ParticleSystem>();
            if (ps != null)
            {
                ps.gameObject.SetActive(false);
            }

            TrailRenderer tr = model3D.GetComponentInChildren<TrailRenderer>();
            if (tr != null)
            {
                tr.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// An empty crewIcon means no crew is shown: the crew star background, AP icon and AP label
        /// are hidden, while the icon sprite name is still set to the empty value.
        /// </summary>
        private void UpdateCrew()
        {
            sptCrewIcon.spriteName = viewModel.crewIcon;
            sptCrewStarBg.gameObject.SetActive(viewModel.crewIcon != string.Empty);
            sptAp.gameObject.SetActive(viewModel.crewIcon != string.Empty);
            lblCrewAp.gameObject.SetActive(viewModel.crewIcon != string.Empty);
        }

        /// <summary>
        /// Toggling modelRoot hides or shows whichever model sits under it, including one created
        /// later by UpdatePrefab.
        /// </summary>
        private void DisplayModel()
        {
            modelRoot.gameObject.SetActive(viewModel.displayModel);
        }

        /// <summary>
        /// Selects the crew tab through an OnClick message when the view model signals a crew
        /// change.
        /// </summary>
        private void CrewUpdated()
        {
            btnCrewTab.SendMessage("OnClick");
        }

        /// <summary>
        /// Returns the scrolling detail panel to its start. The spring is disabled first so a
        /// running spring animation cannot pull the panel away after the reset; position and clip
        /// offset are zeroed together because the scroll view moves the panel and shifts the clip
        /// offset in opposite directions, and resetting only one would misalign the content with
        /// the clip area.
        /// </summary>
        private void ResetPanelDetail()
        {
            panelDetail.GetComponent<UIScrollView>().DisableSpring();
            panelDetail.transform.localPosition = Vector3.zero;
            panelDetail.clipOffset = Vector2.zero;
        }
    }
}
