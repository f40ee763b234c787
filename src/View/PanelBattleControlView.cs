/*
 * Drives the battle control HUD from a PanelBattleControlVM. Start wires the auto, speed, option,
 * help and camera buttons and binds the labels, icons and visibility flags. It also hides most
 * buttons in demo battles and restores the saved camera offset index from PlayerPrefs "Battle
 * Camera". Each frame it first moves the skill buttons into the grid once, then calls
 * viewModel.Update and refreshes the AP fill and label. The camera methods cycle through offset
 * presets and through the living allies as follow targets, and save the offset index.
 */
using UnityEngine;
using View;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Battle/panel battle control")]
    public class PanelBattleControlView : UIView
    {
        [SerializeField] UIButton btnTarget;
        [SerializeField] UIButton btnCamera;
        [SerializeField] UIButton btnAuto;
        [SerializeField] UIButton btnSpeed;
        [SerializeField] UIButton btnOption;

        /// <summary>
        /// Indexed by the saved index modulo its length, so it must not be empty; an integer modulo
        /// by zero throws.
        /// </summary>
        [SerializeField] Vector3[] cameraOffsets;
        [SerializeField] UIGrid grid;
        [SerializeField] UISprite sptAp;

        [SerializeField] GameObject cameraRoot;
        FollowTarget cameraFollowTarget;

        [SerializeField] Transform cameraOriginalTarget;
        /// <summary>
        /// -1 means no ally has been chosen yet. A value equal to allyVms.Length means the camera
        /// follows its original target.
        /// </summary>
        int allyIndex = -1;

        [SerializeField] UILabel lblAp;
        [SerializeField] UILabel lblTimeLeft;
        [SerializeField] GameObject objTimeIsUpSoon;

        [SerializeField] GameObject objHelp;
        [SerializeField] UIButton btnHelp;
        [SerializeField] UIButton btnHelpClose;

        /// <summary>
        /// Set at the end of Start so the first Update moves the skill buttons into the grid;
        /// cleared after that.
        /// </summary>
        bool repositionNow;

        public new PanelBattleControlVM viewModel
        {
            set
            {
                base.viewModel = value;
            }
            get
            {
                return base.viewModel as PanelBattleControlVM;
            }
        }

        protected override void Start()
        {
            base.Start();

            Bind<PanelBattleControlVM, bool>(viewModel, vm => vm.showUI, UpdateShowUI);
            // Both flags feed UpdateShowUI, which keeps the panel active only while both are true.
            Bind<PanelBattleControlVM, bool>(viewModel, vm => vm.showButtonsActive, UpdateShowUI);

            Bind(btnAuto, viewModel.ToggleAuto, "07_sfx/sfx generic click");
            Bind(btnSpeed, viewModel.ChangeSpeed, "07_sfx/sfx generic click");
            Bind(btnOption, viewModel.Option, "07_sfx/sfx generic click");
            Bind(btnCamera, ChangeCamera, "07_sfx/sfx generic click");
            Bind(btnTarget, ChangeCameraTarget, "07_sfx/sfx generic click");

            Bind<PanelBattleControlVM, string>(lblTimeLeft, viewModel, vm => vm.timeLeft, true);
            Bind<PanelBattleControlVM, string>(viewModel, vm => vm.speedIcon, UpdateSpeedButton);
            Bind<PanelBattleControlVM, string>(viewModel, vm => vm.autoIcon, UpdateAutoButton);
            Bind<PanelBattleControlVM, bool>(viewModel, vm => vm.isPaused, UpdatePause);
            Bind<PanelBattleControlVM, bool>(objTimeIsUpSoon, viewModel, vm => vm.timeIsUpSoon);

            Bind<PanelBattleControlVM, bool>(objHelp, viewModel, vm => vm.help);
            Bind(btnHelp, viewModel.Help, "07_sfx/sfx generic click");
            Bind(btnHelpClose, viewModel.HelpClose, "07_sfx/sfx generic click");

            BindEnable<PanelBattleControlVM, bool>(btnAuto, viewModel, vm => vm.autoEnabled);

            Bind<PanelBattleControlVM, bool>(viewModel, vm => vm.isDemoBattle, UpdateUIForDemoBattle);

            UpdateAutoButton();
            UpdateSpeedButton();

            UpdateUIForDemoBattle();

            repositionNow = true;

            cameraRoot = GameObject.FindWithTag("CameraRoot");
            if (cameraRoot != null)
            {
                // The modulo keeps an old saved index in range; with three offsets, a stored 3
                // becomes 0.
                int idx = PlayerPrefs.GetInt("Battle Camera", 0) % cameraOffsets.Length;
                cameraFollowTarget = cameraRoot.GetComponent<FollowTarget>();
                cameraFollowTarget.SetOffsetImmediate(cameraOffsets[idx]);
            }

            UpdateShowUI();
        }

        void UpdateUIForDemoBattle()
        {
            btnHelp.gameObject.SetActive(!viewModel.isDemoBattle);
            btnOption.gameObject.SetActive(!viewModel.isDemoBattle);
            btnSpeed.gameObject.SetActive(!viewModel.isDemoBattle);
            btnAuto.gameObject.SetActive(!viewModel.isDemoBattle);
            btnTarget.gameObject.SetActive(!viewModel.isDemoBattle);
        }

        void UpdateAutoButton()
        {
            btnAuto.normalSprite = viewModel.autoIcon;
        }
        void UpdateSpeedButton()
        {
            btnSpeed.normalSprite = viewModel.speedIcon;
        }
        void Reposition()
        {
            // The grid is inactive while the buttons are reparented. When it is reactivated,
            // NGUI's repositionNow makes UIGrid lay the children out again.
            grid.gameObject.SetActive(false);

            for (int i = 0; i < viewModel.btnSkillVmList.Length; i++)
            {
                Helpers.SetParent(viewModel.btnSkillVmList[i].view.transform, grid.transform, true, true, true, false);
            }
            grid.repositionNow = true;
            repositionNow = false;

            grid.gameObject.SetActive(true);
        }
        void Update()
        {
            if (repositionNow)
                Reposition();

            viewModel.Update();
            sptAp.fillAmount = viewModel.apPercent;
            lblAp.text = viewModel.ap;
        }
        void UpdateShowUI()
        {
            // Deactivating this object also stops its Update, including the AP refresh and
            // viewModel.Update.
            gameObject.SetActive(viewModel.showUI && viewModel.showButtonsActive);
        }
        void ChangeCamera()
        {
            // The raw saved index is read here without a modulo.
            int idx = PlayerPrefs.GetInt("Battle Camera", 0);

            GameObject cameraRoot = GameObject.FindWithTag("CameraRoot");
            if (cameraRoot != null)
            {
                var followTarget = cameraRoot.GetComponent<FollowTarget>();
                // The current follow target is remembered unless the index is 1. The index then
                // advances cyclically; with three offsets, 2 becomes 0.
                if (idx != 1)
                {
                    cameraOriginalTarget = followTarget.target;
                }
                idx = (idx + 1) % cameraOffsets.Length;

                followTarget.SetOffsetLerpTo(cameraOffsets[idx]);
                PlayerPrefs.SetInt("Battle Camera", idx);
            }
        }
        void ChangeCameraTarget()
        {
            int idx = PlayerPrefs.GetInt("Battle Camera", 0) % cameraOffsets.Length;

            GameObject cameraRoot = GameObject.FindWithTag("CameraRoot");
            if (cameraRoot != null)
            {
                var followTarget = cameraRoot.GetComponent<FollowTarget>();

                // A press while a touch offset is active only clears that offset and changes
                // nothing else.
                if (followTarget.touchVector != Vector2.zero)
                {
                    followTarget.touchVector = Vector2.zero;
                    return;
                }

                // The original target is captured only before the first ally cycle.
                if(allyIndex == -1)
                {
                    cameraOriginalTarget = followTarget.target;
                }

                followTarget.SetOffsetImmediate(cameraOffsets[idx]);
                PlayerPrefs.SetInt("Battle Camera", idx);
                
                // Advances through the slots 0 to allyVms.Length and skips dead allies. The last
                // slot always stops the loop. Example with three allies and ally 1 dead, starting
                // from -1: 0, then 2, then 3 (original target), then 0.
                do
                {
                    allyIndex = (allyIndex + 1) % (viewModel.allyVms.Length + 1);
                } while (allyIndex != viewModel.allyVms.Length && viewModel.allyVms[allyIndex].state == Model.CharState.Dead);

                if (allyIndex == viewModel.allyVms.Length)
                    followTarget.target = cameraOriginalTarget;
                else
                    followTarget.target = viewModel.allyVms[allyIndex].view.transform;
            }
        }
        void UpdatePause()
        {
            // Pausing disables the FollowTarget so the camera stops following, and unpausing
            // re-enables it. Nothing happens if no CameraRoot was found at Start.
            if (viewModel.isPaused)
            {
                if(cameraRoot != null)
                {
                    cameraFollowTarget = cameraRoot.GetComponent<FollowTarget>();
                    cameraFollowTarget.enabled = false;
                }
            }
            else
            {
                if (cameraRoot != null)
                {
                    cameraFollowTarget = cameraRoot.GetComponent<FollowTarget>();
                    cameraFollowTarget.enabled = true;
                }
            }
        }

    }
}
