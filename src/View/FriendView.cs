/*
 * Provides the main friends screen, which has tabs for the friend list, applying list, request
 * list and search. Start binds the title and friend count labels and the tab buttons, attaches the
 * request and applying count badges to their tab buttons, and subscribes to the view model's
 * onUpdated event. On each update OnStateChanged selects the tab for the current friendState and
 * sets the background and the empty-list message.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Friend/Friend")]
    public class FriendView : UIView
    {
        [SerializeField]
        private NGUILocalizeM2H lblContent;
        [SerializeField]
        private GameObject friendBg;

        [SerializeField]
        private UILabel lblText;
        [SerializeField]
        private UILabel lblFriendCount;

        [SerializeField]
        private UIButton btnFriendList;
        [SerializeField]
        private UIButton btnFriendApplying;
        [SerializeField]
        private UIButton btnFriendRequests;
        [SerializeField]
        private UIButton btnFriendSearch;
        [SerializeField]
        private UIButton btnArray;
        [SerializeField]
        private UIButton btnBack;

        public new FriendVM viewModel
        {
            get
            {
                return (FriendVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();

            Bind(lblText, viewModel, vm => vm.text);
            Bind(lblFriendCount, viewModel, vm => vm.friendCount);

            Bind(btnFriendList, viewModel.FriendList);
            Bind(btnFriendApplying, viewModel.FriendApplying);
            Bind(btnFriendRequests, viewModel.FriendRequests);
            Bind(btnFriendSearch, viewModel.FriendSearch);
            Bind(btnArray, viewModel.Array);

            // The badge view comes from the view model and is re-parented under the tab button.
            // Its position is set afterwards, so 58 by 16 is measured from the button, placing the
            // badge near the button's top right.
            Helpers.SetParent(viewModel.requestCountVm.view.transform, btnFriendRequests.transform, true, true, true, false);
            viewModel.requestCountVm.view.transform.localPosition = new Vector3(58f, 16f, 0f);

            // The applying badge is placed at the same offset on its own tab.
            Helpers.SetParent(viewModel.applyingCountVm.view.transform, btnFriendApplying.transform, true, true, true, false);
            viewModel.applyingCountVm.view.transform.localPosition = new Vector3(58f, 16f, 0f);

            // The handler is added but not removed in this class, so it fires on every onUpdated
            // of this view model.
            viewModel.onUpdated += OnStateChanged;
        }

        private void Update()
        {

        }

        /// <summary>
        /// The three list states turn on the background and show the empty message only when their
        /// list reports isEmpty. For example, in RequestList with no requests the label is shown
        /// with the "no friend invited" key.
        /// </summary>
        private void OnStateChanged()
        {
            switch (viewModel.friendState)
            {
                case FriendVM.FriendState.FriendList:
                    btnFriendList.GetComponent<UIToggle>().Set(true, true);
                    friendBg.SetActive(true);
                    lblContent.gameObject.SetActive(viewModel.friendListVm.isEmpty);
                    // The key is set before Localize so the label shows the text for this state.
                    // The localized key is set even when the label is hidden.
                    lblContent.key = "You have not added any friends yet.";
                    lblContent.Localize();
                    break;
                case FriendVM.FriendState.ApplyingList:
                    btnFriendApplying.GetComponent<UIToggle>().Set(true, true);
                    friendBg.SetActive(true);
                    lblContent.gameObject.SetActive(viewModel.friendApplyingListVM.isEmpty);
                    lblContent.key = "You have not requested any friends yet.";
                    lblContent.Localize();
                    break;
                case FriendVM.FriendState.RequestList:
                    btnFriendRequests.GetComponent<UIToggle>().Set(true, true);
                    friendBg.SetActive(true);
                    lblContent.gameObject.SetActive(viewModel.friendRequestListVM.isEmpty);
                    lblContent.key = "You have no friend invited yet.";
                    lblContent.Localize();
                    break;
                // Search has no list, so both the background and the empty message are hidden.
                case FriendVM.FriendState.SearchFriend:
                    btnFriendSearch.GetComponent<UIToggle>().Set(true, true);
                    friendBg.SetActive(false);
                    lblContent.gameObject.SetActive(false);
                    break;
            }
        }
    }
}
