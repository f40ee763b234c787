/*
 * Displays one fleet as a draggable stack of ship models on a fleet placement grid, driven by a
 * FleetModelVM. Start binds position, side, parameters and a drag-in-progress indicator, then
 * limits dragging by side, mode and canMove. UpdateAvatar instantiates one prefab copy per stack
 * entry at the offsets of the chosen formation and hands each copy to the view model's pool. Drop
 * and grid handlers report results to the view model and, on the grid, to the parent
 * PanelFleetMapView, which checks cells and records placement.
 */
using UnityEngine;
using View;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Battle/fleet model")]
    public class FleetModelView : UIView
    {
        [SerializeField] UIDragDropItemFleet dd;
        [SerializeField] Vector2 pos;

        /// <summary>
        /// Local model offsets for each formation. The chosen array needs at least viewModel.stack
        /// entries, because model i is placed at entry i.
        /// </summary>
        [SerializeField] Vector3[] form1;
        [SerializeField] Vector3[] form2;
        [SerializeField] Vector3[] form3;
        [SerializeField] Transform modelRoot;
        [SerializeField] GameObject[] models;
        [SerializeField] GameObject objDragDropping;
        /// <summary>
        /// Uniform scale applied to every instantiated model.
        /// </summary>
        [SerializeField] float modelScale = 1.0f;

        public new FleetModelVM viewModel
        {
            set
            {
                base.viewModel = value;
            }
            get
            {
                return base.viewModel as FleetModelVM;
            }
        }
        protected override void Start()
        {
            base.Start();

            Bind<FleetModelVM, Vector3>(viewModel, vm => vm.pos, UpdateHeroPos);
            Bind<FleetModelVM, PanelFleetMapVM.Side>(viewModel, vm => vm.side, UpdateHeroSide);
            Bind<FleetModelVM, FleetModelVM.Parameters>(viewModel, vm => vm.parameters, UpdateParam);
            Bind<FleetModelVM, bool>(objDragDropping, viewModel, vm => vm.dragDropStart);

            UpdateHeroPos();
            UpdateHeroSide();

            dd = GetComponent<UIDragDropItemFleet>();

            // Right-side fleets can only be dragged in Testing mode.
            if (viewModel.side == PanelFleetMapVM.Side.Right && viewModel.mode != FleetModelVM.Mode.Testing)
            {
                dd.enabled = false;
            }

            // A fleet that cannot move loses both dragging and its own collider, so it can no
            // longer be pressed.
            if (!viewModel.canMove)
            {
                dd.enabled = false;

                var c = GetComponent<Collider>();
                if (c != null)
                    c.enabled = false;
            }

            UpdateAvatar();
            
            transform.localScale = Vector3.one;
        }
        
        void UpdateAvatar()
        {
            Vector3[] positions = null;
            switch (viewModel.formation)
            {
                case Model.Formation.Form1:
                    positions = form1;
                    break;
                case Model.Formation.Form2:
                    positions = form2;
                    break;
                case Model.Formation.Form3:
                    positions = form3;
                    break;
            }

            // Working copy of the formation offsets, with the same length as the source array.
            Vector3[] usedPositions = new Vector3[positions.Length];
            for (int i = 0; i < usedPositions.Length; i++)
            {
                usedPositions[i] = positions[i];
            }

            // Replaces any earlier models array with one entry per stacked unit.
            models = new GameObject[viewModel.stack];
            for (int i = 0; i < viewModel.stack; i++)
            {
                models[i] = Instantiate(viewModel.prefab) as GameObject;
                Helpers.SetParent(models[i].transform, modelRoot, true, true, true, true);
                models[i].transform.localScale = Vector3.one * modelScale;
                models[i].transform.localPosition = usedPositions[i];
                // Right-side models are turned 180 degrees about Y, so they face the opposite way
                // to left-side ones.
                models[i].transform.localRotation = viewModel.side == PanelFleetMapVM.Side.Right ? Quaternion.AngleAxis(180.0f, Vector3.up) : Quaternion.identity;
                // Trails and particle objects are turned off, and the first collider found is
                // disabled, so each model only serves as a static map icon.
                var trails = models[i].GetComponentsInChildren<TrailRenderer>();
                foreach (var t in trails)
                    t.enabled = false;
                var particles = models[i].GetComponentsInChildren<ParticleSystem>();
                foreach (var p in particles)
                    p.gameObject.SetActive(false);
                var coll = models[i].GetComponentInChildren<Collider>();
                if (coll != null)
                    coll.enabled = false;

                // The view model's pool receives every created model.
                viewModel.PushToPool(models[i]);
            }
        }
        void UpdateHeroPos()
        {
            // Maps the view model's x/z ground position onto the 2D grid position; for example,
            // (3, 0, 5) becomes (3, 5).
            pos = new Vector3(viewModel.pos.x, viewModel.pos.z);
        }
        void UpdateHeroSide()
        {
            // Non-left fleets get no drag restriction and move themselves instead of dragging a
            // clone. Left fleets keep their serialized settings.
            if (viewModel.side != PanelFleetMapVM.Side.Left)
            {
                dd.restriction = UIDragDropItem.Restriction.None;
                dd.cloneOnDrag = false;
            }
        }
        /// <summary>
        /// A parameters change only reapplies position and side.
        /// </summary>
        void UpdateParam()
        {
            UpdateHeroPos();
            UpdateHeroSide();
        }
        public void ResetSide()
        {
            if (viewModel == null)
                return;
            viewModel.ResetSide();
        }
        public void SetSide(PanelFleetMapVM.Side pSide)
        {
            if (viewModel == null)
                return;
            viewModel.side = pSide;
        }
        void DragDropStart()
        {
            viewModel.DragDropStart();
        }
        void OnApplicationPause(bool pause)
        {
            viewModel.OnApplicationPause(pause);
        }
        void DragDropRelease(GameObject surface)
        {
            // The surface's parent decides the outcome: a fleet drop surface counts as a
            // placement, anything else counts as an unknown drop.
            var surfaceControl = surface.GetComponentInParent<DragDropSurfceFleet>();
            viewModel.DragDropEnd();

            if (surfaceControl != null)
            {
                // In the "Battle" scene the first hint is shown until it has ended, then the
                // follow-up hint. Other scenes show the mining hint.
                if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Battle")
                {
                    if (!UITutorialHint.IsHintEnded(UITutorialHint.Hint.DragShipToBattle))
                    {
                        UITutorialHint.SetHint(UITutorialHint.Hint.DragShipToBattle);
                    }
                    else
                    {
                        UITutorialHint.SetHint(UITutorialHint.Hint.DragShipToBattle2);
                    }
                }
                else
                {
                    UITutorialHint.SetHint(UITutorialHint.Hint.DragShipToMining);
                }

                viewModel.ResetSide();
            }
            else
            {
                viewModel.ResetSide();
                viewModel.DragDropReleaseOnUnknownSurface();
            }
        }
        /// <summary>
        /// Same outcome as an unknown surface in DragDropRelease, but it also ends the drag first.
        /// </summary>
        void DragDropReleaseOnUnknownSurface()
        {
            viewModel.DragDropEnd();
            viewModel.ResetSide();
            viewModel.DragDropReleaseOnUnknownSurface();
        }
        void GridPositionChanged(Vector2 _pos)
        {
            pos = _pos;

            var panel = GetComponentInParent<PanelFleetMapView>();
            if (panel != null)
            {
                // On the left panel a free cell gets a key if needed and is recorded as (x, 0, y)
                // with the stack count. The side is set whether or not the cell was free.
                if (panel.side == PanelFleetMapVM.Side.Left)
                {
                    if (panel.CheckIfPosAvailable(pos))
                    {
                        viewModel.AssignKeyIfEmpty(panel.side, viewModel.fleetType);
                        panel.UpdateItem(viewModel.key, viewModel.usrShipId, new Vector3(pos.x, 0, pos.y), viewModel.stack);
                    }
                    SetSide(panel.side);
                }
                else
                {
                    // A right-panel placement is accepted only in Testing mode. The position is
                    // mirrored with the grid bounds: with boundBottomRight (4, 6) and pos (1, 2),
                    // x = -6 - 1 = -7 and z = 4 - 2 = 2.
                    if (viewModel.mode == FleetModelVM.Mode.Testing && panel.side == PanelFleetMapVM.Side.Right)
                    {
                        if (panel.CheckIfPosAvailable(pos))
                        {
                            var grid = GetComponentInParent<UIGridMF>();
                            if (grid != null)
                            {
                                viewModel.AssignKeyIfEmpty(panel.side, viewModel.fleetType);
                                panel.UpdateItem(viewModel.key, viewModel.usrShipId, new Vector3(-grid.boundBottomRight.y - pos.x, 0, grid.boundBottomRight.x - pos.y), viewModel.stack);
                            }
                        }
                        SetSide(panel.side);
                    }
                }

            }
        }
        /// <summary>
        /// The enclosing scroll view is disabled while pressed, so dragging a fleet does not scroll
        /// the map. Selection happens on press down only.
        /// </summary>
        void Pressed(bool isPressed)
        {
            var parent = GetComponentInParent<UIScrollView>();
            if (parent != null)
                parent.enabled = !isPressed;

            if (isPressed)
                viewModel.Select();
        }
    }
}
