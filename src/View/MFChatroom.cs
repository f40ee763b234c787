/*
 * Runs an IRC chat panel. Connect builds a new client, hooks its error, raw and private message
 * events, connects and logs in under the account name, then joins #world, #trade and every channel
 * the server lists. LateUpdate reads from the connection each frame, so the handlers run there,
 * appending lines to per-channel text that UpdateChat shows for the active channel. The last
 * message from someone else, or the player's own sent line, goes to a one-line bar that fades in
 * on change and fades out after showShinkedDuration seconds. Start must seed the server log and
 * call Connect before SetActiveChannel.
 */
using UnityEngine;
using System.Text;
using System;
using System.Collections.Generic;
using yIRC;
using ViewModel;

namespace View
{
    public class MFChatRoom : UIView, IrcClient.IListConsumer<ChannelInfo>
    {
        public IrcClient irc;

        public UIInput mInput;
        public UILabel mText;
        public UILabel mLine;

        public GameObject chatBar;
        private UIButton chatBarButton;
        
        [SerializeField]
        private ChannelSwitch[] channelSwitches;

        /// <summary>
        /// Time.time when mLine last took a new message; the fade-out counts from here.
        /// </summary>
        private float timeofLastMessage;

        public int port = 6667;
        public string channel = "#kiwiirc-default";
        public string serverName = "chat-dev01.example";
        public string userName = "yIRC_Client";
        /// <summary>
        /// Seconds a new message keeps the bar visible.
        /// </summary>
        public float showShinkedDuration = 5.0f;

        /// <summary>
        /// Index into channels, or -1 when the name passed to SetActiveChannel was not in the list.
        /// </summary>
        private int activeChannel = 1;
        /// <summary>
        /// Keyed by channel name, by nick for private messages, by SERVER for raw lines not tied to
        /// a channel, and by server for Log output; keys are case sensitive, so the last two are
        /// separate entries.
        /// </summary>
        private Dictionary<string, string> channelsText = new Dictionary<string, string>();
        /// <summary>
        /// An entry is only reset to the bottom when its key already exists.
        /// </summary>
        private Dictionary<string, Vector2> channelsScrolls = new Dictionary<string, Vector2>();
        private List<string> channels = new List<string>();
        private string lastMessage = string.Empty;

        /// <summary>
        /// Returns early when not started; otherwise detaches the IRC event handlers and closes the
        /// connection.
        /// </summary>
        public override void Dispose()
        {
            if(!started)
            {
                return;
            }            
            if (irc != null)
            {
                irc.OnError -= irc_OnError;
                irc.OnRawMessage -= irc_OnRawMessage;
                irc.OnQueryMessage -= irc_OnQueryMessage;
                if (irc.IsConnected)
                    irc.Disconnect();
            }
        }

        protected override void Start()
        {
            mInput.label.maxLineCount = 1;
            // Log appends with += and would throw on a missing key, so this must be seeded before
            // Connect can log.
            channelsText["server"] = string.Empty;
            // Starts the bar faded to alpha 0 over one second.
            TweenAlpha.Begin(chatBar, 1.0f, 0.0f, 0.0f);
            chatBarButton = chatBar.GetComponent<UIButton>();
            // Connect fills channels and creates irc, both of which SetActiveChannel needs.
            Connect();
            SetActiveChannel("#world");
            base.Start();
        }

        void LateUpdate()
        {
            if (irc != null && irc.IsConnected)
            {
                // Reading here means the irc_ event handlers run inside LateUpdate on the main
                // thread.
                irc.ListenOnce(false);
            }

            UpdateReducedMessage();
        }

        /** Update the GUI */
        public void UpdateChat()
        {
            if (activeChannel >= 0)
            {
                // A channel with no text yet shows as empty.
                string chatContent = channelsText.ContainsKey(channels[activeChannel]) ? channelsText[channels[activeChannel]] : string.Empty;

                mText.text = chatContent;
            }
        }

        /// <summary>
        /// Compares the bar text with lastMessage each frame. For example, a new line at Time.time
        /// 10 shows the bar and enables its button; with the default 5 second duration, from just
        /// after 15 it fades to 0 and the button is disabled.
        /// </summary>
        private void UpdateReducedMessage()
        {
            if (mLine.text != lastMessage)
            {
                mLine.text = lastMessage;
                timeofLastMessage = Time.time;
                TweenAlpha.Begin(chatBar, 0.5f, 1.0f, 0.0f);
                if (chatBarButton != null)
                {
                    chatBarButton.isEnabled = true;
                }
            }
            else
            {
                if (Time.time - timeofLastMessage > showShinkedDuration)
                {
                    TweenAlpha.Begin(chatBar, 1.0f, 0.0f, 0.0f);
                    if (chatBarButton != null)
                    {
                        chatBarButton.isEnabled = false;
                    }
                }
            }
        }
        public void SendChat()
        {
            string str = NGUIText.StripSymbols(mInput.value);

            // Nothing is sent for an empty string after stripping symbols, or when no channel is
            // active.
            if (str == string.Empty || activeChannel < 0)
            {
                return;
            }
            else
            {
                Debug.Log("Message sent to [" + channels[activeChannel] + "]: " + str);
                
                if (str != null)
                {
                    irc.SendMessage(SendType.Message, channels[activeChannel], str);

                    // Echo the message to the sender's chat window -- The MSN Way.
                    if (!channelsText.ContainsKey(channels[activeChannel]))
                        channelsText[channels[activeChannel]] = string.Empty;
                    else
                        channelsText[channels[activeChannel]] += "\r\n";
                    channelsText[channels[activeChannel]] += ("<" + userName + "> " + str);

                    // Own lines also go to the bar, while irc_OnRawMessage keeps them out by their
                    // <userName> prefix.
                    lastMessage = "<" + userName + "> " + str;

                    mInput.value = string.Empty;
                    UpdateChat();
                }
            }

        }

