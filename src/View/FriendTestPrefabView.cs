/*
 * Provides a test panel for the friend feature. It shows a status label and an account label, and
 * has thirteen buttons that are each bound to a command of FriendTestPrefabVM with the same name.
 * There is no logic of its own: every action and every displayed value goes through the view model
 * bindings made in Start.
 */
using ViewModel;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/Friend Test Prefab")]
    public class FriendTestPrefabView : UIView
    {
        [SerializeField]
        private UILabel lblStatus;
        [SerializeField]
        private UILabel lblAcc;
        [SerializeField]
        private UIButton btnContactServer;
        [SerializeField]
        private UIButton btnVersionCheck;
        [SerializeField]
        private UIButton btnNewPlayer;
        [SerializeField]
        private UIButton btnLogin;
        [SerializeField]
        private UIButton btnFindFriend;
        [SerializeField]
        private UIButton btnListRequests;
        [SerializeField]
        private UIButton btnListFriends;
        [SerializeField]
        private UIButton btnDeleteFriend;
        [SerializeField]
        private UIButton btnRequestFriends;
        [SerializeField]
        private UIButton btnAcceptFriend;
        [SerializeField]
        private UIButton btnRejectFriend;
        [SerializeField]
        private UIButton btnTestBattleFriendMatch;
        [SerializeField]
        private UIButton btnChangeAcc;

        /// <summary>
        /// Casts the base view model, and throws if a different type was assigned.
        /// </summary>
        public new FriendTestPrefabVM viewModel
        {
            get
            {
                return (FriendTestPrefabVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }

        /// <summary>
        /// The view model must already be assigned when Start runs, because every bind below
        /// dereferences it.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            // The status and account labels follow the view model's status and acc values, which
            // presumably report the outcome of the button commands.
            Bind(lblStatus, viewModel, vm => vm.status);
            Bind(lblAcc, viewModel, vm => vm.acc);
            
            // Each button runs the matching view model command. Some of the labels, such as
            // VersionCheck and Login, appear to correspond to steps a tester runs in turn,
            // although the code does not enforce any order.
            Bind(btnContactServer, viewModel.ContactServer);
            Bind(btnVersionCheck, viewModel.VersionCheck);
            Bind(btnNewPlayer, viewModel.NewPlayer);
            Bind(btnLogin, viewModel.Login);
            Bind(btnFindFriend, viewModel.FindFriend);
            Bind(btnListRequests, viewModel.ListRequests);
            Bind(btnListFriends, viewModel.ListFriends);
            Bind(btnDeleteFriend, viewModel.DeleteFriend);
            Bind(btnRequestFriends, viewModel.RequestFriends);
            Bind(btnAcceptFriend, viewModel.AcceptFriend);
            Bind(btnRejectFriend, viewModel.RejectFriend);
            Bind(btnTestBattleFriendMatch, viewModel.TestBattleFriendMatch);
            Bind(btnChangeAcc, viewModel.ChangeAcc);
        }

        /// <summary>
        /// Intentionally empty; the panel needs no per-frame work.
        /// </summary>
        void Update ()
	    {
		
	    }
    }
}
