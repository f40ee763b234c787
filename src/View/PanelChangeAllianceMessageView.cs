#pragma warning disable 0649
using UnityEngine;
using ViewModel;

namespace View
{
	/// <summary>
	/// 改公佈欄面板
	/// </summary>
	[View("05_Prefabs/UI/Alliance/panel change alliance message")]
	public class PanelChangeAllianceMessageView : UIView
	{
		/// <summary>
		/// 視圖數據
		/// </summary>
		public new ViewModel.PanelChangeAllianceMessageVM viewModel
		{
			get { return (ViewModel.PanelChangeAllianceMessageVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		/// <summary>
		/// 公佈欄
		/// </summary>
		[SerializeField]
		private UILabel lblMessage;

		/// <summary>
		/// 改公佈欄按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnChange;

		/// <summary>
		/// 關閉按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnClose;

		/// <summary>
		/// 公佈欄輸入框
		/// </summary>
		[SerializeField]
		private UIInput input;

		/// <summary>
		/// 開始
		/// </summary>
		protected override void Start()
		{
			base.Start();

			Bind(lblMessage, viewModel, vm => vm.message);

			Bind(btnChange, () => viewModel.Change(), "07_sfx/sfx generic click");
			Bind(btnClose, () => viewModel.Close(), "07_sfx/sfx generic click");
			// Every edit to the input goes through MessageChanged, so the view model holds the
			// trimmed text, not the raw input.
			Bind(input, "onChange", () => MessageChanged());

			// Order matters: the view model's message is copied into the input first, so the handler
			// reads it back, then the label is redrawn to show it.
			input.value = viewModel.message;
			MessageChanged();
			input.UpdateLabel();
		}
		
		/// <summary>
		/// 公佈欄改變
		/// </summary>
		private void MessageChanged()
		{
			// Leading and trailing whitespace is dropped; all-blank input becomes an empty
			// message.
			var text = input.value.Trim();
			viewModel.message = text;
		}
	}
}
