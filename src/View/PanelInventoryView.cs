/*
 * Shows the inventory panel: tab buttons call view model actions, and accelerate rows from the
 * view model are shown through a recycling wrap grid that reuses a fixed list of row views. Start
 * binds the rows and the buy flag, builds the rows once, then sets a flag so the first Update
 * clicks the tab matching the view model's mode.
 */
namespace View {
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

	[View("05_Prefabs/UI/Farm/panel inventory")]
	public class PanelInventoryView : UIView {
		// Child views.
		[SerializeField] private List<AccelerateRowView> accelerateRowViewList = null;
		// UI Objects.
		[SerializeField] private UILabel lblTitle = null;
		[SerializeField] private UIButton btnClose = null;
		[SerializeField] private UIButton btnTab1SpeedUp = null;
		[SerializeField] private UIButton btnTab2Money = null;
		[SerializeField] private UIButton btnTab3Res1 = null;
		[SerializeField] private UIButton btnTab4Res2 = null;
		[SerializeField] private UIButton btnTab5Res3 = null;
		[SerializeField] private UIButton btnTab6Misc = null;
		[SerializeField] private UIButton btnTab7Modifier = null;
		[SerializeField] private UIButton btnTab8Element = null;
		[SerializeField] private UIButton btnTab1Inventory = null;
		[SerializeField] private UIButton btnTab2Buy = null;
		[SerializeField] private UIWrapContentMF grid = null;
		[SerializeField] private GameObject objEmpty = null;
		/// <summary>
		/// Set at the end of Start and cleared by the first Update, which uses it to click the
		/// starting tab once.
		/// </summary>
		bool simulateTap = false;

		// View model.
		public new ViewModel.PanelInventoryVM viewModel {
			get { return (ViewModel.PanelInventoryVM)(object)base.viewModel; }
			set { base.viewModel = value; }
		}

		//! Auto-generated method. 
		protected override void Start() {
			base.Start();
			Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
			Bind(btnTab1SpeedUp, viewModel.SpeedUp, "07_sfx/sfx generic click");
			Bind(btnTab2Money, viewModel.Money, "07_sfx/sfx generic click");
			Bind(btnTab3Res1, viewModel.Res1, "07_sfx/sfx generic click");
			Bind(btnTab4Res2, viewModel.Res2, "07_sfx/sfx generic click");
			Bind(btnTab5Res3, viewModel.Res3, "07_sfx/sfx generic click");
			Bind(btnTab6Misc, viewModel.Misc, "07_sfx/sfx generic click");
			Bind(btnTab7Modifier, viewModel.Modifier, "07_sfx/sfx generic click");
			Bind(btnTab8Element, viewModel.Element, "07_sfx/sfx generic click");
			Bind(btnTab1Inventory, viewModel.Tab1Inventory, "07_sfx/sfx generic click");
			Bind(btnTab2Buy, viewModel.Tab2Buy, "07_sfx/sfx generic click");
			this.Bind<PanelInventoryVM, AccelerateRowVM.Parameters[]>(viewModel, vm => vm.accelerateRows, UpdateRows);
			this.Bind<PanelInventoryVM, bool>(viewModel, vm => vm.buyEnabled, UpdateBuyBtn);
			UpdateRows();
			simulateTap = true;


			// Add fade in.
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
		}
		//! Custom logic here.

		void UpdateBuyBtn() {
			// Click to update mesh list
			btnTab1Inventory.SendMessage ("OnClick");
			// The inventory tab is clicked each time buyEnabled changes, before the Buy tab's
			// enabled state is updated.
			btnTab2Buy.isEnabled = viewModel.buyEnabled;
		}

		void UpdateRows() {
			grid.onInitializeItem = UpdateRow;
			grid.minIndex = 0;
			// An empty array gives maxIndex -1, so no index passes UpdateRow's check and only
			// objEmpty shows.
			grid.maxIndex = viewModel.accelerateRows.Length - 1;
			grid.ForceResetContent();	// Update content
			objEmpty.SetActive(viewModel.accelerateRows.Length <= 0); // Update status empty
		}

		void UpdateRow(GameObject go, int wrapIndex, int realIndex) {
			// wrapIndex picks which pooled row view to reuse and realIndex picks the data; e.g.
			// with 20 rows realIndex 19 is the last one filled, and anything outside 0..19 is
			// skipped.
			var indexValid = realIndex >= grid.minIndex && realIndex <= grid.maxIndex;
			if (indexValid) {
				accelerateRowViewList[wrapIndex].viewModel.UpdateContent(viewModel.accelerateRows[realIndex]);
			}
		}
		
		void Update() {
			// IMPORTANT: simulate to press accelerate tab
			if (simulateTap) {
				simulateTap = false;
				// Speed up needs no click; Modifier and Element have no case here, so those modes
				// also send no click.
				switch(viewModel.mode) {
				case PanelInventoryVM.Mode.SpeedUp:
					// Auto selected on start
					break;
				case PanelInventoryVM.Mode.Money:
					btnTab2Money.SendMessage("OnClick");
					break;
				case PanelInventoryVM.Mode.Res1:
					btnTab3Res1.SendMessage("OnClick");
					break;
				case PanelInventoryVM.Mode.Res2:
					btnTab4Res2.SendMessage("OnClick");
					break;
				case PanelInventoryVM.Mode.Res3:
					btnTab5Res3.SendMessage("OnClick");
					break;
				case PanelInventoryVM.Mode.Misc:
					btnTab6Misc.SendMessage("OnClick");
					break;
				}
			}
		}
	}
}
