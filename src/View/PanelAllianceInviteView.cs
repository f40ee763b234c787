/*
 * Shows the invite panel: a name label, close and search buttons, and a recycling list whose
 * pooled ItemAlliancePlayerView rows are filled from the playerList array by index. The list
 * bounds are set only in Start, from playerList's length.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
    using ViewModel;

    [View("05_Prefabs/UI/Alliance/panel alliance invite")]
    public class PanelAllianceInviteView : UIView {

        #region Variables
        [SerializeField] private UILabel lblName = null;
        [SerializeField] private UIButton btnClose = null;
        [SerializeField] private UIButton btnSearch = null;
        [SerializeField] private UIWrapContentMF wrapContent = null;
        [SerializeField] private List<ItemAlliancePlayerView> playerViewList=null;
        #endregion

        #region Properties
        public PanelAllianceInviteVM viewModel
        {
            get { return (PanelAllianceInviteVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        #endregion

        protected override void Start()
        {
            base.Start();
            this.Bind<PanelAllianceInviteVM, string>(lblName, viewModel, vm => vm.name, true);
            this.Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            this.Bind(btnSearch, viewModel.Search, "07_sfx/sfx generic click");

            wrapContent.onInitializeItem = new UIWrapContentMF.OnInitializeItem(UpdatePlayerList);
            wrapContent.minIndex = 0;
            // With 20 players the valid range is 0 to 19. An empty list gives -1, so no index
            // passes the check in UpdatePlayerList.
            wrapContent.maxIndex = viewModel.playerList.Length - 1;
        }
        void UpdatePlayerList(GameObject go, int wrapIndex, int realIndex)
        {
            bool isValid = realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex;
            if (isValid)
            {
                // wrapIndex indexes playerViewList directly, so the list needs one view for each
                // pooled child.
                playerViewList[wrapIndex].viewModel.UpdateContent(viewModel.playerList[realIndex]);
            }
        }
        
    }
}
