#pragma warning disable 0649
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{
	/// <summary>
	/// 外交佈告欄面板
	/// </summary>
	[View("05_Prefabs/UI/Alliance/panel diplomacy board")]
	public class PanelDiplomacyBoardView : UIView
	{
		/// <summary>
		/// 視圖數據
		/// </summary>
		public new ViewModel.PanelDiplomacyBoardVM viewModel
		{
			get { return (ViewModel.PanelDiplomacyBoardVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		/// <summary>
		/// 輸入
		/// </summary>
		[SerializeField]
		private UILabel lblInput;

		/// <summary>
		/// 送出
		/// </summary>
		[SerializeField]
		private UILabel lblSend;

		/// <summary>
		/// 關閉按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnClose;

		/// <summary>
		/// 送出按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnSend;

		/// <summary>
		/// 布告欄內容滾動列表
		/// </summary>
		[SerializeField]
		private UIWrapContentMF table;

		/// <summary>
		/// ConversationRowView視圖清單
		/// </summary>
		[SerializeField]
		private List<ConversationRowView> conversationRowViewList;


		/// <summary>
		/// 開始
		/// </summary>
		protected override void Start()
		{
			base.Start();

			Bind(lblInput, viewModel, vm => vm.input);
			Bind(lblSend, viewModel, vm => vm.send);

			Bind(btnClose, () => viewModel.Close(), "07_sfx/sfx generic click");
			Bind(btnSend, () => viewModel.Send(), "07_sfx/sfx generic click");

			// The wrap list calls UpdateConversationRow whenever a pooled row is shown for a data
			// index.
			table.onInitializeItem = UpdateConversationRow;
			table.minIndex = 0;
			// The range is set once in Start from the current rows; an empty array gives maxIndex
			// -1, so no index is in range.
			table.maxIndex = viewModel.conversationRows.Length - 1;
		}

		/// <summary>
		/// 更新
		/// </summary>
		private void Update()
		{
			
		}

		/// <summary>
		/// 更新布告欄訊息列
		/// </summary>
		/// <param name="go">GameObject</param>
		/// <param name="wrapIndex">wrapIndex</param>
		/// <param name="realIndex">realIndex</param>
		private void UpdateConversationRow(GameObject go, int wrapIndex, int realIndex)
		{
			// Indices outside minIndex..maxIndex are skipped, so the array is never read past its
			// ends and out-of-range rows keep their old content.
			var isInside = (realIndex >= table.minIndex && realIndex <= table.maxIndex);
			if (isInside)
			{
				// wrapIndex picks the pooled row view and realIndex picks the data row; the list
				// must hold an entry for every wrap slot.
				conversationRowViewList[wrapIndex].viewModel.UpdateContent(viewModel.conversationRows[realIndex]);
			}
		}
	}
}
