/*
 * Sets up the battle fleet map for a FleetMapVM. On Start it binds team-B visibility, panel size,
 * scroll enabling and a one-shot scroll trigger to the view model. It also loads the battle scene
 * prefab and skybox the view model names, and hides the object tagged "3DRoot". OnDestroy undoes
 * this by re-showing that object and destroying the loaded scene. The scroll sequence disables
 * input colliders, springs the view toward the enemy and back, re-enables the colliders and then
 * reports completion to the view model.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using View;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Battle/fleet map")]
    public class FleetMapView : UIView
    {
        [SerializeField] GameObject objTeamB;
        [SerializeField] UIPanel panelScroll;
        /// <summary>
        /// UpdatePanel picks the whole size when team B is shown and the half size when it is not.
        /// </summary>
        [SerializeField] UnityEngine.Vector2 panelSizeWhole = new UnityEngine.Vector2(2000.0f, 1200.0f);
        [SerializeField] UnityEngine.Vector2 panelSizeHalf = new UnityEngine.Vector2(1000.0f, 1200.0f);
        [SerializeField] UIScrollView scrollView;
        /// <summary>
        /// Spring targets for the scroll view: first toward the enemy side, then back to the
        /// player's side.
        /// </summary>
        [SerializeField] UnityEngine.Vector3 scrollToEnemy = new UnityEngine.Vector3(500.0f, 0.0f, 0.0f);
        [SerializeField] UnityEngine.Vector3 scrollToMe = new UnityEngine.Vector3(100.0f, 0.0f, 0.0f);
        [SerializeField] float scrollStrength = 1.0f;
        /// <summary>
        /// scrollIdleTime1 is waited twice in Scroll. With the defaults, ScrollFinished fires after
        /// 0.3 + 1.2 + 0.3 + 0.5 = 2.3 seconds.
        /// </summary>
        [SerializeField] float scrollIdleTime1 = 0.3f;
        [SerializeField] float scrollIdleTime2 = 1.2f;
        [SerializeField] float scrollIdleTime3 = 0.5f;

        /// <summary>
        /// Both are kept so OnDestroy can undo what Start changed.
        /// </summary>
        GameObject uiRoot3D;
        GameObject scene;

        public new FleetMapVM viewModel
        {
            set
            {
                base.viewModel = value;
            }
            get
            {
                return base.viewModel as FleetMapVM;
            }
        }

        protected override void Start()
        {
            base.Start();

            Bind<FleetMapVM, bool>(objTeamB, viewModel, vm => vm.enableTeamB);
            Bind<FleetMapVM, bool>(viewModel, vm => vm.enableTeamB, UpdatePanel);
            Bind<FleetMapVM, bool>(viewModel, vm => vm.enableScroll, EnableScroll);
            Bind<FleetMapVM, bool>(viewModel, vm => vm.scrollOnce, ScrollNow);

            // Applies the size for the current enableTeamB value straight away.
            UpdatePanel();

            // The prefab path is the Battlescenes folder plus the view model's scene name. The
            // instance is placed at the world origin.
            scene = Instantiate(Resources.Load("05_Prefabs/Battlescenes/" + viewModel.scene)) as GameObject;
            scene.transform.position = Vector3.zero;

            RenderSettings.skybox = Resources.Load("02_Materials/Skyboxes/" + viewModel.skyBox) as Material;

            uiRoot3D = GameObject.FindWithTag("3DRoot");
            // The object is only hidden when one with that tag exists.
            if(uiRoot3D != null)
                uiRoot3D.SetActive(false);
        }

        protected override void OnDestroy()
        {
            if (uiRoot3D != null)
                uiRoot3D.SetActive(true);
            if (scene != null)
            {
                Destroy(scene);
                scene = null;
            }

            base.OnDestroy();
        }

        void ScrollNow()
        {
            StopCoroutine(Scroll());
            StartCoroutine(Scroll());
        }

        IEnumerator Scroll()
        {
            // Colliders under the scroll view are switched off so the player cannot interact
            // mid-animation. The same array is re-enabled later, so colliders added in between
            // stay untouched.
            var colliders = scrollView.GetComponentsInChildren<Collider>();
            foreach (var c in colliders)
                c.enabled = false;

            yield return new WaitForSeconds(scrollIdleTime1);

            SpringPanel.Begin(scrollView.gameObject, scrollToEnemy, scrollStrength);

            yield return new WaitForSeconds(scrollIdleTime2);

            SpringPanel.Begin(scrollView.gameObject, scrollToMe, scrollStrength);

            yield return new WaitForSeconds(scrollIdleTime1);

            foreach (var c in colliders)
                c.enabled = true;

            yield return new WaitForSeconds(scrollIdleTime3);

            // Runs only after the colliders are back on and the last pause has passed.
            viewModel.ScrollFinished();
        }

        void EnableScroll()
        {
            // Only switches scrolling on; nothing here switches it off again.
            scrollView.enabled = true;
        }

        void UpdatePanel()
        {
            if (viewModel.enableTeamB)
            {
                panelScroll.SetRect(0, 0, panelSizeWhole.x, panelSizeWhole.y);
            } 
            else
            {
                panelScroll.SetRect(0, 0, panelSizeHalf.x, panelSizeHalf.y);
            }
        }

    }
}
