/*
 * After a delay, zooms the camera rig in on the first character view and shows the victory or
 * defeat banner, then tells the view model the camera is finished once the zoom period ends. Start
 * finds the object tagged CameraRoot and its FollowTarget and hides both banners; Update drives
 * both steps from a clock it accumulates itself.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/Battle/Battle Ending")]
    public class BattleEndingView : UIView
    {
        [SerializeField] float animationTime;
        [SerializeField] float zoomFactor = 0.5f;
        [SerializeField] float delayforZoomCharacer = 1f;
        [SerializeField] GameObject objDefeated;
        [SerializeField] GameObject objVictory;

        GameObject mainCameraRoot;
        FollowTarget followTarget;
        Vector3 cameraOffSetOri;

        float elapsedTime;
        bool assigned;
        public new BattleEndingVM viewModel
        {
            get { return (BattleEndingVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            mainCameraRoot = GameObject.FindWithTag("CameraRoot");

            followTarget = mainCameraRoot.GetComponent<FollowTarget>();

            objVictory.SetActive(false);
            objDefeated.SetActive(false);
        }

        void Update()
        {
            elapsedTime += Time.deltaTime;

            // The zoom window runs from delayforZoomCharacer to delayforZoomCharacer +
            // animationTime; with a delay of 1 and an animationTime of 2, the zoom starts at 1 s
            // and CameraFinished fires at 3 s.
            if (elapsedTime >= delayforZoomCharacer && elapsedTime < animationTime + delayforZoomCharacer)
            {
                
                // The assigned flag makes the camera setup run once per window, not on every frame
                // inside it.
                if (!assigned)
                {
                    assigned = true;

                    cameraOffSetOri = followTarget.offset;

                    // With the default zoomFactor of 0.5 the camera sits at half its previous
                    // offset from the target.
                    followTarget.SetOffsetImmediate(cameraOffSetOri * zoomFactor);

                    followTarget.target = ((BattleCharView)viewModel.battleCharVm.view).charViews[0].transform;
                    followTarget.touchVector = Vector2.zero;

                    objVictory.SetActive(viewModel.isVictory);
                    objDefeated.SetActive(!viewModel.isVictory);
                }
            }
            else if (elapsedTime >= animationTime + delayforZoomCharacer)
            {
                viewModel.CameraFinished();
                // Pushing the clock far negative keeps CameraFinished from firing again on the
                // frames that follow.
                elapsedTime = -100000f;
                return;
            }
        }
    }
}
