/*
 * Level-up panel that binds the title and the old and new level labels, wires the OK button to
 * fade out and close, and fills a recycling grid of stat rows from the view model's statEntries
 * list. The grid reuses a fixed pool of StatEntryView objects and calls UpdateIapItemEntry
 * whenever a pooled row is moved onto a data index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Player/panel lv up")]
    public class PanelLvUpView : UIView
    {
        public ViewModel.PanelLvUpVM viewModel
        {
            get { return (ViewModel.PanelLvUpVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField] UILabel lblTitle;
        [SerializeField] UILabel lblLvFrom;
        [SerializeField] UILabel lblLvNow;
        [SerializeField] UIButton btnOk;
        [SerializeField] UIWrapContentMF grid;
        [SerializeField] List<StatEntryView> statEntries;

        protected override void Start()
        {
            base.Start();

            Bind(lblTitle, viewModel, vm => vm.title, true);

            Bind(lblLvFrom, viewModel, vm => vm.lvFrom, true);
            Bind(lblLvNow, viewModel, vm => vm.lvNow, true);

            Bind(btnOk, viewModel.FadeOutNClose, "07_sfx/sfx generic click");

            // The grid's index range is set from the list length at Start: with 3 stats it is 0 to
            // 2, and an empty list gives maxIndex -1, so no row is ever filled.
            grid.onInitializeItem = new UIWrapContentMF.OnInitializeItem(UpdateIapItemEntry);
            grid.minIndex = 0;
            grid.maxIndex = viewModel.statEntries.Count - 1;

            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }

        void UpdateIapItemEntry(GameObject go, int wrapIndex, int realIndex)
        {
            // wrapIndex picks the pooled row view and realIndex picks the data item; indices
            // outside the range are skipped so the data list is never indexed out of bounds.
            bool valid = (realIndex >= grid.minIndex && realIndex <= grid.maxIndex);
            if (valid)
            {
                statEntries[wrapIndex].viewModel.UpdateContent(viewModel.statEntries[realIndex]);
            }
        }
    }
}
