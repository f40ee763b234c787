// Stand-in for the game's GooglePlayService, which the first commit lacks (LoginVM and PanelAccountVM call it):
// a Google Play Games sign-in stand-in that is never signed in.
using System;
using UnityEngine;

namespace Service
{
	/// <summary>
	/// Google Play Games sign-in. The build carries no Google Play Games plugin, so a sign-in
	/// always ends not signed in: the stored profile is cleared and the callback gets false.
	/// </summary>
	public class GooglePlayService : BaseService
	{
		private static GooglePlayService _instance;
		public static GooglePlayService instance
		{
			get
			{
				if (_instance == null){ _instance = new GooglePlayService();}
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

		/// <summary>
		/// On success the id and name would be stored under the Constant.Url() prefixed keys
		/// "GoogleId" and "GoogleName", which the account requests read.
		/// </summary>
		public static void Login(Action<bool> callback)
		{
			string prePath = Constant.Url();
			// Clears the stored profile before signing in, so a failed sign-in leaves no old
			// identity behind.
			PlayerPrefs.SetString(prePath + "GoogleId", string.Empty);
			PlayerPrefs.SetString(prePath + "GoogleName", string.Empty);

			instance.error = "Failed to authenticate Google Play Games";
			if (callback != null)
			{
				callback(false);
			}
		}
	}
}
