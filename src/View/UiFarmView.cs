/*
 * Farm screen overlay with dock text, planet name, zoom, map and land buttons, and highlight and
 * dock visibility objects, all bound to a UiFarmVM. The zoom button's picture follows vm.zoom
 * through UpdateZoom. Start calls UpdateZoom once after binding so the first picture matches the
 * current mode.
 */
using System;
using System.Linq.Expressions;

using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Farm/ui farm")]
    public class UiFarmView : UIView
    {
        [SerializeField] private UIButton btnZoom;
        [SerializeField] private UISprite sptZoom;
        [SerializeField] private UIButton btnMap;
        [SerializeField] private UIButton btnLand;
        [SerializeField] private GameObject objHightlightMapBtn;
        [SerializeField] private GameObject objHighlightLandBtn;
        [SerializeField] private UILabel lblDock;
        [SerializeField] private UILabel lblPlanetName;
        [SerializeField] private GameObject objDockBtnParent;

        public ViewModel.UiFarmVM viewModel
        {
            get
            {
                return (ViewModel.UiFarmVM)base.viewModel;
            }

            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();

            // Binding String to Text property of UILabel.
            Bind(this.lblDock, this.viewModel, vm => vm.dockBtnText, true);

            // Binding String to Text property of UILabel.
            Bind(this.lblPlanetName, this.viewModel, vm => vm.planetName, true);

            // Bind method to the OnClick property of UIButton.
            Bind(this.btnZoom, this.viewModel.Zoom, "07_sfx/sfx generic click");
            // The land button calls GetCurrentUsrSubMap on the view model.
            Bind(this.btnLand, this.viewModel.GetCurrentUsrSubMap, "07_sfx/sfx generic click");
            Bind(this.btnMap, this.viewModel.Map, "07_sfx/sfx generic click");
            Bind(this.viewModel, vm => vm.zoom, this.UpdateZoom);

            Bind(this.objHightlightMapBtn, this.viewModel, vm => vm.highlightMapBtn);
            Bind(this.objHighlightLandBtn, this.viewModel, vm => vm.highlightLandBtn);
            // The dock label and its button parent are bound separately, so the text can change
            // while the button is hidden.
            Bind(this.objDockBtnParent, this.viewModel, vm => vm.showDockBtn);

            this.UpdateZoom();
        }

        private void UpdateZoom()
        {
            // Only ZoomIn and Zoom3D change the sprite. Any other ZoomMode keeps the previous one.
            switch (viewModel.zoom)
            {
                // In ZoomIn the button shows the zoom-out picture, and in Zoom3D it shows the
                // zoom-in picture.
                case ViewModel.FarmVM.ZoomMode.ZoomIn:
                    sptZoom.spriteName = "v8_btn_zoom_out";
                    break;
                case ViewModel.FarmVM.ZoomMode.Zoom3D:
                    sptZoom.spriteName = "v8_btn_zoom_in";
                    break;
            }
            // The chosen sprite is copied into the button's normal sprite so that the button's
            // normal state uses the current picture instead of switching back to the old one.
            btnZoom.normalSprite = sptZoom.spriteName;
        }
    }
}
