/*
 * Turns server push messages from the Connector's socket callback into C# events, and into direct
 * updates on the game account, the data context and the chat view model. It also sends chat
 * history requests back through the Connector. The instance property creates one object on first
 * access and calls Start, which subscribes ProcessSocketMessage to Connector.onSocketMessage.
 * ProcessSocketMessage switches on the method string, and any method it does not recognise is
 * ignored. Login state is kept in connectionId and _loginSuccess: the "connection ID" message sets
 * them, and "disconnected" clears the flag.
 */
using UnityEngine;
using WebSocketSharp;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System;
using ViewModel;
using Model.Multiplayer;
using Model.Game;

namespace Service
{
    public class SocketService : BaseService
    {
        /// <summary>
        /// Stays empty until a "connection ID" message arrives, and "duplicate connection" messages
        /// are compared against it.
        /// </summary>
        public string connectionId = string.Empty;
        public const string METHOD_CHAT_MSG = "chat_msg";
        public const string METHOD_CHAT_GET = "chat_get";
        public const string METHOD_SUBMAP_EXPLODE = "explode";

        /// <summary>
        /// Only a "connection ID" message sets this to true and only "disconnected" sets it to
        /// false; the public property exposes it read-only.
        /// </summary>
        private bool _loginSuccess = false;
        public bool loginSuccess
        {
            get { return _loginSuccess; }
        }

        public event Action onFriendUpdate;
        public event Action onOpponentEscape;
        public event Action onUsrUpdate;
        public event Action onConnected;
        public event Action onDisconnected;
        public event Action onDuplicateConnection;
        public event Action<string> onObjectUpdate;
        public event Action<string> onAccountUpdate;
        public event Action<string> onSubMapExplode;
        public event Action onLoginSuccess;

        private static SocketService _instance;
        public static SocketService instance
        {
            get
            {
                if (_instance == null)
                {
                    // Start runs before the new object is returned, so the first caller already
                    // gets a subscribed instance.
                    _instance = new SocketService();
                    _instance.Start();
                }
                return _instance;
            }
        }
        ~SocketService()
        {
            Connector.onSocketMessage -= ProcessSocketMessage;
        }

        /// <summary>
        /// Each call adds another subscription, so calling Start twice would handle every message
        /// twice.
        /// </summary>
        public void Start()
        {
            Connector.onSocketMessage += ProcessSocketMessage;
        }

        /// <summary>
        /// Each event is checked for null before it is invoked, so a message that has no
        /// subscribers does nothing.
        /// </summary>
        void ProcessSocketMessage(string method, string message)
        {
            UsrGameAccount getAcc = null;
            switch (method)
            {
                case "friendupdate":
                    if (onFriendUpdate != null)
                    {
                        onFriendUpdate.Invoke();
                    }
                    break;

                case "opponentescaped":
                    if(onOpponentEscape != null)
                    {
                        onOpponentEscape.Invoke();
                    }
                    break;

                case "usrupdate":
                    if (onUsrUpdate != null)
                    {
                        onUsrUpdate.Invoke();
                    }
                    break;

                case "connected":
                    if (onConnected != null)
                    {
                        onConnected.Invoke();
                    }
                    break;

                case "disconnected":
                    _loginSuccess = false;
                    if (onDisconnected != null)
                    {
                        onDisconnected.Invoke();
                    }
                    break;
                case "sysmail":
                    // Mail is only flagged when an account object exists; otherwise the message is
                    // dropped.
                    getAcc = GameAccountService.GetUsrGameAccount();
                    if (getAcc != null)
                    {
                        getAcc.AddNewMail();
                    }
                    break;
                case "accountupdate":
                    if (onAccountUpdate != null)
                    {
                        onAccountUpdate.Invoke(message);
                    }
                    break;
                case "objectupdate":
                    if (onObjectUpdate != null)
                    {
                        onObjectUpdate.Invoke(message);
                    }
                    break;
                case "notice":
                    getAcc = GameAccountService.GetUsrGameAccount();
                    if (getAcc != null)
                    {
                        // Surrounding quotes are stripped first, so a payload "\"key;5\"" becomes
                        // key;5 and splits into key and 5. If Language has key, its text is
                        // formatted with 5; otherwise the raw message is shown. A payload with
                        // more than three parts displays nothing.
                        message = message.Trim('\"');
                        string[] split = message.Split(';');

                        if(split.Length == 1)
                        {
                            getAcc.DisplayLongNotice(Language.Has(message) ? Language.Get(message) : message);
                        }
                        else if(split.Length == 2)
                        {
                            getAcc.DisplayLongNotice(Language.Has(split[0]) ? string.Format(Language.Get(split[0]), split[1]) : message);
                        }
                        else if(split.Length == 3)
                        {
                            getAcc.DisplayLongNotice(Language.Has(split[0]) ? string.Format(Language.Get(split[0]), split[1], split[2]) : message);
                        }
                    }
                    break;
                case "object":
                    // The payload must be a JSON object, because JObject.Parse throws on anything
                    // else.
                    JObject data = JObject.Parse(message);
                    DataContext.MFDataContext.Instance.ProcessIntructions(data);
                    break;
                case "connection ID":
                    connectionId = message;
                    _loginSuccess = true;
                    if(onLoginSuccess != null)
                    {
                        onLoginSuccess.Invoke();
                    }
                    break;
                case "duplicate connection":
                    // The event only fires when the server names this client's own, non-empty
                    // connection ID, so notices that arrive before login or that concern other
                    // connections are ignored.
                    if(connectionId == message && connectionId != string.Empty)
                    {
                        if(onDuplicateConnection != null)
                        {
                            onDuplicateConnection.Invoke();
                        }
                    }
                    break;
                case METHOD_SUBMAP_EXPLODE:
                    if(onSubMapExplode != null)
                    {
                        onSubMapExplode.Invoke(message);
                    }
                    break;
                case METHOD_CHAT_MSG:
                    // The payload is deserialized into a UsrChat and passed straight to the chat
                    // view model, with no null check on the result.
                    UsrChat chat = JsonConvert.DeserializeObject<UsrChat>(message);
                    ViewModel.ChatVM.instance.AddChatMessage(chat);
                    break;

                default:
                    break;
            }
        }

        public void SendSocketChatGet(string channel, long lastTimestamp)
        {
            // The payload is the channel and the timestamp joined by a semicolon, for example
            // channel "world" with 1700 gives "world;1700".
            string s = channel + ";" + lastTimestamp;
            Connector.Instance.SendSocketMessage(METHOD_CHAT_GET, s);
        }
    }
}
