/*
 * Shows one troop card in the troop creation list, bound to a CreateTroopButtonVM through
 * ChangeVM. It binds two title labels, count, level, six stat labels, star and icon sprites,
 * highlight and locked text, and a click on the card calls CreateTroop. Three handlers manage the
 * selection marker, the lock overlays and the star. They run once after binding and again when
 * their flags change. As in BtnCrewView, a null view model hides the card, and Start only calls
 * ChangeVM when a view model was set before the card started.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Farm/create troop button")]
    public class CreateTroopButtonView : UIView
    {
        [SerializeField]
        private UILabel lblTitle;

        [SerializeField]
        private UILabel lblTitle2;

        [SerializeField]
        private UILabel lblLevel;

        [SerializeField]
        private UILabel lblCount;

        [SerializeField]
        private UILabel lblValue1;

        [SerializeField]
        private UILabel lblValue2;

        [SerializeField]
        private UILabel lblValue3;

        [SerializeField]
        private UILabel lblValue4;

        [SerializeField]
        private UILabel lblValue5;

        [SerializeField]
        private UILabel lblValue6;

        [SerializeField]
        private UILabel lblLockedText;

        /// <summary>
        /// Each entry is the attribute icon beside the matching lblValue label: index 0 sits with
        /// lblValue1 (atk), and so on up to index 5 with lblValue6 (cargo). The array needs at
        /// least six entries.
        /// </summary>
        [SerializeField]
        private UISprite[] sptValues;

        [SerializeField]
        private UIButton createTroopButton;

        [SerializeField]
        private UISprite sptStar;

        [SerializeField]
        private UISprite sptIcon;

        [SerializeField]
        private GameObject front;

        [SerializeField]
        private GameObject back;

        [SerializeField]
        private GameObject selected;

        [SerializeField]
        private GameObject star;

        [SerializeField]
        private GameObject lockedTroop;

        [SerializeField]
        private GameObject lockedBs;

        [SerializeField]
        private GameObject objHighlight;

        [SerializeField]
        private GameObject btnInfo;

        public CreateTroopButtonVM viewModel
        {
            get
            {
                return (CreateTroopButtonVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();
            if (this.viewModel != null)
            {
                this.ChangeVM(this.viewModel);
            }
        }

        public void ChangeVM(CreateTroopButtonVM myVM)
        {
            // Old bindings are removed first, so a card reused for another troop stops reacting to
            // the previous view model.
            this.ClearAllBindings();
            if (myVM == null)
            {
                base.gameObject.SetActive(false);
                return;
            }
            base.gameObject.SetActive(true);
            this.viewModel = myVM;
            this.Bind<CreateTroopButtonVM, string>(this.lblTitle, this.viewModel, (CreateTroopButtonVM vm) => vm.title, true);
            // Both title labels show the same title, probably the front and back faces, since the
            // front and back objects are referenced above.
            this.Bind<CreateTroopButtonVM, string>(this.lblTitle2, this.viewModel, (CreateTroopButtonVM vm) => vm.title, true);
            this.Bind<CreateTroopButtonVM, string>(this.lblCount, this.viewModel, (CreateTroopButtonVM vm) => vm.count, true);
            this.Bind<CreateTroopButtonVM, string>(this.lblValue1, this.viewModel, (CreateTroopButtonVM vm) => vm.atk, true);
            this.Bind<CreateTroopButtonVM, string>(this.lblValue2, this.viewModel, (CreateTroopButtonVM vm) => vm.def, true);
            this.Bind<CreateTroopButtonVM, string>(this.lblValue3, this.viewModel, (CreateTroopButtonVM vm) => vm.hp, true);
            this.Bind<CreateTroopButtonVM, string>(this.lblValue4, this.viewModel, (CreateTroopButtonVM vm) => vm.spd, true);
            this.Bind<CreateTroopButtonVM, string>(this.lblValue5, this.viewModel, (CreateTroopButtonVM vm) => vm.range, true);
            this.Bind<CreateTroopButtonVM, string>(this.lblValue6, this.viewModel, (CreateTroopButtonVM vm) => vm.cargo, true);
            this.Bind<CreateTroopButtonVM, string>(this.lblLevel, this.viewModel, (CreateTroopButtonVM vm) => vm.level, true);
            this.Bind(this.createTroopButton, new EventDelegate.Callback(this.viewModel.CreateTroop), "07_sfx/sfx generic click");
            this.Bind<CreateTroopButtonVM, bool>(this.viewModel, (CreateTroopButtonVM vm) => vm.selected, new EventDelegate.Callback(this.UpdateSelected));
            this.Bind<CreateTroopButtonVM, bool>(this.viewModel, (CreateTroopButtonVM vm) => vm.lockedTroop, new EventDelegate.Callback(this.UpdateLocked));
            // Both lock flags go to the same handler, because the button state depends on both of
            // them together.
            this.Bind<CreateTroopButtonVM, bool>(this.viewModel, (CreateTroopButtonVM vm) => vm.lockedBs, new EventDelegate.Callback(this.UpdateLocked));
            this.Bind<CreateTroopButtonVM, string>(this.sptStar, this.viewModel, (CreateTroopButtonVM vm) => vm.star, null, default(EventDelegate.Callback));
            this.Bind<CreateTroopButtonVM, string>(this.sptIcon, this.viewModel, (CreateTroopButtonVM vm) => vm.icon, null, default(EventDelegate.Callback));
            this.Bind<CreateTroopButtonVM, bool>(this.viewModel, (CreateTroopButtonVM vm) => vm.hasStar, new EventDelegate.Callback(this.UpdateStar));
            this.Bind<CreateTroopButtonVM, bool>(this.objHighlight, this.viewModel, (CreateTroopButtonVM vm) => vm.highlight);
            this.Bind<CreateTroopButtonVM, string>(this.lblLockedText, this.viewModel, (CreateTroopButtonVM vm) => vm.lockedText, true);
            this.UpdateSelected();
            this.UpdateLocked();
            this.UpdateStar();
            // These names are fixed and set on every ChangeVM, so the six attribute icons stay the
            // same whichever troop the card shows.
            this.sptValues[0].spriteName = "v8_attr_icon_60";
            this.sptValues[1].spriteName = "v8_attr_icon_68";
            this.sptValues[2].spriteName = "v8_attr_icon_69";
            this.sptValues[3].spriteName = "v8_attr_icon_30";
            this.sptValues[4].spriteName = "v8_attr_icon_67";
            this.sptValues[5].spriteName = "v8_attr_icon_22";
            this.VMChanged();
        }

        /// <summary>
        /// The two lock overlays are optional on the prefab and null-checked, but the button and
        /// btnInfo are required. The card is clickable only when neither lock is set. For example,
        /// lockedTroop false and lockedBs true disables the button and hides btnInfo.
        /// </summary>
        private void UpdateLocked()
        {
            if (this.lockedTroop != null)
            {
                this.lockedTroop.SetActive(this.viewModel.lockedTroop);
            }
            if (this.lockedBs != null)
            {
                this.lockedBs.SetActive(this.viewModel.lockedBs);
            }
            this.createTroopButton.isEnabled = (!this.viewModel.lockedTroop && !this.viewModel.lockedBs);
            // btnInfo follows the button's enabled state as just computed, so this line must stay
            // after the isEnabled assignment.
            this.btnInfo.SetActive(this.createTroopButton.isEnabled);
        }

        private void UpdateStar()
        {
            this.star.SetActive(this.viewModel.hasStar);
        }

        private void UpdateSelected()
        {
            this.selected.SetActive(this.viewModel.selected);
        }
    }
}
