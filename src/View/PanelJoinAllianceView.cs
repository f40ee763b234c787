/*
 * Shows the join-alliance panel. Its labels and buttons forward to PanelJoinAllianceVM, and a
 * recycling grid lists the view model's alliance entries. The grid's index range follows
 * allianceEntrys and is refreshed whenever that array changes. The name input's trimmed text is
 * written into the view model's name.
 */
#pragma warning disable 0649
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{
	/// <summary>
	/// 加入聯盟面板
	/// </summary>
	[View("05_Prefabs/UI/Alliance/panel join alliance")]
	public class PanelJoinAllianceView : UIView
	{
		/// <summary>
		/// 視圖數據
		/// </summary>
		public new ViewModel.PanelJoinAllianceVM viewModel
		{
			get { return (ViewModel.PanelJoinAllianceVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		/// <summary>
		/// 抬頭
		/// </summary>
		[SerializeField]
		private UILabel lblTitle;

		/// <summary>
		/// 名稱
		/// </summary>
		[SerializeField]
		private UILabel lblName;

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
		/// 改變語言按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnChangeLanguage;

		/// <summary>
		/// 搜尋按鈕
		/// </summary>
		[SerializeField]
		private UIButton btnSearch;

		/// <summary>
		/// 表格滾條容器
		/// </summary>
		[SerializeField]
		private UIWrapContentMF grid;

		/// <summary>
		/// AllianceEntryView 視圖清單
		/// </summary>
		[SerializeField]
		private List<AllianceEntryView> allianceEntryViewList;

		/// <summary>
		/// 名稱輸入框
		/// </summary>
		[SerializeField]
		private UIInput input;

		/// <summary>
		/// 開始
		/// </summary>
		protected override void Start()
		{
			base.Start();
			
			Bind(lblName, viewModel, vm => vm.name);
			Bind(lblLanguage, viewModel, vm => vm.language);

			Bind(btnClose, () => viewModel.Close(), "07_sfx/sfx generic click");
			Bind(btnChangeLanguage, () => viewModel.ChangeLanguage(), "07_sfx/sfx generic click");
			Bind(btnSearch, () => viewModel.Search(), "07_sfx/sfx generic click");

			// When allianceEntrys is replaced, the grid's upper index is reset to match and its
			// content is rebuilt so the rows show the new list. An empty list gives a maxIndex of
			// -1, so no row is filled.
			Bind(viewModel, vm => vm.allianceEntrys, () =>
			{
				grid.maxIndex = viewModel.allianceEntrys.Length - 1;
				grid.ForceResetContent();
			});

			// Start sets the same handler and range once, for the entries present when the panel
			// opens.
			grid.onInitializeItem = UpdateAllianceEntry;
			grid.minIndex = 0;
			grid.maxIndex = viewModel.allianceEntrys.Length - 1;
			Bind(input, "onChange", () => NameChanged());

			NameChanged();
			input.value = viewModel.name;
			input.UpdateLabel();
		}
		
		/// <summary>
		/// 更新聯盟列
		/// </summary>
		/// <param name="go">GameObject</param>
		/// <param name="wrapIndex">wrapIndex</param>
		/// <param name="realIndex">realIndex</param>
		private void UpdateAllianceEntry(GameObject go, int wrapIndex, int realIndex)
		{
			// wrapIndex picks the recycled row view in allianceEntryViewList, and realIndex picks
			// the data entry. With 5 entries maxIndex is 4, so a row scrolled to realIndex 5 or -1
			// is left untouched.
			var isInside = (realIndex >= grid.minIndex && realIndex <= grid.maxIndex);
			if (isInside)
			{
				allianceEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.allianceEntrys[realIndex]);
			}
		}

		/// <summary>
		/// 名稱改變
		/// </summary>
		private void NameChanged()
		{
			// Runs on every onChange of the input, so a name typed as "  Foo " is stored in the
			// view model as "Foo".
			var text = input.value.Trim();
			viewModel.name = text;
		}
	}
}
