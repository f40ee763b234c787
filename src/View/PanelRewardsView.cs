/*
 * Rewards popup. It lists received items in a recycling grid and, on confirm, flies a pooled
 * effect for each reward toward the screen. Start binds the heading and the two buttons and caches
 * the UI camera. Grid setup is scheduled 0.02 seconds later. Next starts the effect coroutine and
 * disables itself. The disabled Next then serves as the flag that lets Close work. The popup
 * closes through viewModel.Close, either when the coroutine finishes or when Close is tapped. A
 * Close tap stops the coroutine first, so it does not close the popup a second time.
 */
using UnityEngine;
using ViewModel;
using System.Collections.Generic;
using System.Collections; // for IEnumerator
using PathologicalGames; // for PoolManager

namespace View
{
    [ViewAttribute(@"05_Prefabs/UI/Iap/panel rewards")]
    public class PanelRewardsView : UIView
    {
        [SerializeField]
        UILabel lblYouHaveGot;
        [SerializeField]
        UIButton btnNext;
        [SerializeField]
        UIButton btnClose;
        [SerializeField]
        UIWrapContentMF gridDetail;
        [SerializeField]
        List<IapItemEntryView> iapItemEntryViewList;

        /// <summary>
        /// Only uiCam and effectsRoutine are used in the code shown here. The UI camera is the
        /// parent that spawned effects are attached to.
        /// </summary>
        Camera uiCam;
        UIRoot uiRoot;
        Camera cam3d;
        Coroutine effectsRoutine;

        public new PanelRewardsVM viewModel
        {
            get { return (PanelRewardsVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind<PanelRewardsVM, string>(lblYouHaveGot, viewModel, vm => vm.youHaveGot, true);
            Bind(btnNext, OK, "07_sfx/sfx generic click");
            Bind(btnClose, CloseIfOKTapped, "07_sfx/sfx generic click");

            uiCam = GameObject.FindWithTag("UICamera").GetComponent<Camera>();

            // The grid is set up 0.02 seconds after Start rather than inside it.
            Invoke("UpdateGrid", 0.02f);
        }

        void UpdateGrid()
        {
            gridDetail.onInitializeItem = UpdateIapItemEntry;
            gridDetail.minIndex = 0;
            gridDetail.maxIndex = viewModel.iapItemEntries.Count - 1;
            // Forces the grid to lay out its rows again with the new range and callback.
            gridDetail.ForceResetContent();
        }

        void UpdateIapItemEntry(GameObject go, int wrapIndex, int realIndex)
        {
            bool shouldBeShown = (realIndex >= gridDetail.minIndex) && (realIndex <= gridDetail.maxIndex);
            if (shouldBeShown)
            {
                iapItemEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.iapItemEntries[realIndex]);
            }
        }

        public void OK()
        {
            effectsRoutine = StartCoroutine(PlayEffects());
            // Disabling Next blocks a second coroutine and marks that effects have begun.
            btnNext.isEnabled = false;
        }

        public void CloseIfOKTapped()
        {
            // Close does nothing until Next has been tapped.
            if (!btnNext.isEnabled)
            {
                if (effectsRoutine != null)
                    StopCoroutine(effectsRoutine);
                viewModel.Close();
            }
        }

        /// <summary>
        /// Each reward picks an effect prefab by icon name. The six listed resource icons spawn
        /// their effect once. Any other icon spawns the "thing" effect iAmount times. Spawns are
        /// 0.2 seconds apart. For example, icon "ship_a" with amount 3 spawns three effects over
        /// 0.6 seconds, each aimed at "topbar_fleet". An amount of 0 or less spawns none.
        /// </summary>
        IEnumerator PlayEffects()
        {
            foreach (var vmParam in viewModel.iapItemEntries)
            {
                int times = 1;
                string prefabName = string.Empty;

                switch (vmParam.icon)
                {
                    case "icon_res_dm1":
                        prefabName = @"fx reward resource3";
                        break;
                    case "icon_res_metal1":
                        prefabName = @"fx reward resource2";
                        break;
                    case "icon_res_power1":
                        prefabName = @"fx reward resource1";
                        break;
                    case "icon_res_cash1":
                        prefabName = @"fx reward money";
                        break;
                    case "icon_gems1":
                        prefabName = @"fx reward gem";
                        break;
                    case "icon_vip1":
                        prefabName = @"fx reward vip";
                        break;
                    default:
                        // Only the default case repeats by amount. Resource icons show a single
                        // effect whatever their amount.
                        times = vmParam.iAmount;
                        prefabName = @"fx reward thing";
                        break;
                }

                for (int i = 0; i < times; i++)
                {
                    // Both the prefab and the spawned copy come from the "effect pool" pool, so
                    // the pool must hold every prefab name used above.
                    var trans = PoolManager.Pools["effect pool"].prefabs[prefabName];
                    Transform t = PoolManager.Pools["effect pool"].Spawn(trans);
                    UISprite s = t.GetComponentInChildren<UISprite>();
                    if (s != null)
                    {
                        // The effect takes the reward's own icon when it has a sprite.
                        s.spriteName = vmParam.icon;
                    }

                    // The camera is looked up again if the cached reference has become null.
                    if (uiCam == null)
                        uiCam = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
                    t.transform.parent = uiCam.transform;

                    // Set initial position
                    t.transform.localPosition = Vector3.zero;

                    // Icons containing "ship" or "crew" get a top-bar target. Other icons animate
                    // without a new target being set.
                    var m = t.GetComponent<MoveObject>();
                    if (m != null)
                    {
                        if (vmParam.icon.Contains("ship"))
                        {
                            m.SetTarget("topbar_fleet");
                        }
                        else if (vmParam.icon.Contains("crew"))
                        {
                            m.SetTarget("topbar_crew");
                        }
                        m.Animate();
                    }
                    yield return new WaitForSeconds(0.2f);
                }
            }
            // Runs only when every effect has been spawned. A Close tap stops the coroutine before
            // this line is reached.
            viewModel.Close();
        }
    }

}
