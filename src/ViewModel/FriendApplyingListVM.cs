using View;

namespace ViewModel
{
    /// <summary>
    /// The tab of requests this player has sent. Same surface as the request list, shown through
    /// its own view.
    /// </summary>
    [ViewModel(typeof(FriendApplyingListView))]
    public class FriendApplyingListVM : FriendRequestListVM
    {
        public FriendApplyingListVM(VMBundle parameterBundle = null) : base(parameterBundle)
        {
        }
    }
}
