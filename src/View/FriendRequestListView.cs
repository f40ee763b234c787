/*
 * Displays a scrolling list of friend requests with a small, fixed pool of FriendPlayerInfoView
 * rows. A wrap-content component recycles the rows as the list scrolls. Each time a row comes into
 * view it is rebound to the view model item at its data index.
 */
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Friend/panel friend request list")]
    public class FriendRequestListView : UIView
    {
        [SerializeField]
        private UIWrapContentMF wrapContent;

        [SerializeField]
        private List<FriendPlayerInfoView> friendPlayerInfoViewList;

        public new FriendRequestListVM viewModel
        {
            get
            {
                return (FriendRequestListVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();

            // The index range is taken from the list count only once, here. With 5 items the range
            // is 0 to 4, and with an empty list maxIndex is -1, so no row is ever filled.
            wrapContent.onInitializeItem = UpdateFriendPlayerInfo;
            wrapContent.minIndex = 0;
            wrapContent.maxIndex = viewModel.friendPlayerInfoVMList.Count - 1;
        }

        void Update()
        {

        }

        /// <summary>
        /// wrapIndex picks the pooled row and realIndex picks the data item. The check skips rows
        /// scrolled past either end of the data.
        /// </summary>
        private void UpdateFriendPlayerInfo(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex)
            {
                friendPlayerInfoViewList[wrapIndex].ChangeVM(viewModel.friendPlayerInfoVMList[realIndex]);
            }
        }
    }
}
