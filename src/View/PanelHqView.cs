/*
 * Shows the HQ crew panel: two labels hold stat names and values taken from the view model, and
 * the view model's crew button views are moved under a grid. Both stat strings are bound to one
 * refresh that rewrites both labels and flags the collider helper to recalculate. Start fills the
 * grid once, refreshes the labels, then fades in.
 */
namespace View {
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

	[View("05_Prefabs/UI/Farm/panel hq")]
	public class PanelHqView : UIView {
		// Child views.
		// UI Objects.
		[SerializeField] private UILabel lblCrewStatValues = null;
		[SerializeField] private UILabel lblCrewStatNames = null;
		[SerializeField] private UIButton btnClose = null;
		[SerializeField] private UIGrid grid = null;
		[SerializeField] public BoxColliderCal colliderCal = null;
		// View model.
		public new ViewModel.PanelHqVM viewModel {
			get { return (ViewModel.PanelHqVM)(object)base.viewModel; }
			set { base.viewModel = value; }
		}

		//! Auto-generated method. 
		protected override void Start() {
			base.Start();
			this.Bind<PanelHqVM, string>(viewModel, vm => vm.crewStatNames, UpdateCrewStat);
			this.Bind<PanelHqVM, string>(viewModel, vm => vm.crewStatValues, UpdateCrewStat);
			Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
			grid.gameObject.SetActive(false);
			int idx = 1;
			foreach(var vm in viewModel.btnHpCrewVms) {
				// Names are two-digit and zero-padded, counting from 1, so the first view is named
				// "01" and the twelfth "12".
				vm.view.gameObject.name = string.Format("{0:00}", idx);
				Helpers.SetParent(vm.view.transform, grid.transform, true, true, true, true);
				idx ++;
			}
			grid.repositionNow = true;
			grid.gameObject.SetActive(true);
			UpdateCrewStat();
			// Add fade in.
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
		}
		//! Custom logic here.
		void UpdateCrewStat() {
			lblCrewStatValues.text = viewModel.crewStatValues;
			lblCrewStatNames.text = viewModel.crewStatNames;
			colliderCal.recalulate = true;
		}
	}
}
