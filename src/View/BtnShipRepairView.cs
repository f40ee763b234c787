/*
 * Shows one ship repair row bound to a BtnShipRepairVM: name, level, star and icon, a delete
 * button wired to Delete, and a slider combo bound to val. The delete button and slider are
 * switched off together with the row in OnEnable and OnDisable. While the row is active, the view
 * model's enabled, enableDelete and canDelete flags control them. The max value sets the slider
 * range, and iStar decides whether level and stars are shown.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Farm/btn sthip repair")]
    public class BtnShipRepairView : UIView
    {
        [SerializeField]
        private UILabel lblName;

        [SerializeField]
        private UILabel lblLevel;

        [SerializeField]
        private UIButton btnDelete;

        [SerializeField]
        private UISliderCombo slider;

        [SerializeField]
        private UISprite sptIcon;

        [SerializeField]
        private UISprite sptStar;

        [SerializeField]
        private UISprite sptStarBg;

        public BtnShipRepairVM viewModel
        {
            get
            {
                return (BtnShipRepairVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }

        /// <summary>
        /// Both references are null-checked because OnEnable and OnDisable can run before the
        /// inspector fields are confirmed set.
        /// </summary>
        private void OnEnable()
        {
            if (this.btnDelete != null)
            {
                this.btnDelete.enabled = true;
            }
            if (this.slider != null)
            {
                this.slider.enabled = true;
            }
        }

        private void OnDisable()
        {
            if (this.btnDelete != null)
            {
                this.btnDelete.enabled = false;
            }
            if (this.slider != null)
            {
                this.slider.enabled = false;
            }
        }

        protected override void Start()
        {
            base.Start();
            this.Bind<BtnShipRepairVM, string>(this.lblName, this.viewModel, (BtnShipRepairVM vm) => vm.name, true);
            this.Bind<BtnShipRepairVM, string>(this.lblLevel, this.viewModel, (BtnShipRepairVM vm) => vm.level, true);
            this.Bind<BtnShipRepairVM, string>(this.sptStar, this.viewModel, (BtnShipRepairVM vm) => vm.star, null, default(EventDelegate.Callback));
            this.Bind<BtnShipRepairVM, string>(this.sptIcon, this.viewModel, (BtnShipRepairVM vm) => vm.icon, null, default(EventDelegate.Callback));
            this.Bind(this.btnDelete, new EventDelegate.Callback(this.viewModel.Delete), "07_sfx/sfx generic click");
            // enableDelete and canDelete are separate flags. enableDelete switches the delete
            // button's interactivity, and canDelete shows or hides its whole object.
            this.BindEnable<BtnShipRepairVM, bool>(this.btnDelete, this.viewModel, (BtnShipRepairVM vm) => vm.enableDelete);
            this.Bind<BtnShipRepairVM, bool>(this.viewModel, (BtnShipRepairVM vm) => vm.enabled, new EventDelegate.Callback(this.UpdateEnable));
            this.Bind<BtnShipRepairVM>(this.slider, this.viewModel, (BtnShipRepairVM vm) => vm.val, null, default(EventDelegate.Callback));
            this.Bind<BtnShipRepairVM, int>(this.viewModel, (BtnShipRepairVM vm) => vm.max, new EventDelegate.Callback(this.UpdateSlider));
            this.Bind<BtnShipRepairVM, int>(this.viewModel, (BtnShipRepairVM vm) => vm.iStar, new EventDelegate.Callback(this.UpdateStar));
            this.Bind<BtnShipRepairVM, bool>(this.btnDelete.gameObject, this.viewModel, (BtnShipRepairVM vm) => vm.canDelete);
            // UpdateSlider is not called here; the slider range is set only when a change to max
            // is reported.
            this.UpdateEnable();
            this.UpdateStar();
        }

        private void UpdateEnable()
        {
            this.slider.enabled = this.viewModel.enabled;
        }

        /// <summary>
        /// This rebuilds the slider over the range 0 to max at the current val. For example, max 5
        /// and val 2 give a 0 to 5 slider at 2.
        /// </summary>
        private void UpdateSlider()
        {
            this.slider.Setup(0, this.viewModel.max, this.viewModel.val);
        }

        /// <summary>
        /// A star count of exactly zero hides the level label, the star and its background. Any
        /// other value, including a negative one, shows all three.
        /// </summary>
        private void UpdateStar()
        {
            if (this.viewModel.iStar == 0)
            {
                this.lblLevel.gameObject.SetActive(false);
                this.sptStar.gameObject.SetActive(false);
                this.sptStarBg.gameObject.SetActive(false);
            }
            else
            {
                this.lblLevel.gameObject.SetActive(true);
                this.sptStar.gameObject.SetActive(true);
                this.sptStarBg.gameObject.SetActive(true);
            }
        }
    }
}
