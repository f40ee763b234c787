#pragma warning disable 0649
using UnityEngine;
using ViewModel;

namespace View
{
	/// <summary>
	/// 寫留言條面板
	/// </summary>
	[View("05_Prefabs/UI/Alliance/panel create message")]
	public class PanelCreateMessageView : UIView
	{
		/// <summary>
		/// 視圖數據
		/// </summary>
		public new ViewModel.PanelCreateMessageVM viewModel
		{
			get { return (ViewModel.PanelCreateMessageVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		/// <summary>
		/// 標題
		/// </summary>
		[SerializeField]
		private UILabel lblTitle;

		/// <summary>
		/// 接收人
		/// </summary>
		[SerializeField]
		private UILabel lblTo;

		/// <summary>
		/// 留言條內容
		/// </summary>
		[SerializeField]
		private UILabel lblMessage;

		/// <summary>
		/// 發送按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnSemd;

		/// <summary>
		/// 關閉按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnClose;

		/// <summary>
		/// 標題輸入框
		/// </summary>
		[SerializeField]
		private UIInput inputTitle;
		
		/// <summary>
		/// 留言條輸入框
		/// </summary>
		[SerializeField]
		private UIInput inputMessage;

		/// <summary>
		/// 開始
		/// </summary>
		protected override void Start()
		{
			base.Start();
			
			Bind(lblTitle, viewModel, vm => vm.title);
			Bind(lblTo, viewModel, vm => vm.to);
			Bind(lblMessage, viewModel, vm => vm.message);
			
			Bind(btnSemd, () => viewModel.Semd(), "07_sfx/sfx generic click");
			Bind(btnClose, () => viewModel.Close(), "07_sfx/sfx generic click");
			// Title and message are tracked separately; each edit stores the trimmed text in the
			// view model.
			Bind(inputTitle, "onChange", () => TitleChanged());
			Bind(inputMessage, "onChange", () => MessageChanged());

			// Each input is loaded from the view model and its label redrawn before its handler
			// runs, so the handler keeps the view model's text; the title goes before the message.
			inputTitle.value = viewModel.title;
			inputTitle.UpdateLabel();
			TitleChanged();
			inputMessage.value = viewModel.message;
			inputMessage.UpdateLabel();
			MessageChanged();
		}
		
		/// <summary>
		/// 標題改變
		/// </summary>
		private void TitleChanged()
		{
			// All-blank titles become empty strings after trimming.
			var text = inputTitle.value.Trim();

			viewModel.title = text;
		}

		/// <summary>
		/// 留言條改變
		/// </summary>
		private void MessageChanged()
		{
			// The message is trimmed the same way; no length limit is applied here.
			var text = inputMessage.value.Trim();

			viewModel.message = text;
		}
	}
}
