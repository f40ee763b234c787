/*
 * Draws a route as a line between two map objects; the color is applied at Start and whenever the
 * view model's color changes, and the endpoints are reset every frame.
 */
using UnityEngine;
using Stores;

namespace View
{
    [View("05_Prefabs/UI/Map/ui route")]
    public class UiRouteView : BaseView
    {
        public ViewModel.UiRouteVM viewModel
        {
            get { return (ViewModel.UiRouteVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField] LineRenderer lineRenderer;

        protected override void Start()
        {
            base.Start();

            Bind(viewModel, vm => vm.color, UpdateColor);
            UpdateColor();
        }

        /// <summary>
        /// The same color is set on both ends, giving a single-color line.
        /// </summary>
        void UpdateColor()
        {
            lineRenderer.startColor = viewModel.color;
            lineRenderer.endColor = viewModel.color;
        }

        /// <summary>
        /// Runs in LateUpdate so the endpoints use the positions of the from and to views after
        /// this frame's Update calls, and needs the line renderer to hold at least two positions.
        /// </summary>
        void LateUpdate()
        {
            lineRenderer.SetPosition(0, viewModel.from.view.transform.position);
            lineRenderer.SetPosition(1, viewModel.to.view.transform.position);
        }
    }
}
