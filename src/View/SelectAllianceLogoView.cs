/*
 * Lets the user pick an alliance logo from a base list and a crest list. The gem count and the
 * current base and crest sprites are bound to the SelectAllianceLogoVM, and the close, logo,
 * random and confirm buttons call its matching methods. Two independent wrap-content lists each
 * reuse their own row views, filled from baseRows or from crestRows. Each list must stay paired
 * with its own view list and data array, because the handlers index them separately.
 */
using System.Collections.Generic;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Alliance/select alliance logo")]
    public class SelectAllianceLogoView : UIView
    {
        #region Private Serialize Fields

        [SerializeField]
        private UILabel lblGem;

        [SerializeField]
        private UIButton btnClose;

        [SerializeField]
        private UIButton logo;

        [SerializeField]
        private UIButton btnRandom;

        [SerializeField]
        private UIButton btnConfirm;

        [SerializeField]
        private UISprite sptLogoBase;

        [SerializeField]
        private UISprite sptLogoCrest;

        [SerializeField]
        private UIWrapContentMF wrapContentBase;

        [SerializeField]
        private List<LogoRowView> baseViewList;

        [SerializeField]
        private UIWrapContentMF wrapContentCrest;

        [SerializeField]
        private List<LogoRowView> crestViewList;

        #endregion Private Serialize Fields

        #region Public Properties

        public new ViewModel.SelectAllianceLogoVM viewModel
        {
            get { return (ViewModel.SelectAllianceLogoVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion Public Properties

        #region Start / Update

        protected override void Start()
        {
            base.Start();

            Bind(lblGem, viewModel, vm => vm.gem);
            Bind(sptLogoBase, viewModel, vm => vm.logoBase);
            Bind(sptLogoCrest, viewModel, vm => vm.logoCrest);
            Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            Bind(logo, viewModel.Logo, "07_sfx/sfx generic click");
            Bind(btnRandom, viewModel.Random, "07_sfx/sfx generic click");
            Bind(btnConfirm, viewModel.Confirm, "07_sfx/sfx generic click");

            wrapContentBase.onInitializeItem = UpdateBaseEntry;
            wrapContentBase.minIndex = 0;
            // Each list's range comes from its own array: 12 base rows give 0..11 whatever the
            // crest count is, and an empty array gives -1.
            wrapContentBase.maxIndex = viewModel.baseRows.Length - 1;

            wrapContentCrest.onInitializeItem = UpdateCrestEntry;
            wrapContentCrest.minIndex = 0;
            wrapContentCrest.maxIndex = viewModel.crestRows.Length - 1;
        }

        #endregion Start / Update

        #region Update UI

        /// <summary>
        /// wrapIndex selects the reused base row view and realIndex the base data row; out-of-range
        /// indices are skipped.
        /// </summary>
        private void UpdateBaseEntry(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= wrapContentBase.minIndex && realIndex <= wrapContentBase.maxIndex)
            {
                baseViewList[wrapIndex].viewModel.UpdateContent(viewModel.baseRows[realIndex]);
            }
        }

        /// <summary>
        /// Works like UpdateBaseEntry, but against the crest wrap-content, views and rows.
        /// </summary>
        private void UpdateCrestEntry(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= wrapContentCrest.minIndex && realIndex <= wrapContentCrest.maxIndex)
            {
                crestViewList[wrapIndex].viewModel.UpdateContent(viewModel.crestRows[realIndex]);
            }
        }

        #endregion Update UI
    }
}
