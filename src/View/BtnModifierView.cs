/*
 * Shows one modifier entry bound to a BtnModifierVM: attribute, name, held count and icon. A click
 * on the choose button calls the view model's Choose method. The empty flag hides the entry.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Farm/btn modifier")]
    public class BtnModifierView : UIView
    {
        [SerializeField]
        private UILabel lblAttribute;

        [SerializeField]
        private UILabel lblStack;

        [SerializeField]
        private UILabel lblName;

        [SerializeField]
        private UIButton btnChoose;

        [SerializeField]
        private UISprite sptIcon;

        [SerializeField]
        private GameObject objEmpty;

        public BtnModifierVM viewModel
        {
            get
            {
                return (BtnModifierVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();
            this.Bind<BtnModifierVM, string>(this.lblAttribute, this.viewModel, (BtnModifierVM vm) => vm.attribute, true);
            this.Bind<BtnModifierVM, string>(this.lblName, this.viewModel, (BtnModifierVM vm) => vm.name, true);
            // lblStack shows the view model's youHave text, not a stack number computed here.
            this.Bind<BtnModifierVM, string>(this.lblStack, this.viewModel, (BtnModifierVM vm) => vm.youHave, true);
            this.Bind<BtnModifierVM, string>(this.sptIcon, this.viewModel, (BtnModifierVM vm) => vm.icon, null, default(EventDelegate.Callback));
            this.Bind(this.btnChoose, new EventDelegate.Callback(this.viewModel.Choose), "07_sfx/sfx generic click");
            this.Bind<BtnModifierVM, bool>(this.viewModel, (BtnModifierVM vm) => vm.empty, new EventDelegate.Callback(this.UpdateEmpty));
            // This runs once after binding, so an entry that starts empty is hidden right away.
            this.UpdateEmpty();
        }

        /// <summary>
        /// When empty is true the whole button object is deactivated, not only its contents. The
        /// icon is toggled as well, so it is in the right state when the button is shown again.
        /// </summary>
        private void UpdateEmpty()
        {
            base.gameObject.SetActive(!this.viewModel.empty);
            this.sptIcon.gameObject.SetActive(!this.viewModel.empty);
        }
    }
}
