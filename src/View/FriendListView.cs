/*
 * Shows friendPlayerInfoVMList in a scrolling list that reuses a fixed set of FriendPlayerInfoView
 * rows. Start gives UIWrapContentMF the index range and the UpdateFriendPlayerInfo callback, and
 * the wrap content then drives every row refresh as the list scrolls.
 */
namespace View
{
	using System.Collections.Generic;

	using ViewModel;
	using UnityEngine;

	[View("05_Prefabs/UI/Friend/panel friend list")]
	public class FriendListView : UIView 
	{
		[SerializeField] private UIWrapContentMF wrapContent;
		[SerializeField] private List<FriendPlayerInfoView> friendPlayerInfoViewList;

		public FriendListVM viewModel
		{
			get { return (FriendListVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();

			wrapContent.onInitializeItem = UpdateFriendPlayerInfo;
			wrapContent.minIndex = 0;
			wrapContent.maxIndex = viewModel.friendPlayerInfoVMList.Count - 1;
		}
		/// <summary>
		/// Update is called every frame, if the MonoBehaviour is enabled.
		/// </summary>
		void Update()
		{

		}

		void UpdateFriendPlayerInfo(GameObject go, int wrapIndex, int realIndex)
		{
			// Positions outside 0 to Count - 1 are ignored, so rows scrolled past either end keep
			// their previous content.
			var wrapContentEnable = (realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex);

			if (wrapContentEnable)
			{
				// wrapIndex picks which reused row object to fill and realIndex picks the list
				// entry, so one row view shows many entries over time.
				friendPlayerInfoViewList[wrapIndex].ChangeVM(viewModel.friendPlayerInfoVMList[realIndex]);
			}
		}
	}
}
