/*
 * Fleet-choice panel for battle. Tab buttons load troops or BCs, and left/right buttons page
 * through fleetItems. A fixed set of FleetItemView slots shows the window
 * itemIndexFrom..itemIndexTo from the view model. A tactic-lock overlay with its message is also
 * bound, and the left and right tactic objects are shown by mode. Paging and loading happen in the
 * view model; the view redraws on fleetItems or mode changes.
 */
using UnityEngine;
using System.Linq.Expressions;
using View;
using ViewModel;
using System.Collections.Generic;
namespace View {
	[View("05_Prefabs/UI/Battle/panel fleet choice")]
	public class PanelFleetChoiceView : UIView {
		#region serialized fields
		[SerializeField] UIButton btnHide;
		[SerializeField] UIButton btnTroops;
		[SerializeField] UIButton btnBCs;
		[SerializeField] UIButton btnLeft, btnRight;
		[SerializeField] List<FleetItemView> fleetItemViewList;
		[SerializeField] UIButton btnHelp;
		[SerializeField] UIButton btnCloseTacticLock;
		[SerializeField] GameObject objTacticLock;
		[SerializeField] UILabel lblLockMessage;
		[SerializeField] GameObject objTacticsRight, objTacticsLeft;
		#endregion
		#region constant or readonly
		#endregion
		#region public fields
		#endregion
		#region non-public fields
		#endregion
		#region Properties
		public new PanelFleetChoiceVM viewModel {
			get { return (PanelFleetChoiceVM)base.viewModel; }
			set { base.viewModel = value; }
		}
		#endregion
		#region Unity Events
		protected override void Start () {
			base.Start();

			Bind(btnTroops, viewModel.LoadTroops, "07_sfx/sfx generic click");
			Bind(btnBCs, viewModel.LoadBCs, "07_sfx/sfx generic click");
			Bind(btnHelp, viewModel.Help, "07_sfx/sfx generic click");

			// Both tab buttons share the single tapBtnEnabled flag.
			BindEnable(btnBCs, viewModel, vm => vm.tapBtnEnabled);
			BindEnable(btnTroops, viewModel, vm => vm.tapBtnEnabled);

			Bind(btnCloseTacticLock, viewModel.CloseTacticLock, "07_sfx/sfx generic click");

			Bind(viewModel, vm => vm.fleetItems, UpdateAll);
			BindEnable(btnLeft, viewModel, vm=>vm.leftEnabled);
			BindEnable(btnRight, viewModel, vm=>vm.rightEnabled);
			Bind(objTacticLock, viewModel, vm=>vm.displayTacticLocked);
			Bind(viewModel, vm => vm.mode, UpdateTactics);

			Bind(lblLockMessage, viewModel, vm => vm.lockMessage, true);

			Bind(btnLeft, viewModel.Left, "07_sfx/sfx generic click");
			Bind(btnRight, viewModel.Right, "07_sfx/sfx generic click");

			if (viewModel.tab != PanelFleetChoiceVM.FleetChoiceTab.Troops) {
				// Simulates a click so the BCs tab is loaded through the same path as a player
				// tap, unless the panel opened on the troops tab.
				btnBCs.SendMessage("OnClick");
			}

			// Runs after the possible simulated tab click, so the slots reflect whatever that load
			// produced.
			UpdateAll();
			UpdateTactics();
		}

		/// <summary>
		/// Right tactics show only in Testing mode, left tactics in Normal or Testing, and any
		/// other mode hides both.
		/// </summary>
		void UpdateTactics() {
			objTacticsRight.SetActive(viewModel.mode == PanelFleetChoiceVM.Mode.Testing);
			objTacticsLeft.SetActive(viewModel.mode == PanelFleetChoiceVM.Mode.Normal || viewModel.mode == PanelFleetChoiceVM.Mode.Testing);
		}

		/// <summary>
		/// Slot i shows fleetItems[itemIndexFrom + i] while that index is at most itemIndexTo. For
		/// example, from 4 and to 6 with 5 slots shows items 4, 5, 6 in slots 0–2 and hides slots 3
		/// and 4.
		/// </summary>
		void UpdateAll() {
			for (int i=0; i<fleetItemViewList.Count; ++i) {
				var itemView = fleetItemViewList[i];
				if (viewModel.itemIndexFrom + i <= viewModel.itemIndexTo) {
					itemView.gameObject.SetActive(true);
					itemView.ChangeVM(viewModel.fleetItems[viewModel.itemIndexFrom + i]);
				} else {
					itemView.gameObject.SetActive(false);
				}
			}
		}

		#endregion
		#region public properties
		#endregion
		#region public functions
		#endregion
		#region non-public functions
		#endregion
	} // class
} // namespace
