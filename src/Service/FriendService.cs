/*
 * Wraps the friend-related server calls and local friend queries for the signed-in game account.
 * Each asynchronous method sets the shared status text on the singleton and sends a token request
 * or an object fetch through Connector. It also wraps the caller's callback, so status gains
 * "...OK." on success or takes Connector's error text on failure, and several of these methods
 * then send a "friendupdate" socket message to the other player. The synchronous methods read
 * UserFriendLink, UsrInfo, UsrDetails and UsrGameAccount records from RepositoryDao and filter
 * them by link status and by which side is the current account, so their answers depend on what is
 * already stored there. GetFriendsFlow chains GetRequests into GetFriendUserInfo through a
 * callback held on the instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Model.Multiplayer;
using System;
using Model;
using Model.Game;

namespace Service
{
	/// <summary>
	/// One lazily created instance holds the status and callback fields that the static methods
	/// share; every other member is static.
	/// </summary>
	public class FriendService : BaseService
	{
		/// <summary>
		/// Holds the caller's callback between GetFriendsFlow and GetFriendsFlow_2; a second flow
		/// started before the first reply overwrites it.
		/// </summary>
		private Action<bool> callback;
		private static FriendService _instance;
		public static FriendService instance
		{
			get{
				// The instance is created on first access and then reused for the life of the
				// program.
				if (_instance == null) {
					_instance = new FriendService ();
				}
				return _instance;
			}
		}

		private string _status;
		public string status
		{
			get
			{ 
				// Status never reads as null: it is empty until the first request sets it.
				if (_status == null) {
					_status = string.Empty;
				}
				return _status;
			}
			// The change goes through BaseService.SetProperty, with an expression naming this
			// property.
			set { SetProperty(ref _status, value, () => status); }
		}

		/// <summary>
		/// Filled by GetFriendsForBattle and keyed by the friend's game account id; it is replaced
		/// as a whole on each call and again after a successful fetch.
		/// </summary>
		public static Dictionary<string, UsrGameAccount> battleMatch;

		public static void FindByName(string nameToFind, Action<bool> callback)
		{
			// On success the suffix is appended to whatever status holds when the reply arrives,
			// for example "Finding User...OK.". On failure status becomes Connector's error text.
			// Because status is shared, a later call that sets it first gets the suffix instead.
			Action<bool> __callback = delegate(bool b) {
				instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
				callback(b);
			};

			instance.status = "Finding User";
			// nameToFind is placed into the request path as given.
			Connector.Instance.RequestNeedToken($"user_accounts/{nameToFind}/find_partial_by_name_like", null, __callback);
		}

		public static void FindByNameNoClan(string nameToFind, Action<bool> callback)
		{
			Action<bool> __callback = delegate(bool b) {
				instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
				callback(b);
			};

			instance.status = "Finding User";
			// Same as FindByName except for the route, which ends in "_no_clan".
			Connector.Instance.RequestNeedToken($"user_accounts/{nameToFind}/find_partial_by_name_like_no_clan", null, __callback);
		}

		public static void AddRequest(string usrGameAccountId, Action<bool> callback)
		{
			Action<bool> __callback = delegate(bool b) {
				instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
				callback(b);
				// The socket notice goes to the other player only after success, and only after
				// the caller's callback has run.
				if (b)
				{
					Connector.Instance.SendSocketMessage("friendupdate", usrGameAccountId);
				}
			};

			instance.status = "Add Request";
			Dictionary <string, string> __parms = new Dictionary<string, string> ();
			// The server receives the other player's account id as "targetPlayerId".
			__parms.Add ("targetPlayerId", usrGameAccountId);
			Connector.Instance.RequestNeedToken("friend", __parms, __callback);
		}

		public static void GetFriends(Action<bool> callback)
		{
			Action<bool> __callback = delegate (bool b) {
				instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
				callback(b);
			};

			instance.status = "Get Friends";
			// Fetches UserFriendLink objects under the "friends" key for the current account id;
			// the helpers below then filter those links from RepositoryDao.
			Connector.Instance.GetObjects<UserFriendLink>("friends", GameAccountService.GetUsrGameAccountId(), __callback);
		}

		public static void GetRequests(Action<bool> callback)
		{
			Action<bool> __callback = delegate (bool b) {
				instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
				callback(b);
			};

			instance.status = "Get Requests";
			// Same fetch as GetFriends but under the "requests" key; GetFriendsFlow starts with
			// this call.
			Connector.Instance.GetObjects<UserFriendLink>("requests", GameAccountService.GetUsrGameAccountId(), __callback);
		}

		public static void GetApplyingRequests(Action<bool> callback)
		{
			Action<bool> __callback = delegate(bool b) {
				instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
				callback(b);
			};

			instance.status = "Get Applying Requests";
			Connector.Instance.GetObjects<UserFriendLink>("applying_requests", GameAccountService.GetUsrGameAccountId(), __callback);
		}

		/// <summary>
		/// otherSideId is used only for the socket notice; the server identifies the link by
		/// requestId alone.
		/// </summary>
		public static void Accept(string otherSideId, string requestId, Action<bool> callback)
		{
			Action<bool> __callback = delegate(bool b) {
				instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
				callback(b);
				if (b)
				{
					Connector.Instance.SendSocketMessage("friendupdate", otherSideId);
				}
			};

			instance.status = "Accept Request";
			Dictionary <string, string> __parms = new Dictionary<string, string> ();
			__parms.Add ("id", requestId);
			Connector.Instance.RequestNeedToken("friend/accept", __parms, __callback);
		}

		/// <summary>
		/// Same shape as Accept, posting the request id to the reject route instead.
		/// </summary>
		public static void Reject(string otherSideId, string requestId, Action<bool> callback)
		{
			Action<bool> __callback = delegate(bool b) {
				instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
				callback(b);
				if (b)
				{
					Connector.Instance.SendSocketMessage("friendupdate", otherSideId);
				}
			};

			instance.status = "Reject Request";
			Dictionary <string, string> __parms = new Dictionary<string, string> ();
			__parms.Add ("id", requestId);
			Connector.Instance.RequestNeedToken("friend/reject", __parms, __callback);
		}

		/// <summary>
		/// Same shape as Accept, posting the request id to the delete route instead.
		/// </summary>
		public static void Delete(string otherSideId, string requestId, Action<bool> callback)
		{
			Action<bool> __callback = delegate (bool b) {
				instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
				callback(b);
				if (b)
				{
					Connector.Instance.SendSocketMessage("friendupdate", otherSideId);
				}
			};

			instance.status = "Delete Request";
			Dictionary <string, string> __parms = new Dictionary<string, string> ();
			__parms.Add ("id", requestId);
			Connector.Instance.RequestNeedToken("friend/delete", __parms, __callback);
		}

		/// <summary>
		/// Requests user info for every player who sent the current account a pending request. The
		/// ids are joined by commas in dictionary order, for example two senders "a" and "b" give
		/// "friend/user_info/a,b". With no requests, the path ends at "friend/user_info/".
		/// </summary>
		public static void GetRequestUserInfo(Action<bool> callback)
		{
			Action<bool> __callback = delegate (bool b) {
				instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
				callback(b);
			};

			instance.status = "GetRequestUserInfo";
			string __params = string.Empty;
			string __ugid = GameAccountService.GetUsrGameAccountId();
			Dictionary<string, UserFriendLink> __requests = RepositoryDao<UserFriendLink>.GetAll()
				.Where(e => e.Value.friendStatus == Model.FriendStatus.Applying && e.Value.targetId == __ugid)
				.ToDictionary(x => x.Key, x => x.Value);
			foreach (KeyValuePair<string, UserFriendLink> __kvp in __requests)
			{
				UserFriendLink __request = __kvp.Value;
				// The filter above makes the current account the target, so this normally yields
				// the initiator, which is the sender.
				string __id = __request.initiatorId == __ugid ? __request.targetId : __request.initiatorId;
				if (__params == string.Empty)
				{
					__params = string.Format("{0}", __id);
				}
				else
				{
					__params += string.Format(",{0}", __id);
				}
			}
			Connector.Instance.RequestNeedToken($"friend/user_info/{__params}", null, __callback);
		}

		/// <summary>
		/// Mirror of GetRequestUserInfo for requests the current account sent; the filter makes it
		/// the initiator, so the collected ids are the targets.
		/// </summary>
		public static void GetApplyingRequestUserInfo(Action<bool> callback)
		{
			Action<bool> __callback = delegate (bool b) {
				instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
				callback(b);
			};

			instance.status = "GetApplyingRequestUserInfo";
			string __params = string.Empty;
			string __ugid = GameAccountService.GetUsrGameAccountId();
			Dictionary<string, UserFriendLink> __requests = RepositoryDao<UserFriendLink>.GetAll()
				.Where(e => e.Value.friendStatus == Model.FriendStatus.Applying && e.Value.initiatorId == __ugid)
				.ToDictionary(x => x.Key, x => x.Value);
			foreach (KeyValuePair<string, UserFriendLink> __kvp in __requests)
			{
				UserFriendLink __request = __kvp.Value;
				string __id = __request.initiatorId == __ugid ? __request.targetId : __request.initiatorId;
				if (__params == string.Empty)
				{
					__params = string.Format("{0}", __id);
				}
				else
				{
					__params += string.Format(",{0}", __id);
				}
			}
			Connector.Instance.RequestNeedToken($"friend/user_info/{__params}", null, __callback);
		}

		public static void GetUserInfo(string usrGameAccountId, Action<bool> callback)
		{
			Action<bool> __callback = delegate (bool b) {
				instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
				callback(b);
			};

			instance.status = "GetUserInfo";
			Connector.Instance.RequestNeedToken($"friend/user_info/{usrGameAccountId}", null, __callback);
		}

		/// <summary>
		/// The UsrInfo that a GetUserInfo request stored, or null before its reply.
		/// </summary>
		public static UsrInfo GetUserInfo(string usrGameAccountId)
		{
			// Looks up UsrInfo by repository key, whereas GetUsrInfo scans the stored values by
			// their usrGameAccountId field.
			return RepositoryDao<UsrInfo>.Get(usrGameAccountId);
		}

		/// <summary>
		/// Unlike the synchronous overload, this takes every stored link with no status filter, so
		/// pending requests in both directions are requested along with approved friends.
		/// </summary>
		public static void GetFriendUserInfo(Action<bool> callback)
		{
			Action<bool> __callback = delegate (bool b) {
				instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
				callback(b);
			};

			instance.status = "GetFriendUserInfo";
			string __params = string.Empty;
			string __ugid = GameAccountService.GetUsrGameAccountId();
			Dictionary<string, UserFriendLink> __friends = RepositoryDao<UserFriendLink>.GetAll();
			foreach(KeyValuePair <string, UserFriendLink> __kvp in __friends)
			{
				UserFriendLink __friend = __kvp.Value;
				string __id = __friend.initiatorId == __ugid ? __friend.targetId : __friend.initiatorId;
				if (__params == string.Empty)
				{
					__params = string.Format("{0}", __id);
				}
				else
				{
					__params += string.Format(",{0}", __id);
				}
			}
			Connector.Instance.RequestNeedToken($"friend/user_info/{__params}", null, __callback);
		}

		public static void SearchFriend(string _friendToFind, Action<bool> callback)
		{
			Action<bool> __callback = delegate (bool b) {
				instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
				callback(b);
			};

			instance.status = "SearchFriend";
			// The search text is placed into the path as given.
			Connector.Instance.RequestNeedToken($"friend/search/{_friendToFind}", null, __callback);
		}

		/// <summary>
		/// Returns null before login. Otherwise it builds one entry per stored Approved link,
		/// taking the side that is not the current account. Entries are whatever RepositoryDao
		/// returns for each id, so an item can be null when no UsrInfo has been stored for it yet.
		/// </summary>
		public static List<UsrInfo> GetFriendUserInfo()
		{
			if (!GameAccountService.loginDone)
			{
				return null;
			}

			List<string> __friendsid = new List<string>();
			string __ugid = GameAccountService.GetUsrGameAccountId();
			Dictionary<string, UserFriendLink> __friends = RepositoryDao<UserFriendLink>.GetAll()
				.Where(e => e.Value.friendStatus == FriendStatus.Approved)
				.ToDictionary(x => x.Key, x => x.Value);
			foreach (KeyValuePair<string, UserFriendLink> __kvp in __friends)
			{
				UserFriendLink __friend = __kvp.Value;
				string __id = __friend.initiatorId == __ugid ? __friend.targetId : __friend.initiatorId;
				__friendsid.Add(__id);
			}

			List<UsrInfo> __friendsinfo = new List<UsrInfo>();
			for (int friendsCount = 0; friendsCount < __friendsid.Count; friendsCount++)
			{
				UsrInfo __info = RepositoryDao<UsrInfo>.Get(__friendsid[friendsCount]);
				__friendsinfo.Add(__info);
			}

			return __friendsinfo;
		}

		/// <summary>
		/// Same as GetFriendUserInfo, but for Applying links that the current account initiated,
		/// giving the players it has asked.
		/// </summary>
		public static List<UsrInfo> GetApplyingUserInfo()
		{
			if (!GameAccountService.loginDone)
			{
				return null;
			}

			List<string> __applyingrequestsid = new List<string>();
			string __ugid = GameAccountService.GetUsrGameAccountId();
			Dictionary<string, UserFriendLink> __applyingrequests = RepositoryDao<UserFriendLink>.GetAll()
				.Where(e => e.Value.friendStatus == Model.FriendStatus.Applying && e.Value.initiatorId == __ugid)
				.ToDictionary(x => x.Key, x => x.Value);
			foreach (KeyValuePair<string, UserFriendLink> __kvp in __applyingrequests)
			{
				UserFriendLink __request = __kvp.Value;
				string __id = __request.initiatorId == __ugid ? __request.targetId : __request.initiatorId;
				__applyingrequestsid.Add(__id);
			}

			List<UsrInfo> __applyingrequestsinfo = new List<UsrInfo>();
			for (int friendsCount = 0; friendsCount < __applyingrequestsid.Count; friendsCount++)
			{
				UsrInfo __info = RepositoryDao<UsrInfo>.Get(__applyingrequestsid[friendsCount]);
				__applyingrequestsinfo.Add(__info);
			}

			return __applyingrequestsinfo;
		}

		/// <summary>
		/// Same as GetFriendUserInfo, but for Applying links that target the current account,
		/// giving the players who have asked it.
		/// </summary>
		public static List<UsrInfo> GetRequestUserInfo()
		{
			if (!GameAccountService.loginDone)
			{
				return null;
			}

			List<string> __requestssid = new List<string>();
			string __ugid = GameAccountService.GetUsrGameAccountId();
			Dictionary<string, UserFriendLink> __requests = RepositoryDao<UserFriendLink>.GetAll()
				.Where(e => e.Value.friendStatus == Model.FriendStatus.Applying && e.Value.targetId == __ugid)
				.ToDictionary(x => x.Key, x => x.Value);
			foreach (KeyValuePair<string, UserFriendLink> __kvp in __requests)
			{
				UserFriendLink __request = __kvp.Value;
				string __id = __request.initiatorId == __ugid ? __request.targetId : __request.initiatorId;
				__requestssid.Add(__id);
			}

			List<UsrInfo> __requestsinfo = new List<UsrInfo>();
			for (int friendsCount = 0; friendsCount < __requestssid.Count; friendsCount++)
			{
				UsrInfo __info = RepositoryDao<UsrInfo>.Get(__requestssid[friendsCount]);
				__requestsinfo.Add(__info);
			}

			return __requestsinfo;
		}

		public static UsrInfo GetUsrInfo(string usrGameAccountId)
		{
			// Returns the first stored UsrInfo whose usrGameAccountId matches, or null if none
			// does.
			return RepositoryDao<UsrInfo>.GetAll()
				.Values.FirstOrDefault(e => e.usrGameAccountId == usrGameAccountId);
		}

		public static void GetUserDetails(string _playerId, Action<bool> callback)
		{
			// Before login it returns without sending a request and without invoking the callback.
			if (!GameAccountService.loginDone)
			{
				return;
			}

			Action<bool> __callback = delegate (bool b) {
				instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
				callback(b);
			};

			instance.status = "get user details";
			Connector.Instance.RequestNeedToken($"friend/{_playerId}/user_details", null, __callback);
		}

		public static UsrDetails FindUserDetails(string _playerId)
		{
			if (!GameAccountService.loginDone)
			{
				return null;
			}
			// FirstOrDefault on a dictionary yields a default pair when nothing matches, so Value
			// is null in that case. With several matches, the first in enumeration order wins.
			UsrDetails __usrDetails = RepositoryDao<UsrDetails>.GetAll()
				.Where(e => e.Value.playerId == _playerId)
				.ToDictionary(x => x.Key, x => x.Value).FirstOrDefault().Value;
			return __usrDetails;
		}

		/// <summary>
		/// Counts outgoing pending requests (initiated by the current account); this is 0 before
		/// login.
		/// </summary>
		public static int ApplyingRequestCount()
		{
			if(!GameAccountService.loginDone)
			{
				return 0;
			}

			string __ugid = GameAccountService.GetUsrGameAccountId();
			Dictionary<string, UserFriendLink> __requests = RepositoryDao<UserFriendLink>.GetAll()
				.Where(e => e.Value.friendStatus == Model.FriendStatus.Applying && e.Value.initiatorId == __ugid)
				.ToDictionary(x => x.Key, x => x.Value);
			return __requests.Count;
		}

		/// <summary>
		/// Same filter as ApplyingRequestCount, but it returns the links themselves, or null before
		/// login.
		/// </summary>
		public static Dictionary<string, UserFriendLink> ApplyingRequests()
		{
			if(!GameAccountService.loginDone)
			{
				return null;
			}

			string __ugid = GameAccountService.GetUsrGameAccountId();
			Dictionary<string, UserFriendLink> __requests = RepositoryDao<UserFriendLink>.GetAll()
				.Where(e => e.Value.friendStatus == Model.FriendStatus.Applying && e.Value.initiatorId == __ugid)
				.ToDictionary(x => x.Key, x => x.Value);
			return __requests;
		}

		/// <summary>
		/// Counts incoming pending requests (targeting the current account).
		/// </summary>
		public static int RequestCount()
		{
			if(!GameAccountService.loginDone)
			{
				return 0;
			}

			string __ugid = GameAccountService.GetUsrGameAccountId();
			Dictionary<string, UserFriendLink> __requests = RepositoryDao<UserFriendLink>.GetAll()
				.Where(e => e.Value.friendStatus == Model.FriendStatus.Applying && e.Value.targetId == __ugid)
				.ToDictionary(x => x.Key, x => x.Value);
			return __requests.Count;
		}

		/// <summary>
		/// Same filter as RequestCount, returning the links, or null before login.
		/// </summary>
		public static Dictionary<string, UserFriendLink> Requests()
		{
			if(!GameAccountService.loginDone)
			{
				return null;
			}

			string __ugid = GameAccountService.GetUsrGameAccountId();
			Dictionary<string, UserFriendLink> __requests = RepositoryDao<UserFriendLink>.GetAll()
				.Where(e => e.Value.friendStatus == Model.FriendStatus.Applying && e.Value.targetId == __ugid)
				.ToDictionary(x => x.Key, x => x.Value);
			return __requests;
		}

		public static int FriendCount()
		{
			if(!GameAccountService.loginDone)
			{
				return 0;
			}

			string __ugid = GameAccountService.GetUsrGameAccountId();
			// Unlike the synchronous GetFriendUserInfo, this requires the current account to be
			// one side of each Approved link.
			Dictionary<string, UserFriendLink> __friends = RepositoryDao<UserFriendLink>.GetAll()
				.Where(e => e.Value.friendStatus == FriendStatus.Approved &&
					(e.Value.targetId == __ugid || e.Value.initiatorId == __ugid))
				.ToDictionary(x => x.Key, x => x.Value);
			return __friends.Count;
		}

		public static int MaxFriendCount()
		{
			if(!GameAccountService.loginDone)
			{
				return 0;
			}

			// The limit is a fixed 20 once logged in, and 0 before login.
			return 20;
		}

		public static Dictionary<string, UserFriendLink> Friends()
		{
			if(!GameAccountService.loginDone)
			{
				return null;
			}

			string __ugid = GameAccountService.GetUsrGameAccountId();
			Dictionary<string, UserFriendLink> __friends = RepositoryDao<UserFriendLink>.GetAll()
				.Where(e => e.Value.friendStatus == FriendStatus.Approved &&
					(e.Value.targetId == __ugid || e.Value.initiatorId == __ugid))
				.ToDictionary(x => x.Key, x => x.Value);
			return __friends;
		}

		public static bool IsFriend(string _targetId)
		{
			if (!GameAccountService.loginDone)
			{
				return false;
			}
			string ugid = GameAccountService.GetUsrGameAccountId();
			Dictionary<string, UserFriendLink> __user = RepositoryDao<UserFriendLink>.GetAll()
				.Where(e => e.Value.friendStatus == FriendStatus.Approved &&
					((e.Value.targetId == _targetId && e.Value.initiatorId == ugid) ||
					(e.Value.targetId == ugid && e.Value.initiatorId == _targetId)))
				.ToDictionary(x => x.Key, x => x.Value);
			// Exactly one matching link counts as a friend; no link, or an approved link in each
			// direction between the same pair, returns false.
			if (__user.Count == 1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Stores the callback on the instance, then fetches incoming requests; GetFriendsFlow_2
		/// runs when that reply arrives.
		/// </summary>
		public static void GetFriendsFlow(Action<bool> callback)
		{
			instance.callback = callback;
			FriendService.GetRequests(GetFriendsFlow_2);
		}

		static void GetFriendsFlow_2(bool _result)
		{
			// _result is ignored, so the friend info request goes out even when GetRequests
			// failed. The wrapper inside GetFriendUserInfo has already captured the callback, so
			// clearing the field afterwards is harmless.
			FriendService.GetFriendUserInfo(instance.callback);
			instance.callback = null;
		}

		/// <summary>
		/// Picks a run of friends to fill battleMatch. With 10 or more friends, the enumeration
		/// skips a random number of leading links in [0, Count-10), because Random.Range with int
		/// arguments excludes the maximum. For example, 15 friends gives a skip of 0 to 4, so 11 to
		/// 15 friends are kept. With exactly 10, Range(0, 0) returns 0.
		/// </summary>
		public static void GetFriendsForBattle(Action<bool> callback)
		{
			Dictionary<string, UserFriendLink> friends = FriendService.Friends();
			int __skip = 0;
			if (friends.Count >= 10)
			{
				__skip = UnityEngine.Random.Range(0, friends.Count - 10);
			}
			int __i = 0;
			string ids = string.Empty;
			battleMatch = new Dictionary<string, UsrGameAccount>();
			foreach (KeyValuePair<string, UserFriendLink> __kvp in friends)
			{
				if (__i >= __skip)
				{
					UserFriendLink friend = __kvp.Value;
					string __friendId = friend.initiatorId == GameAccountService.GetUsrGameAccountId() ? friend.targetId : friend.initiatorId;
					UsrGameAccount __ugamea = RepositoryDao<UsrGameAccount>.Get(__friendId);
					// Friends without a stored UsrGameAccount get an empty placeholder, and their
					// ids are collected into a comma list for a single fetch.
					if (__ugamea == null)
					{
						if (ids == string.Empty)
						{
							ids = string.Format("{0}", __friendId);
						}
						else
						{
							ids += string.Format(",{0}", __friendId);
						}
						battleMatch[__friendId] = new UsrGameAccount();
					}
					else
					{
						battleMatch[__friendId] = __ugamea;
					}
				}
				__i++;
			}

			if (ids.Length > 0)
			{
				Action<bool> __callback = delegate(bool b) {
					if (b)
					{
						// After a successful fetch the map is rebuilt by reading every key back
						// from RepositoryDao. This replaces placeholders with the fetched accounts
						// and also refreshes entries that were already cached.
						Dictionary<string, UsrGameAccount> __ugamesas = new Dictionary<string, UsrGameAccount>();
						foreach(KeyValuePair<string, UsrGameAccount> __kvp in battleMatch)
						{
							__ugamesas[__kvp.Key] = RepositoryDao<UsrGameAccount>.Get(__kvp.Key);
						}
						battleMatch = __ugamesas;
					}
					if (callback != null)
					{
						callback(b);
					}
				};
				Connector.Instance.GetObjects<UsrGameAccount>("by_record_id", ids, __callback);
			}
			else
			{
				// When every selected friend was already cached, no request is sent and the
				// callback receives true at once.
				callback(true);
			}
		}

		public static string GetFriendLinkId(string _ugid)
		{
			// Matches the first stored link of any status in which _ugid is on either side,
			// whether or not the current account is the other party. Returns the link's repoId, or
			// an empty string when there is none.
			KeyValuePair<string, UserFriendLink> __user = RepositoryDao<UserFriendLink>.GetAll()
				.Where(e => e.Value.initiatorId == _ugid ||
					e.Value.targetId == _ugid).FirstOrDefault();
			if (__user.Value != null)
			{
				return __user.Value.repoId;
			}
			else
			{
				return string.Empty;
			}
		}

		public static string CheckFriendIsOnline(DateTime _time)
		{
			int _countTime = 10; // we will say that 10 minutes ago user was online.
			// The difference is taken against local DateTime.Now, so _time must be local time for
			// the 10-minute window to hold.
			TimeSpan _timeDif = DateTime.Now - _time;
			if (_timeDif.TotalMinutes <= _countTime) // if less than 10 last active, he is online
			{
				return "Online";
			}
			else
			{
				return "Offine";
			}
		}

		public static string GetLastOnlineTime(DateTime _time)
		{
			// Up to 60 minutes the result is in minutes, up to 24 hours in hours, and up to 30
			// days in days; beyond that it is a fixed text. Each localized text is used as a
			// format string with the truncated count. For example, 90 minutes gives TotalMinutes
			// 90 > 60 and TotalHours 1.5 ≤ 24, so "Hr ago" is formatted with 1.
			TimeSpan _countTime = DateTime.Now - _time;
			if(_countTime.TotalMinutes > 60)
			{
				if (_countTime.TotalHours > 24)
				{
					if (_countTime.TotalDays > 30)
					{
						return Language.Get("More than 30 days");
					}
					else
					{
						return string.Format(Language.Get("Day ago"), (int)_countTime.TotalDays);
					}
				}
				else
				{
					return string.Format(Language.Get("Hr ago"), (int)_countTime.TotalHours);
				}
			}
			else
			{
				return string.Format(Language.Get("Min ago"), (int)_countTime.TotalMinutes);
			}
		}
	}

}
