/*
 * Shows the alliance member list in a recycling table. Pooled MemberRowView rows are filled from
 * memberRows by index as they come into view, and the table is reset whenever memberRows changes.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
    using ViewModel;

    [View("05_Prefabs/UI/Alliance/panel alliance members")]
    public class PanelAllianceMembersView : UIView {

        #region Variables
        [SerializeField] private UIButton btnClose = null;
        [SerializeField] private UIWrapContentMF table;
        [SerializeField] private List<MemberRowView> memberRowViewList=null;
        #endregion

        #region Properties
        public PanelAllianceMembersVM viewModel
        {
            get { return (PanelAllianceMembersVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        #endregion

        protected override void Start()
        {
            base.Start();
            Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            Bind<PanelAllianceMembersVM, MemberRowVM.Parameters[]>(viewModel, vm => vm.memberRows, ResetRows);

            table.onInitializeItem = new UIWrapContentMF.OnInitializeItem(UpdateMemberRow);
            table.minIndex = 0;
            // Only the bounds are set here, with no forced reset. When the array changes,
            // ResetRows updates maxIndex and resets the table, leaving minIndex at 0.
            table.maxIndex = viewModel.memberRows.Length - 1;
        }
        void ResetRows()
        {
            table.maxIndex = viewModel.memberRows.Length-1;
            table.ForceResetContent();
        }
        void UpdateMemberRow(GameObject go, int wrapIndex, int realIndex)
        {
            bool isValid = realIndex >= table.minIndex && realIndex <= table.maxIndex;
            if (isValid)
            {
                // wrapIndex picks the pooled row and realIndex picks the member. For example, 30
                // members give indices 0 to 29.
                memberRowViewList[wrapIndex].viewModel.UpdateContent(viewModel.memberRows[realIndex]);
            }
        }
        
    }
}
