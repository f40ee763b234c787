using View;

namespace ViewModel
{
    /// <summary>
    /// The friends tab. It has the same surface as the request list (rows of FriendPlayerInfoVM,
    /// isEmpty, onRefresh, onPlayerInfoClicked, Parameters), so it is that list shown through its
    /// own view.
    /// </summary>
    [ViewModel(typeof(FriendListView))]
    public class FriendListVM : FriendRequestListVM
    {
        public FriendListVM(VMBundle parameterBundle = null) : base(parameterBundle)
        {
        }
    }
}
