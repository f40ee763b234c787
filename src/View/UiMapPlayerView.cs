/*
 * Map player HUD that follows the map player's view, wires a toggle button to ToggleButtons, and
 * keeps the label text up to date. UpdateNameLabel runs once at Start and again whenever name or
 * timeRemain changes.
 */
using UnityEngine;
using Stores;

namespace View
{
    [View("05_Prefabs/UI/Map/ui map player")]
    public class UiMapPlayerView : UIView
    {
        public ViewModel.UiMapPlayerVM viewModel
        {
            get { return (ViewModel.UiMapPlayerVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField] UILabel lblName;
        [SerializeField] UIButton btnToggle;
        [SerializeField] UIFollowObject followObject;

        protected override void Start()
        {
            base.Start();

            Bind(viewModel, vm => vm.name, UpdateNameLabel);
            Bind(viewModel, vm => vm.timeRemain, UpdateNameLabel);
            Bind(btnToggle, viewModel.ToggleButtons, "07_sfx/sfx generic click");

            // Requires mapPlayerVm and its view to exist when Start runs.
            followObject.target = viewModel.mapPlayerVm.view.transform;
            UpdateNameLabel();
        }

        void UpdateNameLabel()
        {
            // The label shows timeRemain, so a change to name re-runs this but leaves the text the
            // same.
            lblName.text = viewModel.timeRemain;
        }
    }
}
