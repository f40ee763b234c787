/*
 * Shows the in-app purchase panel: the VIP and stamp labels are bound directly, and the package
 * views supplied by the view model are laid out in a row inside a scroll grid whenever the package
 * list changes. Update calls the view model's Update about once a second.
 */
namespace View {
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

	[View("05_Prefabs/UI/Iap/panel iap")]
	public class PanelIapView : UIView {
		// Child views.
		// UI Objects.
		[SerializeField] private UILabel lblVip = null;
		[SerializeField] private UILabel lblVipPoints = null;
		[SerializeField] private UILabel lblStampPts = null;
		[SerializeField] private UIButton btnInfo = null;
		[SerializeField] private UIButton btnClose = null;
		[SerializeField] private GameObject grid = null;
		private DateTime lastUpdateAt = DateTime.Now;
		// View model.
		public new ViewModel.PanelIapVM viewModel {
			get { return (ViewModel.PanelIapVM)(object)base.viewModel; }
			set { base.viewModel = value; }
		}

		//! Auto-generated method. 
		protected override void Start() {
			base.Start();
			Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
			Bind(btnInfo, viewModel.Info, "07_sfx/sfx generic click");
			this.Bind<PanelIapVM, string>(lblVip, viewModel, vm => vm.vip);
			this.Bind<PanelIapVM, string>(lblVipPoints, viewModel, vm => vm.vipPoints);
			this.Bind<PanelIapVM, string>(lblStampPts, viewModel, vm => vm.stampPoints);
			this.Bind<PanelIapVM, List<IapPackageVM>>(viewModel, vm => vm.iapPackageVms, UpdateVms);
			UpdateVms();
			
			// Add fade in.
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
		}
		//! Custom logic here.

		void UpdateVms() {
			grid.SetActive(false);
			var scrollView = grid.GetComponent<UIScrollView>();
			var root = NGUITools.FindInParents<UIRoot>(this.gameObject);
			// Converts screen pixels to UI units; e.g. activeHeight 720 on a 1920x1080 screen
			// gives ratio 0.667, uisWidth 1280 and a starting posX of -640, the left screen edge.
			float ratio = (float)root.activeHeight / (float)Screen.height;
			var uisWidth = Mathf.Ceil(Screen.width * ratio);
			var posX = -uisWidth / 2f;
			int idx = 0;

			foreach(var vm in viewModel.iapPackageVms) {
				vm.view.gameObject.name = string.Format("{0:N2}", idx);
				idx ++;
				if (viewModel.iapPackageVms.Count == 1) {
					posX = 0;
				} else {
					// Each package advances posX by half its width before it is placed and by half
					// after, so its center sits at posX; with width 400 the first center is -440
					// and the next package starts at -240. A single package is centered at 0
					// instead.
					posX += vm.cfgIapPackage.width / 2;
				}
				vm.view.transform.parent = grid.transform;
				vm.view.transform.localScale = Vector3.one;
				vm.view.transform.localPosition = new Vector3(posX, 0, 0);
				var dragScrollView = vm.view.GetComponent<UIDragScrollView>();
				if (dragScrollView != null) {
					// Pointing each package's drag component at the grid's scroll view lets drags
					// on a package scroll the whole list.
					dragScrollView.scrollView = scrollView;
				}
				posX += vm.cfgIapPackage.width / 2;
			}
			grid.SetActive(true);
		}
		void Update() {
			// The timer resets only after more than one second has passed, so the view model is
			// updated at most about once per second.
			if ((DateTime.Now - lastUpdateAt).TotalSeconds > 1) {
				lastUpdateAt = DateTime.Now;
				viewModel.Update();

			}
		}
	}
}
