/*
 * Drives the main chat panel, which has four channel logs (world, alliance, system and news). Each
 * log is shown through a pooled wrap-content list whose rows are refilled from the view model's
 * message lists. Start wires the labels, input and buttons to ChatVM, subscribes to the four
 * message-received events and runs each handler once so that messages already present appear;
 * Dispose removes those subscriptions. Changes to chatState decide which channel panel is visible
 * and whether sending is allowed, and showLogs switches between the hidden, one-line and
 * full-screen layouts. All four channels share one OnMessageReceived routine that resizes the list
 * range, fills the newest row and springs the drag panel to the bottom.
 */
using UnityEngine;
using System.Linq;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Chat/panel chat main")]
    public class ChatView : UIView
    {
        [SerializeField]
        public GameObject objMain;

        [SerializeField]
        UILabel lblInput;
        [SerializeField]
        UIInput input;
        [SerializeField]
        UIButton btnLog;
        [SerializeField]
        UIButton btnPreset;
        [SerializeField]
        UIButton btnWorld;
        [SerializeField]
        UIButton btnClan;
        [SerializeField]
        UIButton btnSystem;
        [SerializeField]
        UIButton btnNews;
        [SerializeField]
        UIButton btnSend;
        [SerializeField]
        UISprite chatSpt;

        [SerializeField]
        UIWrapContentMF wrapContentWorld;
        [SerializeField]
        System.Collections.Generic.List<ChatMessageView> chatMessagesWorld;
        [SerializeField]
        UIWrapContentMF wrapContentAlliance;
        [SerializeField]
        System.Collections.Generic.List<ChatMessageView> chatMessagesAlliance;
        [SerializeField]
        UIWrapContentMF wrapContentSystem;
        [SerializeField]
        System.Collections.Generic.List<ChatMessageView> chatMessagesSystem;
        [SerializeField]
        UIWrapContentMF wrapContentNews;
        [SerializeField]
        System.Collections.Generic.List<ChatMessageView> chatMessagesNews;
        [SerializeField]
        GameObject panelChatWorld;
        [SerializeField]
        GameObject panelChatAlliance;
        [SerializeField]
        GameObject panelChatSystem;
        [SerializeField]
        GameObject panelChatNews;
        [SerializeField]
        GameObject dragPanelWorld;
        [SerializeField]
        GameObject dragPanelAlliance;
        [SerializeField]
        GameObject dragPanelSystem;
        [SerializeField]
        GameObject dragPanelNews;

        [SerializeField]
        Transform widgetBottom;
        [SerializeField]
        GameObject inputRoot;
        [SerializeField]
        GameObject tab;

        [SerializeField]
        GameObject lastMessageRoot;
        [SerializeField]
        UILabel lblLastSender;
        [SerializeField]
        UILabel lblLastMessage;

        [SerializeField]
        UIScrollView chatScrollView;

        [SerializeField]
        GameObject hideInput;

        /// <summary>
        /// Extra offset added to the bottom-scroll target in OnMessageReceived. The start value is
        /// used only when a channel holds exactly one message; the subsequent value is used
        /// otherwise.
        /// </summary>
        [SerializeField]
        int moveAdjustmentOnStart = -17;
        [SerializeField]
        int moveAdjustmentSubsequent = 25;
        /// <summary>
        /// Strength passed to SpringPanel.Begin when a channel auto-scrolls to its newest message.
        /// </summary>
        [SerializeField]
        float springOnToggle = 8f;

        [SerializeField]
        GameObject objNoAlliance;
        [SerializeField]
        UILabel lblNoAlliance;

        Vector2 resolution;

        public new ChatVM viewModel
        {
            get { return (ChatVM)base.viewModel; }
            set { base.viewModel = value; }
        }


        [SerializeField]
        UISprite sptWorldUnread;
        [SerializeField]
        UISprite sptAllianceUnread;
        [SerializeField]
        UISprite sptSystemUnread;
        [SerializeField]
        UISprite sptNewsUnread;
        [SerializeField]
        UISprite sptChatUnread;

        private static ChatView _instance;
        /// <summary>
        /// Lazily resolves the shared instance. It first looks for a scene object named "panel chat
        /// main". If none exists, it creates a bare GameObject with that name and adds a ChatView,
        /// whose serialized fields are then all unassigned.
        /// </summary>
        public static ChatView Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = GameObject.Find("panel chat main");
                    if (go)
                        _instance = go.GetComponent<ChatView>();
                    else
                    {
                        go = new GameObject("panel chat main");
                        _instance = go.AddComponent<ChatView>();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Stretches this panel to cover the whole screen in UIRoot units and shifts it past the
        /// safe-area inset. For example, a 1920x1080 screen with activeHeight 720 gives dp 0.667,
        /// so the panel becomes 1280x720.
        /// </summary>
        void AdjustPosition()
        {
            var panel = GetComponent<UIPanel>();
            if (panel != null)
            {
                var uiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
                if (uiRoot != null)
                {
                    // The ratio converts screen pixels into UI units, so width and height are
                    // rounded up to whole units.
                    float dp = (float)uiRoot.activeHeight / Screen.height;
                    var width = Mathf.Ceil(Screen.width * dp);
                    var height = Mathf.Ceil(Screen.height * dp);

                    var pivot = 0f;
                    // When the safe area is narrower than the screen, the offset is half of the
                    // difference. For example, a 1920 screen with an 1800 safe width gives an
                    // offset of 60.
                    if (Screen.width != Screen.safeArea.width)
                    {
                        pivot = (Screen.width - Screen.safeArea.width) / 2f;
                    }

                    panel.SetRect(pivot, 0, width, height);
                }
            }
        }

        /// <summary>
        /// Per-channel y of the last scroll target, passed by ref into OnMessageReceived. It is
        /// compared with the drag panel's current position to tell whether the log was dragged away
        /// from the bottom.
        /// </summary>
        float lastScrollPosYWorld = 0f;
        float lastScrollPosYAlliance = 0f;
        float lastScrollPosYSystem = 0f;
        float lastScrollPosYNews = 0f;

        private void Awake()
        {
            resolution = new Vector2(Screen.width, Screen.height);
        }

        protected override void Start()
        {
            uiDontDestroyOnLoad = true;
            base.Start();
            // The input label mirrors vm.input, and typing writes back to vm.input through
            // onChange, so the view model always holds the current draft.
            Bind(lblInput, viewModel, vm => vm.input, true);
            Bind(input, "onChange", viewModel, vm => vm.input);
            Bind(input, "onSubmit", viewModel.OnChatSubmit);
            Bind(btnSend, viewModel.OnChatSubmit, "07_sfx/sfx generic click");
            // This second onSubmit binding clears the field; the view model's submit handler is
            // bound just before it.
            Bind(input, "onSubmit", OnSubmit);
            Bind(btnLog, viewModel.ToggleChatLog, "07_sfx/sfx generic click");
            Bind(viewModel, vm => vm.showLogs, ToggleChatLog);
            Bind(btnPreset, viewModel.Preset, "07_sfx/sfx generic click");
            Bind(btnWorld, viewModel.World, "07_sfx/sfx generic click");
            Bind(btnClan, viewModel.Clan, "07_sfx/sfx generic click");
            Bind(btnSystem, viewModel.System, "07_sfx/sfx generic click");
            Bind(btnNews, viewModel.News, "07_sfx/sfx generic click");
            Bind(lblLastSender, viewModel, vm => vm.lastSender, true);
            Bind(lblLastMessage, viewModel, vm => vm.lastMessage, true);
            Bind(viewModel, vm => vm.chatState, OnChangedChannel);
            Bind(viewModel, vm => vm.loginSuccess, OnConnectionUpdate);

            Bind(viewModel, vm => vm.noAlliance, UpdateNoAlliance);
            Bind(lblNoAlliance, viewModel, vm => vm.lblNoAlliance, true);
            Bind(viewModel, vm => vm.chatState, UpdateNoAlliance);


            // Each unread marker is shown or hidden by its boolean on the view model.
            Bind(sptWorldUnread.gameObject, viewModel, vm => vm.isWorldUnread);
            Bind(sptAllianceUnread.gameObject, viewModel, vm => vm.isAllianceUnread);
            Bind(sptSystemUnread.gameObject, viewModel, vm => vm.isSystemUnread);
            Bind(sptNewsUnread.gameObject, viewModel, vm => vm.isNewsUnread);
            Bind(sptChatUnread.gameObject, viewModel, vm => vm.isNewsUnread);

            // explicitly set up the initial values
            wrapContentWorld.onInitializeItem = UpdateWorldChatMessage;
            // maxIndex is the count minus one. An empty list therefore gives -1, and the min..max
            // check in the Update*ChatMessage callbacks rejects every row.
            wrapContentWorld.minIndex = 0;
            wrapContentWorld.maxIndex = viewModel.worldChatMessageList.Count - 1;

            wrapContentAlliance.onInitializeItem = UpdateAllianceChatMessage;
            wrapContentAlliance.minIndex = 0;
            wrapContentAlliance.maxIndex = viewModel.allianceChatMessageList.Count - 1;

            wrapContentSystem.onInitializeItem = UpdateSystemChatMessage;
            wrapContentSystem.minIndex = 0;
            wrapContentSystem.maxIndex = viewModel.systemChatMessageList.Count - 1;

            wrapContentNews.onInitializeItem = UpdateNewsChatMessage;
            wrapContentNews.minIndex = 0;
            wrapContentNews.maxIndex = viewModel.newsChatMessageList.Count - 1;

            // After subscribing, each handler is called once so that messages already in the lists
            // are laid out without waiting for a new event.
            viewModel.onWorldChatMessageReceived += OnWorldMessageReceived;
            viewModel.onAllianceChatMessageReceived += OnAllianceMessageReceived;
            viewModel.onSystemChatMessageReceived += OnSystemMessageReceived;
            viewModel.onNewsChatMessageReceived += OnNewsMessageReceived;
            OnAllianceMessageReceived();
            OnWorldMessageReceived();
            OnSystemMessageReceived();
            OnNewsMessageReceived();
            OnConnectionUpdate();
            UpdateNoAlliance();
            AdjustPosition();
            // ToggleChatLog runs last. In the one-line and full-screen modes it calls
            // OnChangedChannel, which shows the active channel's panel after all four lists have
            // been filled.
            ToggleChatLog();
        }

        /// <summary>
        /// Bound to both noAlliance and chatState, so the notice re-evaluates when either changes.
        /// It is shown only while the alliance tab is selected and the player has no alliance.
        /// </summary>
        void UpdateNoAlliance()
        {

            if (viewModel.chatState == ChatVM.ChatMessageState.Alliance && viewModel.noAlliance)
            {
                objNoAlliance.SetActive(true);
            }
            else
            {
                objNoAlliance.SetActive(false);
            }
        }

        /// <summary>
        /// Removes the four event handlers that Start added, so the view model stops calling into
        /// this view.
        /// </summary>
        public override void Dispose()
        {
            viewModel.onWorldChatMessageReceived -= OnWorldMessageReceived;
            viewModel.onAllianceChatMessageReceived -= OnAllianceMessageReceived;
            viewModel.onSystemChatMessageReceived -= OnSystemMessageReceived;
            viewModel.onNewsChatMessageReceived -= OnNewsMessageReceived;
            base.Dispose();
        }

        void ToggleChatLog()
        {
            // OneLine shows the input and tabs but not the log body. FullScreen also shows the log
            // body. Hide leaves only the last-message strip visible.
            switch (viewModel.showLogs)
            {
                case ChatVM.ShowLog.OneLine:
                    objMain.SetActive(false);
                    inputRoot.SetActive(true);
                    tab.SetActive(true);
                    lastMessageRoot.SetActive(false);
                    OnChangedChannel();
                    break;
                case ChatVM.ShowLog.FullScreen:
                    objMain.SetActive(true);
                    inputRoot.SetActive(true);
                    tab.SetActive(true);
                    lastMessageRoot.SetActive(false);
                    wrapContentWorld.RefreshContent();

                    OnChangedChannel();
                    break;
                case ChatVM.ShowLog.Hide:
                    objMain.SetActive(false);
                    inputRoot.SetActive(false);
                    tab.SetActive(false);
                    lastMessageRoot.SetActive(true);
                    break;
            }
            // The input placeholder reflects the connection state each time the layout changes.
            lblInput.text = viewModel.loginSuccess ?
                           Language.Get("Please text here.") : Language.Get("Connecting...");
        }

        /// <summary>
        /// Wrap-content callback. wrapIndex picks the pooled row and realIndex picks the message;
        /// indices outside min..max are ignored, so recycled rows past the end keep their old
        /// content.
        /// </summary>
        void UpdateWorldChatMessage(GameObject go, int wrapIndex, int realIndex)
        {
            var valid = realIndex >= wrapContentWorld.minIndex && realIndex <= wrapContentWorld.maxIndex;
            if (valid)
            {
                chatMessagesWorld[wrapIndex].viewModel.UpdateContent(viewModel.worldChatMessageList[realIndex]);
            }
        }

        void UpdateAllianceChatMessage(GameObject go, int wrapIndex, int realIndex)
        {
            var valid = realIndex >= wrapContentAlliance.minIndex && realIndex <= wrapContentAlliance.maxIndex;
            if (valid)
            {
                chatMessagesAlliance[wrapIndex].viewModel.UpdateContent(viewModel.allianceChatMessageList[realIndex]);
            }
        }

        void UpdateSystemChatMessage(GameObject go, int wrapIndex, int realIndex)
        {
            var valid = realIndex >= wrapContentSystem.minIndex && realIndex <= wrapContentSystem.maxIndex;
            if (valid)
            {
                chatMessagesSystem[wrapIndex].viewModel.UpdateContent(viewModel.systemChatMessageList[realIndex]);
            }
        }

        void UpdateNewsChatMessage(GameObject go, int wrapIndex, int realIndex)
        {
            var valid = realIndex >= wrapContentNews.minIndex && realIndex <= wrapContentNews.maxIndex;
            if (valid)
            {
                chatMessagesNews[wrapIndex].viewModel.UpdateContent(viewModel.newsChatMessageList[realIndex]);
            }
        }

        /// <summary>
        /// Shows only the selected channel's panel and re-runs that channel's layout through
        /// CallWithFade. Sending is enabled for World, disabled for System and News, and enabled
        /// for Alliance only when the player belongs to one.
        /// </summary>
        void OnChangedChannel()
        {

            switch (viewModel.chatState)
            {
                case ChatVM.ChatMessageState.World:
                    panelChatWorld.SetActive(true);
                    panelChatAlliance.SetActive(false);
                    panelChatSystem.SetActive(false);
                    panelChatNews.SetActive(false);
                    CallWithFade(OnWorldMessageReceived);
                    btnSend.isEnabled = true;
                    input.enabled = true;
                    break;
                case ChatVM.ChatMessageState.Alliance:
                    panelChatWorld.SetActive(false);
                    panelChatAlliance.SetActive(true);
                    panelChatSystem.SetActive(false);
                    panelChatNews.SetActive(false);
                    CallWithFade(OnAllianceMessageReceived);
                    if (viewModel.noAlliance)
                    {
                        btnSend.isEnabled = false;
                        input.enabled = false;
                    }
                    else
                    {
                        btnSend.isEnabled = true;
                        input.enabled = true;
                    }
                    break;
                case ChatVM.ChatMessageState.System:
                    panelChatWorld.SetActive(false);
                    panelChatAlliance.SetActive(false);
                    panelChatSystem.SetActive(true);
                    panelChatNews.SetActive(false);
                    CallWithFade(OnSystemMessageReceived);
                    btnSend.isEnabled = false;
                    input.enabled = false;
                    break;
                case ChatVM.ChatMessageState.News:
                    panelChatWorld.SetActive(false);
                    panelChatAlliance.SetActive(false);
                    panelChatSystem.SetActive(false);
                    panelChatNews.SetActive(true);
                    CallWithFade(OnNewsMessageReceived);
                    btnSend.isEnabled = false;
                    input.enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Shared layout routine for every channel. It sets the wrap range to the message list,
        /// writes the newest message into the row that displays it, and then either springs the
        /// drag panel so the last message sits at the bottom or, when everything fits, resets the
        /// list to the top. lastScrollPos is that channel's stored target.
        /// </summary>
        void OnMessageReceived(System.Collections.Generic.List<ChatMessageVM.Parameters> listParams, System.Collections.Generic.List<ChatMessageView> listView, UIWrapContentMF content, GameObject dragPanel, ref float lastScrollPos)
        {
            var count = listParams.Count;
            // With no messages the list object is hidden and nothing else runs.
            if (count == 0)
            {
                if (content.gameObject.activeSelf)
                {
                    content.gameObject.SetActive(false);
                }
                return;
            }
            if (!content.gameObject.activeSelf)
            {
                content.gameObject.SetActive(true);
            }

            content.minIndex = 0;
            content.maxIndex = count - 1;
            // Rows are pooled, so the newest message's row index wraps around the pool size. For
            // example, 25 messages with 10 rows give index 24 % 10 = 4.
            var lastViewIndex = count - 1;
            if (lastViewIndex >= listView.Count)
            {
                lastViewIndex = lastViewIndex % listView.Count;
            }
            // When that row has no view model yet, nothing more happens: no refresh and no scroll.
            if (listView[lastViewIndex].viewModel != null)
            {
                listView[lastViewIndex].viewModel.UpdateContent(listParams[count - 1]);

                // Whole rows that fit in the chat sprite's height. For example, a height of 300
                // with itemSize 50 gives 6.
                var maxHeight = chatSpt.height;

                int itemSize = content.itemSize;

                int visibleMaxCount = maxHeight / itemSize;

                if (listParams.Count > visibleMaxCount)
                {
                    // Continuing the example with 10 messages: scrollCount = 10 - 7 = 3,
                    // extraOffset = 7*50 - 300 + 25 = 75, and the target y = 75 + 50*3.5 = 250.
                    var scrollCount = listParams.Count - (visibleMaxCount + 1);
                    var extraOffset = 0;
                    if (listParams.Count == 1)
                    {
                        extraOffset = ((visibleMaxCount + 1) * itemSize) - maxHeight + moveAdjustmentOnStart;
                    }
                    else
                    {
                        extraOffset = ((visibleMaxCount + 1) * itemSize) - maxHeight + moveAdjustmentSubsequent;
                    }
                    var targPos = new Vector3(0, extraOffset + itemSize * (0.5f + scrollCount), 0);
                    // Auto-scrolls only if the panel is still within 10 units of the previous
                    // target, meaning it was not dragged up, or if the one-line layout is active.
                    var diff = Mathf.Abs(lastScrollPos - dragPanel.transform.localPosition.y);
                    if (diff < 10f || viewModel.showLogs == ChatVM.ShowLog.OneLine)
                    {
                        SpringPanel.Begin(dragPanel, targPos, springOnToggle);
                    }
                    // The target is stored even when no spring ran, so the next message compares
                    // against where the bottom now is.
                    lastScrollPos = targPos.y;

                    content.RefreshContent();
                }
                else
                {
                    // All messages fit in view, so the content is refreshed and then reset to its
                    // start position instead of being scrolled.
                    content.RefreshContent();
                    content.ForceResetContent();
                }
            }

        }

        /// <summary>
        /// Each wrapper passes one channel's list, row pool, wrap content, drag panel and
        /// scroll-position field to the shared routine.
        /// </summary>
        void OnWorldMessageReceived()
        {
            OnMessageReceived(viewModel.worldChatMessageList, chatMessagesWorld, wrapContentWorld, dragPanelWorld, ref lastScrollPosYWorld);
        }

        void OnAllianceMessageReceived()
        {
            OnMessageReceived(viewModel.allianceChatMessageList, chatMessagesAlliance, wrapContentAlliance, dragPanelAlliance, ref lastScrollPosYAlliance);
        }

        void OnSystemMessageReceived()
        {
            OnMessageReceived(viewModel.systemChatMessageList, chatMessagesSystem, wrapContentSystem, dragPanelSystem, ref lastScrollPosYSystem);
        }

        void OnNewsMessageReceived()
        {
            OnMessageReceived(viewModel.newsChatMessageList, chatMessagesNews, wrapContentNews, dragPanelNews, ref lastScrollPosYNews);
        }

        /// <summary>
        /// While not logged in, hideInput is shown and the placeholder reads "Connecting...".
        /// </summary>
        void OnConnectionUpdate()
        {
            hideInput.SetActive(!viewModel.loginSuccess);
            lblInput.text = viewModel.loginSuccess ?
                           Language.Get("Please text here.") : Language.Get("Connecting...");
        }

        /// <summary>
        /// Empties the input field after a submit.
        /// </summary>
        void OnSubmit()
        {
            input.value = string.Empty;
        }
    }
}
