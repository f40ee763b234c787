/*
 * Shows face options in a recycling scroll list. UIWrapContentMF reuses a fixed pool of
 * ItemRowView objects and calls UpdateBtnIcon to refill a pooled row with the data at its list
 * position.
 */
using UnityEngine;
using ViewModel;
using System.Collections.Generic;
namespace View
{
 	[View("05_Prefabs/UI/HeroCreate/Panel face select")]
	public class PanelFaceSelectView : UIView
	{
        public new PanelFaceSelectVM viewModel
        {
            get { return (PanelFaceSelectVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField]
        private UIWrapContentMF					wrapContent;
		[SerializeField]
		private List<ItemRowView>				itemRowViewList;

        protected override void Start()
		{
			base.Start();
            wrapContent.onInitializeItem = UpdateBtnIcon;
            wrapContent.minIndex = 0;
			// With an empty itemRowList, maxIndex becomes -1, so every realIndex fails the range
			// check in UpdateBtnIcon.
			wrapContent.maxIndex = viewModel.itemRowList.Count - 1;

			Debug.Log(viewModel.itemRowList);

			// Fills rows up front by data index, for as many entries as both itemRowViewList
			// and itemRowList hold.
			for(int i = 0; i < viewModel.itemRowList.Count && i < itemRowViewList.Count; i++){
				itemRowViewList[i].UpdateContent(viewModel.itemRowList[i]);
			}
        }

		private void Update(){
			
		}

        /// <summary>
        /// wrapIndex picks the pooled view and realIndex picks the data entry. For example, with 10
        /// entries a realIndex of 10 or -1 is ignored.
        /// </summary>
        private void UpdateBtnIcon(GameObject go, int wrapIndex, int realIndex)
        {

            bool b = realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex;
            if (b && viewModel != null)
            {
                itemRowViewList[wrapIndex].UpdateContent(viewModel.itemRowList[realIndex]);
            }
        }
	}
}
