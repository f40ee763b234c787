/*
 * Shows one player in an alliance invite list, bound to an ItemAlliancePlayerVM. Start binds the
 * labels and the invite button once. ChangeVM lets a pooled row be reused for another player: it
 * drops the old bindings, rebinds to the new view model and decides whether the online label or
 * the last-time label is shown.
 */
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
    using ViewModel;

    [View("05_Prefabs/UI/Alliance/item alliance player")]
    public class ItemAlliancePlayerView : UIView {

        #region Variables
        [SerializeField] private UILabel lblName;
        [SerializeField] private UILabel lblTime;
        [SerializeField] private UILabel lblOnline;
        [SerializeField] private UILabel lblTotalPower;
        [SerializeField] private UIButton btnInvite;
        [SerializeField] private PlayerIconView iconView;
        #endregion

        #region Properties
        public ItemAlliancePlayerVM viewModel
        {
            get { return (ItemAlliancePlayerVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        #endregion

        protected override void Start()
        {
            base.Start();
            Bind<ItemAlliancePlayerVM, string>(lblName, viewModel, vm => vm.name, true);
            Bind<ItemAlliancePlayerVM, string>(lblTime, viewModel, vm => vm.time, true);
            Bind<ItemAlliancePlayerVM, string>(lblOnline, viewModel, vm => vm.online, true);
            Bind<ItemAlliancePlayerVM, string>(lblTotalPower, viewModel, vm => vm.totalPower, true);
            Bind(btnInvite, viewModel.Invite, "07_sfx/sfx generic click");
        }
        public void ChangeVM(ItemAlliancePlayerVM playerVm)
        {
            // Bindings are cleared before the swap so the previous view model no longer drives
            // these widgets.
            ClearAllBindings();
            viewModel = playerVm;
            iconView.ChangeVM(viewModel.iconVm);
            Bind<ItemAlliancePlayerVM, string>(lblOnline, viewModel, vm => vm.online, true);
            Bind<ItemAlliancePlayerVM, string>(lblTime, viewModel, vm => vm.time, true);
            Bind<ItemAlliancePlayerVM, string>(lblName, viewModel, vm => vm.name, true);
            Bind<ItemAlliancePlayerVM, string>(lblTotalPower, viewModel, vm => vm.totalPower, true);
            Bind(btnInvite, viewModel.Invite, "07_sfx/sfx generic click");

            // The first VMChanged pushes the new values into the labels, and the online check
            // below reads them. The online label is shown only when its text is exactly "Online",
            // and the time label takes the opposite state.
            VMChanged();
            lblOnline.gameObject.SetActive(lblOnline.text == "Online");
            lblTime.gameObject.SetActive(!lblOnline.gameObject.activeSelf);
            VMChanged();
        }
    }
}
