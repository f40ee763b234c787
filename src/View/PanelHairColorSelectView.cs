/*
 * Lists hair-colour options with pooled rows. UIWrapContentMF recycles a fixed set of ItemRowView
 * objects, and each time a row is reused UpdateBtnIcon loads the itemRowList entry at its real
 * index into it.
 */
using UnityEngine;
using ViewModel;
using System.Collections.Generic;
namespace View
{
 	[View("05_Prefabs/UI/HeroCreate/Panel hair color select")]
	public class PanelHairColorSelectView : UIView
	{
        public new PanelHairColorSelectVM viewModel
        {
            get { return (PanelHairColorSelectVM)base.viewModel; }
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
			// minIndex 0 and maxIndex Count - 1 bound the scroll to the data, so 6 colours give
			// indices 0 to 5.
			wrapContent.maxIndex = viewModel.itemRowList.Count - 1;

			// Initial fill indexes itemRowViewList by data index, up to the smaller of
			// itemRowList.Count and itemRowViewList.Count; the wrap callback fills the rest.
			for(int i = 0; i < viewModel.itemRowList.Count && i < itemRowViewList.Count; i++){
				itemRowViewList[i].UpdateContent(viewModel.itemRowList[i]);
			}
        }

		private void Update(){
			
		}

        private void UpdateBtnIcon(GameObject go, int wrapIndex, int realIndex)
        {
            // An index outside that range, or a call made when the view model is null, leaves the
            // pooled row unchanged.
            bool b = realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex;
            if (b && viewModel != null)
            {
                itemRowViewList[wrapIndex].UpdateContent(viewModel.itemRowList[realIndex]);
            }
        }
	}
}
