/*
 * Runs the ultimate-attack camera. Start turns off the main rig's cameras, follow and zoom, and
 * moves the main follow camera under a separate ultimateCamera transform. For animationTime
 * seconds, FollowOnce then steers that transform so it frames the attacker and its targets. Finish
 * disables this view's own cameras and reports to the view model. Dispose re-enables the main
 * cameras, unparents the follow camera, and restores follow and zoom with the last field of view.
 */
using ViewModel;

using UnityEngine;

namespace View
{
    [View("05_Prefabs/Battle/Battle Ultimate")]
    public class BattleUltimateView : BaseView
    {
        public new BattleUltimateVM viewModel
        {
            get { return (BattleUltimateVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField] float animationTime;
        [SerializeField] float animationTime2 = 1f;

        [SerializeField] Vector3 pan = Vector3.zero;
        [SerializeField] Vector3 offset = new Vector3(100f, 20f, -100f);
        [SerializeField] Vector3 extraPan = new Vector3(0, 120f, 0);

        [SerializeField] float lerpMult = 4f;

        [SerializeField] Transform ultimateCamera = null;
        [SerializeField] Camera[] myCams = null;

        GameObject mainCameraRoot;
        [SerializeField] Transform focusPoint = null;

        Vector3 up = Vector3.up;
        Vector3 right = Vector3.right;
        Vector3 forward = Vector3.forward;

        Vector3 pos = Vector3.zero;

        Camera[] mainCams;
        FollowTarget mainCamFollow;
        ZoomCamera mainCamZoom;

        [SerializeField] int characterCount = 0;
        [SerializeField] Transform closestPoint = null;
        [SerializeField] Transform farestPoint = null;

        [SerializeField] Transform[] ships = null;

        protected override void Start()
        {
            base.Start();

            // If no CameraRoot is found, mainCamFollow stays null and only ultimateCamera is
            // moved.
            mainCameraRoot = GameObject.FindWithTag("CameraRoot");
            mainCamFollow = null;

            if (mainCameraRoot != null)
            {
                mainCams = mainCameraRoot.GetComponentsInChildren<Camera>();

                foreach (var cam in mainCams)
                {
                    cam.enabled = false;
                }

                mainCamFollow = mainCameraRoot.GetComponent<FollowTarget>();
                mainCamFollow.enabled = false;

                mainCamZoom = mainCameraRoot.GetComponent<ZoomCamera>();
                mainCamZoom.SetFieldOfViewToInitial();
                mainCamZoom.enabled = false;
            }

            var aa = PlayerPrefs.GetInt("Battle Camera", 0);

            if (mainCamFollow != null)
            {
                //copy  original camera to fixed camera
                pos = mainCamFollow.transform.position;
                // Starting from the main camera's pose and look-at point makes the first eased
                // step begin where the main camera already was.
                ultimateCamera.position = mainCamFollow.transform.position;
                ultimateCamera.rotation = mainCamFollow.transform.rotation;
                focusPoint.position = mainCamFollow.currentLookAt;

                //move orginal camera to fixed camera
                mainCamFollow.transform.parent = ultimateCamera;
                mainCamFollow.transform.localPosition = Vector3.zero;
                mainCamFollow.transform.localRotation = Quaternion.identity;

                // When a follow component exists, its extraPan and targetOffset replace the
                // serialized defaults.
                extraPan = mainCamFollow.extraPan;
                offset = mainCamFollow.targetOffset;
            }

            //find how many ship

            ships = new Transform[1 + viewModel.toCharVm.Length];
            // Slot 0 holds the attacker and slots 1 onward hold each target, so the array length
            // is the number of targets plus one.
            ships[0] = viewModel.fromCharVm.view.transform;

            for (int i = 0; i < viewModel.toCharVm.Length; i++)
            {
                ships[i + 1] = viewModel.toCharVm[i].view.transform;
            }

            //measurement of first frame
            FollowOnce();
        }

        /// <summary>
        /// Moves the internal timeline; the next Update adds deltaTime to this value.
        /// </summary>
        public void SetElapsedTime(float t)
        {
            elapsedTime = t;
        }

        void FollowOnce()
        {
            // The markers start at z = +100000 and -100000 so the first ship replaces both;
            // closestPoint ends at the lowest z and farestPoint at the highest.
            closestPoint.position = new Vector3(0, 0, 100000);
            farestPoint.position = new Vector3(0, 0, -100000);

            foreach (var item in ships)
            {
                if (closestPoint.position.z > item.position.z)
                {
                    closestPoint.position = item.position;

                    // A team A attacker takes its basis from the lowest-z ship, and a team B
                    // attacker takes it from the highest-z ship with both axes reversed.
                    if (viewModel.from.team == Model.Team.TeamA)
                    {
                        forward = item.forward;
                        right = item.right;
                    }
                }

                if (farestPoint.position.z < item.position.z)
                {
                    farestPoint.position = item.position;

                    if (viewModel.from.team == Model.Team.TeamB)
                    {
                        forward = -item.forward;
                        right = -item.right;
                    }
                }
            }

            // The offset is applied in that basis, with x along right, y along world up and z
            // along forward; the default (100, 20, -100) puts the camera 100 units right of, 20
            // above and 100 behind the closest ship.
            var vecToaddFromClosestShip = right * offset.x + up * offset.y + forward * offset.z;

            Vector3 newVec = closestPoint.position + vecToaddFromClosestShip;

            // The factor deltaTime * lerpMult eases the position toward its target; at 60 fps with
            // lerpMult 4, each frame covers about 6.7% of the remaining distance.
            pos = Vector3.Lerp(pos, newVec, Time.deltaTime * lerpMult);

            var dist = 0f;
            dist += Vector3.Distance(newVec, closestPoint.position);
            dist += Vector3.Distance(newVec, farestPoint.position);

            var lookAt = Vector3.zero;
            // Each point's weight is one minus its share of the camera's total distance, so the
            // nearer point pulls harder; distances of 30 and 90 give weights of 0.75 and 0.25,
            // which sum to one.
            var weight = Vector3.Distance(newVec, closestPoint.position) / dist;
            lookAt += closestPoint.position * (1 - weight);
            weight = Vector3.Distance(newVec, farestPoint.position) / dist;
            lookAt += farestPoint.position * (1 - weight);

            focusPoint.position = Vector3.Lerp(focusPoint.position, lookAt, Time.deltaTime * lerpMult);

            ultimateCamera.position = pos;
            ultimateCamera.LookAt(focusPoint);

            if (mainCamFollow != null)
            {
                // Copies the new framing into the follow component's look-at and offset while that
                // component is disabled.
                mainCamFollow.currentLookAt = focusPoint.position;
                mainCamFollow.offset = ultimateCamera.position - mainCamFollow.currentLookAt;
                mainCamFollow.transform.LookAt(focusPoint);
            }
        }

        bool ending;

        float elapsedTime;

        /// <summary>
        /// With animationTime 2 and animationTime2 1, frames keep following until 2 s, the next
        /// frame sets ending, and the frame after that calls Finish, because 2 s already exceeds
        /// animationTime2.
        /// </summary>
        void Update()
        {
            elapsedTime += Time.deltaTime;

            if (elapsedTime < animationTime)
            {
                FollowOnce();
            }
            else if (elapsedTime >= animationTime && !ending)
            {
                ending = true;
            }
            else if (elapsedTime >= animationTime2)
            {
                Finish();
            }
        }

        void Finish()
        {
            foreach (var cam in myCams)
            {
                cam.enabled = false;
            }

            viewModel.CameraFinished();

            // With elapsedTime far negative, later frames take the FollowOnce branch instead of
            // calling Finish again.
            elapsedTime = -100000f;

            return;
        }

        public override void Dispose()
        {
            if (mainCams != null)
            {
                foreach (var cam in mainCams)
                {
                    cam.enabled = true;
                }
            }

            // mainCamZoom is restored only inside this check, matching Start, where both
            // components come from the same CameraRoot.
            if (mainCamFollow != null)
            {
                mainCamFollow.transform.parent = null;

                mainCamFollow.enabled = true;

                mainCamZoom.ResumeLastFieldOfView();
                mainCamZoom.enabled = true;
            }

            base.Dispose();
        }
    }
}
