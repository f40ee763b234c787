/*
 * Sequences the battle intro by time: team A's cutscene first, then team B's, then the main camera
 * rig returns and the view model is told the intro has ended and is closed. Update accumulates
 * elapsedTime, and currentCamera records which shot is live, so each cutscene switch runs once
 * rather than every frame. Start detaches the view from its parent at unit scale and finds the
 * CameraRoot object that the switches hide and show.
 */
using ViewModel;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/Battle/Battle Intro")]
    public class BattleIntroView : BaseView
    {
        public new BattleIntroVM viewModel
        {
            get { return (BattleIntroVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            // After unparenting, the scale is reset to one so the view keeps no scaling from its
            // former parent.
            transform.parent = null;
            transform.localScale = Vector3.one;
            mainCameraRoot = GameObject.FindWithTag("CameraRoot");
        }

        [SerializeField] float elapsedTime;

        [SerializeField] float cameraATime = 3f;
        [SerializeField] float cameraBTime = 3f;
        [SerializeField] CurrentCamea currentCamera = CurrentCamea.None;

        enum CurrentCamea
        {
            None,
            A,
            B,
            Main,
        }

        GameObject mainCameraRoot;

        void SetCaemraA()
        {
            currentCamera = CurrentCamea.A;

            // The main rig stays off for as long as either cutscene is shown.
            mainCameraRoot.SetActive(false);

            this.viewModel.teamBCutsceneVm.view.gameObject.SetActive(false);
            this.viewModel.teamACutsceneVm.view.gameObject.SetActive(true);

            var ss = (BattleIntroCutsceneView)this.viewModel.teamACutsceneVm.view;
            ss.Play();

        }

        void SetCaemraB()
        {
            currentCamera = CurrentCamea.B;

            mainCameraRoot.SetActive(false);

            this.viewModel.teamACutsceneVm.view.gameObject.SetActive(false);
            this.viewModel.teamBCutsceneVm.view.gameObject.SetActive(true);

            var ss = (BattleIntroCutsceneView)this.viewModel.teamBCutsceneVm.view;
            ss.Play();
        }

        void SetMainCamera()
        {
            currentCamera = CurrentCamea.Main;

            this.viewModel.teamACutsceneVm.view.gameObject.SetActive(false);
            this.viewModel.teamBCutsceneVm.view.gameObject.SetActive(false);

            mainCameraRoot.SetActive(true);
        }

        void Update()
        {
            elapsedTime += Time.deltaTime;

            // With the default 3 s each, shot A covers 0 to 3 s, shot B covers 3 to 6 s, and the
            // main camera branch runs from 6 s on.
            if (elapsedTime < cameraATime)
            {
                if (currentCamera != CurrentCamea.A)
                {
                    SetCaemraA();
                }
            }
            else if (elapsedTime < cameraATime + cameraBTime)
            {
                if (currentCamera != CurrentCamea.B)
                {
                    SetCaemraB();
                }
            }
            else
            {
                // SetMainCamera re-enables the camera root that both cutscene switches turned off.
                SetMainCamera();
                viewModel.IntroEnded();
                viewModel.Close();
            }
        }
    }
}
