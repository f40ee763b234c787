/*
 * Galaxy map HUD whose Start binds the dock and planet name labels, the focus, land and interior
 * buttons, and the highlight and dock button objects to the view model, and makes the follow
 * object track the map player's view. Each frame Update turns an arrow sprite so it points along
 * the line between the follow object and the focus button.
 */
using UnityEngine;
using Stores;
using ZeroFormatter;

namespace View
{
    [View("05_Prefabs/UI/Map/ui galaxy map")]
    public class UiGalaxyMapView : UIView
    {
        public ViewModel.UiGalaxyMapVM viewModel
        {
            get { return (ViewModel.UiGalaxyMapVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField] UIButton btnFocus;
        [SerializeField] UIButton btnInterior;
        [SerializeField] UIButton btnLand;
        [SerializeField] UISprite sptArrow;
        [SerializeField] UIFollowObject followObject;
        [SerializeField] UILabel lblDock;
        [SerializeField] GameObject objHighlightLandBtn;
        [SerializeField] GameObject objHighlightInteriorBtn;
        [SerializeField] UILabel lblPlanetName;
        [SerializeField] GameObject objDockBtnParent;

        protected override void Start()
        {
            base.Start();

            Bind(lblDock, viewModel, vm => vm.dockBtnText, true);
            Bind(lblPlanetName, viewModel, vm => vm.planetName, true);

            Bind(btnFocus, viewModel.Focus, "07_sfx/sfx generic click");
            Bind(btnLand, viewModel.GetCurrentUsrSubMap, "07_sfx/sfx generic click");

            Bind(objHighlightInteriorBtn, viewModel, vm => vm.highlightInteriorBtn);
            Bind(objHighlightLandBtn, viewModel, vm => vm.highlightLandBtn);
            Bind(objDockBtnParent, viewModel, vm => vm.showDockBtn);

            // The interior button uses the fading bind variant, unlike the other buttons here.
            BindWithFade(btnInterior, viewModel.Farm, true, true, "07_sfx/sfx generic click");
            // Needs mapPlayerVm and its view to exist when Start runs, as the transform is read
            // here.
            followObject.target = viewModel.mapPlayerVm.view.transform;
        }

        void Update()
        {
            // Both points are local positions, so the direction is measured in their parents'
            // local space.
            var dir = (btnFocus.transform.localPosition - followObject.transform.localPosition).normalized;
            // Vector3.Angle returns 0 to 180 only, so the sign is recovered below.
            var angle = Vector3.Angle(dir, Vector3.up);
            // With up as the second operand the cross product's z equals dir.x, so the angle is
            // negated when the direction points left.
            var forwardCross = Vector3.Cross(dir, Vector3.up);
            if (forwardCross.z < 0)
                angle = -angle;
            // Examples: dir straight up gives angle 0 and a z rotation of 180; dir to the right
            // gives 90 and rotation 90; dir to the left gives -90 and rotation 270.
            sptArrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180 - angle));
        }
    }
}
