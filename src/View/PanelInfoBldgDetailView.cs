/*
 * Shows a building detail panel: the view model's row views are parented under a table that is
 * repositioned in Start, and on the first Update the table's BoxCollider is resized to the bounds
 * of its widgets. The title and close button are bound to the view model.
 */
namespace View {
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

	[View("05_Prefabs/UI/Farm/panel info bldg detail")]
	public class PanelInfoBldgDetailView : UIView {
		// Child views.
		// UI Objects.
		[SerializeField] private UILabel lblTitle = null;
		[SerializeField] private UIButton btnClose = null;
		[SerializeField] private UITable tableRoot = null;
		bool colliderResized = false;
		// View model.
		public new ViewModel.PanelInfoBldgDetailVM viewModel {
			get { return (ViewModel.PanelInfoBldgDetailVM)(object)base.viewModel; }
			set { base.viewModel = value; }
		}

		//! Auto-generated method. 
		protected override void Start() {
			base.Start();
			this.Bind<PanelInfoBldgDetailVM, string>(lblTitle, viewModel, vm => vm.title);
			Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
			foreach(var vm in viewModel.tableVms) {
				Helpers.SetParent(vm.view.transform, tableRoot.transform, true, true, true, false);
			}
			tableRoot.Reposition();
			// Add fade in.
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
		}
		//! Custom logic here.

		// Utilize the 1st update
		void Update() {
			if (colliderResized == false) {
				// The flag is set before the null check, so the measurement runs at most once,
				// even when tableRoot is missing.
				colliderResized = true;
				if (tableRoot != null) {
					Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(tableRoot.transform);
					BoxCollider boxCollider = tableRoot.gameObject.GetComponent<BoxCollider>();
					boxCollider.size = bounds.size;
					boxCollider.center = bounds.center;
				}
			}
		}
	}
}
