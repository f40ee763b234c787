/*
 * Shows a VIP level-up panel whose labels and OK button are bound to its view model in Start. A
 * wrapping grid recycles a fixed list of row views, and its callback fills each row from the view
 * model's stat entry at the row's real index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace View
{
    using ViewModel;

    [View("05_Prefabs/UI/Player/panel vip up")]
    public class PanelVipUpView : UIView
    {

        [SerializeField]
        UILabel lblTitle;

        [SerializeField]
        UILabel lblVipFrom;

        [SerializeField]
        UILabel lblVipNow;

        [SerializeField]
        UIButton btnOk;

        [SerializeField]
        UIWrapContentMF grid;

        [SerializeField]
        List<StatEntryView> statEntries;

        public new PanelVipUpVM viewModel
        {
            get { return (PanelVipUpVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            Bind(lblTitle, viewModel, vm => vm.title, true);
            Bind(lblVipFrom, viewModel, vm => vm.vipFrom, true);
            Bind(lblVipNow, viewModel, vm => vm.vipNow, true);
            Bind(btnOk, viewModel.FadeOutNClose, "07_sfx/sfx generic click");

            grid.onInitializeItem = UpdateIapItemEntry;
            grid.minIndex = 0;
            // With no stat entries maxIndex is -1, so the callback's range check rejects every
            // index.
            grid.maxIndex = viewModel.statEntries.Count - 1;
            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f, null);
        }

        void UpdateIapItemEntry(GameObject go, int wrapIndex, int realIndex)
        {
            if(realIndex >= grid.minIndex && realIndex <= grid.maxIndex)
            {
                // wrapIndex selects the recycled row view in statEntries, while realIndex selects
                // the data entry.
                statEntries[wrapIndex].viewModel.UpdateContent(viewModel.statEntries[realIndex]);
            }
        }
    }
}
