/*
 * Offers a list of default languages in a wrap-content list that reuses the entry views in
 * selectDefaultLanguageEntryViewList. Each entry view is filled from the matching element of
 * selectDefaultLanguageEntrys. The cancel button closes the view model, and each entry binds its
 * own choose button.
 */
using System.Collections.Generic;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Alliance/select default Language")]
    public class SelectDefaultLanguageView : UIView
    {
        #region Private Serialize Fields

        [SerializeField]
        private UIButton btnCancel;

        [SerializeField]
        private UIWrapContentMF wrapContent;

        [SerializeField]
        private List<SelectDefaultLanguageEntryView> selectDefaultLanguageEntryViewList;

        #endregion Private Serialize Fields

        #region Public Properties

        public new ViewModel.SelectDefaultLanguageVM viewModel
        {
            get { return (ViewModel.SelectDefaultLanguageVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion Public Properties

        #region Start / Update

        protected override void Start()
        {
            base.Start();

            Bind(btnCancel, viewModel.Close, "07_sfx/sfx generic click");

            wrapContent.onInitializeItem = UpdateSelectDefaultLanguageEntry;
            wrapContent.minIndex = 0;
            // The range is set once in Start, so later changes to the array are not tracked; three
            // languages give indices 0..2.
            wrapContent.maxIndex = viewModel.selectDefaultLanguageEntrys.Length - 1;
        }

        #endregion Start / Update

        #region Update UI

        private void UpdateSelectDefaultLanguageEntry(GameObject go, int wrapIndex, int realIndex)
        {
            // A data index outside the range leaves the reused entry untouched.
            if (realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex)
            {
                selectDefaultLanguageEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.selectDefaultLanguageEntrys[realIndex]);
            }
        }

        #endregion Update UI
    }
}
