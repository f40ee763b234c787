#pragma warning disable 0649
using UnityEngine;
using ViewModel;

namespace View
{
	/// <summary>
	/// 改聯盟縮寫面板
	/// </summary>
	[View("05_Prefabs/UI/Alliance/panel change alliance tag")]
	public class PanelChangeAllianceTagView : UIView
	{
		/// <summary>
		/// 視圖數據
		/// </summary>
		public new ViewModel.PanelChangeAllianceTagVM viewModel
		{
			get { return (ViewModel.PanelChangeAllianceTagVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		/// <summary>
		/// 聯盟縮寫鑽石
		/// </summary>
		[SerializeField]
		private UILabel lblGem;

		/// <summary>
		/// 內容縮寫
		/// </summary>
		[SerializeField]
		private UILabel lblTag;

		/// <summary>
		/// 改縮寫按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnChange;

		/// <summary>
		/// 關閉按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnClose;

		/// <summary>
		/// 縮寫輸入框
		/// </summary>
		[SerializeField]
		private UIInput inputTag;

		/// <summary>
		/// 縮寫確認圖
		/// </summary>
		[SerializeField]
		private UISprite sptTagOk;

		/// <summary>
		/// 開始
		/// </summary>
		protected override void Start()
		{
			base.Start();

			Bind(lblGem, viewModel, vm => vm.gem);
			Bind(lblTag, viewModel, vm => vm.tag);

			Bind(btnChange, () => viewModel.Change(), "07_sfx/sfx generic click");
			Bind(btnClose, () => viewModel.Close(), "07_sfx/sfx generic click");
			// Every edit is trimmed and checked against the tag length rule.
			Bind(inputTag, "onChange", () => TagChanged());

			// The input is loaded with the view model's tag before the handler runs and its label is
			// redrawn.
			inputTag.value = viewModel.tag;
			TagChanged();
			inputTag.UpdateLabel();
		}
		
		/// <summary>
		/// 縮寫改變
		/// </summary>
		private void TagChanged()
		{
			var text = inputTag.value.Trim();
			// The tick shows only for exactly 3 characters after trimming: " AB " counts as 2,
			// "ABCD" as 4, and both hide it.
			sptTagOk.enabled = (text.Length == 3);

			viewModel.tag = text;
		}
	}
}
