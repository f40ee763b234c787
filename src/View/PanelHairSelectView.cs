/*
 * Presents hair styles as a scrolling list backed by itemRowList. UIWrapContentMF cycles a small
 * pool of ItemRowView rows, and this view refills whichever row it reuses.
 */
using UnityEngine;
using ViewModel;
using System.Collections.Generic;
namespace View
{
 	[View("05_Prefabs/UI/HeroCreate/Panel hair select")]
	public class PanelHairSelectView : UIView
	{
        public new PanelHairSelectVM viewModel
        {
            get { return (PanelHairSelectVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField]
        private UIWrapContentMF					wrapContent;
		[SerializeField]
		private List<ItemRowView>				itemRowViewList;

        protected override void Start()
		{
			base.Start();
            // The callback is assigned before the index range is set, and the wrapIndex it
            // receives selects the pooled view in itemRowViewList.
            wrapContent.onInitializeItem = UpdateBtnIcon;
            wrapContent.minIndex = 0;
			wrapContent.maxIndex = viewModel.itemRowList.Count - 1;

			// itemRowViewList is indexed by data position here, so only rows that have a pooled
			// view are filled; the rest are filled by UpdateBtnIcon while scrolling.
			for(int i = 0; i < viewModel.itemRowList.Count && i < itemRowViewList.Count; i++){
				itemRowViewList[i].UpdateContent(viewModel.itemRowList[i]);
			}
        }

		private void Update(){
			
		}

        private void UpdateBtnIcon(GameObject go, int wrapIndex, int realIndex)
        {
            // Only realIndex is range-checked. wrapIndex is used directly as a pool position, so
            // itemRowViewList must cover every wrapIndex the wrap component reports.
            bool b = realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex;
            if (b && viewModel != null)
            {
                itemRowViewList[wrapIndex].UpdateContent(viewModel.itemRowList[realIndex]);
            }
        }
	}
}
