/*
 * Hosts the galaxy map: it pans to the view model's position, reparents route, planet, player and
 * fleet views under one map root, and advances the view model every frame. Start looks up an
 * optional Pan component, binds position, fleet list and pan flag, and applies the pan flag at
 * once. It then starts AssignRoot, which gathers the child views after a physics step, and
 * schedules Focus a tenth of a second later. Those child views must exist by then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Map/galaxy map")]
    public class GalaxyMapView : BaseView
    {
        #region SerializedFields

        [SerializeField] private Transform mapRoot;

        #endregion

        #region Properties

        public GalaxyMapVM viewModel
        {
            get { return (GalaxyMapVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion

        #region Unity Methods

        private Pan pan;

        protected override void Start()
        {
            base.Start();
            // Pan may be absent. UpdatePan checks for that, but UpdatePosition uses it without a
            // check.
            pan = GetComponent<Pan>();
            Bind (viewModel, x => x.position, UpdatePosition);
            Bind (viewModel, x => x.mapFleetVms, UpdateMapFleets);
            Bind (viewModel, x => x.panEnabled, UpdatePan);
            UpdatePan ();

            StartCoroutine (AssignRoot());
            Invoke ("Focus", 0.1f);
        }

        private void UpdatePan()
        {
            if (pan != null)
            {
                pan.enabled = viewModel.panEnabled;
            }
        }

        /// <summary>
        /// Waits one fixed update before reparenting, so the route, planet and player views exist
        /// by then. The scale is reset to one after each reparent, and planet and player positions
        /// are set only once they sit under mapRoot, because they are local positions.
        /// </summary>
        private IEnumerator AssignRoot()
        {
            yield return new WaitForFixedUpdate ();

            foreach (var uiRouteVM in viewModel.uiRouteVms)
            {
                uiRouteVM.view.transform.parent = mapRoot;
                uiRouteVM.view.transform.localScale = Vector3.one;
            }

            foreach(var planetVM in viewModel.planetVms)
            {
                planetVM.Value.view.transform.parent = mapRoot;
                planetVM.Value.view.transform.localScale = Vector3.one;
                (planetVM.Value.view as PlanetView).SetLocalPosition ();
            }

            viewModel.mapPlayerVm.view.transform.parent = mapRoot;
            viewModel.mapPlayerVm.view.transform.localScale = Vector3.one;
            (viewModel.mapPlayerVm.view as MapPlayerView).SetLocalPosition ();

            // Fleets that already exist are attached here as well, since the mapFleetVms binding
            // covers only later changes to the list.
            UpdateMapFleets ();
        }

        /// <summary>
        /// Reparents every fleet view in the current list, not only new ones, and places each one
        /// by its fleet-type offset.
        /// </summary>
        private void UpdateMapFleets()
        {
            foreach (var mapFleetVm in viewModel.mapFleetVms)
            {
                mapFleetVm.view.transform.parent = mapRoot;
                mapFleetVm.view.transform.localScale = Vector3.one;
                (mapFleetVm.view as MapFleetView).SetLocalPosition ();
            }
        }

        private void Focus()
        {
            viewModel.Focus ();
        }

        private void UpdatePosition()
        {
            pan.SetDesiredPosition (viewModel.position);
        }

        protected void Update()
        {
            // Passes the frame time to the view model, so map logic advances at the frame rate.
            viewModel.Update (Time.deltaTime);
        }

        #endregion
    }
}
