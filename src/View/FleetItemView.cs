/*
 * Shows one ship stack on a fleet map as a draggable NGUI item bound to a FleetItemVM: icon,
 * level, star, count, a lift when selected, and a short-lived full marker. Its scale and panel
 * depth depend on which side the item sits on. ChangeVM binds each property to an update method,
 * runs them once, and sets a flag that makes Update reapply the side-based scale. The
 * drag-and-drop handlers write the side and the grid position back through the view model and the
 * parent PanelFleetMapView, turning grid coordinates into map positions.
 */
namespace View {
    using ViewModel;
    using System;
    using UnityEngine;
    [View("05_Prefabs/UI/Battle/fleet item")]
    public class FleetItemView : UIView {
        public FleetItemVM viewModel {
            get {
                return (FleetItemVM) base.viewModel;
            }
            set {
                base.viewModel = value;
            }
        }
        [SerializeField]
        private UILabel lblLevel;
        [SerializeField]
        private UILabel lblCount;
        [SerializeField]
        private UISprite sptStar;
        [SerializeField]
        private UISprite sptIcon;
        [SerializeField]
        private UISprite sptStarBg;
        /// <summary>
        /// Looked up in children at the end of Start, after ChangeVM has run, so it is null during
        /// that first ChangeVM; UpdateLocalScale checks for null for this reason.
        /// </summary>
        private UIPanel uiPanel;
        [SerializeField]
        private UIDragDropItemFleet dd;
        [SerializeField]
        private Vector2 pos;
        [SerializeField]
        private UIButton button;
        [SerializeField]
        private Transform panel;
        [SerializeField]
        private UILabel lblFull;
        [SerializeField]
        private GameObject objFull;
        /// <summary>
        /// Scale used while the item sits on a side, or is dragged from one; with no side, the
        /// scale is Vector3.one.
        /// </summary>
        [SerializeField]
        private float reducedScale = 0.755555f;
        /// <summary>
        /// panelDepthWhenBattle is the UIPanel depth for an item placed on a side, and
        /// panelDepthWhenIdle is the depth with no side; the idle value also serves as the sorting
        /// order while dragging.
        /// </summary>
        [SerializeField]
        private int panelDepthWhenBattle = 2;
        [SerializeField]
        private int panelDepthWhenIdle = 101;
        protected override void Start() {
            base.Start();
            // ChangeVM runs with the view model set before Start, and dd is then fetched from this
            // object, replacing any serialized reference.
            this.ChangeVM(this.viewModel);
            this.uiPanel = this.GetComponentInChildren<UIPanel>();
            this.dd = this.GetComponent<UIDragDropItemFleet>();
        }
        public void ChangeVM(ViewModel.FleetItemVM newVm) {
            this.ClearAllBindings();
            // A null newVm keeps the current view model, so the call just rebuilds that model's
            // bindings.
            if (newVm != null) {
                this.viewModel = newVm;
            }
            ViewModel.FleetItemVM viewModel = this.viewModel;
            this.Bind<FleetItemVM, Vector3>(viewModel, ((System.Linq.Expressions.Expression<Func<FleetItemVM, Vector3>>) (vm => vm.pos)), new EventDelegate.Callback(this.UpdateHeroPos), false);
            viewModel = this.viewModel;
            this.Bind<FleetItemVM, ViewModel.PanelFleetMapVM.Side>(viewModel, ((System.Linq.Expressions.Expression<Func<FleetItemVM, ViewModel.PanelFleetMapVM.Side>>) (vm => vm.side)), new EventDelegate.Callback(this.UpdateHeroSide), false);
            viewModel = this.viewModel;
            this.Bind<FleetItemVM, int>(viewModel, ((System.Linq.Expressions.Expression<Func<FleetItemVM, int>>) (vm => vm.stack)), new EventDelegate.Callback(this.UpdateCount), false);
            viewModel = this.viewModel;
            this.Bind<FleetItemVM, int>(viewModel, ((System.Linq.Expressions.Expression<Func<FleetItemVM, int>>) (vm => vm.star)), new EventDelegate.Callback(this.UpdateStar), false);
            viewModel = this.viewModel;
            this.Bind<FleetItemVM, FleetItemVM.Parameters>(viewModel, ((System.Linq.Expressions.Expression<Func<FleetItemVM, FleetItemVM.Parameters>>) (vm => vm.parameters)), new EventDelegate.Callback(this.UpdateParam), false);
            this.Bind<FleetItemVM, string>(this.sptIcon, this.viewModel, ((System.Linq.Expressions.Expression<Func<FleetItemVM, string>>) (vm => vm.icon)), false);
            this.Bind<FleetItemVM, string>(this.lblLevel, this.viewModel, ((System.Linq.Expressions.Expression<Func<FleetItemVM, string>>) (vm => vm.level)), true);
            viewModel = this.viewModel;
            this.Bind<FleetItemVM, string>(viewModel, ((System.Linq.Expressions.Expression<Func<FleetItemVM, string>>) (vm => vm.icon)), new EventDelegate.Callback(this.UpdateBtnIcon), false);
            this.Bind(this.button, new EventDelegate.Callback(this.viewModel.Select), "07_sfx/click");
            viewModel = this.viewModel;
            this.Bind<FleetItemVM, bool>(viewModel, ((System.Linq.Expressions.Expression<Func<FleetItemVM, bool>>) (vm => vm.selected)), new EventDelegate.Callback(this.UpdateSelect), false);
            this.Bind<FleetItemVM, string>(this.lblFull, this.viewModel, ((System.Linq.Expressions.Expression<Func<FleetItemVM, string>>) (vm => vm.full)), true);
            viewModel = this.viewModel;
            this.Bind<FleetItemVM, bool>(viewModel, ((System.Linq.Expressions.Expression<Func<FleetItemVM, bool>>) (vm => vm.displayFull)), new EventDelegate.Callback(this.UpdateFull), false);
            viewModel = this.viewModel;
            this.Bind<FleetItemVM, bool>(viewModel, ((System.Linq.Expressions.Expression<Func<FleetItemVM, bool>>) (vm => vm.enabled)), new EventDelegate.Callback(this.UpdateEnable), false);
            this.UpdateHeroPos();
            this.UpdateHeroSide();
            this.UpdateStar();
            this.UpdateCount();
            this.UpdateBtnIcon();
            this.UpdateSelect();
            this.UpdateEnable();
            // The full marker always starts hidden; only a later displayFull change shows it.
            this.DisableFull();
            // Setting updateScaleNow hands the side-based scale to Update, which also applies it
            // once uiPanel has been found.
            this.updateScaleNow = true;
            this.VMChanged();
        }
        private bool updateScaleNow;
        private void Update() {
            // updateScaleNow stays true after ChangeVM, so UpdateLocalScale runs every frame from
            // then on.
            if (this.updateScaleNow) {
                this.updateScaleNow = true;
                this.UpdateLocalScale();
            }
        }
        private void UpdateBtnIcon() {
            this.button.normalSprite = this.viewModel.icon;
        }
        private void UpdateHeroPos() {
            // The view-model position is in 3D, with the ground on x and z; those two become the
            // 2D grid position, so (3, 0, 5) gives (3, 5).
            this.pos = ((Vector2) new Vector3(this.viewModel.pos.x, this.viewModel.pos.z));
        }
        private void UpdateHeroSide() {
            // Once the item is placed on a side it drags freely and moves itself rather than a
            // clone; with no side, the drag settings are left as they are.
            if (this.viewModel.side != PanelFleetMapVM.Side.None) {
                this.dd.restriction = UIDragDropItem.Restriction.None;
                this.dd.cloneOnDrag = false;
            }
        }
        private void UpdateCount() {
            // A stack of 3 shows as x3.
            this.lblCount.text = string.Format("x{0}", this.viewModel.stack);
        }
        private void UpdateStar() {
            // Star 0 hides the star, its background and the level label. Any other value shows
            // them and builds the sprite name from the number, so star 2 uses v8_battle_star2.
            if (this.viewModel.star == 0) {
                this.sptStarBg.gameObject.SetActive(false);
                this.sptStar.gameObject.SetActive(false);
                this.lblLevel.gameObject.SetActive(false);
            } else {
                this.sptStar.gameObject.SetActive(true);
                this.sptStar.spriteName = string.Format("v8_battle_star{0}", this.viewModel.star);
                this.sptStarBg.gameObject.SetActive(true);
                this.lblLevel.gameObject.SetActive(true);
            }
        }
        private void UpdateParam() {
            // A parameters change refreshes the level text, position, side, stars and count
            // together.
            this.lblLevel.text = this.viewModel.level;
            this.UpdateHeroPos();
            this.UpdateHeroSide();
            this.UpdateStar();
            this.UpdateCount();
        }
        public void ResetSide() {
            if (this.viewModel == null) {
                return;
            }
            this.viewModel.ResetSide();
            // Scale and depth are updated right away instead of waiting for the next Update.
            this.UpdateLocalScale();
        }
        public void SetSide(ViewModel.PanelFleetMapVM.Side pSide) {
            if (this.viewModel == null) {
                return;
            }
            this.viewModel.side = pSide;
            this.UpdateLocalScale();
        }
        private void UpdateLocalScale() {
            if (this.viewModel == null) {
                return;
            }
            // No side gives full scale and the idle depth (101 by default); any side gives
            // reducedScale and the battle depth (2 by default).
            if (this.viewModel.side == PanelFleetMapVM.Side.None) {
                this.transform.localScale = Vector3.one;
                if (this.uiPanel != null) {
                    this.uiPanel.depth = this.panelDepthWhenIdle;
                }
            } else {
                this.transform.localScale = (Vector3.one * this.reducedScale);
                if (this.uiPanel != null) {
                    this.uiPanel.depth = this.panelDepthWhenBattle;
                }
            }
        }
        private void SetSortingOrderToIdle() {
            // Reassigns uiPanel from this object only, not from its children as Start does, so the
            // field becomes null when this object has no UIPanel.
            this.uiPanel = this.GetComponent<UIPanel>();
            if (this.uiPanel != null) {
                this.uiPanel.sortingOrder = this.panelDepthWhenIdle;
                this.transform.localScale = (Vector3.one * this.reducedScale);
            }
        }
        private void DragDropStart() {
            // While an item that sits on a side is dragged, its sorting order is raised to the
            // idle value and it stays at reducedScale; the view model is told of the drag in every
            // case.
            if ((this.uiPanel != null) && (this.viewModel.side != PanelFleetMapVM.Side.None)) {
                this.uiPanel.sortingOrder = this.panelDepthWhenIdle;
                this.transform.localScale = (Vector3.one * this.reducedScale);
            }
            this.viewModel.DragDropStart();
        }
        private void DragDropRelease(GameObject surface) {
            DragDropSurfceFleet dragDropSurfceFleetRight = surface.GetComponentInParent<DragDropSurfceFleet>();
            // Dropping on a DragDropSurfceFleet clears the drag restriction, resets the side with
            // an immediate scale update, and sets the sorting order back to 0.
            if (dragDropSurfceFleetRight != null) {
                this.dd.SetRestrictionToNone();
                this.ResetSide();
                if (this.uiPanel != null) {
                    this.uiPanel.sortingOrder = 0;
                }
            } else {
                // Any other surface ends in DragDropReleaseOnUnknownSurface. A fleet pool surface
                // first resets the side in the view model, and the scale follows on the next
                // Update.
                DragDropSurfaceFleetPool dragDropSurfaceFleetPool = surface.GetComponentInParent<DragDropSurfaceFleetPool>();
                if (dragDropSurfaceFleetPool != null) {
                    this.viewModel.ResetSide();
                }
                this.viewModel.DragDropReleaseOnUnknownSurface();
            }
        }
        private void GridPositionChanged(Vector2 _pos) {
            this.pos = _pos;
            PanelFleetMapView fleetView = this.GetComponentInParent<PanelFleetMapView>();
            if (fleetView != null) {
                // On the right side, only Testing mode inside a UIGridMF writes a position, and
                // the grid position is mirrored against boundBottomRight. With a bound of (4, 6)
                // and pos (1, 2), the map position is (-6 - 1, 0, 4 - 2) = (-7, 0, 2).
                if ((fleetView.side == PanelFleetMapVM.Side.Right) && (this.viewModel.mode == FleetItemVM.Mode.Testing)) {
                    UIGridMF gridUIMF = this.GetComponentInParent<UIGridMF>();
                    if ((gridUIMF != null) && fleetView.CheckIfPosAvailable(this.pos)) {
                        // AssignKeyIfEmpty runs before UpdateItem, which reads key, so an item
                        // placed for the first time passes a key.
                        this.viewModel.AssignKeyIfEmpty(fleetView.side);
                        fleetView.UpdateItem(this.viewModel.key, this.viewModel.usrShipId, new Vector3(-gridUIMF.boundBottomRight.y - this.pos.x, 0f, gridUIMF.boundBottomRight.x - this.pos.y), this.viewModel.stack);
                    }
                } else if ((fleetView.side == PanelFleetMapVM.Side.Left) && fleetView.CheckIfPosAvailable(this.pos)) {
                    this.viewModel.AssignKeyIfEmpty(fleetView.side);
                    fleetView.UpdateItem(this.viewModel.key, this.viewModel.usrShipId, new Vector3(this.pos.x, 0f, this.pos.y), this.viewModel.stack);
                }
                // The side is set whenever a PanelFleetMapView parent exists, even when the
                // position was rejected or not written.
                this.SetSide(fleetView.side);
            }
        }
        private void UpdateSelect() {
            // The 20-unit lift is checked only on selected changes and in ChangeVM; an enabled
            // change calls UpdateEnable alone and leaves the lift as it was.
            if (this.viewModel.selected && this.viewModel.enabled) {
                this.panel.localPosition = new Vector3(0f, 20f, 0f);
            } else {
                this.panel.localPosition = Vector3.zero;
            }
        }
        private void UpdateFull() {
            // The full marker shows for one second whatever the new value of displayFull is.
            // DisableFull is called by name through Invoke, so renaming it breaks the timer
            // without a compile error.
            this.objFull.SetActive(true);
            base.Invoke("DisableFull", 1f);
        }
        private void DisableFull() {
            this.objFull.SetActive(false);
        }
        private void UpdateEnable() {
            this.button.isEnabled = this.viewModel.enabled;
        }
    }
}
