/*
 * Lists alliance members to choose a leader from, using a wrap-content grid that reuses the row
 * views in selectMemberRowViewList. Start binds only the close button and sets the grid's data
 * range once from selectMemberRows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Alliance/panel select leader")]
    public class PanelSelectLeaderView : UIView
    {
        #region Private Serialize Fields

        [SerializeField]
        private UIButton btnClose;

        [SerializeField]
        private UIWrapContentMF grid;

        [SerializeField]
        private List<SelectMemberRowView> selectMemberRowViewList;

        #endregion Private Serialize Fields

        #region Public Properties

        public new ViewModel.PanelSelectLeaderVM viewModel
        {
            get { return (ViewModel.PanelSelectLeaderVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion Public Properties

        #region Start / Update

        protected override void Start()
        {
            base.Start();

            Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");

            grid.onInitializeItem = UpdateSelectMemberRow;
            grid.minIndex = 0;
            // For example, 6 rows give the range 0..5; an empty array gives maxIndex -1, so no row
            // is filled.
            grid.maxIndex = viewModel.selectMemberRows.Length - 1;
        }

        #endregion Start / Update

        #region Update UI

        private void UpdateSelectMemberRow(GameObject go, int wrapIndex, int realIndex)
        {
            // wrapIndex picks the reused row view and realIndex the member row; out-of-range
            // indices are skipped.
            if (realIndex >= grid.minIndex && realIndex <= grid.maxIndex)
            {
                selectMemberRowViewList[wrapIndex].viewModel.UpdateContent(viewModel.selectMemberRows[realIndex]);
            }
        }

        #endregion Update UI
    }
}
