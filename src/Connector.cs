/*
 * Talks to a game server over HTTP and a websocket, and hands the results to the main thread.
 * ContactMasterServer fills mainURL and socketURL, which the later calls prefix to their paths, so
 * it has to run first. Each HTTP reply goes through ReplyTo: first to the request's own handler,
 * then to RequestReply, which raises onNetworkCallFinish. Most handlers push a ReturnInfo onto
 * returnQueue under a lock. The ProcessResults coroutine, started in Start, drains that queue,
 * feeds the reply's instructions to MFDataContext and then calls the caller's callback. Socket
 * events arrive on other threads, go into socketMessages under their own lock, and Update takes
 * one per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using WebSocketSharp.Net;
using Service;
using Newtonsoft.Json;
using UnityEngine.Networking;

public class Connector : MonoBehaviour
{
	/// <summary>
	/// Local time until ContactMasterServer replaces it with the server's "time" entry, which it
	/// also copies into TimeService.serverTime.
	/// </summary>
	public DateTime serverTime = DateTime.Now;
	/// <summary>
	/// Written by the request handlers, and overwritten by ProcessResults for every queued reply
	/// with that reply's "error" value, which is null when the key is absent.
	/// </summary>
	protected string _error = string.Empty;

	public string error
	{
		get { return _error; }
	}

	//0: Not connected 1:connectiong 2:connected
	public enum SocketStatus
	{
		NotConnected,
		Connecting,
		Connected
	}

	public bool serverConnected;
	public bool versionChecked;
	public bool loginSuccess;

	public static event Action<bool, JObject, bool> onNetworkCallFinish;
	public static event Action<bool> onNetworkCallStart;

	public string mainURL;
	public string socketURL;

	public string currentVersion = string.Empty;
	public string noticeUrl = string.Empty;

	public string pw;

	/// <summary>
	/// Seconds counted in Update while a socket object exists but is NotConnected. Reaching 10
	/// starts a reconnect. OnSocketClose resets it to 0, and so does an error while connecting.
	/// </summary>
	private float socketDisconnectedElapse;

	protected WebSocketSharp.WebSocket webSocket;
	public static event Action<string, string> onSocketMessage;
	public static event Action<SocketStatus> onSocketStatusChange;
	private SocketStatus _socketStatus = SocketStatus.NotConnected;

	/// <summary>
	/// ProcessResults sets this to each dequeued reply just before calling that reply's callback,
	/// so a callback can read its own reply through requestReply.
	/// </summary>
	protected JObject _requestReply;

	public JObject requestReply
	{
		get { return _requestReply; }
	}

	//1:has value 0:No Value
	public int serverStatus;

	/// <summary>
	/// A method and message pair handed from the socket threads to Update. "connected" and
	/// "disconnected" are also queued locally for open and close events.
	/// </summary>
	public class SocketMessage
	{
		public string method;
		public string message;

		public SocketMessage(string _method, string _message)
		{
			method = _method;
			message = _message;
		}
	}

	/// <summary>
	/// Raises onSocketStatusChange on every assignment, even when the value does not change. It is
	/// also assigned from the socket event handlers, so listeners can run off the main thread.
	/// </summary>
	public SocketStatus socketStatus
	{
		get { return _socketStatus; }
		private set
		{
			_socketStatus = value;

			if (onSocketStatusChange != null)
			{
				onSocketStatusChange(value);
			}
		}
	}

	private bool started;
	private static Connector _instance;

	/// <summary>
	/// Replies queued in returnQueue are not handled until this runs and starts ProcessResults.
	/// OnDestroy clears started to end that loop.
	/// </summary>
	private void Start()
	{
		_instance = this;
		started = true;
		StartCoroutine(ProcessResults());
	}

	/// <summary>
	/// Lazily finds the GameObject named "SDNET" and reuses or adds its Connector. When no such
	/// object exists, it creates one with both an SDNet and a Connector component.
	/// </summary>
	public static Connector Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject bootComponent = GameObject.Find("SDNET");

				if (bootComponent)
				{
					_instance = bootComponent.GetComponent<Connector>();

					if (_instance == null)
					{
						_instance = bootComponent.AddComponent<Connector>();
					}
				}
				else
				{
					bootComponent = new GameObject("SDNET");

					bootComponent.AddComponent<SDNet>();

					_instance = bootComponent.AddComponent<Connector>();
				}
			}
			return _instance;
		}
	}

	public void ServerEnvironmentOverrideCheck(Action<bool> callback = null)
	{
		// Runs from ProcessResults, because RequestDirectUrl queues its reply, so requestReply
		// already holds the status reply. "staging" is a comma list. For example, "2.1.6,2.1.7"
		// splits into two entries and the second matches this client's version. When the key is
		// missing, Split throws, the exception is swallowed, and the callback still gets success.
		Action<bool> url_reply = delegate (bool success)
		{
			if (success)
			{
				try
				{
					JObject parameters = Connector.Instance.requestReply;
					string config = parameters.Value<string>("staging");
					string[] configs = config.Split(',');
					for (int iter = 0; iter < configs.Length; ++iter)
					{
						if (configs[iter] == "2.1.7")
						{
							Constant.ServerEnvironmentOverride();
							break;
						}
					}
				}
				catch (Exception ex) { }
			}

			if (callback != null)
			{
				callback(success);
			}
		};
		RequestDirectUrl(Constant.UrlStatus(), null, url_reply);
	}

	/// <summary>
	/// Reads the reply's "extras" array by position: 0 version, 1 main url, 2 socket url, 3 time, 6
	/// status, 7 notice url. Its handler runs straight from the reply path and not through
	/// returnQueue, so no instructions are processed and requestReply is not updated.
	/// </summary>
	public void ContactMasterServer(Action<bool> callback = null)
	{
		//register event for inner server and out callback
		serverConnected = false;

		Action<bool, JObject, bool> serverCallback = null;

		serverCallback = delegate (bool b, JObject cb, bool blocking)
		{
			try
			{
				if (b)
				{
					JToken j = null;
					cb.TryGetValue("extras", out j);

					JArray ja = (JArray)j;

					currentVersion = ja[0].Value<string>("ver");
					mainURL = ja[1].Value<string>("main url");
					socketURL = ja[2].Value<string>("socket url");

					serverConnected = b;

					serverTime = ja[3].Value<DateTime>("time");
					TimeService.serverTime = serverTime;

					if (ja[6].Value<string>("status") == "0")
					{
						serverStatus = 0;
					}
					else
					{
						serverStatus = 1;
					}

					noticeUrl = ja[7].Value<string>("notice url");
				}
				else
				{
					_error = "failed to connect to server";
				}

				if (callback != null)
				{
					callback(b);
				}
			}
			catch (Exception ex)
			{
				_error = "failed to connect to server";
				serverConnected = false;
			}
		};

		if (onNetworkCallStart != null)
		{
			onNetworkCallStart(true);
		}

		SDNet.Instance.NormalRequest(Constant.Url(), ReplyTo(serverCallback, RequestReply), null, true);
	}

	/// <summary>
	/// Sends this client's version to mainURL plus "ver". The reply's extras[0] "ver" goes to
	/// CompareVersions. For example, a server value of "2.1.8" gives 1, so the callback gets false
	/// even though the request itself succeeded, while "2.1.7" gives 0 and the callback gets true.
	/// A failed request leaves versionChecked true and passes false.
	/// </summary>
	public void VersionCheck(Action<bool> callback = null)
	{
		Action<bool, JObject, bool> serverCallback = null;

		versionChecked = true;

		serverCallback = delegate (bool b, JObject cb, bool blocking)
		{
			try
			{
				if (b)
				{
					JToken j = null;
					cb.TryGetValue("extras", out j);

					JArray ja = (JArray)j;

					string ver = ja[0].Value<string>("ver");

					// Numeric compare per dotted part, so the build counts as outdated when the
					// server's version is newer than "2.1.7". For example "2.1.10" counts as newer.
					if (CompareVersions(ver, "2.1.7") > 0)
					{
						_error = Language.Get("version outdated");
						versionChecked = false;
						b = false;
					}
					else
					{
						versionChecked = true;
					}
				}
				else
				{
					versionChecked = true;
					_error = "failed to connect to server";
				}

				if (callback != null)
				{
					callback(b);
				}
			}
			catch (Exception ex)
			{
				_error = "failed to connect to server";
			}
		};

		if (onNetworkCallStart != null)
		{
			onNetworkCallStart(true);
		}

		Dictionary<string, string> p = new Dictionary<string, string>();
		p.Add("softwareVersion", "2.1.7");
		p.Add("apiVersion", "1");
		// Concatenating with an empty string turns the number into the text "1".
		p.Add("apiVersionInt", 1 + string.Empty);
		p.Add("usrAccountId", Service.GameAccountService.GetUsrAccountId());
		SDNet.Instance.NormalRequest(mainURL + "ver", ReplyTo(serverCallback, RequestReply), p);
	}

	/// <summary>
	/// Compares part by part as integers. A missing part or one that fails to parse counts as 0.
	/// For example, "2.1" against "2.1.0" gives 0, and "2.2" against "2.1.7" gives 1 at the second
	/// part. A null on either side falls back to string.Compare, where null sorts first.
	/// </summary>
	private static int CompareVersions(string a, string b)
	{
		if (a == null || b == null)
		{
			return string.Compare(a, b);
		}
		string[] pa = a.Split('.');
		string[] pb = b.Split('.');
		for (int i = 0; i < Math.Max(pa.Length, pb.Length); ++i)
		{
			int x = 0;
			int y = 0;
			if (i < pa.Length)
			{
				int.TryParse(pa[i], out x);
			}
			if (i < pb.Length)
			{
				int.TryParse(pb[i], out y);
			}
			if (x != y)
			{
				return x.CompareTo(y);
			}
		}
		return 0;
	}

	/// <summary>
	/// Takes a full URL with no mainURL prefix. The reply is always queued with yieldPerFrame
	/// false, whatever blocking is.
	/// </summary>
	public void RequestDirectUrl(string url, Dictionary<string, string> p, Action<bool> callback = null,
								 bool blocking = true, Action<int, int> perInstructionCallback = null)
	{
		Action<bool, JObject, bool> serverCallback = null;

		serverCallback = delegate (bool b, JObject cb, bool _blocking)
		{
			lock (returnQueueLock)
			{
				returnQueue.Add(new ReturnInfo(callback, perInstructionCallback, cb, b, false));
			}
		};

		if (onNetworkCallStart != null)
		{
			onNetworkCallStart(blocking);
		}
		SDNet.Instance.NormalRequest(url, ReplyTo(serverCallback, RequestReply), p, blocking);
	}

	//Register new web account 
	public void RegisterUser(string name, string _pw = "", string serverId = "", Action<bool> callback = null)
	{
		string url = Constant.Url();

		pw = (_pw != string.Empty) ? _pw : Guid.NewGuid().ToString();

		Dictionary<string, string> p = new Dictionary<string, string>();
		p.Add("name", name);
		p.Add("serverId", serverId);
		p.Add("udid", pw);
		p.Add("fbid", PlayerPrefs.GetString(url + "FBId", string.Empty));
		p.Add("fbName", PlayerPrefs.GetString(url + "FBName", string.Empty));
		p.Add("fbIcon", PlayerPrefs.GetString(url + "FBIcon", string.Empty));
		p.Add("glid", PlayerPrefs.GetString(url + "GoogleId", string.Empty));
		p.Add("gcid", PlayerPrefs.GetString(url + "GameCenterId", string.Empty));
		p.Add("gcName", PlayerPrefs.GetString(url + "GameCenterName", string.Empty));
		p.Add("language", Language.CurrentLanguage().ToString());

		Action<bool, JObject, bool> serverCallback = null;

		serverCallback = delegate (bool b, JObject cb, bool blocking)
		{
			try
			{
                DataContext.MFDataContext.Instance.ProcessIntructions(cb);

				if (b)
				{
					JToken j = null;

					if (cb.TryGetValue("extras", out j))
					{
						JArray ja = (JArray)j;

						string uid = ja[0].Value<string>("uid");
						string uname = ja[1].Value<string>("name");

						PlayerPrefs.SetString(url + "uid", uid);
						PlayerPrefs.SetString(url + "uname", uname);
						PlayerPrefs.SetString(url + "pw", pw);
					}
				}
				else
				{
					// On failure, the error text comes from the reply's "error" key.
					_error = cb.Value<string>("error");                 
				}

				if (callback != null)
				{
					callback(b);
				}
			}
			catch (Exception ex)
			{
				_error = "failed to connect to server";
			}
		};

		if (onNetworkCallStart != null)
		{
			onNetworkCallStart(true);
		}

		SDNet.Instance.NormalRequest(mainURL + "account", ReplyTo(serverCallback, RequestReply), p);
	}

	/// <summary>
	/// Sends the stored uid and pw to "session" through Request, so the callback runs from
	/// ProcessResults. A success stamps loginReceivedAt, which IsLoginTimeout measures from.
	/// </summary>
	public void Login(Action<bool> callback = null)
	{
		Action<bool> act_login = delegate (bool b)
		{
			if (b)
			{
				loginReceivedAt = DateTime.Now;
			}

			if (callback != null)
			{
				callback(b);
			}
		};

		string url = Constant.Url();
		Dictionary<string, string> p = new Dictionary<string, string>();
		p.Add("id", UnityEngine.PlayerPrefs.GetString(url + "uid"));
		p.Add("pw", UnityEngine.PlayerPrefs.GetString(url + "pw"));

		Request("session", p, act_login);
	}

	/// <summary>
	/// Same as Login but posts to "session/relogin".
	/// </summary>
	public void ReLogin(Action<bool> callback = null)
	{
		Action<bool> act_login = delegate (bool b)
		{
			if (b)
			{
				loginReceivedAt = DateTime.Now;
			}

			if (callback != null)
			{
				callback(b);
			}
		};

		string url = Constant.Url();
		Dictionary<string, string> p = new Dictionary<string, string>();
		p.Add("id", UnityEngine.PlayerPrefs.GetString(url + "uid"));
		p.Add("pw", UnityEngine.PlayerPrefs.GetString(url + "pw"));

		Request("session/relogin", p, act_login);
	}

	//Queue to dispatch the request need token
	private bool _requestInProgress;
	/// <summary>
	/// Starts far in the past so that IsLoginTimeout reports true until a login succeeds.
	/// </summary>
	private DateTime loginReceivedAt = new DateTime(2001, 1, 1, 12, 0, 0);
	private TimeSpan loginTimeout = new TimeSpan(1, 0, 0);

	/// <summary>
	/// Sends the oldest waiting RequestInfo first, in FIFO order. With parameters, softwareVersion
	/// is added to the caller's dictionary. Without parameters, it is appended to the URL as a
	/// query string. The reply handler clears the flag and queues the result, and RequestReplyLoop
	/// then sends the next one.
	/// </summary>
	private void ProcessRequestNeedToken()
	{
		if (_requestInProgress)
			return;

		_requestInProgress = true;
		RequestInfo requestInfo = null;
		if (requestsNeedToken.Count > 0)
		{
			requestInfo = requestsNeedToken[0];
			requestsNeedToken.RemoveAt(0);
		}

		if (requestInfo != null)
		{
			Action<bool, JObject, bool> serverCallback = null;

			serverCallback = delegate (bool b, JObject cb, bool blocking)
			{
				_requestInProgress = false;
				lock (returnQueueLock)
				{
					returnQueue.Add(new ReturnInfo(requestInfo.callback, null, cb, b, !requestInfo.blocking));
				}
			};

			if (requestInfo.p != null)
			{
				requestInfo.p.Add("softwareVersion", "2.1.7");
				SDNet.Instance.NormalRequest(requestInfo.url, ReplyTo(serverCallback, RequestReplyLoop), requestInfo.p, requestInfo.blocking);
			}
			else
			{
				// For example, ".../shop" becomes ".../shop?softwareVersion=2.1.7", while a URL
				// already ending in "?" gets no second "?".
				string c = (requestInfo.url.Substring(requestInfo.url.Length - 1) == "?") ? string.Empty : "?";
				c += string.Format("{0}={1}", "softwareVersion", "2.1.7");
				SDNet.Instance.NormalRequest(requestInfo.url + c, ReplyTo(serverCallback, RequestReplyLoop), requestInfo.p, requestInfo.blocking);
			}
		}
		else
		{
			_requestInProgress = false;
		}
	}

	/// <summary>
	/// ReplyTo calls the handler before this, so _requestInProgress is already clear and the next
	/// ProcessRequestNeedToken is not turned away.
	/// </summary>
	private void RequestReplyLoop(SDNet.ReturnCode code, JObject _jObject, bool blocking)
	{
		RequestReply(code, _jObject, blocking);

		if (requestsNeedToken.Count > 0)
		{
			ProcessRequestNeedToken();
		}
	}

	/// <summary>
	/// Prefixes mainURL and appends to the queue. If another token request is in flight, this one
	/// waits until RequestReplyLoop reaches it.
	/// </summary>
	public void RequestNeedToken(string _method, Dictionary<string, string> p, Action<bool> callback = null, bool forcedNewToken = false, bool blocking = true)
	{
		RequestInfo r = new RequestInfo(mainURL + _method, p, callback, blocking);
		requestsNeedToken.Add(r);

		if (onNetworkCallStart != null)
		{
			onNetworkCallStart(blocking);
		}

		ProcessRequestNeedToken();
	}

	/// <summary>
	/// Back-dating loginReceivedAt makes IsLoginTimeout report true right away.
	/// </summary>
	public void Logout()
	{
		loginReceivedAt = new DateTime(1980, 1, 1);
		CookieControl.Instance.ClearSessionCookie();
	}

	/// <summary>
	/// True once more than loginTimeout (one hour) has passed since the last successful Login or
	/// ReLogin. For example, a login at 10:00 reports true at 11:00:01.
	/// </summary>
	public bool IsLoginTimeout()
	{
		return DateTime.Now - loginReceivedAt > loginTimeout;
	}

	/// <summary>
	/// Prefixes mainURL. The reply is queued with yieldPerFrame set to !blocking, so a non-blocking
	/// call spreads its instruction work over more frames. The outer blocking value is used, not
	/// the one passed back with the reply.
	/// </summary>
	public void Request(string _method, Dictionary<string, string> p,
						Action<bool> callback = null, bool blocking = true, Action<int, int> perInstructionCallback = null)
	{
		Action<bool, JObject, bool> serverCallback = null;

		serverCallback = delegate (bool b, JObject cb, bool _blocking)
		{
			lock (returnQueueLock)
			{
				returnQueue.Add(new ReturnInfo(callback, perInstructionCallback, cb, b, !blocking));
			}
		};

		if (onNetworkCallStart != null)
		{
			onNetworkCallStart(blocking);
		}

		SDNet.Instance.NormalRequest(mainURL + _method, ReplyTo(serverCallback, RequestReply), p, blocking);
	}

	/// <summary>
	/// The reply of one request goes to that request's own handler, once, and then on to next, which tells
	/// onNetworkCallFinish's listeners that a call ended.
	/// </summary>
	private Action<SDNet.ReturnCode, JObject, bool> ReplyTo(Action<bool, JObject, bool> handler, Action<SDNet.ReturnCode, JObject, bool> next)
	{
		return delegate (SDNet.ReturnCode code, JObject reply, bool blocking)
		{
			handler(code == SDNet.ReturnCode.OK, reply, blocking);
			next(code, reply, blocking);
		};
	}

	/// <summary>
	/// Listeners hear that the call ended right after the request's own handler, and so before the
	/// caller's callback, which waits for ProcessResults.
	/// </summary>
	private void RequestReply(SDNet.ReturnCode code, JObject _jObject, bool blocking)
	{
		if (code == SDNet.ReturnCode.OK)
		{
			if (onNetworkCallFinish != null)
			{
				onNetworkCallFinish(true, _jObject, blocking);
			}
		}
        else
        {
            if (onNetworkCallFinish != null)
            {
                onNetworkCallFinish(false, _jObject, blocking);
            }
        }
	}

	public void GetObjects<T>(string _method, string _parameter,
								Action<bool> callback = null, Action<int, int> perInstructionCallback = null)
	{
		Request(string.Format("dynamic/{0}/{1}/{2}", typeof(T).FullName, _method, _parameter), null, callback, true, perInstructionCallback);
	}

	/// <summary>
	/// Adds a fourth path segment, and here the callback is required.
	/// </summary>
	public void GetObjects<T>(string _method, string _parameter, string _parameter2,
								Action<bool> callback, Action<int, int> perInstructionCallback = null)
	{
		Request(string.Format("dynamic/{0}/{1}/{2}/{3}", typeof(T).FullName, _method,
							  _parameter, _parameter2), null, callback, true, perInstructionCallback);
	}

	/// <summary>
	/// Reconnects only after a socket has been created once and stayed NotConnected for 10 seconds.
	/// It takes one socket message per frame. Each JSON item of an "object" message is queued as a
	/// reply with no callback and yieldPerFrame true. Any other method, including "connected" and
	/// "disconnected", goes to onSocketMessage on the main thread.
	/// </summary>
	private void Update()
	{
		if (webSocket != null && socketStatus == SocketStatus.NotConnected)
		{
			socketDisconnectedElapse += Time.deltaTime;

			if (socketDisconnectedElapse >= 10)
			{
				ConnectWebSocket();
			}
		}

		SocketMessage msg = null;
		lock (socketQueueLock)
		{
			if (socketMessages.Count > 0)
			{
				msg = socketMessages[0];
				socketMessages.RemoveAt(0);
			}
		}

		if (msg != null)
		{
			if (msg.method == "object")
			{
				List<string> jsonList = Helpers.GetJsonItems(msg.message);
				foreach (string str in jsonList)
				{
					returnQueue.Add(new ReturnInfo(null, null, JObject.Parse(str), true, true));
				}
			}
			else if (onSocketMessage != null)
			{
				onSocketMessage(msg.method, msg.message);
			}
		}
	}

	/// <summary>
	/// Returns when a live socket exists. Otherwise it builds a new socket at socketURL plus
	/// "socket", carrying the session cookie from CookieControl. The status goes to Connecting
	/// before the connect starts.
	/// </summary>
	public void ConnectWebSocket()
	{	
        if (webSocket != null && webSocket.IsAlive)
        {
            return;
        }

		socketStatus = SocketStatus.Connecting;
		webSocket = new WebSocketSharp.WebSocket(Instance.socketURL + "socket");
		webSocket.OnMessage += OnSocketMessage;
		webSocket.OnClose += OnSocketClose;
		webSocket.OnError += OnSocketError;
		webSocket.OnOpen += OnSocketOpen;
        webSocket.SetCookie(new Cookie("session", CookieControl.Instance.GetCookieSessionId()));    

        // ConnectAsync starts through a delegate's BeginInvoke, which .NET does not have: Connect runs on the thread pool.
        System.Threading.Tasks.Task.Run(new Action(webSocket.Connect));
	}

	/// <summary>
	/// Runs on a socket thread, so "connected" is queued for Update to deliver on the main thread.
	/// </summary>
	private void OnSocketOpen(object sender, EventArgs e)
	{
		socketStatus = SocketStatus.Connected;
		lock (socketQueueLock)
		{
			socketMessages.Add(new SocketMessage("connected", string.Empty));
		}
	}

    /// <summary>
    /// While connecting, it only resets the retry counter. Otherwise it closes the socket, which in
    /// WebSocketSharp raises OnClose and so reaches OnSocketClose.
    /// </summary>
    private void OnSocketError(object sender, WebSocketSharp.ErrorEventArgs e)
    {
        if (socketStatus == SocketStatus.Connecting)
        {
            socketDisconnectedElapse = 0;
        }
        else
        {
            webSocket.Close();
        }
    }

	public bool IsConnected()
	{
		return socketStatus == SocketStatus.Connected;
	}

	/// <summary>
	/// Expects "prefix:method;field;message", as SendSocketMessage writes it. For example,
	/// "iris-websocket-message:chat;0;hello" yields method "chat" and message "hello". Frames with
	/// no colon, a colon at the start, or nothing between the colon and the first semicolon are
	/// dropped. The prefix text itself is not checked.
	/// </summary>
	private void OnSocketMessage(object sender, WebSocketSharp.MessageEventArgs e)
	{
		int indexColon = e.Data.IndexOf(":");
		int indexSemiColon1 = e.Data.IndexOf(";");

		if (indexColon <= 0 || indexColon + 1 >= indexSemiColon1)
		{
			return;
		}

		int indexSemiColon2 = e.Data.IndexOf(";", indexSemiColon1 + 1);

		string method = e.Data.Substring(indexColon + 1, indexSemiColon1 - indexColon - 1);
		string message = e.Data.Substring(indexSemiColon2 + 1);

		lock (socketQueueLock)
		{
			socketMessages.Add(new SocketMessage(method, message));
		}	
	}

	/// <summary>
	/// Unhooks the message and close handlers, marks the socket NotConnected and zeroes the
	/// counter, so Update reconnects about 10 seconds later. It also queues "disconnected".
	/// </summary>
	private void OnSocketClose(object sender, WebSocketSharp.CloseEventArgs e)
	{
		webSocket.OnMessage -= OnSocketMessage;
		webSocket.OnClose -= OnSocketClose;
		socketStatus = SocketStatus.NotConnected;
		socketDisconnectedElapse = 0;
		lock (socketQueueLock)
		{
			socketMessages.Add(new SocketMessage("disconnected", string.Empty));
		}
	}

	/// <summary>
	/// Needs ConnectWebSocket to have created webSocket. The middle field is always written as 0.
	/// </summary>
	public void SendSocketMessage(string method, string message)
	{
		webSocket.Send(string.Format("{0}:{1};0;{2}", socketPrefix, method, message));
	}

	public void CloseSocket()
	{
        if (webSocket != null && webSocket.IsAlive)
        {
            webSocket.Close();
        }
	}

 
    private string socketPrefix = "iris-websocket-message";
	/// <summary>
	/// Guards socketMessages between the socket threads that add to it and Update, which removes
	/// from it.
	/// </summary>
	private object socketQueueLock = new object();
	private List<SocketMessage> socketMessages = new List<SocketMessage>();

	/// <summary>
	/// One request waiting for the single in-flight slot. Its url already includes mainURL.
	/// </summary>
	private class RequestInfo
	{
		public Dictionary<string, string> p;
		public Action<bool> callback;
		public string url;

		public bool blocking;

		public RequestInfo(string pMethod, Dictionary<string, string> pP, Action<bool> pCallback, bool pBlocking)																			
		{
			url = pMethod;
			blocking = pBlocking;

			p = pP;
			callback = pCallback;
		}
	}

	/// <summary>
	/// One reply waiting for ProcessResults, with the callbacks to run once its instructions are
	/// done.
	/// </summary>
	private class ReturnInfo
	{
		public Action<bool> callback;
		public Action<int, int> perInstructionCallback;
		public JObject jObject;
		public bool returnCode;
        public bool yieldPerFrame;

		/// <summary>
		/// breakPerInstruction sets yieldPerFrame.
		/// </summary>
		public ReturnInfo(Action<bool> pCallback, Action<int, int> pperInstructionCallback, JObject pJObject, bool pReturnCode, bool breakPerInstruction)
		{
			callback = pCallback;
			perInstructionCallback = pperInstructionCallback;
			jObject = pJObject;
			returnCode = pReturnCode;
			yieldPerFrame = breakPerInstruction;
		}
	}

	private List<RequestInfo> requestsNeedToken = new List<RequestInfo>();

	/// <summary>
	/// Filled from reply handlers and Update, and drained oldest first by ProcessResults.
	/// </summary>
	private List<ReturnInfo> returnQueue = new List<ReturnInfo>();
	private object returnQueueLock = new object();

	/// <summary>
	/// Takes the oldest reply each pass and runs its instructions one at a time. It yields after
	/// the first instruction and then whenever a second has passed, reporting i+1 of the total each
	/// time. For example, 500 instructions report 1/500 at once, then a later count after each
	/// second. A yieldPerFrame reply also yields after 20 ms of work. It waits a frame when the
	/// queue is empty.
	/// </summary>
	private IEnumerator ProcessResults()
	{
		while (started)
		{
			ReturnInfo r = null;
			lock (returnQueueLock)
			{
				if (returnQueue.Count > 0)
				{
					r = returnQueue[0];
					returnQueue.RemoveAt(0);
				}
				else
				{
					r = null;
				}
			}

			if (r != null)
			{
				JObject jObject = r.jObject;
				bool returnCode = r.returnCode;
				Action<bool> callback = r.callback;
				Action<int, int> perInstructionCallback = r.perInstructionCallback;
                bool yieldPerFrame = r.yieldPerFrame;

				r = null;

				DateTime startTime = DateTime.Now;
                DateTime perFramTime = DateTime.Now;
				JArray instructions = DataContext.MFDataContext.Instance.SplitInstructions(jObject);

				if (instructions != null)
				{
					for (int i = 0; i < instructions.Count; ++i)
					{
						JObject instruction = (JObject)instructions[i];
						DataContext.MFDataContext.Instance.ProcessSingleIntruction(instruction);

						if ((DateTime.Now - startTime).TotalSeconds >= 1 || i == 0)
						{
							if (perInstructionCallback != null)
							{
								perInstructionCallback(i + 1, instructions.Count);
							}
							yield return null;
							startTime = DateTime.Now;
						}
                        else if (yieldPerFrame)
                        {
                            if ((DateTime.Now - perFramTime).TotalMilliseconds >= 20)
                            {
                                yield return null;
                                perFramTime = DateTime.Now;
                            }
                        }
					}
				}

				// Set before the callback runs, so the callback can read this reply through
				// requestReply.
				_requestReply = jObject;
				try
				{
					_error = jObject.Value<string>("error");					

					if (callback != null)
					{
						callback(returnCode);
					}		
				}
				catch
				{
				}
			}
			else
			{
				yield return null;
			}
		}
	}

	/// <summary>
	/// Clearing started ends the ProcessResults loop on its next pass.
	/// </summary>
	public void OnDestroy()
	{
		started = false;
	}

}
