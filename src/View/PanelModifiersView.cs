/*
 * Shows the modifiers list in a wrap grid of reused accelerate row views, with an empty marker
 * bound to the view model's empty flag. The grid range is set once in Start from the row count,
 * and close calls the view model's Close with the generic click sound.
 */
namespace View {
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

	[View("05_Prefabs/UI/Farm/panel modifiers")]
	public class PanelModifiersView : UIView {
		// Child views.
		[SerializeField] private List<AccelerateRowView> accelerateRowViewList = null;
		// UI Objects.
		[SerializeField] private UIButton btnClose = null;
		[SerializeField] private UIWrapContentMF grid = null;
		[SerializeField] private GameObject objEmpty = null;
		// View model.
		public new ViewModel.PanelModifiersVM viewModel {
			get { return (ViewModel.PanelModifiersVM)(object)base.viewModel; }
			set { base.viewModel = value; }
		}

		//! Auto-generated method. 
		protected override void Start() {
			base.Start();
			Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
			this.Bind<PanelModifiersVM, bool>(objEmpty, viewModel, vm => vm.empty);	// Update status empty
			grid.onInitializeItem = UpdateAccelerateRow;
			grid.minIndex = 0;
			grid.maxIndex = viewModel.accelerateRows.Count - 1;
		}
		//! Custom logic here.
		void UpdateAccelerateRow(GameObject go, int wrapIndex, int realIndex) {
			// wrapIndex chooses the reused row view and realIndex the row data; indexes beyond
			// Count-1 are skipped.
			var indexValid = realIndex >= grid.minIndex && realIndex <= grid.maxIndex;
			if (indexValid) {
				accelerateRowViewList[wrapIndex].viewModel.UpdateContent(viewModel.accelerateRows[realIndex]);
			}
		}
	}
}
