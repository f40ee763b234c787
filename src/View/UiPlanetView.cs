/*
 * Planet marker on the map that binds the planet name, wires an expand button to ToggleButtons,
 * shows a focus sprite while the view model's focus is true, and follows the planet's view.
 * UpdateFocus runs once at Start and on each focus change.
 */
using UnityEngine;
using Stores;

namespace View
{
    [View("05_Prefabs/UI/Map/ui planet")]
    public class UiPlanetView : UIView
    {
        public ViewModel.UiPlanetVM viewModel
        {
            get { return (ViewModel.UiPlanetVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField] UILabel lblName;
        [SerializeField] UIFollowObject followObject;
        [SerializeField] UIButton btnExpand;
        [SerializeField] UISprite sptFocus;
        [SerializeField] UISprite sptPoint;

        protected static UiPlanetView currentExpandedView = null;

        protected override void Start()
        {
            base.Start();

            Bind(lblName, viewModel, vm => vm.name, true);

            Bind(btnExpand, viewModel.ToggleButtons, "07_sfx/sfx generic click");

            Bind(viewModel, vm => vm.focus, UpdateFocus);
            // Requires planetVm and its view to exist at Start.
            followObject.target = viewModel.planetVm.view.transform;

            UpdateFocus();

            // The point sprite is chosen once from isStargate and is not bound, so a later change
            // to isStargate does not update it.
            sptPoint.spriteName = viewModel.isStargate ? "v8_map_stargate1" : "v8_map_planet1";
        }

        void UpdateFocus()
        {
            sptFocus.enabled = viewModel.focus;
        }
    }
}
