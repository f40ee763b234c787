/*
 * Shows the dark trader panel: a row of offer items and a scrolling grid of elements that can be
 * sold, plus a credits label. The offer views are filled by a coroutine one fixed update after
 * Start. The sell rows come from a wrapping grid that asks for content through UpdateElementRows.
 * The grid and the empty-list marker are rebuilt when sellElementRows changes and when the sell
 * button is pressed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/SubMap/panel dark trader")]
	public class PanelDarkTraderView : UIView
	{
		[SerializeField] UILabel lblDesc = null;
		[SerializeField] UIButton btnClose = null;
		[SerializeField] UIWrapContentMF grid = null;
		[SerializeField] GameObject objNoElement = null;
		[SerializeField] List<DarkTraderItemView> darkTraderItems = null;
		[SerializeField] List<SellElementRowView> sellElementItems = null;
        [SerializeField] UIButton btnSell = null;
        [SerializeField] UILabel lblCredits = null;

		public new PanelDarkTraderVM viewModel {
			get { return (PanelDarkTraderVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start ()
		{
			base.Start();
            Bind(lblDesc, viewModel, vm => vm.desc, updateRegardless: true);
            Bind(lblCredits, viewModel, vm => vm.credits, updateRegardless: true);
			Bind(btnClose, viewModel.Close);
            Bind(viewModel, vm => vm.sellElementRows, UpdateElements);
            // Pressing the sell button only reruns UpdateElements here, which rebuilds the grid
            // from the current sellElementRows.
            Bind(btnSell, UpdateElements);

            grid.onInitializeItem = UpdateElementRows;
            grid.minIndex = 0;
            // An empty list gives a maxIndex of -1, so no row passes the range check in
            // UpdateElementRows.
            grid.maxIndex = viewModel.sellElementRows.Count - 1;
            objNoElement.SetActive(viewModel.sellElementRows.Count == 0);

            StartCoroutine(UpdateItems());
		}

		public void UpdateElements()
		{
            objNoElement.SetActive(viewModel.sellElementRows.Count == 0);
            grid.maxIndex = viewModel.sellElementRows.Count - 1;
            // Rebuilds the visible rows, which calls UpdateElementRows again for each wrap slot.
            grid.ForceResetContent();
		}

		private void UpdateElementRows(GameObject go, int wrapIndex, int realIndex)
		{
            // Pooled row views beyond the last element are skipped, so an index is never read past
            // the end of sellElementRows.
            bool shouldUpdate = realIndex >= grid.minIndex && realIndex <= grid.maxIndex;
            if (shouldUpdate)
            {
                sellElementItems[wrapIndex].viewModel.UpdateContent(viewModel.sellElementRows[realIndex]);
            }
        }

		IEnumerator UpdateItems()
		{
            yield return new WaitForFixedUpdate();

            for (int i = 0; i < darkTraderItems.Count; i++)
            {
                // Loops over the number of views, so viewModel.darkTraderItems must have at least
                // as many entries as there are views.
                darkTraderItems[i].viewModel.UpdateContent(viewModel.darkTraderItems[i]);
            }
		}
	}
}
