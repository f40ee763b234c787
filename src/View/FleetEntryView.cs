/*
 * Shows one fleet in a list: name, location, progress text and bar, and a locked state. It also
 * has Recall, Speed Up, Go and Select buttons that call the matching FleetEntryVM methods. The
 * landed and fProgress changes reach the widgets through UpdateLanded and UpdateProgressBar, which
 * also run once at the end of Start.
 */
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/SubMap/fleet entry")]
	public class FleetEntryView : UIView
	{
        [SerializeField] UILabel lblName = null;
        [SerializeField] UILabel lblLocation = null;
        [SerializeField] UILabel lblLockedText = null;
        [SerializeField] UILabel lblProgress = null;
        [SerializeField] GameObject objProgress = null;
        [SerializeField] UISprite sptlProgress = null;
        [SerializeField] UIButton btnRecall = null;
        [SerializeField] UIButton btnGo = null;
        [SerializeField] GameObject locked = null;
        [SerializeField] UIButton btnSpeedUp = null;
        [SerializeField] UIButton btnSelect = null;
        [SerializeField] GameObject objSelected = null;

		public new FleetEntryVM viewModel {
			get { return (FleetEntryVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start ()
		{
			base.Start();

            Bind(lblName, viewModel, vm => vm.name, updateRegardless: true);
            Bind(lblLocation, viewModel, vm => vm.location, updateRegardless: true);
			Bind(lblProgress, viewModel, vm => vm.progress, updateRegardless: true);
            Bind(btnRecall, viewModel.Recall);
            Bind(btnSpeedUp, viewModel.SpeedUp);
			Bind(btnGo, viewModel.Go);
            Bind(btnSelect, viewModel.Select);

            Bind(locked, viewModel, vm => vm.locked);
            Bind(viewModel, vm => vm.landed, UpdateLanded);
            Bind(viewModel, vm => vm.fProgress, UpdateProgressBar);
            // The Recall and Speed Up buttons are hidden outright, not just disabled, when the
            // view model says the action isn't available.
            Bind(btnRecall.gameObject, viewModel, vm => vm.canRecall);
            Bind(btnSpeedUp.gameObject, viewModel, vm => vm.canSpeedUp);
            Bind(lblLockedText, viewModel, vm => vm.lockedText, updateRegardless: true);

            Bind(objSelected, viewModel, vm => vm.selected);

            UpdateLanded();
			UpdateProgressBar();
		}

		private void UpdateLanded()
        {
            // The Go button is shown only while the fleet has landed.
            btnGo.gameObject.SetActive(viewModel.landed);
        }

		private void UpdateProgressBar()
        {
            // fillAmount is a 0 to 1 fraction. An fProgress of 0.25 fills a quarter of the bar.
            sptlProgress.fillAmount = viewModel.fProgress;
        }
	}
}
