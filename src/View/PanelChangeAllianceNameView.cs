#pragma warning disable 0649
using UnityEngine;
using ViewModel;

namespace View
{
	/// <summary>
	/// 改名面板
	/// </summary>
	[View("05_Prefabs/UI/Alliance/panel change alliance name")]
	public class PanelChangeAllianceNameView : UIView
	{
		/// <summary>
		/// 視圖數據
		/// </summary>
		public new ViewModel.PanelChangeAllianceNameVM viewModel
		{
			get { return (ViewModel.PanelChangeAllianceNameVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		/// <summary>
		/// 名稱
		/// </summary>
		[SerializeField]
		private UILabel lblName;

		/// <summary>
		/// 鑽石
		/// </summary>
		[SerializeField]
		private UILabel lblGem;

		/// <summary>
		/// 改名按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnChange;

		/// <summary>
		/// 關閉按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnClose;

		/// <summary>
		/// 輸入框
		/// </summary>
		[SerializeField]
		private UIInput inputName;

		/// <summary>
		/// 名稱確認圖
		/// </summary>
		[SerializeField]
		private UISprite sptNameOk;

		/// <summary>
		/// 開始
		/// </summary>
		protected override void Start()
		{
			base.Start();

			Bind(lblName, viewModel, vm => vm.name);
			Bind(lblGem, viewModel, vm => vm.gem);

			Bind(btnChange, () => viewModel.Change(), "07_sfx/sfx generic click");
			Bind(btnClose, () => viewModel.Close(), "07_sfx/sfx generic click");
			// Every edit is trimmed and checked before it reaches the view model.
			Bind(inputName, "onChange", () => NameChanged());

			// The input is filled from the view model before the handler runs, then UpdateLabel
			// redraws the shown text.
			inputName.value = viewModel.name;
			NameChanged();
			inputName.UpdateLabel();
		}
		
		/// <summary>
		/// 名稱改變
		/// </summary>
		private void NameChanged()
		{
			// The length rule counts the trimmed text: "  ab  " is 2 characters, so the check
			// sprite stays hidden.
			var text = inputName.value.Trim();
			// The tick shows only for 3 to 15 characters inclusive; the view does not block other
			// lengths.
			sptNameOk.enabled = (text.Length >= 3 && text.Length <= 15);

			viewModel.name = text;
		}
	}
}
