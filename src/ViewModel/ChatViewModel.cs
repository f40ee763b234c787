using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ViewModel
{
	[ViewModel(typeof(View.ChatView))]
	public class ChatVM : BaseVM
	{
		public static ChatVM instance;
		public List<ChatMessageVM.Parameters> worldChatMessageList = new List<ChatMessageVM.Parameters> ();
		public List<ChatMessageVM.Parameters> allianceChatMessageList = new List<ChatMessageVM.Parameters> ();
		public List<ChatMessageVM.Parameters> systemChatMessageList = new List<ChatMessageVM.Parameters> ();
		public List<ChatMessageVM.Parameters> newsChatMessageList = new List<ChatMessageVM.Parameters> ();
		public Dictionary<string, bool> chatMessageDict = new Dictionary<string, bool> ();

		public enum ChatMessageState
		{
			None,
			World,
			Alliance,
			System,
			News,
		}

		public enum ShowLog
		{
			Hide,
			OneLine,
			FullScreen,
		}
		// CONSTANT VALUE
		private static string
			PLAYERPREFS_KEY_CHAT_WORLD_LAST_READ_TIMESTAMP = "chat_world_last_read_timestamp",
			PLAYERPREFS_KEY_CHAT_ALLIANCE_LAST_READ_TIMESTAMP = "chat_alliance_last_read_timestamp",
			PLAYERPREFS_KEY_CHAT_SYSTEM_LAST_READ_TIMESTAMP = "chat_system_last_read_timestamp",
			PLAYERPREFS_KEY_CHAT_NEWS_LAST_READ_TIMESTAMP = "chat_news_last_read_timestamp"
			;
		/* Argument binding section for visual element (templating) ----> */
		private ChatMessageState _chatState = ChatMessageState.World; 
		private string _input = string.Empty;
		private ShowLog _showLogs;
		private string _lastMessage = string.Empty;
		private DateTime _lastMessageTime = DateTime.MinValue;
		private string _lastSender = string.Empty;
		private long _lastWorldMessageTimestamp;
		private long _lastAllianceMessageTimestamp;
		private long _lastSystemMessageTimestamp;
		private long _lastNewsMessageTimestamp;
		private bool _loginSuccess; // default false;
		private bool _noAlliance; // default false
		private string _lblNoAlliance = string.Empty;
		private bool _isWorldUnread; // default false
		private bool _isAllianceUnread; // default false
		private bool _isSystemUnread; // default false
		private bool _isNewsUnread; // default false

		public ChatMessageState chatState { get { return _chatState; } set { SetProperty (ref _chatState, value, () => chatState); } }
		public string input { get { return _input; } set { SetProperty (ref _input, value, () => input); } }
		public ShowLog showLogs { get { return _showLogs; } set { SetProperty (ref _showLogs, value, () => showLogs); } }
		public string lastMessage { get { return _lastMessage; } set { SetProperty (ref _lastMessage, value, () => lastMessage); } }
		public DateTime lastMessageTime { get { return _lastMessageTime; } set { SetProperty (ref _lastMessageTime, value, () => lastMessageTime); } }
		public string lastSender { get { return _lastSender; } set { SetProperty (ref _lastSender, value, () => lastSender); } }
		public long lastWorldMessageTimestamp { get { return _lastWorldMessageTimestamp; } set { SetProperty (ref _lastWorldMessageTimestamp, value, () => lastWorldMessageTimestamp); } }
		public long lastAllianceMessageTimestamp { get { return _lastAllianceMessageTimestamp; } set { SetProperty (ref _lastAllianceMessageTimestamp, value, () => lastAllianceMessageTimestamp); } }
		public long lastSystemMessageTimestamp { get { return _lastSystemMessageTimestamp; } set { SetProperty (ref _lastSystemMessageTimestamp, value, () => lastSystemMessageTimestamp); } }
		public long lastNewsMessageTimestamp { get { return _lastNewsMessageTimestamp; } set { SetProperty (ref _lastNewsMessageTimestamp, value, () => lastNewsMessageTimestamp); } }
		public bool loginSuccess { get { return _loginSuccess; } set { SetProperty (ref _loginSuccess, value, () => loginSuccess); } }
		public bool noAlliance { get { return _noAlliance; } set { SetProperty (ref _noAlliance, value, () => noAlliance); } }
		public string lblNoAlliance { get { return _lblNoAlliance; } set { SetProperty (ref _lblNoAlliance, value, () => lblNoAlliance); } }
		public bool isWorldUnread { get { return _isWorldUnread; } set { SetProperty (ref _isWorldUnread, value, () => isWorldUnread); } }
		public bool isAllianceUnread { get { return _isAllianceUnread; } set { SetProperty (ref _isAllianceUnread, value, () => isAllianceUnread); } }
		public bool isSystemUnread { get { return _isSystemUnread; } set { SetProperty (ref _isSystemUnread, value, () => isSystemUnread); } }
		public bool isNewsUnread { get { return _isNewsUnread; } set { SetProperty (ref _isNewsUnread, value, () => isNewsUnread); } }

		public List<ChatMessageVM.Parameters> currentMessageVMList {
			get { 
				switch (chatState) {
				case ChatMessageState.World:
					return worldChatMessageList;
				case ChatMessageState.Alliance:
					return allianceChatMessageList;
				case ChatMessageState.System:
					return systemChatMessageList;
				case ChatMessageState.News:
					return newsChatMessageList;
				}
				return worldChatMessageList;
			}
		}


		public event Action onWorldChatMessageReceived;
		public event Action onAllianceChatMessageReceived;
		public event Action onSystemChatMessageReceived;
		public event Action onNewsChatMessageReceived;

		public ChatVM (VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle!=null)
				UpdateContent (parameterBundle.Read<Parameters> ());
			if (instance == null)
				instance = this;

			acc = Service.GameAccountService.GetUsrGameAccount ();
			Bind<Model.Game.UsrGameAccount, string>(acc, g => g.allianceId, UpdateAlliance);
			UpdateAlliance ();
			// The preset sentences' panel waits hidden until Preset slides it in.
			presetVM = CreateViewModel<PanelPresetVM> (null);

			Service.SocketService.instance.onLoginSuccess += CheckLoginSuccess;
			Service.SocketService.instance.onDisconnected += CheckLoginSuccess;
			CheckLoginSuccess();

			// LAST READ TIMESTAMP
			lastWorldMessageTimestamp = long.Parse (PlayerPrefs.GetString (PLAYERPREFS_KEY_CHAT_WORLD_LAST_READ_TIMESTAMP, "0"));
			lastAllianceMessageTimestamp = long.Parse (PlayerPrefs.GetString (PLAYERPREFS_KEY_CHAT_ALLIANCE_LAST_READ_TIMESTAMP, "0"));
			lastSystemMessageTimestamp = long.Parse (PlayerPrefs.GetString (PLAYERPREFS_KEY_CHAT_SYSTEM_LAST_READ_TIMESTAMP, "0"));
			lastNewsMessageTimestamp = long.Parse (PlayerPrefs.GetString (PLAYERPREFS_KEY_CHAT_NEWS_LAST_READ_TIMESTAMP, "0"));
		}

		public override void Dispose ()
		{
			if (instance == this)
				instance = null;
			Service.SocketService.instance.onLoginSuccess -= CheckLoginSuccess;
			Service.SocketService.instance.onDisconnected -= CheckLoginSuccess;
			base.Dispose ();
		}

		private void UpdateAlliance()
		{
			noAlliance = (acc.allianceId == string.Empty);
			if (noAlliance) {
				// CLEAR THE ALLIANCE LIST
				allianceChatMessageList.Clear ();
				lastAllianceMessageTimestamp = 0;
			}
		}

		private void DefaultCallback(bool pStatus)
		{
			if (pStatus) {
					switch (chatState) {
					case ChatMessageState.World:
						break;
					case ChatMessageState.Alliance:
						break;
					case ChatMessageState.System:
						break;
					case ChatMessageState.News:
						break;
					}
			}
		}

		/* Action Section */
		public void SetChatLogFullScreen ()	{
			showLogs = ShowLog.FullScreen;
			PanEnable (false);

			// RENEW THE READ STATUS
			switch (chatState) {
			case ChatMessageState.World:
				isWorldUnread = false;
				break;
			case ChatMessageState.Alliance:
				isAllianceUnread = false;
				break;
			case ChatMessageState.System:
				isSystemUnread = false;
				break;
			case ChatMessageState.News:
				isNewsUnread = false;
				break;
			}
		}

		public void SetChatLogOneLine () {
			showLogs = ShowLog.OneLine;
		}
		public void SetChatLogHide () {
			showLogs = ShowLog.Hide;
			if (PopupVM.InstanceCount () == 0)
				PanEnable (true);
		}

		private void PanEnable(bool status)
		{
			GalaxyMapVM galaxy = VMManager.ResolveSingle<GalaxyMapVM> (e => !e.closed);
			if (galaxy != null)
				galaxy.EnablePan (status);

			FarmVM farm = VMManager.ResolveSingle<FarmVM>(null);
			if (farm != null)
			{
				farm.SetSpring (status);
				farm.SetRotate (status);
			}
			SubmapVM submap = VMManager.ResolveSingle<SubmapVM> (null);
			if (submap != null)
			{
				if (status)
					submap.EnablePan ();
				else
					submap.DisablePan ();
			}

			if (!status)
			{
				PanelMiniMapVM mini = VMManager.ResolveSingle<PanelMiniMapVM> (null);
				if (mini != null)
					mini.Close ();
			}
		}

		public void ToggleChatLog () {
			switch (showLogs) {
			case ShowLog.FullScreen:
				SetChatLogHide ();
				break;
			case ShowLog.Hide:
				SetChatLogFullScreen ();
				break;
			}
		}

		private void ResetChatList()
		{
		}

		PanelPresetVM presetVM;

		public void Preset () {
			presetVM.isEnable = !presetVM.isEnable;
		}

		private void markChatAsRead(ChatMessageState state)
		{
			string keyName = string.Empty;
			long timestamp = 0;
			switch (state) {
			case ChatMessageState.World:
				isWorldUnread = false;
				keyName = PLAYERPREFS_KEY_CHAT_WORLD_LAST_READ_TIMESTAMP;
				timestamp = lastWorldMessageTimestamp;
				break;
			case ChatMessageState.Alliance:
				isAllianceUnread = false;
				keyName = PLAYERPREFS_KEY_CHAT_ALLIANCE_LAST_READ_TIMESTAMP;
				timestamp = lastAllianceMessageTimestamp;
				break;
			case ChatMessageState.System:
				isSystemUnread = false;
				keyName = PLAYERPREFS_KEY_CHAT_SYSTEM_LAST_READ_TIMESTAMP;
				timestamp = lastSystemMessageTimestamp;
				break;
			case ChatMessageState.News:
				isNewsUnread = false;
				keyName = PLAYERPREFS_KEY_CHAT_NEWS_LAST_READ_TIMESTAMP;
				timestamp = lastNewsMessageTimestamp;
				break;
			}
			if (keyName != string.Empty)
				PlayerPrefs.SetString (keyName, timestamp + string.Empty);
		}

		public void World () {
			if (chatState != ChatMessageState.World) {
				ResetChatList ();
				chatState = ChatMessageState.World;
				markChatAsRead (ChatMessageState.World);
			}
		}

		public void Clan () {
			lblNoAlliance = Language.Get("You haven't joined/created an alliance");

			if (chatState != ChatMessageState.Alliance) {
				ResetChatList ();
				chatState = ChatMessageState.Alliance;
				markChatAsRead (ChatMessageState.Alliance);
			}
		}

		public void System () {
			if (chatState != ChatMessageState.System) {
				ResetChatList ();
				chatState = ChatMessageState.System;
				markChatAsRead (ChatMessageState.System);
			}
		}

		public void News () {
			if (chatState != ChatMessageState.News) {
				ResetChatList ();
				chatState = ChatMessageState.News;
				markChatAsRead (ChatMessageState.News);
			}
		}

		public void OnChatSubmit()
		{
			string message = NGUIText.StripSymbols(input);
			if (message == string.Empty
				|| message == "Please text here." || message == Language.Get("Please text here.")
				|| message == Language.Get("Connecting...") || message == "Connecting...")
				return;

			if (message != null) {
				switch (chatState) {
				case ChatMessageState.World:
					Service.ChatMessageService.SendChatToWorld (message);
					break;
				case ChatMessageState.Alliance:
					Service.ChatMessageService.SendChatToAlliance (message);
					break;
				}
			}

			input = string.Empty;
		}

		/* ViewModel Section */
		public void UpdateContent (Parameters parameters) {
			input = parameters.input;
		}

		/* CHAT MESSAGE DATA SOURCE CONTROLLER */
		public class Parameters {
			public string input;
			public ChatMessageVM.Parameters chatMessages;
		}

		private void RemoveAllMessage ()
		{
			worldChatMessageList.Clear ();
			allianceChatMessageList.Clear ();
			systemChatMessageList.Clear ();
			newsChatMessageList.Clear ();

			lastMessage = string.Empty;
			lastSender = string.Empty;

			if (onWorldChatMessageReceived != null)
				onWorldChatMessageReceived ();
			if (onAllianceChatMessageReceived != null)
				onAllianceChatMessageReceived ();
			if (onSystemChatMessageReceived != null)
				onSystemChatMessageReceived ();
			if (onNewsChatMessageReceived != null)
				onNewsChatMessageReceived ();
		}

		private static long idSystemChat;
		public void AddSystemMessage (string msg) {
			Model.Multiplayer.UsrChat chat = new Model.Multiplayer.UsrChat ();
			chat.id = "system_chat_" + idSystemChat++ + string.Empty;
			chat.command = "None";
			DateTime baseTime = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			chat.timestamp = (DateTime.UtcNow - baseTime).Ticks * 100;
			chat.senderGameAccountId = string.Empty;
			chat.senderName = "Angel";
			chat.senderIcon = "icon_story002";
			chat.senderLevel = 1;
			chat.channel = 3;
			chat.message = msg;

			AddChatMessage (Service.ChatMessageService.ReadChatMessage (chat), ChatMessageState.System);
		}

		public void AddChatMessage (Model.Multiplayer.UsrChat chat) {
			AddChatMessage (Service.ChatMessageService.ReadChatMessage (chat), (ChatMessageState) chat.channel);
		}

		private void InsertChatToMessageList (ChatMessageVM.Parameters param, List<ChatMessageVM.Parameters> list)
		{
			int len = list.Count;
			int i;
			for (i = len - 1; i >= 0; i--)
				if (param.time >= list [i].time)
					break;
			list.Insert (i + 1, param);
			chatMessageDict [param.guid] = true;

			if (param.time > lastMessageTime) {
				lastMessageTime = param.time;
				lastMessage = param.usrChat.message;
				lastSender = param.name;
			}
		}

		private void AddChatMessage(ChatMessageVM.Parameters parm, ChatMessageState _state)
		{
			if (parm != null) {
				if (!chatMessageDict.ContainsKey (parm.guid)) {
					parm.name = Service.GameAccountService.PlayerName (parm.usrChat.senderName, parm.usrChat.allianceTag);
					switch (_state) {
					// Add To World Chat
					case ChatMessageState.World:
						InsertChatToMessageList (parm, worldChatMessageList);
						if (parm.timestamp > lastWorldMessageTimestamp) {
							isWorldUnread = true;
							lastWorldMessageTimestamp = parm.timestamp;
						}
						if (onWorldChatMessageReceived != null)
							onWorldChatMessageReceived ();

						// IF THIS CHANNEL IS SHOWN, MARK AS READ
						if (showLogs == ShowLog.FullScreen && chatState == ChatMessageState.World)
							markChatAsRead (ChatMessageState.World);
						break;
					// Add To Alliance Chat
					case ChatMessageState.Alliance:
						InsertChatToMessageList (parm, allianceChatMessageList);
						if (parm.timestamp > lastAllianceMessageTimestamp) {
							isAllianceUnread = true;
							lastAllianceMessageTimestamp = parm.timestamp;
						}
						if (onAllianceChatMessageReceived != null)
							onAllianceChatMessageReceived ();

						// IF THIS CHANNEL IS SHOWN, MARK AS READ
						if (showLogs == ShowLog.FullScreen && chatState == ChatMessageState.Alliance)
							markChatAsRead (ChatMessageState.Alliance);
						break;
					// Add To System Chat
					case ChatMessageState.System:
						InsertChatToMessageList (parm, systemChatMessageList);
						if (parm.timestamp > lastSystemMessageTimestamp) {
							isSystemUnread = true;
							lastSystemMessageTimestamp = parm.timestamp;
						}
						if (onSystemChatMessageReceived != null)
							onSystemChatMessageReceived ();

						// IF THIS CHANNEL IS SHOWN, MARK AS READ
						if (showLogs == ShowLog.FullScreen && chatState == ChatMessageState.System)
							markChatAsRead (ChatMessageState.System);
						break;
					// Add To News Chat
					case ChatMessageState.News:
						InsertChatToMessageList (parm, newsChatMessageList);
						if (parm.timestamp > lastNewsMessageTimestamp) {
							isNewsUnread = true;
							lastNewsMessageTimestamp = parm.timestamp;
						}
						if (onNewsChatMessageReceived != null)
							onNewsChatMessageReceived ();

						// IF THIS CHANNEL IS SHOWN, MARK AS READ
						if (showLogs == ShowLog.FullScreen && chatState == ChatMessageState.News)
							markChatAsRead (ChatMessageState.News);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Sends a private command such as "UpdateFriendRequest" to the player _targetId over the
		/// chat socket (the fields CreateChatMessage names); the receiver reads it from the chat's
		/// command.
		/// </summary>
		public static void SendCommandByIrc (string _message, string _targetId, string _privateCommand)
		{
			var usrChat = Service.ChatMessageService.CreateUsrChat (_message);
			usrChat.command = _privateCommand;
			usrChat.targetId = _targetId;
			Connector.Instance.SendSocketMessage ("chat_msg", Newtonsoft.Json.JsonConvert.SerializeObject (usrChat));
		}

		public static ChatVM CreateInstance()
		{
			ChatVM vm = VMManager.ResolveSingle<ChatVM>(e => !e.closed);
			if (vm == null)
				vm = ChatVM.CreateViewModel<ChatVM>(null);
			return vm;
		}

		public void UpdateChatMessageLists()
		{
			Model.Game.UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount ();
				Service.SocketService.instance.SendSocketChatGet ("server_" + acc.serverId, lastWorldMessageTimestamp);
				if (acc.allianceId != string.Empty)
					Service.SocketService.instance.SendSocketChatGet ("alliance_" + acc.allianceId, lastAllianceMessageTimestamp);
				Service.SocketService.instance.SendSocketChatGet ("news_" + acc.serverId, lastNewsMessageTimestamp);
		}

		private void CheckLoginSuccess ()
		{
			bool memory_loginSuccess = loginSuccess;
			loginSuccess = Service.SocketService.instance.loginSuccess;
			if (!memory_loginSuccess && loginSuccess)
			{
				UpdateChatMessageLists ();
			}
		}

		private Model.Game.UsrGameAccount acc;
		private string targetId = string.Empty;
	}

	[ViewModel(typeof(View.ConversationInfoView))]
	public class ConversationInfoVM : BaseVM
	{
		public class Parameters
		{
			public string online;
			public string name;
			public string level;
			public string content;
			public string contentTime;
			public PlayerIconVM.Parameters iconParam;
		}
		/* Argument binding section for visual element (templating) ----> */
		private PlayerIconVM _iconVm;
		private string _online = "online";
		private string _name = "name";
		private string _level = "level";
		private string _content = "content";
		private string _contentTime = "contentTime";

		public string online { get { return _online; } set { SetProperty (ref _online, value, () => online); } }
		public string name { get { return _name; } set { SetProperty (ref _name, value, () => name); } }
		public string level { get { return _level; } set { SetProperty (ref _level, value, () => level); } }
		public string content { get { return _content; } set { SetProperty (ref _content, value, () => content); } }
		public string contentTime { get { return _contentTime; } set { SetProperty (ref _contentTime, value, () => contentTime); } }
		public PlayerIconVM iconVm { get { return _iconVm; } set { SetProperty (ref _iconVm, value, () => iconVm); } }

		public event Action <string> onDelete;

		public ConversationInfoVM (VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle!=null)
				UpdateContent (parameterBundle.Read<Parameters> ());
		}

		private void DefaultCallback (bool pStatus) 
		{
		}

		public void Delete () {
			if (onDelete != null) {
				onDelete (iconVm.playerId);
			}
		}

		public void UpdateContent (Parameters parameters) {
			online = parameters.online;
			name = parameters.name;
			level = parameters.level;
			content = parameters.content;
			contentTime = parameters.contentTime;
			VMBundle bundle = new VMBundle ();
			bundle.Write<PlayerIconVM.Parameters> (parameters.iconParam);
			iconVm = new PlayerIconVM (bundle);
		}
	}
	[ViewModel(typeof(View.PopupChatMessageView))]
	public class PopupChatMessageVM : BaseVM
	{
		public class Parameters
		{
			public string name;
			public string message;
		}
		/* Argument binding section for visual element (templating) ----> */
		private string _name = "name";
		private string _message = "message";
		public bool blocked = false;

		public string name { get { return _name; } set { SetProperty(ref _name, value, () => name); } }
		public string message { get { return _message; } set { SetProperty(ref _message, value, () => message); } }

		static PopupChatMessageVM instance = null;

		public PopupChatMessageVM(VMBundle parameterBundle = null)
			: base(null)
		{
			if (parameterBundle != null)
				UpdateContent(parameterBundle.Read<Parameters>());
			if (instance == null)
				instance = this;
		}

		public static void SetBlocked (bool _true)
		{
			instance.blocked = _true;
		}

		public static void SetPopup(string _name, string _message, bool _blocked = false)
		{
			instance.name = _name;
			instance.message = _message;
			instance.blocked = _blocked;
		}


		public void UpdateContent(Parameters parameters)
		{
			name = parameters.name;
			message = parameters.message;
		}
	}
	[ViewModel(typeof(View.EffectPlayerView))]
	public class EffectPlayerVM : BaseVM
	{
		public class Parameters
		{
			public string label {get; set;}
		}

		Model.Character.GCharacter player1;

		/* Argument binding section for visual element (templating) ----> */
		private string _createPlayer = "Create Player";
		private string _playerId = "1";
		private string _skill1 = "30002";
		private string _skill2 = "30003";
		private string _skill3 = "30004";
		private string _skill4 = "30005";
		private string _skill5 = "30006";

		public string createPlayer {get { return _createPlayer;} set { SetProperty (ref _createPlayer, value, () => createPlayer); } }
		public string playerId {get { return _playerId;} set { SetProperty (ref _playerId, value, () => playerId); } }
		public string skill1 {get { return _skill1;} set { SetProperty (ref _skill1, value, () => skill1); } }
		public string skill2 {get { return _skill2;} set { SetProperty (ref _skill2, value, () => skill2); } }
		public string skill3 {get { return _skill3;} set { SetProperty (ref _skill3, value, () => skill3); } }
		public string skill4 {get { return _skill4;} set { SetProperty (ref _skill4, value, () => skill4); } }
		public string skill5 {get { return _skill5;} set { SetProperty (ref _skill5, value, () => skill5); } }

		public EffectPlayerVM (VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle!=null)
				UpdateContent (parameterBundle.Read<Parameters> ());

			/* For Testing! */
			playerId = PlayerPrefs.GetString ("effectPlayerId", "1");
			skill1 = PlayerPrefs.GetString ("effectPlayerSkill1", "30002");
			skill2 = PlayerPrefs.GetString ("effectPlayerSkill2", "30003");
			skill3 = PlayerPrefs.GetString ("effectPlayerSkill3", "30004");
			skill4 = PlayerPrefs.GetString ("effectPlayerSkill4", "30005");
			skill5 = PlayerPrefs.GetString ("effectPlayerSkill5", "30006");
			/* For Testing! */
		}

		private void DefaultCallback (bool pStatus) 
		{
		}

		/* Action Section */
		public void Createplayer () {
			Model.Item.UsrShip shipTemp = Model.RepositoryDao<Model.Item.UsrShip>.Get (playerId);

			shipTemp.character.gameSkillList = new List<string> ();
			shipTemp.character.gameSkillList.Add (skill2);
			shipTemp.character.gameSkillList.Add (skill3);
			shipTemp.character.gameSkillList.Add (skill4);
			shipTemp.character.gameSkillList.Add (skill5);

			PlayerPrefs.SetString ("effectPlayerSkill1", skill1);
			PlayerPrefs.SetString ("effectPlayerSkill2", skill2);
			PlayerPrefs.SetString ("effectPlayerSkill3", skill3);
			PlayerPrefs.SetString ("effectPlayerSkill4", skill4);
			PlayerPrefs.SetString ("effectPlayerSkill5", skill5);
			PlayerPrefs.SetString ("effectPlayerId", playerId);
		}

		/* ViewModel Section */
		public void UpdateContent (Parameters parameters) {
			createPlayer = parameters.label;
			skill1 = PlayerPrefs.GetString ("effectPlayerSkill1");
			skill2 = PlayerPrefs.GetString ("effectPlayerSkill2");
			skill3 = PlayerPrefs.GetString ("effectPlayerSkill3");
			skill4 = PlayerPrefs.GetString ("effectPlayerSkill4");
			skill5 = PlayerPrefs.GetString ("effectPlayerSkill5");
		}
	}
}
