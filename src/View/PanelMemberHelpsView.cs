/*
 * Shows an alliance member-help panel from a PanelMemberHelpsVM. Labels, sprites, the close and
 * help-all buttons and an empty-list object are bound to view-model members. The rows appear in a
 * wrap-content table that reuses a fixed list of row views, each filled from the row at its data
 * index. When memberHelpRows changes, the table's index range is reset and its content rebuilt,
 * and the player icon is filled after a fixed-update wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Alliance/panel member helps")]
    public class PanelMemberHelpsView : UIView
    {
        #region Private Serialize Fields

        [SerializeField]
        private UILabel lblName;

        [SerializeField]
        private UILabel lblHelpReward;

        [SerializeField]
        private UILabel lblResetTime;

        [SerializeField]
        private UIButton btnClose;

        [SerializeField]
        private UIButton btnHelpAll;

        [SerializeField]
        private UISprite sptGradeIcon;

        [SerializeField]
        private UISprite sptHelpProgress;

        [SerializeField]
        private UIWrapContentMF table;

        [SerializeField]
        private List<MemberHelpRowView> memberHelpRowViewList;

        [SerializeField]
        private GameObject objNoOneNeedHelp;

        [SerializeField]
        private PlayerIconView icon;

        #endregion Private Serialize Fields

        #region Public Properties

        public new ViewModel.PanelMemberHelpsVM viewModel
        {
            get { return (ViewModel.PanelMemberHelpsVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion Public Properties

        #region Start / Update

        protected override void Start()
        {
            base.Start();

            Bind(lblName, viewModel, vm => vm.name);
            Bind(lblHelpReward, viewModel, vm => vm.helpReward);
            Bind(lblResetTime, viewModel, vm => vm.resetTime);
            Bind(sptGradeIcon, viewModel, vm => vm.gradeIcon);
            Bind(sptHelpProgress, viewModel, vm => vm.helpProgress);
            Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            Bind(btnHelpAll, viewModel.HelpAll, "07_sfx/sfx generic click");
            BindEnable(btnHelpAll, viewModel, vm => vm.canBuildAll);
            Bind(objNoOneNeedHelp, viewModel, vm => vm.noOneNeedHelp);

            Bind(viewModel, vm => vm.memberHelpRows, UpdateHelpRows);

            table.onInitializeItem = UpdateMemberHelpRow;
            table.minIndex = 0;
            // maxIndex is the last valid data index: 4 rows give 4 - 1 = 3, and an empty list
            // gives -1, so no index passes the check in UpdateMemberHelpRow.
            table.maxIndex = viewModel.memberHelpRows.Count - 1;

            StartCoroutine(UpdateIconDelayed());
        }

        #endregion Start / Update

        #region Update UI

        private void UpdateHelpRows()
        {
            // The range is updated before the rebuild so the bounds check in UpdateMemberHelpRow
            // sees the new row count.
            table.maxIndex = viewModel.memberHelpRows.Count - 1;
            table.ForceResetContent();
        }

        /// <summary>
        /// wrapIndex picks the reused row view and realIndex picks the data row; indices outside
        /// minIndex..maxIndex are ignored.
        /// </summary>
        private void UpdateMemberHelpRow(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= table.minIndex && realIndex <= table.maxIndex)
            {
                memberHelpRowViewList[wrapIndex].viewModel.UpdateContent(viewModel.memberHelpRows[realIndex]);
            }
        }

        private IEnumerator UpdateIconDelayed()
        {
            // Waits one fixed-update step before filling the icon instead of doing it inside
            // Start.
            yield return new WaitForFixedUpdate();
            UpdateIcon();
        }

        private void UpdateIcon()
        {
            icon.viewModel.UpdateContent(viewModel.iconParam);
        }

        #endregion Update UI
    }
}
