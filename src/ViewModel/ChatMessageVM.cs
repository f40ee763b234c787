/*
 * Holds one chat row for display. UpdateContent copies the sender name, time, icon and direction
 * from the parameters. It takes the message text and the sender account id from the UsrChat
 * record. Update recomputes the elapsed-time label from the current UTC time, and it is meant to
 * be called repeatedly. PlayerDetail asks FriendService for the sender's info. Its callback then
 * opens a user-info panel or shows an error dialog.
 */
using Model;
using Model.Multiplayer;
using Service;
using System;
using ViewModel;

namespace ViewModel
{
    [ViewModel(typeof(View.ChatMessageView))]
    public class ChatMessageVM : BaseVM
    {
        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => name); }
        }

        public string message
        {
            get { return _message; }
            set { SetProperty(ref _message, value, () => message); }
        }

        public DateTime time
        {
            get { return _time; }
            set { SetProperty(ref _time, value, () => time); }
        }

        public PlayerIconVM.Parameters iconParam
        {
            get { return _iconParam; }
            set { SetProperty(ref _iconParam, value, () => iconParam); }
        }

        public ChatMessageType chatMessageType
        {
            get { return _chatMessageType; }
            set { SetProperty(ref _chatMessageType, value, () => chatMessageType); }
        }

        public string guid
        {
            get { return _guid; }
            set { SetProperty(ref _guid, value, () => guid); }
        }

        public string timeElapsed
        {
            get { return _timeElapsed; }
            set { SetProperty(ref _timeElapsed, value, () => timeElapsed); }
        }

        public bool isPlayer
        {
            get { return _isPlayer; }
            set { SetProperty(ref _isPlayer, value, () => isPlayer); }
        }

        public class Parameters
        {
            public string name;
            public DateTime time;
            public PlayerIconVM.Parameters iconParam;
            public ChatMessageType chatMessageType;
            public string guid;
            public long timestamp;
            public UsrChat usrChat;
        }

        public enum ChatMessageType
        {
            /// <summary>
            /// YouAreSender is an alias with the same value as Send, not a third direction.
            /// </summary>
            Send, Receive, YouAreSender = Send
        }

        private string _name = string.Empty;
        private string _message = string.Empty;
        private DateTime _time;
        private string _guid = string.Empty;
        private string _timeElapsed = string.Empty;
        private PlayerIconVM.Parameters _iconParam;
        private ChatMessageType _chatMessageType;
        private bool _isPlayer = false;

        private BaseVM popupVm;
        /// <summary>
        /// Kept so PlayerDetail and its callback can reach the sender's account id after
        /// UpdateContent.
        /// </summary>
        private UsrChat usrChat;

        public ChatMessageVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        private void DefaultCallback(bool pStatus)
        {

        }

        /// <summary>
        /// Call this repeatedly to refresh the label; it reads the clock each time.
        /// </summary>
        public void Update()
        {
            var utcNow = DateTime.UtcNow;
            // A message time later than now is clamped, so the span is never negative; a time 10
            // seconds ahead gives a zero span instead of minus 10 seconds.
            if (utcNow < time)
            {
                utcNow = time;
            }
            timeElapsed = Helpers.TimeElapse(utcNow - time);
        }

        public void UpdateContent(Parameters parameters)
        {
            name = parameters.name;
            // The text comes from the chat record, not from the parameters, so usrChat must be
            // set.
            message = parameters.usrChat.message;
            time = parameters.time;
            chatMessageType = parameters.chatMessageType;
            iconParam = parameters.iconParam;
            usrChat = parameters.usrChat;
            // A row counts as a player message only when the sender account id is not the empty
            // string.
            isPlayer = usrChat.senderGameAccountId != string.Empty;
            // Last: the view lays the row out (and enables its player button) when guid changes.
            guid = parameters.guid;
        }

        public void PlayerDetail()
        {
            // The callback runs after the request completes; the fetched info is then read back
            // from FriendService by the same account id.
            FriendService.GetUserInfo(usrChat.senderGameAccountId, PlayerDetailCallback);
        }

        private void PlayerDetailCallback(bool status)
        {
            if (!status)
            {
                // On failure the dialog shows FriendService's current status text.
                MessageVM.CreateMessage("Error", FriendService.instance.status, "OK", null, false);
            }
            else
            {
                var usrInfo = FriendService.GetUsrInfo(usrChat.senderGameAccountId);
                if (usrInfo != null)
                {
                    // The created panel is stored in popupVm.
                    popupVm = PanelUsrInfoFromChatVM.Create(usrInfo);
                }
            }
        }
    }
}
