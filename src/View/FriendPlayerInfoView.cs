/*
 * Shows one player entry in the friends UI: the player's icon, online status, last-seen time, name
 * and total power, plus one set of action buttons. ChangeVM is the entry point and can be called
 * again to reuse the same view for another player. It clears the old bindings, binds the labels
 * and icon to the new view model, and then picks the visible buttons from the view model's button
 * type. OnChanged then chooses between the online label and the time label.
 */
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Friend/friend player info")]
    public class FriendPlayerInfoView : UIView
    {
        [SerializeField]
        private UILabel lblOnline;
        [SerializeField]
        private UILabel lblTime;
        [SerializeField]
        private UILabel lblName;
        [SerializeField]
        private UILabel lblTotalPower;
        [SerializeField]
        private UIButton btnAccept;
        [SerializeField]
        private UIButton btnInvite;
        [SerializeField]
        private UIButton btnCancel;
        [SerializeField]
        private UIButton btnDelete;
        [SerializeField]
        private PlayerIconView iconView;

        /// <summary>
        /// Hides the base property with a typed cast, so reading it throws InvalidCastException if
        /// the base holds a different view model type.
        /// </summary>
        public new FriendPlayerInfoVM viewModel
        {
            get
            {
                return (FriendPlayerInfoVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            
        }

        void Update()
        {

        }

        /// <summary>
        /// The list and search views call this to point the view at another player.
        /// </summary>
        public void ChangeVM(FriendPlayerInfoVM friendPlayerInfoVM)
        {
            // Runs before the new binds so that reusing the view does not leave handlers from the
            // previous player attached.
            ClearAllBindings();
            viewModel = friendPlayerInfoVM;

            iconView.ChangeVM(viewModel.iconVm);

            Bind(lblOnline, viewModel, vm => vm.online);
            Bind(lblTime, viewModel, vm => vm.time);
            Bind(lblName, viewModel, vm => vm.name);
            Bind(lblTotalPower, viewModel, vm => vm.totalPower);

            // Each case shows a fixed button set and binds only the visible buttons. For example,
            // Accept shows Accept and Cancel, and binds Cancel to viewModel.Cancel. A type not
            // listed here leaves the buttons as they were.
            switch (viewModel.btnType)
            {
                case FriendPlayerInfoVM.ButtonType.Accept:
                    ButtonToggle(true, false, true, false);

                    Bind(btnAccept, viewModel.Accept);
                    Bind(btnCancel, viewModel.Cancel);
                    break;
                case FriendPlayerInfoVM.ButtonType.Invite:
                    ButtonToggle(false, true, false, false);

                    Bind(btnInvite, viewModel.Invite);
                    break;
                case FriendPlayerInfoVM.ButtonType.Cancel:
                    ButtonToggle(false, false, true, false);

                    Bind(btnCancel, viewModel.Cancel);
                    break;
                case FriendPlayerInfoVM.ButtonType.Delete:
                    ButtonToggle(false, false, false, true);

                    Bind(btnDelete, viewModel.Delete);
                    break;
            }

            // OnChanged runs after VMChanged because it reads the label text rather than the view
            // model.
            VMChanged();
            OnChanged();
        }

        private void OnChanged()
        {
            // The online label stays visible only when its text is exactly "Online", and the time
            // label takes its place otherwise.
            lblOnline.gameObject.SetActive(lblOnline.text == "Online");
            lblTime.gameObject.SetActive(!lblOnline.gameObject.activeSelf);
        }

        /// <summary>
        /// The flags map in order to Accept, Invite, Cancel and Delete.
        /// </summary>
        private void ButtonToggle(bool _true1, bool _true2, bool _true3, bool _true4)
        {
            btnAccept.gameObject.SetActive(_true1);
            btnInvite.gameObject.SetActive(_true2);
            btnCancel.gameObject.SetActive(_true3);
            btnDelete.gameObject.SetActive(_true4);
        }
    }
}
