/*
 * Shows mining results as text entries in a wrap grid that reuses a fixed list of entry views.
 * Start sets the grid's item callback and range without resetting it; each later change to the
 * entries array updates maxIndex and forces the grid to reload.
 */
namespace View {
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

	[View("05_Prefabs/UI/Farm/panel mining result")]
	public class PanelMiningResultView : UIView {
		// Child views.
		[SerializeField] private List<TextEntryView> textEntryViewList = null;
		// UI Objects.
		[SerializeField] private UIButton btnOk = null;
		[SerializeField] private UIWrapContentMF grid = null;
		// View model.
		public new ViewModel.PanelMiningResultVM viewModel {
			get { return (ViewModel.PanelMiningResultVM)(object)base.viewModel; }
			set { base.viewModel = value; }
		}

		//! Auto-generated method. 
		protected override void Start() {
			base.Start();
			Bind(btnOk, viewModel.Ok, "07_sfx/sfx generic click");
			this.Bind<PanelMiningResultVM, TextEntryVM.Parameters[]>(viewModel, vm => vm.textEntrys, UpdateTextEntries);
			grid.onInitializeItem = UpdateTextEntry;
			grid.minIndex = 0;
			grid.maxIndex = viewModel.textEntrys.Length - 1;
		}
		//! Custom logic here.
		void UpdateTextEntries() {
			grid.maxIndex = viewModel.textEntrys.Length - 1;
			grid.ForceResetContent();
		}

		void UpdateTextEntry(GameObject go, int wrapIndex, int realIndex) {
			// Indexes outside 0..textEntrys.Length-1 are skipped; an empty array gives maxIndex
			// -1, so nothing is filled.
			var indexValid = realIndex >= grid.minIndex && realIndex <= grid.maxIndex;
			if (indexValid) {
				textEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.textEntrys[realIndex]);
			}
		}
	}
}