        /// <summary>
        /// The bar stays at -1 if the name is unknown; UpdateChat and SendChat skip it.
        /// </summary>
        public void SetActiveChannel(string channelName)
        {
            int idx = channels.IndexOf(channelName);

            activeChannel = idx;

            // Joins even when the name was not found and activeChannel is -1.
            irc.Join(channelName);

            UpdateChat();
        }

        public void Connect()
        {
            if (irc != null && irc.IsConnected)
                irc.Disconnect();

            string encoderShouldEmitUTF8Identifier = "UTF-8";

            irc = new IrcClient();
            // Sets UTF-8 as the client's text encoding.
            irc.Encoding = System.Text.Encoding.GetEncoding(encoderShouldEmitUTF8Identifier);
            irc.SendDelay = 200;
            irc.ActiveChannelSyncing = true;

            irc.OnError += new ErrorEventHandler(irc_OnError);
            irc.OnRawMessage += new IrcEventHandler(irc_OnRawMessage);
            irc.OnQueryMessage += new IrcEventHandler(irc_OnQueryMessage);
            // Channel list entries then arrive in Add, which logs them.
            irc.RegisterChannelListConsumer(this);

            // A failed connect is only logged; login and joins are still tried below, with their
            // errors caught separately.
            try
            {
                irc.Connect(serverName, port);
            }
            catch (ConnectionException ex)
            {
                Log("Couldn't connect! Reason: " + ex.Message);
            }

            try
            {
                // The account name replaces the userName field, which echoed lines and the bar
                // filter both use.
                userName = Service.GameAccountService.GetUsrAccount ().name;
                irc.Login(userName, "Player1", 0, userName);
                
                // #world and #trade are added first, so they are channels 0 and 1 whatever the
                // server lists.
                channels.Add("#world");
                channelSwitches[0].channelTitle = "#world";

                channels.Add("#trade");
                channelSwitches[2].channelTitle = "#trade";

                channels.AddRange(irc.GetChannels());
                
                foreach (string chan in channels)
                {
                    irc.Join(chan);
                }
            }
            catch (ConnectionException ex)
            {
                Log(ex.Message);
            }
            catch (Exception ex)
            {
                Debug.LogError("Error occurred! Message: " + ex.Message);
                Debug.LogError("Exception: " + ex.StackTrace);
            }
        }
        
        void irc_OnError(object sender, ErrorEventArgs e)
        {
            Debug.LogError(e.ErrorMessage);
        }

        void irc_OnRawMessage(object sender, IrcEventArgs e)
        {
            // Lines that are not channel messages, or have no channel, are all filed under SERVER.
            string channel = (string.IsNullOrEmpty(e.Data.Channel) || e.Data.Type != ReceiveType.ChannelMessage) ? "SERVER" : e.Data.Channel;

            // Lines without a nick start with an asterisk, which keeps them off the bar below.
            string msg = string.IsNullOrEmpty(e.Data.Nick) ? "* " + e.Data.Message : string.Format("<{0}> {1}", e.Data.Nick, e.Data.Message);

            if (!channelsText.ContainsKey(channel))
                channelsText[channel] = string.Empty;
            else
                channelsText[channel] += "\r\n";

            channelsText[channel] += msg;

            // Redraws only when the line belongs to the channel on screen.
            if (activeChannel >= 0 && channel == channels[activeChannel])
                UpdateChat();

            if(e.Data.Channel != "SERVER" || !string.IsNullOrEmpty(e.Data.Channel))
            {
                if(msg.Length > 0 && msg[0] != '*' && !msg.StartsWith(string.Format("<{0}>", userName)))
                {
                    lastMessage = msg;
                }
            }

            if (channelsScrolls.ContainsKey(channel))
                channelsScrolls[channel] = new Vector2(0, float.MaxValue);
        }

        /** Private message capturing yIRC.NET style ;-) */
        public void irc_OnQueryMessage(object sender, IrcEventArgs e)
        {
            // Private lines are kept under the sender's nick; a separator is added only once the
            // existing text is longer than two characters.
            if (!channelsText.ContainsKey(e.Data.Nick))
                channelsText[e.Data.Nick] = string.Empty;
            else if (channelsText[e.Data.Nick].Length > 2)
                channelsText[e.Data.Nick] += "\r\n";

            string msg = string.Format("<{0}> {1}", e.Data.Nick, e.Data.Message);

            channelsText[e.Data.Nick] += msg;

            if (channelsScrolls.ContainsKey(e.Data.Nick))
                channelsScrolls[e.Data.Nick] = new Vector2(0, float.MaxValue);

        }

        /// <summary>
        /// Appends without a line separator, so consecutive log messages run together.
        /// </summary>
        void Log(string message)
        {
            channelsText["server"] += message;
            Debug.Log(message);
        }

        /** Required by IListConsumer interface **/

        public void Add(ChannelInfo entry)
        {
            // Logs each channel entry the client hands to this consumer.
            Log(string.Format("Channel entry: {0}", entry.Channel));
        }
        
        public void Clear()
        {
        }
        
        public void Finished()
        {
        }

        private void GameAccountChanged(object sender, HashSet<string> hash)
        {
        }
    }

}
