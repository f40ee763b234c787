// Stand-in for the game's GameCenterService, which the first commit lacks (LoginVM and PanelAccountVM call it):
// a Game Center sign-in stand-in that is never signed in.
using System;
using UnityEngine;

namespace Service
{
	/// <summary>
	/// Game Center sign-in. The build carries no Game Center plugin, so a sign-in always ends not
	/// signed in: the stored profile is cleared and the callback gets false.
	/// </summary>
	public class GameCenterService : BaseService
	{
		private static GameCenterService _instance;
		public static GameCenterService instance
		{
			get
			{
				if (_instance == null){ _instance = new GameCenterService();}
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
		/// "GameCenterId" and "GameCenterName", which registration and the account requests read.
		/// </summary>
		public static void Login(Action<bool> callback)
		{
			string prePath = Constant.Url();
			// Clears the stored profile before signing in, so a failed sign-in leaves no old
			// identity behind.
			PlayerPrefs.SetString(prePath + "GameCenterId", string.Empty);
			PlayerPrefs.SetString(prePath + "GameCenterName", string.Empty);

			instance.error = "Failed to authenticate Game Center";
			if (callback != null)
			{
				callback(false);
			}
		}
	}
}
