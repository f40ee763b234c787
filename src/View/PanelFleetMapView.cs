/*
 * Lays out one side's fleets on a battle grid. Start binds repositionNow and formationUnknown,
 * copies the serialized side into the view model, and starts CreateItems. That coroutine waits one
 * fixed step, has the view model create items, and on the right side removes input components. It
 * then sets a flag so the next Update runs Reposition. Reposition resolves every FleetModelVM of
 * this side and places each view on a grid cell, mirrored for the right side.
 */
using UnityEngine;
using System.Linq.Expressions;
using View;
using ViewModel;
using System.Collections;
using System.Collections.Generic;
namespace View {
	[View("05_Prefabs/UI/Battle/panel fleet map")]
	public class PanelFleetMapView : UIView {
		#region serialized fields
		[SerializeField] UIGridMF grid;
		[SerializeField] GameObject objFormationUnknown;
		[SerializeField] BoxCollider gridCollider;
		#endregion
		#region constant or readonly
		#endregion
		#region public fields
		/// <summary>
		/// Written into the view model in Start. It selects the mirrored layout and the right-side
		/// component removal.
		/// </summary>
		public PanelFleetMapVM.Side side = PanelFleetMapVM.Side.Left;
		#endregion
		#region non-public fields
		/// <summary>
		/// Set by CreateItems and consumed in Update, so Reposition runs once in a later frame.
		/// </summary>
		bool repositionNow;
		#endregion
		#region Properties
		public new PanelFleetMapVM viewModel {
			get { return (PanelFleetMapVM)base.viewModel; }
			set { base.viewModel = value; }
		}
		#endregion
		#region Unity Events
		protected override void Start () {
			base.Start();

			Bind(viewModel, vm=>vm.repositionNow, Reposition);
			if (objFormationUnknown != null) Bind(objFormationUnknown, viewModel, vm=>vm.formationUnknown);

			viewModel.side = side;

			StartCoroutine(CreateItems());
		}

		IEnumerator CreateItems() {

			yield return new WaitForFixedUpdate();
			viewModel.CreateItems();

			// Only the right side loses components. In Testing mode it is this object's
			// BoxCollider; otherwise it is the DragDropSurfceFleet component and gridCollider, and
			// only when gridCollider is assigned.
			if (side == PanelFleetMapVM.Side.Right) {
				if (viewModel.mode == PanelFleetMapVM.Mode.Testing) {
					var BoxCollider = GetComponent<BoxCollider>();
					if (BoxCollider != null) {
						Destroy(BoxCollider);
					}
				} else if (gridCollider != null) {
					var dragDropSurfceFleet = GetComponent<DragDropSurfceFleet>();
					if (dragDropSurfceFleet != null) {
						Destroy(dragDropSurfceFleet);
					}

					Destroy(gridCollider);
				}
			}
			repositionNow = true;
		}

		public void Reposition() {
			var gridTransform = grid.GetComponent<Transform>();
			// Filters on viewModel.side while the branch below uses the field side; Start makes
			// the two equal.
			IEnumerable<FleetModelVM> fleetList = VMManager.ResolveMult<FleetModelVM>(e => e.side == viewModel.side);
			if (side == PanelFleetMapVM.Side.Right) {
				foreach (var fleet in fleetList) {
					Helpers.SetParent(fleet.view.transform, gridTransform, true, true, true, false);
					// Mirrored placement: x = (boundBottomRight.x - pos.z) * cellWidth and y =
					// -pos.x * cellHeight. With bound x 3, pos.z 1, pos.x 2 and cells of 100 by
					// 80, the result is (200, -160).
					fleet.view.transform.localPosition = new Vector3((-fleet.pos.z + grid.boundBottomRight.x) * grid.cellWidth, -fleet.pos.x * grid.cellHeight, 0);
					fleet.view.transform.localScale = Vector3.one;
					// Immobile fleets are moved to this panel's parent after being positioned
					// under the grid.
					if (!fleet.canMove) {
						Helpers.SetParent(fleet.view.transform, transform.parent, false, true, true, false);
					}
				}
			} else {
				foreach (var fleet in fleetList) {
					Helpers.SetParent(fleet.view.transform, gridTransform, true, true, true, false);
					// x = pos.z * cellWidth and y = (boundBottomRight.y + pos.x) * cellHeight.
					// With pos.z 2, pos.x 1, bound y -3 and cells of 100 by 80, the result is
					// (200, -160).
					fleet.view.transform.localPosition = new Vector3(fleet.pos.z * grid.cellWidth, (grid.boundBottomRight.y + fleet.pos.x) * grid.cellHeight, 0);
					fleet.view.transform.localScale = Vector3.one;
					if (!fleet.canMove) {
						Helpers.SetParent(fleet.view.transform, transform.parent, false, true, true, false);
					}
				}
			}
		}
		#endregion
		#region public properties
		#endregion
		#region public functions
		public bool CheckIfPosAvailable(Vector3 pos) {
			return viewModel.CheckIfPosAvailable(pos);
		}

		public void UpdateItem(string key, string heroId, Vector3 pos, int count) {
			viewModel.UpdateItem(key, heroId, pos, count);
		}

		void Update() {
			if (repositionNow) {
				repositionNow = false;
				Reposition();
			}
		}
		#endregion
		#region non-public functions
		#endregion
	} // class
} // namespace
