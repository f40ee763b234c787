/*
 * VIP progress popup. The current level, the points and a fill bar are bound to PanelGetVipVM. A
 * recycling grid shows the accelerate rows: as the grid reuses a row object, UpdateRow refills the
 * matching row view from the model's accelerateRows entry.
 */
using UnityEngine;
using ViewModel;
using System.Collections.Generic;

namespace View
{
    [ViewAttribute(@"05_Prefabs/UI/Iap/panel get vip")]
    public class PanelGetVipView : UIView
    {
        [SerializeField]
        UIButton btnClose;
        [SerializeField]
        UIWrapContentMF grid;
        /// <summary>
        /// Indexed by the grid's wrapIndex, so its order must match the grid's child order.
        /// </summary>
        [SerializeField]
        List<AccelerateRowView> accelerateRowList;
        [SerializeField]
        UILabel lblVipCurrent;
        [SerializeField]
        UILabel lblVipPoints;
        [SerializeField]
        UISprite sptProgress;

        public new PanelGetVipVM viewModel
        {
            get { return (PanelGetVipVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            Bind<PanelGetVipVM, string>(lblVipCurrent, viewModel, vm => vm.vipCurrent, true);
            Bind<PanelGetVipVM, string>(lblVipPoints, viewModel, vm => vm.vipPoints, true);
            // The fill bar is refreshed on each change, and once directly so it starts at the
            // current value.
            Bind<PanelGetVipVM, float>(viewModel, vm => vm.fProgress, UpdateProgress);
            UpdateProgress();

            grid.onInitializeItem = UpdateRow;
            grid.minIndex = 0;
            // With an empty accelerateRows array, maxIndex becomes -1. No index then passes the
            // check in UpdateRow.
            grid.maxIndex = viewModel.accelerateRows.Length - 1;
        }

        void UpdateProgress()
        {
            sptProgress.fillAmount = viewModel.fProgress;
        }

        void UpdateRow(GameObject go, int wrapIndex, int realIndex)
        {
            // The grid can ask for positions outside the data range. Those leave the reused row
            // unchanged instead of indexing past the array.
            bool shouldBeShown = (realIndex >= grid.minIndex) && (realIndex <= grid.maxIndex);
            if (shouldBeShown)
            {
                accelerateRowList[wrapIndex].viewModel.UpdateContent(viewModel.accelerateRows[realIndex]);
            }
        }
    }
}
