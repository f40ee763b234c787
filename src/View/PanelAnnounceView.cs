/*
 * Lists announcements in a recycling wrap content, filling each reused row view with the
 * announcement at its real index. The index range comes from the view model's list. It is reset
 * and the rows are redrawn whenever the view model raises onUpdated. A notice object is shown only
 * while the list is empty.
 */
using UnityEngine;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace View
{
	[View("05_Prefabs/UI/Global/Panel Announce")]
	public class PanelAnnounceView : UIView
	{
		[SerializeField] private UIButton btnBack = null;
		[SerializeField] private UIButton btnUpdate = null;

		[SerializeField] private UIWrapContentMF wrapContent = null;
		[SerializeField] private List<AnnounceContentView> announceContentViewList = null;
		[SerializeField] private GameObject notice = null;

		public new ViewModel.PanelAnnounceVM viewModel
		{
			get { return (ViewModel.PanelAnnounceVM)base.viewModel;  }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();

			Bind(btnBack, viewModel.Back, "07_sfx/sfx generic click");
			Bind(btnUpdate, viewModel.Update, "07_sfx/sfx generic click");

			wrapContent.onInitializeItem = UpdateBtnIcon;
			wrapContent.minIndex = 0;
			// An empty list gives maxIndex -1, below minIndex, so no row passes the range check in
			// UpdateBtnIcon.
			wrapContent.maxIndex = viewModel.announceContentVMList.Count - 1;

			viewModel.onUpdated += OnContentUpdated;

			notice.SetActive(viewModel.announceContentVMList.Count == 0);
		}

		void Update()
		{

		}

		private void UpdateBtnIcon(GameObject go, int wrapIndex, int realIndex)
		{
			// wrapIndex picks the pooled row view and realIndex picks the announcement. Indexes
			// outside the list leave the row untouched.
			if (realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex)
			{
				announceContentViewList[wrapIndex].ChangeVM(viewModel.announceContentVMList[realIndex]);
			}
		}

		private void OnContentUpdated()
		{
			wrapContent.minIndex = 0;
			wrapContent.maxIndex = viewModel.announceContentVMList.Count - 1;
			// Forcing a reset makes the pooled rows refill against the new range instead of
			// keeping stale entries.
			wrapContent.ForceResetContent();
			notice.SetActive(viewModel.announceContentVMList.Count == 0);
		}
	}
}
