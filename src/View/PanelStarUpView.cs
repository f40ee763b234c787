/*
 * Shows a level-up result panel: a title, an OK button that closes it, a scrolling list of stat
 * entries and two item icons. Start binds the title and button, limits the stat grid to the view
 * model's entries, fades the panel in and shows the effect object half a second later. The grid
 * pulls each visible row through UpdateStatEntry. The two icons are filled once, on the first
 * Update after Start.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;


namespace View
{
    /// <summary>
    /// Level up panel
    /// </summary>
    [ViewAttribute("05_Prefabs/UI/Farm/panel star up")]
    public class PanelStarUpView : UIView
    {
        [SerializeField]
        private UILabel lblTitle;
        [SerializeField]
        private UIButton btnOk;

        [SerializeField]
        private UIWrapContentMF gridStat;

        /// <summary>
        /// Indexed by the grid's wrapIndex, so it needs one view for each reusable child of
        /// gridStat.
        /// </summary>
        [SerializeField]
        private List<StatEntryView> statEntryViewList;

        [SerializeField]
        private UIWrapContentMF gridIcons;

        /// <summary>
        /// Must hold at least two views, because UpdateIconOnce fills indices 0 and 1.
        /// </summary>
        [SerializeField]
        private List<ThingIconView> thingIcons;

        [SerializeField]
        private GameObject objEffect;


        /// <summary>
        /// Set on the first Update so the icons are filled only once.
        /// </summary>
        private bool updated;

        public ViewModel.PanelStarUpVM viewModel
        {
            get
            {
                return base.viewModel as ViewModel.PanelStarUpVM;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();

            //Bind binds text in the View to the model.
            Bind(lblTitle, viewModel, vm => vm.title, true);
            
            Bind(btnOk, viewModel.Close, "07_sfx/sfx generic click");

            this.gridStat.onInitializeItem = this.UpdateStatEntry;
            this.gridStat.minIndex = 0;
            // With 5 stat entries the range is 0..4. With none it becomes -1, so no row passes the
            // check in UpdateStatEntry.
            this.gridStat.maxIndex = this.viewModel.statEntrys.Length - 1;

            this.transform.localPosition = new Vector3(0, 0, -2000);
            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f, null);

            // The effect starts hidden. Invoke finds StartEffect by its string name, so renaming
            // that method stops the effect without a compile error.
            this.objEffect.SetActive(false);
            this.Invoke("StartEffect", 0.5f);
        }

        private void UpdateIconOnce()
        {
            if (!this.updated)
            {
                this.updated = true;
                // Both lists must have at least two entries, or this throws on the first frame.
                thingIcons[0].viewModel.UpdateContent(this.viewModel.thingIcons[0]);
                thingIcons[1].viewModel.UpdateContent(this.viewModel.thingIcons[1]);
            }
        }


        private void Update()
        {
            UpdateIconOnce();
        }

        private void StartEffect()
        {
            this.objEffect.SetActive(true);
        }

        private void UpdateStatEntry(GameObject go, int wrapIndex, int realIndex)
        {
            // Positions outside minIndex..maxIndex, such as realIndex 5 when maxIndex is 4, are
            // skipped and keep their old content.
            if (realIndex >= this.gridStat.minIndex && realIndex <= this.gridStat.maxIndex)
            {
                statEntryViewList[wrapIndex].viewModel.UpdateContent(this.viewModel.statEntrys[realIndex]);
            }
        }
    }

}
