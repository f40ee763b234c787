/*
 * Drives one fleet button in the map UI from a swappable BtnFleetVM, so a single instance can be
 * reused for different fleets or hidden when there is none. Start binds the view model already
 * assigned, if any, and later callers pass a new one through ChangeVM. ChangeVM drops every old
 * binding, then wires the labels, the progress bar, the four buttons, the locked and button
 * groups, and the enable states to the new model. It then refreshes the progress fill and signals
 * the change.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Map/btn fleet")]
    public class BtnFleetView : UIView
    {
        #region SerializedFields

        [SerializeField] private UILabel  lblFleetName;
        [SerializeField] private UILabel  lblLockedText;
        [SerializeField] private UILabel  lblPower;
        [SerializeField] private UILabel  lblTimeToFinish;
        [SerializeField] private UIButton btnEdit;
        [SerializeField] private UIButton btnCancel;
        [SerializeField] private UIButton btnStatus;
        [SerializeField] private UIButton btnFleet;
        [SerializeField] private UISprite sptProgress;
        [SerializeField] private GameObject objLocked;
        [SerializeField] private GameObject objButtons;

        #endregion

        #region Properties

        public BtnFleetVM viewModel
        {
            set { base.viewModel = value; }
            get { return (BtnFleetVM)base.viewModel; }
        }

        #endregion

        #region Unity Methods

        protected override void Start()
        {
            base.Start();

            if (viewModel != null)
            {
                ChangeVM (viewModel);
            }
        }

        /// <summary>
        /// Clearing bindings first keeps a reused button from still tracking, or firing commands
        /// on, the previous view model. A null model only hides the GameObject and leaves it
        /// unbound.
        /// </summary>
        public void ChangeVM(BtnFleetVM myVM)
        {
            ClearAllBindings ();
            if (myVM == null)
            {
                gameObject.SetActive (false);
                return;
            }
            gameObject.SetActive (true);
            viewModel = myVM;
            Bind (lblFleetName, viewModel, x => x.fleetName, true);
            Bind (lblPower, viewModel, x => x.power, true);
            Bind (lblLockedText, viewModel, x => x.lockedText, true);
            Bind (lblTimeToFinish, viewModel, x => x.timeToFinish, true);
            Bind (viewModel, x => x.progress, UpdateProgress);
            Bind (btnEdit, viewModel.Edit, "07_sfx/sfx generic click");
            Bind (btnCancel, viewModel.Cancel, "07_sfx/sfx generic click");
            Bind (btnStatus, viewModel.Status, "07_sfx/sfx generic click");
            Bind (btnFleet, viewModel.Focus, "07_sfx/sfx generic click");
            Bind (objLocked, viewModel, x => x.locked);
            Bind (objButtons, viewModel, x => x.buttons);
            BindEnable (btnCancel, viewModel, x => x.enableCancel);
            BindEnable (btnFleet, viewModel, x => x.enableCancel);
            BindEnable (btnStatus, viewModel, x => x.enableStatus);
            // The progress binding may only fire on later changes, so the fill is set once here
            // from the current value.
            UpdateProgress ();
            VMChanged ();
        }

        /// <summary>
        /// Copies progress straight into the sprite's fill fraction, where 0 shows an empty bar and
        /// 1 a full one, so progress is read on that scale.
        /// </summary>
        private void UpdateProgress()
        {
            sptProgress.fillAmount = viewModel.progress;
        }


        #endregion
    }
}
