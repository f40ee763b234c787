/*
 * Lists social-network accounts in a recycled scroll list. Unlike the server list, each pooled
 * SnaAccountView keeps its own view model, and new content is pushed into it with UpdateContent
 * rather than swapping the model. Accounts come from an array, so the valid range is 0 to Length
 * minus 1. An empty array gives -1, and no slot is filled.
 */
using UnityEngine;
using System.Collections.Generic;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Login/select sna account")]
    public class SelectSnaAccountView : UIView
    {
        #region SerializedFields

        [SerializeField] private UIButton btnCancel;
        [SerializeField] private UIWrapContentMF wrapContent;
        [SerializeField] private List<SnaAccountView> snaAccountViewList;

        #endregion

        #region Properties

        public SelectSnaAccountVM viewModel
        {
            get { return (SelectSnaAccountVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion

        #region Unity Methods

        protected override void Start()
        {
            base.Start();

            Bind (btnCancel, viewModel.Cancel, "07_sfx/sfx generic click");
            wrapContent.onInitializeItem = UpdateSnaAccount;
            wrapContent.minIndex = 0;
            wrapContent.maxIndex = viewModel.snaAccounts.Length - 1;
        }

        /// <summary>
        /// snaAccountViewList is indexed by pool slot, so it needs one entry for each wrapped
        /// child, and each entry must already have a view model.
        /// </summary>
        private void UpdateSnaAccount(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex)
            {
                snaAccountViewList [wrapIndex].viewModel.UpdateContent (viewModel.snaAccounts [realIndex]);
            }
        }


        #endregion
    }
}
