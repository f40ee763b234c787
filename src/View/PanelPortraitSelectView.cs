/*
 * Lets the player pick a portrait from a recycling scroll list of PlayerIconRowView rows fed by
 * playerIconRowVMList, with a close button routed to the view model.
 */
using UnityEngine;
using ViewModel;
using System.Collections.Generic;
namespace View
{
 	[View("05_Prefabs/UI/HeroCreate/Panel portrait select")]
	public class PanelPortraitSelectView : UIView
	{
        public new PanelPortraitSelectVM viewModel
        {
            get { return (PanelPortraitSelectVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField]
		private UIButton						btnClose;
		[SerializeField]
        private UIWrapContentMF					wrapContent;
		[SerializeField]
		private List<PlayerIconRowView>			playerIconRowViewList;

        protected override void Start()
		{
			base.Start();

			Bind(btnClose, viewModel.OnClose, "07_sfx/sfx generic click");
            wrapContent.onInitializeItem = UpdateBtnIcon;
            wrapContent.minIndex = 0;
			// Start sets only the callback and the index range and fills no rows itself, so in
			// this view row content comes from UpdateBtnIcon alone.
			wrapContent.maxIndex = viewModel.playerIconRowVMList.Count - 1;
        }

		private void Update(){
			
		}

        /// <summary>
        /// Refreshes the pooled row at wrapIndex with the view model at data position realIndex,
        /// and skips positions outside 0 to Count - 1.
        /// </summary>
        private void UpdateBtnIcon(GameObject go, int wrapIndex, int realIndex)
        {
            bool b = realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex;
            if (b && viewModel != null)
            {
                playerIconRowViewList[wrapIndex].UpdateContent(viewModel.playerIconRowVMList[realIndex]);
            }

        }
	}
}
