/*
 * Converts incoming chat records into view-model parameters and sends outgoing chat over the
 * socket connection. Outgoing messages start from CreateUsrChat, which copies the sender fields
 * from the current game account. The send methods then set a channel and a target id, serialize
 * the record to JSON and emit it as a "chat_msg" socket message. CreateChatMessage instead builds
 * a delimited text form of a message, using the commandStr field of the lazily created singleton.
 */
using Model;
using Model.Game;
using Model.Multiplayer;
using System;
using UnityEngine;
using ViewModel;
using Newtonsoft.Json;

namespace Service
{
    public class ChatMessageService : BaseService
    {
        static ChatMessageService _instance;
        public static ChatMessageService instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ChatMessageService();
                }
                return _instance;
            }
        }

        string _status;
        public string status
        {
            get { return _status ?? (_status = string.Empty); }
            set { SetProperty(ref _status, value, () => status); }
        }

        /// <summary>
        /// This delimiter is placed after every field in CreateChatMessage, including the last one.
        /// </summary>
        string commandStr = "<*hm>";
        Action<bool> callback;

        /// <summary>
        /// Marks the chat as Send when the sender is the current player and as Receive otherwise;
        /// the sender level is turned into text by concatenating an empty string.
        /// </summary>
        public static ChatMessageVM.Parameters ReadChatMessage(UsrChat chat)
        {
            UsrGameAccount gameAccount = GameAccountService.GetUsrGameAccount();
            ChatMessageVM.Parameters param = new ChatMessageVM.Parameters();
            param.usrChat = chat;
            param.chatMessageType = (gameAccount.playerId == chat.senderPlayerId) ?
                ViewModel.ChatMessageVM.ChatMessageType.Send :
                ViewModel.ChatMessageVM.ChatMessageType.Receive;
            param.iconParam = new PlayerIconVM.Parameters
            {
                icon = chat.senderIcon,
                level = chat.senderLevel + string.Empty,
                playerId = chat.senderPlayerId,
                iconType = PlayerIconVM.IconType.None
            };
            // The timestamp is divided by 1,000,000 before being added as milliseconds to the Unix
            // epoch in UTC, so it is read as nanoseconds; for example, 2,000,000 becomes 2
            // milliseconds after the epoch.
            param.time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(chat.timestamp / 1000000);
            param.timestamp = chat.timestamp;
            param.guid = chat.id;

            instance.ReadMessageCommand(chat.command);
            return param;
        }
        void ReadMessageCommand(string _message, string _targetId = "")
        {
            switch (_message)
            {
                case "None":
                    {
                        break;
                    }

                case "UpdateFriendCount":
                    {
                        break;
                    }

                case "UpdateFriendRequest":
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Runs the stored callback at most once: it is cleared after the call, so a second call
        /// does nothing until a new callback is stored.
        /// </summary>
        void Callback(bool _result)
        {
            if (callback != null)
            {
                callback(_result);
                callback = null;
            }
        }

        public static void SendChatToWorld(string message)
        {
            UsrChat usrChat = CreateUsrChat(message);
            usrChat.channel = (int)ChatVM.ChatMessageState.World;

            // World chat is addressed to the player's server; for example, a serverId of 7 gives
            // "server_7".
            usrChat.targetId = "server_" + GameAccountService.GetUsrGameAccount().serverId;

            string dataString = JsonConvert.SerializeObject(usrChat);

            Connector.Instance.SendSocketMessage("chat_msg", dataString);
        }

        public static void SendChatToAlliance(string message)
        {
            UsrChat usrChat = CreateUsrChat(message);
            usrChat.channel = (int)ChatVM.ChatMessageState.Alliance;

            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // Alliance chat is addressed as "alliance_" followed by the account's allianceId.
            usrChat.targetId = "alliance_" + acc.allianceId;

            string dataString = JsonConvert.SerializeObject(usrChat);
            Connector.Instance.SendSocketMessage("chat_msg", dataString);
        }

        /// <summary>
        /// Leaves channel and targetId for the caller to set, and sets command to "None", one of
        /// the cases ReadMessageCommand handles.
        /// </summary>
        internal static UsrChat CreateUsrChat(string message)
        {
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            return new UsrChat
            {
                senderGameAccountId = acc.id,
                senderPlayerId = acc.playerId,
                senderName = acc.name,
                senderIcon = acc.icon,
                senderLevel = acc.level,
                command = "None",
                message = message,
                allianceTag = acc.allianceTag
            };
        }

        /// <summary>
        /// The fields come in a fixed order: name, player id, icon, level, private command, target,
        /// UTC date as MM/dd, UTC short time, message and a new GUID. Each is followed by
        /// commandStr, so the result ends with the delimiter, and the short time text depends on
        /// the current culture.
        /// </summary>
        public static string CreateChatMessage(string _message, string _targetId = "All", string _privateCommand = "None")
        {
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            string senderName = acc.name;
            string senderId = acc.playerId;
            string senderImgString = acc.icon;
            string senderLvString = acc.level.ToString();
            string guid = Guid.NewGuid().ToString();

            string message =
                senderName + instance.commandStr
                + senderId + instance.commandStr
                + senderImgString + instance.commandStr
                + senderLvString + instance.commandStr

                + _privateCommand + instance.commandStr
                + _targetId + instance.commandStr
                + DateTime.UtcNow.ToString("MM/dd") + instance.commandStr
                + DateTime.UtcNow.ToShortTimeString() + instance.commandStr

                + _message + instance.commandStr
                + guid + instance.commandStr;

            return message;
        }
    }
}
