#pragma warning disable 0649
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{
	/// <summary>
	/// 聯盟總覽面板
	/// </summary>
	[View("05_Prefabs/UI/Alliance/panel alliance")]
	public class PanelAllianceView : UIView
	{
		/// <summary>
		/// 視圖數據
		/// </summary>
		public new ViewModel.PanelAllianceVM viewModel
		{
			// The cast throws InvalidCastException if the base view model is a different type.
			get { return (ViewModel.PanelAllianceVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		/// <summary>
		/// 聯盟名稱
		/// </summary>
		[SerializeField]
		private UILabel lblName;

		/// <summary>
		/// 盟長
		/// </summary>
		[SerializeField]
		private UILabel lblAllianceLeader;

		/// <summary>
		/// 戰力
		/// </summary>
		[SerializeField]
		private UILabel lblMight;

		/// <summary>
		/// 成員
		/// </summary>
		[SerializeField]
		private UILabel lblMembers;

		/// <summary>
		/// 抬頭
		/// </summary>
		[SerializeField]
		private UILabel lblTitle;

		/// <summary>
		/// 公告
		/// </summary>
		[SerializeField]
		private UILabel lblPublicMessage;

		/// <summary>
		/// 公告抬頭
		/// </summary>
		[SerializeField]
		private UILabel lblPublicMessageTitle;

		/// <summary>
		/// 內部留言
		/// </summary>
		[SerializeField]
		private UILabel lblInternalMessage;

		/// <summary>
		/// 內部留言抬頭
		/// </summary>
		[SerializeField]
		private UILabel lblInternalMessageTitle;

		/// <summary>
		/// 聯盟點數
		/// </summary>
		[SerializeField]
		private UILabel lblClanPt;

		/// <summary>
		/// 關閉按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnClose;

		/// <summary>
		/// 外交佈告欄按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnDeplomacyBoard;

		/// <summary>
		/// 成員列表按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnMembers;

		/// <summary>
		/// 申請列表按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnApplication;

		/// <summary>
		/// 禮物等級按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnGiftLevel;

		/// <summary>
		/// 商店按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnShop;

		/// <summary>
		/// 紀錄按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnMessage;

		/// <summary>
		/// 管理按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnManageAlliance;

		/// <summary>
		/// 聯盟圖示視圖
		/// </summary>
		[SerializeField]
		private AllianceIconView iconView = null;

		/// <summary>
		/// 計數器視圖
		/// </summary>
		[SerializeField]
		private CounterView applicationCount;

		/// <summary>
		/// 開始
		/// </summary>
		protected override void Start()
		{
			base.Start();
			
			// Labels follow the view model, so text changes go through PanelAllianceVM rather than
			// being set on the labels here.
			Bind(lblName, viewModel, vm => vm.name);
			Bind(lblAllianceLeader, viewModel, vm => vm.allianceLeader);
			Bind(lblMight, viewModel, vm => vm.might);
			Bind(lblMembers, viewModel, vm => vm.members);
			Bind(lblPublicMessage, viewModel, vm => vm.publicMessage);
			Bind(lblPublicMessageTitle, viewModel, vm => vm.publicMessageTitle);
			Bind(lblInternalMessage, viewModel, vm => vm.internalMessage);
			Bind(lblInternalMessageTitle, viewModel, vm => vm.internalMessageTitle);
			Bind(lblClanPt, viewModel, vm => vm.clanPt);

			Bind(btnClose, () => viewModel.Close(), "07_sfx/sfx generic click");
			Bind(btnDeplomacyBoard, () => viewModel.DeplomacyBoard(), "07_sfx/sfx generic click");
			Bind(btnMembers, () => viewModel.Members(), "07_sfx/sfx generic click");
			Bind(btnApplication, () => viewModel.Application(), "07_sfx/sfx generic click");
			Bind(btnShop, () => viewModel.Shop(), "07_sfx/sfx generic click");
			Bind(btnMessage, () => viewModel.Message(), "07_sfx/sfx generic click");
			Bind(btnManageAlliance, () => viewModel.ManageAlliance(), "07_sfx/sfx generic click");
			
			// Both bindings rerun their update method each time the value changes after Start.
			Bind(viewModel, vm => vm.requestCount, UpdateRequestCount);
			Bind(viewModel, vm => vm.memberType, UpdateMemberType);

			// Called once directly so the application button's state is set from the current
			// member type, not only on a later change.
			UpdateMemberType();
			// The icon and the request count are deferred to coroutines rather than set inside
			// Start.
			StartCoroutine(UpdateIcon());
			StartCoroutine(UpdateRequestCountAsync());
		}

		/// <summary>
		/// 更新成員類別
		/// </summary>
		private void UpdateMemberType()
		{
			// Only a Leader can open the application list; every other member type sees the button
			// disabled.
			btnApplication.isEnabled = viewModel.memberType == Model.MemberType.Leader;
		}

		/// <summary>
		/// 更新申請數量(非同步)
		/// </summary>
		/// <returns>IEnumerator</returns>
		private IEnumerator UpdateRequestCountAsync()
		{
			// Waits for the next fixed-update step before writing to the counter's view model, so
			// the first count is not written during this Start.
			yield return new WaitForFixedUpdate();
			UpdateRequestCount();
		}

		/// <summary>
		/// 更新申請數量
		/// </summary>
		private void UpdateRequestCount()
		{
			// Copies the count as is; zero or any other value is passed straight to the counter
			// view.
			applicationCount.viewModel.countI = viewModel.requestCount;
		}

		/// <summary>
		/// 更新icon(非同步)
		/// </summary>
		/// <returns>IEnumerator</returns>
		private IEnumerator UpdateIcon()
		{
			// Same deferral as the request count: the icon's view model is filled after the next
			// fixed-update step, not during Start.
			yield return new WaitForFixedUpdate();
			//icon
			iconView.viewModel.UpdateContent(viewModel.iconParam);
		}
	}
}
