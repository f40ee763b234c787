/*
 * Shows the view model's rows of equipment icons in a scrolling list that reuses a fixed set of
 * EquipmentRowViews, with labels bound to sortText and strItemCount. UIWrapContentMF calls
 * UpdateBtnIcon as rows scroll to new positions. When the view model raises sortingOnChanged,
 * SortingOnChanged resets the range and refills every reused row from the start of the list.
 * Panels that embed this view call SetClipping to adjust its clip area.
 */
namespace View
{
	using System.Collections.Generic;
	using System.Linq;

	using ViewModel;
	
	using UnityEngine;

	[View("05_Prefabs/UI/Equipment/Panel Equipment select")]
	public class PanelEquipmentSelectView : UIView 
	{
		[SerializeField] UILabel 				lblText;
		[SerializeField] UILabel 				lblText2;
		
		[SerializeField] UIButton 				btnSort;
		
		[SerializeField] private UIWrapContentMF wrapContent;
		[SerializeField] private List<EquipmentRowView>	equipmentRowViewList;
		[SerializeField] private UIPanel clippingPanel;


		public PanelEquipmentSelectVM viewModel
		{
			get { return (PanelEquipmentSelectVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();

			Bind(lblText , viewModel , (PanelEquipmentSelectVM vm) => vm.sortText);
			Bind(lblText2 , viewModel , (PanelEquipmentSelectVM vm) => vm.strItemCount);

			wrapContent.onInitializeItem = UpdateBtnIcon;
			wrapContent.minIndex = 0;
			// Range covers list indices 0 to Count - 1, so an empty list gives maxIndex -1.
			wrapContent.maxIndex = viewModel.itemIconVMRowList.Count - 1;
			viewModel.sortingOnChanged += () => SortingOnChanged();

			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn , 0.15f , 0.15f);
		}
		/// <summary>
		/// Update is called every frame, if the MonoBehaviour is enabled.
		/// </summary>
		void Update()
		{

		}


		void UpdateBtnIcon(GameObject go, int wrapIndex, int realIndex)
		{
			var wrapContentEnable = (realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex);

			// update relavant item by wrapped index, not realIndex.
			if (wrapContentEnable)
			{
				equipmentRowViewList[wrapIndex].UpdateContent(viewModel.itemIconVMRowList[realIndex]);
			}
		}

		void SortingOnChanged() 
		{
			print("SortingOnChanged");
			wrapContent.minIndex = 0;
			// The range is read again because itemIconVMRowList may now hold a different number of
			// rows than it did in Start.
			wrapContent.maxIndex = viewModel.itemIconVMRowList.Count - 1;
			for (int i = 0; i < equipmentRowViewList.Count; i++) 
			{
				// Rows are refilled by their own index, not by scroll position, for example 6
				// reused rows and 4 data rows give rows 0 to 3 data and rows 4 and 5 null.
				if (i < viewModel.itemIconVMRowList.Count)
				{
					equipmentRowViewList[i].UpdateContent(viewModel.itemIconVMRowList[i]);

				}
				else
				{
					equipmentRowViewList[i].UpdateContent(null);
				}
			}
		}

		public void SetClipping(int _value) 
		{
			// Adds to the current offset rather than setting it, so two calls of -130 leave the
			// bottom anchor 260 units from its starting offset.
			clippingPanel.bottomAnchor.absolute += _value;
		}
	}
}
