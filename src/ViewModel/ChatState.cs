namespace ViewModel
{
    /// <summary>
    /// Chat log states PopupVM checks before it gives panning back to the maps: None is the
    /// chat log not covering the screen.
    /// </summary>
    public static class ChatState
    {
        public const ChatVM.ShowLog None = ChatVM.ShowLog.Hide;
    }
}
