/*
 * Wraps Facebook SDK login, invites and feed posts behind callbacks that report success or
 * failure. Each action first registers a one-shot handler on the static onFBActionFinish event,
 * and the SDK result handler later raises that event. The handler removes itself before passing
 * the result on. Login initializes the SDK on first use and calls itself again afterward. After a
 * successful login it fetches the player's id, name and picture and stores them in PlayerPrefs
 * under keys prefixed by Constant.Url(). Failures are described through the observable error
 * property.
 */
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;
using Facebook.Unity;
using UnityEngine;
using Model.Game;

namespace Service
{
	public class FacebookService : BaseService
	{
		private static FacebookService _instance;
		public static FacebookService instance
		{
			get
			{
				if (_instance == null){ _instance = new FacebookService();}
				return _instance;
			}
		}

		string _error = string.Empty;
		public string error
		{
			get
			{
				return _error;
			}
			set
			{
				SetProperty(ref _error, value, () => this.error);
			}
		}

		#region FB stuff

		/// <summary>
		/// onFBActionStart fires as an action begins; onFBActionFinish carries the result to every
		/// handler registered at that moment.
		/// </summary>
		public static event Action onFBActionStart;
		public static event Action<bool> onFBActionFinish;

		static bool InitFinished
		{
			get
			{
				return instance.initFinished;
			}
			set
			{
				instance.initFinished = value;
			}
		}

		public static bool LoginDone
		{
			get
			{
				return instance.loginDone;
			}
			set
			{
				instance.loginDone = value;
			}
		}

		bool initFinished = false;
		Action<bool> callbackLogin;
		bool loginDone;

		/// <summary>
		/// The handler unsubscribes before calling back, so each callback runs at most once. It
		/// must be registered before the SDK call whose result raises the event.
		/// </summary>
		protected static void OneShot(Action<bool> callback)
		{
			if(onFBActionStart != null) { onFBActionStart(); }

			Action<bool> serverCallback = null;
			// Declared as null first so the delegate can refer to itself when it unsubscribes.
			serverCallback = delegate(bool b) 
			{
				onFBActionFinish -= serverCallback;
				if(callback != null) callback(b);
				return;
			};
			onFBActionFinish += serverCallback;
		}

		public static void Login(Action<bool> callback)
		{
			// 若尚没有初始化FB
			if (!InitFinished) 
			{
				// Stores the callback for InitFinish, which calls Login again with it once the SDK
				// init completes.
				instance.callbackLogin = callback;
				FB.Init(InitFinish, OnHideUnity);
			}
			else
			{
				// Clears the stored profile before logging in, so a failed attempt leaves those
				// values empty. Also records Facebook as both the login type and the SNA value.
				string prePath = Constant.Url();
				PlayerPrefs.SetString(prePath + "FBId", string.Empty);
				PlayerPrefs.SetString(prePath + "FBName", string.Empty);
				PlayerPrefs.SetString(prePath + "FBIcon", string.Empty);

				int LOGINTYPE_FB = (int)GameAccount.LoginType.Facebook;
				PlayerPrefs.SetInt(prePath + "loginType", LOGINTYPE_FB);
				PlayerPrefs.SetInt(prePath + "SNA", LOGINTYPE_FB);

				OneShot(callback);

				List<string> PERMS = new List<string>()
				{ 
					"public_profile",  
					"email",
					"user_friends"
				};

				FB.LogInWithReadPermissions(PERMS, FBLoginReturn);
			}
		}

		/// <summary>
		/// Sets the time scale to 0 to pause the game while Facebook's UI hides it, and back to 1
		/// when the game is shown again.
		/// </summary>
		static void OnHideUnity(bool isGameShown)
		{
			if (!isGameShown)
			{
				Time.timeScale = 0;
			}
			else
			{
				Time.timeScale = 1;
			}
		}

		static void InitFinish()
		{
			if (FB.IsInitialized) 
			{
				InitFinished = true;
				FB.ActivateApp();
			}
			else
			{
			}	
			// Login is re-entered in both branches. InitFinished becomes true only on success, and
			// only then does Login proceed to the permission dialog.
			Login(instance.callbackLogin);
		}

