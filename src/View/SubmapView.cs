/*
 * Hosts the submap screen by binding SubmapVM properties to a PlanetMap that draws the grid, to a
 * Pan that moves the camera, and to a line renderer that draws the route arrow between the
 * selected landing and destination points. Start wires the bindings and then applies the current
 * selection, tap state and mothership position once. OnTap forwards the event trigger's recorded
 * grid and physical tap positions to the view model rather than its own argument, and Update
 * advances the view model by each frame's elapsed time.
 */
using UnityEngine;
using Gamelogic.Grids2;
using System.Collections;
using System.Collections.Generic;
using Service;
using Model;
using PathologicalGames;

namespace View
{
    [View("05_Prefabs/Submap/submap")]
    public class SubmapView : UIView
    {
        [SerializeField]
        PlanetMap planetMap;
        [SerializeField]
        MapEventTrigger eventTrigger;
        [SerializeField]
        Pan pan;
        [SerializeField]
        private LineRenderer arrowRenderer;
        /// <summary>
        /// Added to the negated selected position in ScrollNow; a selection at (100,0,0) scrolls
        /// the pan to (-45,0,0).
        /// </summary>
        [SerializeField]
        private Vector3 panOffset = new Vector3(55f, 0f, 0f);
        [SerializeField]
        private float panWidthPerCell = 102f;
        [SerializeField]
        private float panHeightPerCell = 94f;
        [SerializeField]
        private float arrowLengthMult = 1f;

        public new ViewModel.SubmapVM viewModel
        {
            get{ return (ViewModel.SubmapVM)base.viewModel;}
            set{ base.viewModel = value;}
        }

        protected override void Start()
        {
            base.Start();
            // Falls back to a Pan on the same GameObject when none is assigned in the inspector.
            if(pan == null)
            {
                pan = GetComponent<Pan>();
            }

            this.Bind(viewModel, vm => vm.reload, Reload);
            this.Bind(viewModel, vm => vm.update, UpdateGrid);
            this.Bind(viewModel, vm => vm.selectedPoint, UpdateSelectedCell);
            this.Bind(viewModel, vm => vm.selectedLandingPoint, UpdateSelectedLandingCell);
            // Four bindings share UpdateArrow because the arrow depends on both points and on both
            // selected flags.
            this.Bind(viewModel, vm => vm.selectedLandingPhyPos, UpdateArrow);
            this.Bind(viewModel, vm => vm.selectedDestPhyPos, UpdateArrow);
            this.Bind(viewModel, vm => vm.destPointSelected, UpdateArrow);
            this.Bind(viewModel, vm => vm.landingPointSelected, UpdateArrow);
            this.Bind(viewModel, vm => vm.highlightSelected, HighlightSelectedCell);
            this.Bind(viewModel, vm => vm.scrollNow, ScrollNow);
            this.Bind(viewModel, vm => vm.focusedFleet, Focus);
            this.Bind(viewModel, vm => vm.tapEnabled, UpdateTap);
            this.Bind(viewModel, vm => vm.myGridPos, MothershipPosUpdated);
            this.Bind(viewModel, vm => vm.explode, Explode);
            UpdateSelectedCell();
            UpdateSelectedLandingCell();
            UpdateTap();
            MothershipPosUpdated();
        }

        /// <summary>
        /// The arrow shows only when both a destination and a landing point are selected; it runs
        /// from destination to landing, and its texture tiles by their distance times
        /// arrowLengthMult. Checking activeSelf first avoids reapplying an unchanged active state.
        /// </summary>
        void UpdateArrow()
        {
            if(viewModel.destPointSelected && viewModel.landingPointSelected)
            {
                if(!arrowRenderer.gameObject.activeSelf)
                {
                    arrowRenderer.gameObject.SetActive(true);
                }
                arrowRenderer.SetPositions(new Vector3[]{viewModel.selectedDestPhyPos, viewModel.selectedLandingPhyPos});
                float dis = Vector3.Distance(viewModel.selectedDestPhyPos, viewModel.selectedLandingPhyPos);
                arrowRenderer.material.SetTextureScale("_MainTex", new Vector2(dis * arrowLengthMult, 1f));
            }
            else
            {
                if(arrowRenderer.gameObject.activeSelf)
                {
                    arrowRenderer.gameObject.SetActive(false);
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        void UpdateSelectedLandingCell()
        {
            // Landing selection both highlights the port and reports the landing point through
            // MotherposUpdated, the same call MothershipPosUpdated makes with myGridPos.
            planetMap.HighlightLandingPort(viewModel.selectedLandingPoint);
            planetMap.MotherposUpdated(viewModel.selectedLandingPoint);
        }

        void UpdateSelectedCell()
        {
            planetMap.OnTap(viewModel.selectedPoint);
        }

        void HighlightSelectedCell()
        {
            StartCoroutine(HighLightSelectedCellAsync());
        }

        /// <summary>
        /// Polls up to 20 times at 0.1 second intervals, about 2 seconds in all, for the selected
        /// cell to become visible, then taps it once; if it never does, nothing is tapped.
        /// </summary>
        IEnumerator HighLightSelectedCellAsync()
        {
            for(int i = 0; i < 20; i++)
            {
                yield return new WaitForSeconds(0.1f);
                if(planetMap.IsVisible(viewModel.selectedPoint))
                {
                    planetMap.OnTap(viewModel.selectedPoint);
                    break;
                }
            }
        }

    
        void Reload()
        {
            planetMap.Load(viewModel.cfgSubMap, viewModel.usrSubMap, viewModel.submapDeployRange);

            // Both extents use areaTypes.Length. With 20 area types and the default cell sizes, bx
            // = 102*14 = 1428 and by = 94*14 = 1316, giving a rect at (-1428,-1316) sized 816 by
            // 752.
            int margin = 6;//perspective camera offset
            float bx = panWidthPerCell * (viewModel.cfgSubMap.areaTypes.Length - margin);
            float by = panHeightPerCell * (viewModel.cfgSubMap.areaTypes.Length - margin);
            pan.SetBoundary(new Rect(-bx, -by, bx - margin * panWidthPerCell, by - margin * panHeightPerCell));
        }

        void UpdateGrid()
        {
            planetMap.UpdateMap(viewModel.usrSubMap);
        }

        public void OnTap(GridPoint2 pos)
        {
            viewModel.OnTap(eventTrigger.TapPosition, eventTrigger.TapPositionPhy);
        }

        void Focus()
        {
            if(viewModel.focusedFleet != null)
            {
                // The cast requires the focused fleet's view to be a SubmapPlayerView, whose
                // shipTran becomes the follow target.
                var fv = (SubmapPlayerView)(viewModel.focusedFleet.view);
                pan.SetDesiredFocus(fv.shipTran);
            }
            else
            {
                // A null focus clears the follow target.
                pan.SetDesiredFocus(null);
            }
        }

        void ScrollNow()
        {
            pan.SetDesiredPosition(-viewModel.selectedPhyPos + panOffset);
        }

        void UpdateTap()
        {
            pan.SetActive(viewModel.tapEnabled);
        }

        void MothershipPosUpdated()
        {
            planetMap.MotherposUpdated(viewModel.myGridPos);
        }

        void Explode()
        {
            planetMap.SpawnSelfDestroySfx(viewModel.sfxPoint, "fx submap explosion");
        }

        /// <summary>
        /// Skips the per-frame advance while no view model is assigned.
        /// </summary>
        private void Update()
        {
            if(viewModel != null) viewModel.Update(Time.deltaTime);
        }
    }
}
