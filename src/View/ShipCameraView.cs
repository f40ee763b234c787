/*
 * Places a battle camera over a fleet each frame. LateUpdate calls SetCamera, which measures how
 * the ships are spread on the X/Z plane from the view model's char views. It picks a start and an
 * end focus point along the fleet's depth based on team, then moves the camera from start to end
 * while zooming from zoomFrom to zoomTo over animationTime seconds. The camera sits along a
 * per-index offset direction and always looks at the focus.
 */
namespace View
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.SceneManagement;
    using ViewModel;
    using Model;

    [ViewAttribute("05_Prefabs/Camera/Ship Camera")]
    public class ShipCameraView : BaseView
    {
        [SerializeField]
        private Camera shipCamera;
        [SerializeField]
        private Vector3[] offsetFromTarget;
        [SerializeField]
        private float animationTime = 3f;
        [SerializeField]
        private Transform target;
        [SerializeField]
        private float cameraMoveYFactor = 0.2f;
        [SerializeField]
        private float cameraMinDist = 800f;
        [SerializeField]
        private float extraDistToFocus = 500f;
        [SerializeField]
        private float zoomFrom = 1.5f;
        [SerializeField]
        private float zoomTo = 0.9f;
        /// <summary>
        /// Accumulated animation time. Once it passes animationTime, the clamped lerps hold the end
        /// position and zoom.
        /// </summary>
        private float deltaTime;
        private Vector3 targetPosition = Vector3.zero;
        private Rect initialFleetArea = new Rect();

        public new ShipCameraVM viewModel
        {
            get { return (ShipCameraVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        public enum FollowMode
        {
            NotFollow,
            Follow,
            Opposite
        }

        protected override void Start()
        {
            base.Start();
            // Unparented so position and LookAt work in world space, free of any parent's scale or
            // motion.
            transform.parent = null;
            transform.localScale = Vector3.one;
        }

        private void SetCamera(bool isInitialSetup)
        {
            if (viewModel.charVms != null && viewModel.charVms.Length > 0)
            {
                // The Rect's y fields hold world z values. The extremes start inverted so the
                // first ship sets both bounds.
                initialFleetArea.xMin = float.MaxValue;
                initialFleetArea.xMax = float.MinValue;
                initialFleetArea.yMin = float.MaxValue;
                initialFleetArea.yMax = float.MinValue;
                Vector3 center = Vector3.zero;
                foreach (var charVm in viewModel.charVms)
                {
                    initialFleetArea.xMin = Mathf.Min(initialFleetArea.xMin, charVm.view.transform.position.x);
                    initialFleetArea.xMax = Mathf.Max(initialFleetArea.xMax, charVm.view.transform.position.x);
                    initialFleetArea.yMin = Mathf.Min(initialFleetArea.yMin, charVm.view.transform.position.z);
                    initialFleetArea.yMax = Mathf.Max(initialFleetArea.yMax, charVm.view.transform.position.z);
                    center += charVm.view.transform.position;
                }

                center /= viewModel.charVms.Length;
                // Team A starts extraDistToFocus behind the fleet's near z edge and travels to the
                // far edge; team B goes the other way.
                Vector3 eTargetPosition = viewModel.team == Team.A ? new Vector3(initialFleetArea.center.x, 0, initialFleetArea.yMin - extraDistToFocus) : new Vector3(initialFleetArea.center.x, 0, initialFleetArea.yMax);
                Vector3 eTargetPosition1 = viewModel.team == Team.A ? new Vector3(initialFleetArea.center.x, 0, initialFleetArea.yMax) : new Vector3(initialFleetArea.center.x, 0, initialFleetArea.yMin - extraDistToFocus);
                
                // Each extent is at least cameraMinDist. For example, a fleet 300 wide and 1200
                // deep gives maxLength 1200, so with cameraMoveYFactor 0.2 the offset length runs
                // from 1200 × 0.2 × 1.5 = 360 down to 1200 × 0.2 × 0.9 = 216.
                float xLength = Mathf.Max(cameraMinDist, initialFleetArea.xMax - initialFleetArea.xMin);
                float yLength = Mathf.Max(cameraMinDist, initialFleetArea.yMax - initialFleetArea.yMin);
                float maxLength = Mathf.Max(xLength, yLength);

                if (isInitialSetup)
                {
                    targetPosition = eTargetPosition;
                    // The initial setup also moves target to the focus point.
                    transform.position = targetPosition + offsetFromTarget[viewModel.cameraIndex].normalized * maxLength * cameraMoveYFactor * zoomFrom;
                    transform.LookAt(targetPosition);

                    target.position = targetPosition;
                }
                else
                {
                    deltaTime += Time.deltaTime;
                    targetPosition = Vector3.Lerp(eTargetPosition, eTargetPosition1, deltaTime / animationTime);
                    float finalZ = Mathf.Lerp(zoomFrom, zoomTo, deltaTime / animationTime);
                    transform.position = targetPosition + offsetFromTarget[viewModel.cameraIndex].normalized * maxLength * cameraMoveYFactor * finalZ;
                    transform.LookAt(targetPosition);
                }
            }
        }

        /// <summary>
        /// Runs after Update, so ship movement in the same frame is already applied.
        /// </summary>
        private void LateUpdate()
        {
            SetCamera(false);
        }
    }
}
