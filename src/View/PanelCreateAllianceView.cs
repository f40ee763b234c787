#pragma warning disable 0649
using UnityEngine;
using ViewModel;

namespace View
{
	/// <summary>
	/// 創聯盟面板
	/// </summary>
	[View("05_Prefabs/UI/Alliance/panel create alliance")]
	public class PanelCreateAllianceView : UIView
	{
		/// <summary>
		/// 視圖數據
		/// </summary>
		public new ViewModel.PanelCreateAllianceVM viewModel
		{
			get { return (ViewModel.PanelCreateAllianceVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		/// <summary>
		/// 聯盟名稱
		/// </summary>
		[SerializeField]
		private UILabel lblName;

		/// <summary>
		/// 縮寫
		/// </summary>
		[SerializeField]
		private UILabel lblTag;

		/// <summary>
		/// 語言
		/// </summary>
		[SerializeField]
		private UILabel lblLanguage;

		/// <summary>
		/// 關閉按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnClose;

		/// <summary>
		/// 設計Logo按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnDesignLogo;

		/// <summary>
		/// 選語言按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnChooseLanguage;

		/// <summary>
		/// 創建按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnCreate;

		/// <summary>
		/// 名稱輸入框
		/// </summary>
		[SerializeField]
		private UIInput inputName;

		/// <summary>
		/// 縮寫輸入框
		/// </summary>
		[SerializeField]
		private UIInput inputTag;

		/// <summary>
		/// 圖
		/// </summary>
		[SerializeField]
		private UISprite sptLogo;

		/// <summary>
		/// 圖背景
		/// </summary>
		[SerializeField]
		private UISprite sptLogoBg;

		/// <summary>
		/// 名稱確認圖
		/// </summary>
		[SerializeField]
		private UISprite sptNameOk;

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

			Bind(sptLogoBg, viewModel, vm => vm.logoBg);
			Bind(sptLogo, viewModel, vm => vm.logo);
			Bind(lblName, viewModel, vm => vm.name, false);
			Bind(lblLanguage, viewModel, vm => vm.language);
			Bind(lblTag, viewModel, vm => vm.tag, false);

			Bind(btnClose, () => viewModel.Close(), "07_sfx/sfx generic click");
			Bind(btnDesignLogo, () => viewModel.DesignLogo(), "07_sfx/sfx generic click");
			Bind(btnChooseLanguage, () => viewModel.ChooseLanguage(), "07_sfx/sfx generic click");
			Bind(btnCreate, () => viewModel.CreateAlliance(), "07_sfx/sfx generic click");
			// Name and tag each have their own handler; both store trimmed text in the view model.
			Bind(inputName, "onChange", () => NameChanged());
			Bind(inputTag, "onChange", () => TagChanged());

			// Each input is filled from the view model before its handler runs and its label is
			// redrawn; the name is done before the tag.
			inputName.value = viewModel.name;
			NameChanged();
			inputName.UpdateLabel();
			inputTag.value = viewModel.tag;
			TagChanged();
			inputTag.UpdateLabel();
		}
		
		/// <summary>
		/// 名稱改變
		/// </summary>
		private void NameChanged()
		{
			var text = inputName.value.Trim();
			// Same rule as the rename panel: 3 to 15 trimmed characters show the tick.
			sptNameOk.enabled = (text.Length >= 3 && text.Length <= 15);

			viewModel.name = text;
		}

		/// <summary>
		/// 標記改變
		/// </summary>
		private void TagChanged()
		{
			var text = inputTag.value.Trim();
			// The tag tick needs exactly 3 trimmed characters, the same rule as the tag-change
			// panel.
			sptTagOk.enabled = (text.Length == 3);

			viewModel.tag = text;
		}
	}
}
