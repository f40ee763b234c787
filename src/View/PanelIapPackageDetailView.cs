/*
 * Detail popup for one purchase package. The title, discount, gem, time limit, bonus and gem
 * background are bound to PanelIapPackageDetailVM. Close plays the cancel sound and calls
 * FadeOutNClose. The item list is shown in a recycling grid whose index range is set from the
 * model's item count. The grid calls UpdateIapItemEntry to refill a reused entry view with the
 * item at that position. The panel fades in once setup is done.
 */
using UnityEngine;
using ViewModel;
using System.Collections.Generic;

namespace View
{
    [ViewAttribute(@"05_Prefabs/UI/Iap/panel iap package detail")]
    public class PanelIapPackageDetailView : UIView
    {
        [SerializeField]
        UILabel lblTitle;
        [SerializeField]
        UILabel lblDiscount;
        [SerializeField]
        UILabel lblGem;
        [SerializeField]
        UILabel lblTimeLimit;
        [SerializeField]
        UILabel lblBonus;
        [SerializeField]
        UIButton btnClose;
        [SerializeField]
        UISprite sptGemBg;
        [SerializeField]
        UIWrapContentMF gridDetail;
        /// <summary>
        /// Entry views are picked by wrapIndex, so the list must line up with the grid's children,
        /// and each entry must already have a view model.
        /// </summary>
        [SerializeField]
        List<IapItemEntryView> iapItemEntryViewList;

        public new PanelIapPackageDetailVM viewModel
        {
            get { return (PanelIapPackageDetailVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind<PanelIapPackageDetailVM, string>(lblTitle, viewModel, vm => vm.title, true);
            Bind<PanelIapPackageDetailVM, string>(lblDiscount, viewModel, vm => vm.discount, true);
            Bind<PanelIapPackageDetailVM, string>(lblGem, viewModel, vm => vm.gem, true);
            Bind<PanelIapPackageDetailVM, string>(lblTimeLimit, viewModel, vm => vm.timeLimit, true);
            Bind<PanelIapPackageDetailVM, string>(lblBonus, viewModel, vm => vm.bonus, true);
            Bind<PanelIapPackageDetailVM, string>(sptGemBg, viewModel, vm => vm.gemBg);
            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");

            gridDetail.onInitializeItem = UpdateIapItemEntry;
            gridDetail.minIndex = 0;
            // The range is taken once from the list size here. With 5 items it spans 0 to 4. Items
            // added later are not covered.
            gridDetail.maxIndex = viewModel.iapItemEntries.Count - 1;

            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn);
        }

        /// <summary>
        /// Only positions inside 0..maxIndex are filled. For example, realIndex 5 with maxIndex 4
        /// leaves the entry as it was.
        /// </summary>
        void UpdateIapItemEntry(GameObject go, int wrapIndex, int realIndex)
        {
            bool shouldBeShown = (realIndex >= gridDetail.minIndex) && (realIndex <= gridDetail.maxIndex);
            if (shouldBeShown)
            {
                iapItemEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.iapItemEntries[realIndex]);
            }
        }
    }
}
