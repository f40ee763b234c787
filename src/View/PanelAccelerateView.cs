/*
 * Shows a speed-up panel for a running task: a progress bar, time and gem labels, finish, free and
 * close buttons, and a grid of rows supplied by the view model. Start binds labels and buttons to
 * PanelAccelerateVM, registers refresh callbacks, moves each row's view under the grid and lays
 * the grid out. It then applies the current progress, free-button and highlight state, fades the
 * panel in and, if asked, scrolls to a row. Changing which child objects are shown can change the
 * layout, so the grid is laid out again after each free-button update.
 */
using System.Collections;
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Global/panel accelerate")]
	public class PanelAccelerateView : UIView 
	{
		[SerializeField] private UILabel lblTitle = default;
		[SerializeField] private UILabel lblProgressDesc = default;
		[SerializeField] private UILabel lblProgressTime = default;
		[SerializeField] private UILabel lblGemCount = default;
		[SerializeField] private UILabel lblFreeDesc = default;

		[SerializeField] private UIButton btnClose = default;
		[SerializeField] private UIButton btnFinishBuilding = default;
		[SerializeField] private UIButton btnFree = default;
		[SerializeField] private GameObject objFinishBuilding = default;
		[SerializeField] private GameObject objFree = default;
		[SerializeField] private GameObject objLocked = default;
		[SerializeField] private UIGrid grid = default;
		
		[SerializeField] private GameObject objHighlight = default;

		[SerializeField] private float scrollDelayWhenHighlight = 0.1f;
		[SerializeField] private float scrollFactor = 80f;
		
		[SerializeField] private UISprite sptProgress = default;

		public PanelAccelerateVM viewModel
		{
			get { return (PanelAccelerateVM) base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();

			Bind(lblProgressDesc, viewModel, vm => vm.progressDesc);
			Bind(lblProgressTime, viewModel, vm => vm.progressTime);
			Bind(lblGemCount, viewModel, vm => vm.gemCount);
			Bind(lblFreeDesc, viewModel, vm => vm.freeDesc);
			
			// A change to either progress or freeAceleration (bound below) re-runs the same fill
			// update.
			Bind(viewModel, vm => vm.progress, UpdateProgress);

			Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
			Bind(btnFinishBuilding, viewModel.FinishProgress, "07_sfx/sfx generic confirm");
			Bind(btnFree, viewModel.Free, "07_sfx/sfx generic confirm");
			
			Bind(viewModel, vm => vm.freeAceleration, UpdateProgress);
			Bind(viewModel, vm => vm.showFreeButton, UpdateShowFreeButton);
			
			Bind(viewModel, vm => vm.highlightPayGem, UpdateHighLight);

			// The grid is kept inactive while the row views are moved under it and is reactivated
			// with repositionNow set, so it lays them out once, with all of them already in place.
			grid.gameObject.SetActive(false);

			foreach (var accelerateRowVm in viewModel.accelerateRows)
			{
				Helpers.SetParent(accelerateRowVm.view.transform, grid.transform, true, true, true, false);
				accelerateRowVm.view.transform.parent = grid.transform;
			}

			grid.repositionNow = true;
			grid.gameObject.SetActive(true);

			// Applies the current state once on open instead of waiting for the view model to
			// change it.
			UpdateProgress();
			UpdateShowFreeButton();
			UpdateHighLight();
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);

			// Row 0 is at the top already, so the panel only scrolls for rows after the first.
			if (viewModel.scrollToRow > 0)
			{
				StartCoroutine(Scroll());
			}
		}

		/// <summary>
		/// Waits scrollDelayWhenHighlight seconds, then springs the grid's panel down by
		/// scrollToRow * scrollFactor at strength 35; for example, row 3 with the default factor of
		/// 80 gives an offset of 240.
		/// </summary>
		private IEnumerator Scroll()
		{
			yield return new WaitForSeconds(scrollDelayWhenHighlight);
			SpringPanel.Begin(
				grid.gameObject,
				new Vector3(0f, viewModel.scrollToRow * scrollFactor),
				35f
			);
		}
		
		/// <summary>
		/// Creates the highlight from a prefab the first time it is needed and puts it on the
		/// finish button, 20 units up; after that it only turns it on or off. If it was never
		/// created, turning it off does nothing.
		/// </summary>
		private void UpdateHighLight()
		{
			if (viewModel.highlightPayGem)
			{
				if (objHighlight == null)
				{
					objHighlight = (GameObject) Instantiate(Resources.Load("05_Prefabs/UI/Global/obj highlight"));
					Helpers.SetParent(objHighlight.transform, btnFinishBuilding.transform, true, true, true, true);
					objHighlight.transform.localPosition = new Vector3(0f, 20f,0f);
				}
				else
				{
					objHighlight.SetActive(true);	
				}
			}
			else
			{
				if (objHighlight != null)
				{
					objHighlight.SetActive(false);
				}
			}
		}

		private void UpdateProgress()
		{
			sptProgress.fillAmount = viewModel.progress;
		}

		private void UpdateShowFreeButton()
		{
			// In free mode only the free button shows and can be pressed; otherwise the locked
			// marker shows, the free button is disabled, and the finish button shows only if
			// useFinishProgress is set.
			if (viewModel.showFreeButton){
				objFree.SetActive(true);
				objFinishBuilding.SetActive(false);
				objLocked.SetActive(false);
				btnFree.isEnabled = true;
			}
			else
			{
				objFree.SetActive(false);
				objFinishBuilding.SetActive(viewModel.useFinishProgress);
				objLocked.SetActive(true);
				btnFree.isEnabled = false;
			}
			
			// Shown children have changed, so the grid is turned off and on with repositionNow set
			// so that it lays them out again.
			grid.gameObject.SetActive(false);
			grid.repositionNow = true;
			grid.gameObject.SetActive(true);
		}
	}
}
