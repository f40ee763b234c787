/*
 * Shows the panel that offers to join or create an alliance. Its three buttons call the view
 * model's CreateAlliance, Close and Join, each bound with the same click resource path. The view
 * keeps no state of its own; every action is decided by PanelJoinOrCreateAllianceVM.
 */
#pragma warning disable 0649
using UnityEngine;
using ViewModel;

namespace View
{
	/// <summary>
	/// UI面板 加入或創建聯盟
	/// </summary>
	[View("05_Prefabs/UI/Alliance/panel join or create alliance")]
	public class PanelJoinOrCreateAllianceView : UIView
	{
		/// <summary>
		/// 視圖數據
		/// </summary>
		public new ViewModel.PanelJoinOrCreateAllianceVM viewModel
		{
			get { return (ViewModel.PanelJoinOrCreateAllianceVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		/// <summary>
		/// 創建聯盟按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnCreate;

		/// <summary>
		/// 關閉按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnClose;

		/// <summary>
		/// 加入聯盟按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnJoin;

		/// <summary>
		/// 開始
		/// </summary>
		protected override void Start()
		{
			base.Start();

			Bind(btnCreate, () => viewModel.CreateAlliance(), "07_sfx/sfx generic click");
			Bind(btnClose, () => viewModel.Close(), "07_sfx/sfx generic click");
			Bind(btnJoin, () => viewModel.Join(), "07_sfx/sfx generic click");
		}
	}

}
