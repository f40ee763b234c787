/*
 * Provides a friend search panel. The typed input is pushed into the view model, and the search
 * button and submit key trigger commands. When the view model's searched flag changes, a single
 * result row is shown or hidden.
 */
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Friend/panel friend search")]
    public class FriendSearchView : UIView
    {
        [SerializeField]
        private UILabel lblId;
        [SerializeField]
        private UIInput inputText;
        [SerializeField]
        private UIButton btnSearch;
        [SerializeField]
        private FriendPlayerInfoView friendPlayerInfoView;

        public new FriendSearchVM viewModel
        {
            get
            {
                return (FriendSearchVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();

            Bind(lblId, viewModel, vm => vm.id);
            // Each onChange of the input writes its text to vm.input.
            Bind(inputText, "onChange", viewModel, vm => vm.input);
            Bind(inputText, "onSubmit", viewModel.LogCommand);
            Bind(btnSearch, viewModel.Search);

            // OnSearched runs whenever the view model's searched value changes.
            Bind(viewModel, vm => vm.searched, OnSearched);
        }

        void Update()
        {

        }

        private void OnSearched()
        {
            friendPlayerInfoView.gameObject.SetActive(viewModel.searched);

            // The result row is rebound only while it is visible, so a hidden row keeps its
            // previous player.
            if (friendPlayerInfoView.gameObject.activeSelf)
            {
                friendPlayerInfoView.ChangeVM(viewModel.friendPlayerInfoVM);
            }
        }
    }
}
