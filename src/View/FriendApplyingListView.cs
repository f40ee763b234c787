/*
 * Shows the view model's friendPlayerInfoVMList in a scrolling list that reuses a fixed set of
 * FriendPlayerInfoView rows. Start sets the list range and registers UpdateFriendPlayerInfo, which
 * UIWrapContentMF calls whenever a row is moved to a new list position.
 */
namespace View
{
	using System.Collections.Generic;

	using ViewModel;

	using UnityEngine;

	[View("05_Prefabs/UI/Friend/panel friend applying list")]
	public class FriendApplyingListView : UIView 
	{
		[SerializeField] private UIWrapContentMF wrapContent;
		[SerializeField] private List<FriendPlayerInfoView> friendPlayerInfoViewList;

		public FriendApplyingListVM viewModel
		{
			get { return (FriendApplyingListVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();

			wrapContent.onInitializeItem = UpdateFriendPlayerInfo;
			wrapContent.minIndex = 0;
			// With an empty list maxIndex becomes -1, so no realIndex passes the range check and
			// no row is filled.
			wrapContent.maxIndex = viewModel.friendPlayerInfoVMList.Count - 1;
		}

		void UpdateFriendPlayerInfo(GameObject go, int wrapIndex, int realIndex)
		{
			var wrapContentEnable = (realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex);

			if (wrapContentEnable)
			{
				friendPlayerInfoViewList[wrapIndex].ChangeVM(viewModel.friendPlayerInfoVMList[realIndex]);
			}
		}
	}
}
