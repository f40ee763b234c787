/*
 * Shows a selectable player icon bound to a BtnPlayerIconVM, and sends clicks to its PlayerIcon
 * method. The disable flag shows both the disabled overlay and the VIP label, and the selected
 * flag shows the selection marker. The icon name goes both to the sprite and to the button's
 * normal sprite, so the two stay the same.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Farm/btn player icon")]
    public class BtnPlayerIconView : UIView
    {
        [SerializeField]
        private UILabel lblVip;

        [SerializeField]
        private UIButton btnPlayerIcon;

        [SerializeField]
        private GameObject objDisable;

        [SerializeField]
        private GameObject objSelected;

        [SerializeField]
        private UISprite sptIcon;

        public BtnPlayerIconVM viewModel
        {
            get
            {
                return (BtnPlayerIconVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();
            this.Bind<BtnPlayerIconVM, string>(this.lblVip, this.viewModel, (BtnPlayerIconVM vm) => vm.vip, true);
            this.Bind(this.btnPlayerIcon, new EventDelegate.Callback(this.viewModel.PlayerIcon), "07_sfx/sfx generic click");
            this.Bind<BtnPlayerIconVM, bool>(this.objDisable, this.viewModel, (BtnPlayerIconVM vm) => vm.disable);
            // Both the VIP label and the disabled overlay follow disable, so the VIP text is
            // visible only while the icon is disabled.
            this.Bind<BtnPlayerIconVM, bool>(this.lblVip.gameObject, this.viewModel, (BtnPlayerIconVM vm) => vm.disable);
            this.Bind<BtnPlayerIconVM, bool>(this.objSelected, this.viewModel, (BtnPlayerIconVM vm) => vm.selected);
            this.Bind<BtnPlayerIconVM, string>(this.sptIcon, this.viewModel, (BtnPlayerIconVM vm) => vm.icon, null, default(EventDelegate.Callback));
            this.Bind<BtnPlayerIconVM, string>(this.viewModel, (BtnPlayerIconVM vm) => vm.icon, new EventDelegate.Callback(this.UpdateIcon));
            this.UpdateIcon();
        }

        /// <summary>
        /// The button's normal sprite is kept equal to the icon. Otherwise, when the button returns
        /// to its normal state, it would show whatever sprite it was built with.
        /// </summary>
        private void UpdateIcon()
        {
            this.btnPlayerIcon.normalSprite = this.viewModel.icon;
        }
    }
}
