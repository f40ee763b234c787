using Service;
using View;

namespace ViewModel
{
    /// <summary>
    /// One player row of the alliance invite list. It shows the same things as a friend row
    /// (name, last seen, online, total power, icon) from the same Parameters, so it is that row
    /// shown through its own view; only Invite differs, sending an alliance invitation.
    /// </summary>
    [ViewModel(typeof(ItemAlliancePlayerView))]
    public class ItemAlliancePlayerVM : FriendPlayerInfoVM
    {
        public ItemAlliancePlayerVM(VMBundle parameterBundle = null) : base(parameterBundle)
        {
        }

        /// <summary>
        /// Asks first, then invites the player's game account (ugid) to this player's alliance.
        /// </summary>
        public new void Invite()
        {
            MessageVM.CreateMessage(
                "Notice",
                "Invite to alliance?",
                "OK", InviteConfirm,
                true,
                "Cancel"
            );
        }

        private void InviteConfirm()
        {
            AllianceService.Invite(ugid, InviteCallback);
        }

        private void InviteCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", AllianceService.instance.status, "OK", null, false, string.Empty, null, false, true);
            }
        }
    }
}
