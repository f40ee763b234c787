/*
 * Drives a progress panel from its view model: the time label, the free, speed-up and help buttons
 * and the fill sprite are bound in Start, and each update method is also called once there so the
 * panel shows the current values from the start. The free and help visibility flags decide whether
 * the speed-up button appears, and a flag toggles a highlight marker on that button. Every frame,
 * Update counts down and switches the title between the localized verb and the localized name.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute("05_Prefabs/UI/Global/panel progress")]
    public class PanelProgressView : UIView
    {
        public new PanelProgressVM viewModel
        {
            get { return (PanelProgressVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField]
        UILabel lblTitle;

        [SerializeField]
        UILabel lblTime;

        [SerializeField]
        UIButton btnFree;

        [SerializeField]
        UIButton btnSpeedUp;

        [SerializeField]
        UISprite sptProgress;

        [SerializeField]
        GameObject objHighlight;

        [SerializeField]
        UIButton btnHelp;

        /// <summary>
        /// Seconds each title variant stays on screen before Update switches to the other.
        /// </summary>
        [SerializeField]
        float textSwapTime = 2;

        /// <summary>
        /// Starts at zero, so the very first Update swaps straight away and fills the title.
        /// </summary>
        float timeToSwapText = 0;
        /// <summary>
        /// Flipped before use, so the first text shown is the verb form (false becomes true).
        /// </summary>
        bool displayVerb = false;

        protected override void Start()
        {
            base.Start();
            Bind(lblTime, viewModel, vm => vm.time, true);
            Bind(btnFree, viewModel.Free, "07_sfx/sfx generic click");
            Bind(btnSpeedUp, viewModel.Speedup, "07_sfx/sfx generic click");
            Bind(btnHelp, viewModel.Help, "07_sfx/sfx generic click");
            Bind(viewModel, vm => vm.progress, UpdateProgress);
            Bind(btnFree.gameObject, viewModel, vm => vm.showFreeButton);
            Bind(btnHelp.gameObject, viewModel, vm => vm.showHelpButton);
            Bind(viewModel, vm => vm.showHelpButton, UpdateFreeButton);
            Bind(viewModel, vm => vm.showFreeButton, UpdateFreeButton);
            Bind(viewModel, vm => vm.highlightSpeedUp, UpdateHighlight);
            UpdateProgress();
            UpdateFreeButton();
            UpdateHighlight();
        }

        /// <summary>
        /// The highlight object is made on demand: the first time highlightSpeedUp is true it is
        /// instantiated, parented under the speed-up button and raised 20 units. Later calls only
        /// turn that same instance on or off.
        /// </summary>
        void UpdateHighlight()
        {
            if (viewModel.highlightSpeedUp)
            {
                if (objHighlight == null)
                {
                    objHighlight = Instantiate(Resources.Load("05_Prefabs/UI/Global/obj highlight")) as GameObject;
                    Helpers.SetParent(objHighlight.transform, btnSpeedUp.transform, true, true, true, true);
                    objHighlight.transform.localPosition = new Vector3(0, 20f, 0);
                }
                else
                {
                    objHighlight.SetActive(true);
                }
            }
            else
            {
                if (objHighlight != null)
                {
                    objHighlight.SetActive(false);
                }
            }
        }

        void UpdateProgress()
        {
            sptProgress.fillAmount = viewModel.progress;
        }

        void UpdateFreeButton()
        {
            // Free stays clickable only while progress is below 1, so a full bar (1.0) disables
            // it.
            btnFree.isEnabled = viewModel.progress < 1;
            // Speed-up is shown only when neither the free nor the help button is, so for example
            // showHelpButton true hides it.
            btnSpeedUp.gameObject.SetActive(!viewModel.showFreeButton && !viewModel.showHelpButton);
        }

        void Update()
        {
            if (timeToSwapText <= 0)
            {
                // With textSwapTime 2: the verb is shown at frame one, the name at about 2s and
                // the verb again at about 4s.
                timeToSwapText = textSwapTime;
                displayVerb = !displayVerb;
                lblTitle.text =
                displayVerb ? Language.Get(viewModel.verb) + "..." : Language.Get(viewModel.name);
            }
            // The timer is lowered after the check, so it can drop a little below zero. The reset
            // to textSwapTime then drops that overshoot.
            timeToSwapText -= Time.deltaTime;
        }
    }
}
