/*
 * Lists pending alliance applications in a recycling grid. Each pooled PlayerInfoView is refilled
 * from the playerInfos array by index, and a placeholder appears when the array is empty.
 * UpdateAll runs at Start and whenever playerInfos changes.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
    using ViewModel;

    [View("05_Prefabs/UI/Alliance/panel alliance application")]
    public class PanelAllianceApplicationView : UIView {

        #region Variables
        [SerializeField] private UIButton btnClose = null;
        [SerializeField] private UIWrapContentMF grid = null;
        [SerializeField] private List<PlayerInfoView> playerInfoViewList = null;
        [SerializeField] private GameObject objNoMoreRequest;
        #endregion

        #region Properties
        public PanelAllianceApplicationVM viewModel
        {
            get { return (PanelAllianceApplicationVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        #endregion

        protected override void Start()
        {
            base.Start();
            this.Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            Bind<PanelAllianceApplicationVM, PlayerInfoVM.Parameters[]>(viewModel, vm => vm.playerInfos, UpdateAll);
            grid.onInitializeItem = new UIWrapContentMF.OnInitializeItem(UpdatePlayerInfo);
            this.UpdateAll();
        }

        private void UpdateAll()
        {
            this.objNoMoreRequest.SetActive(this.viewModel.playerInfos.Length == 0);
            // An empty array gives maxIndex -1, so no realIndex of 0 or more passes the check in
            // UpdatePlayerInfo.
            grid.maxIndex = viewModel.playerInfos.Length - 1;
            grid.ForceResetContent();
        }

        private void UpdatePlayerInfo(GameObject go, int wrapIndex, int realIndex) {
            bool isValid = realIndex >= this.grid.minIndex && realIndex <= this.grid.maxIndex;
            if (isValid)
            {
                // wrapIndex picks the pooled view and realIndex picks the data. For example,
                // pooled view 2 showing entry 12 gets playerInfos[12].
                this.playerInfoViewList[wrapIndex].viewModel.UpdateContent(this.viewModel.playerInfos[realIndex]);
            }
        }

    }
}
