#pragma warning disable 0649
using UnityEngine;
using ViewModel;

namespace View
{
	/// <summary>
	/// 改標語面板
	/// </summary>
	[View("05_Prefabs/UI/Alliance/panel change alliance slogan")]
	public class PanelChangeAllianceSloganView : UIView
	{
		/// <summary>
		/// 視圖數據
		/// </summary>
		public new ViewModel.PanelChangeAllianceSloganVM viewModel
		{
			get { return (ViewModel.PanelChangeAllianceSloganVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		/// <summary>
		/// 標語鑽石
		/// </summary>
		[SerializeField]
		private UILabel lblGem;

		/// <summary>
		/// 標語
		/// </summary>
		[SerializeField]
		private UILabel lblSlogan;

		/// <summary>
		/// 改標語按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnChange;

		/// <summary>
		/// 關閉按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnClose;

		/// <summary>
		/// 標語輸入框
		/// </summary>
		[SerializeField]
		private UIInput inputSlogan;

		/// <summary>
		/// 開始
		/// </summary>
		protected override void Start()
		{
			base.Start();

			Bind(lblSlogan, viewModel, vm => vm.slogan);

			Bind(btnChange, () => viewModel.Change(), "07_sfx/sfx generic click");
			Bind(btnClose, () => viewModel.Close(), "07_sfx/sfx generic click");
			// Every edit is trimmed before it is stored as the slogan.
			Bind(inputSlogan, "onChange", () => SloganChanged());

			// The input is filled from the view model's slogan first, then the handler runs and
			// its label is redrawn.
			inputSlogan.value = viewModel.slogan;
			SloganChanged();
			inputSlogan.UpdateLabel();
		}
		
		/// <summary>
		/// 標語改變
		/// </summary>
		private void SloganChanged()
		{
			// No length rule is applied to the slogan here; only surrounding whitespace is
			// removed.
			var text = inputSlogan.value.Trim();

			viewModel.slogan = text;
		}
	}
}