		public static void FBLoginReturn(IResult result)
		{
			try
			{
				// Any result without an active session counts as failure, whatever its error field
				// holds.
				if (!FB.IsLoggedIn) 
				{
					if (result.Error != null)
					{
					}
					instance.error = "Failed to authenticate FB";
					if(onFBActionFinish != null) { onFBActionFinish(false); }
				}
				else
				{
					//  向FB拿个人資訊 
					Dictionary<string, string> queryArgs = new Dictionary<string, string> ();
					queryArgs ["fields"] = "id,name,picture";
					// The login finishes only when this profile request returns, because
					// FBGetNameReturn raises the finish event.
					FB.API ("/me", HttpMethod.GET, FBGetNameReturn, queryArgs);
				}
			}
			catch(Exception exception) 
			{
				// Sets error and reports failure only when a handler is registered; otherwise the
				// exception is swallowed silently.
				if(onFBActionFinish != null) 
				{ 
					instance.error = Language.Get("Error signing in with FB") + exception.Message; 
					onFBActionFinish(false);
				}
			}
		}

		public static void FBGetNameReturn(IResult result)
		{
			// A response that parses to null is treated as an empty object, so the missing id is
			// reported as a failure.
			JSONObject obj = JSONObject.Parse(result.RawResult);
			if(obj == null) { obj = new JSONObject(); }

			string fbId = string.Empty;
			if(obj.ContainsKey("id")){ fbId = obj.GetString ("id"); }

			if(string.IsNullOrEmpty(fbId))
			{
				if(onFBActionFinish != null) 
				{ 
					instance.error = "Failed to obtain FB ID"; 
					onFBActionFinish(false) ;
				}
			}
			else
			{
				// 将取得的值记在playerPrefs上.
				LoginDone = true;
				string prePath = Constant.Url();
				PlayerPrefs.SetString(prePath + "FBId", fbId);
				PlayerPrefs.SetString(prePath + "FBName", obj.GetString("name"));
				// Stores an empty icon when the response lacks picture.data.url.
				JSONObject picture = obj.GetObject("picture");
				JSONObject pictureData = picture != null ? picture.GetObject("data") : null;
				PlayerPrefs.SetString(prePath + "FBIcon",  pictureData != null ? pictureData.GetString("url") : string.Empty);

				// 作松散判定之用
				PlayerPrefs.SetInt(prePath + "SNASIGNED", (int)GameAccount.SNASIGNED.SIGNINED);
				if(onFBActionFinish != null)
					onFBActionFinish(true);
			}

		}
		#endregion

		#region FB Invite
		public void Invite(Action<bool> callback)
		{
			OneShot(callback);
			// Lets the player choose up to 100 recipients; InviteReturn translates the response
			// into the finish event.
			FB.AppRequest(
				message: Language.Get("Sword: Check it out."),
				to: null,
				filters: null,
				excludeIds: null,
				maxRecipients: 100,
				data: string.Empty,
				title: Language.Get("Play Sword with me!"),
				callback: InviteReturn
			);
		}

		public void InviteReturn(IResult result)
		{
			try
			{
				JSONObject obj = JSONObject.Parse(result.RawResult);

				// A cancelled key reports failure and a request key reports success; any other
				// response is reported as a network error.
				if(obj.ContainsKey("cancelled"))
				{
					instance.error = "Action Cancelled";
					if(onFBActionFinish != null) { onFBActionFinish(false); }
				}
				else if(obj.ContainsKey("request"))
				{
					if(onFBActionFinish != null){ onFBActionFinish(true);}
				}
				else
				{
					instance.error = "Network Error";
					if(onFBActionFinish != null) { onFBActionFinish(false); }
				}
			}
			catch (Exception exception)
			{
				instance.error = Language.Get("Error signing in with FB") + exception.Message;
				if(onFBActionFinish != null)  { onFBActionFinish(false); }
			}

		}
		#endregion


		#region FB PostMessage
		public void PostMessage(string _caption, string _message, string _link, Action<bool> callback)
		{
			OneShot(callback);
			FB.FeedShare(
				"",
				new Uri(_link),
				_caption,
				_caption,
				_message,
				new Uri("http://www.friendsmash.com/images/logo_large.jpg"),
				"",
				PostMessageReturn
			);
		}

		public void PostMessageReturn(IResult result)
		{
			// Treated like the invite result, except that success is signaled by an id key rather
			// than a request key.
			JSONObject obj = JSONObject.Parse(result.RawResult);
			if(obj == null) { obj = new JSONObject(); }
			if(obj.ContainsKey("cancelled"))
			{
				instance.error = "Action Cancelled";
				if(onFBActionFinish != null){ onFBActionFinish(false); }
			}
			else if(obj.ContainsKey("id"))
			{
				if(onFBActionFinish!= null) { onFBActionFinish(true);}
			}
			else
			{
				instance.error = "Network Error";
				if(onFBActionFinish != null) { onFBActionFinish(false); }
			}
		}
		#endregion
	}
}
