/*
 * Drives an account panel that shows the player id and whether Facebook, Google Play and Game
 * Center are linked. It turns button presses into login, attach, detach or account-switch calls on
 * the account services. The constructor reads the user's game account and social account, then
 * registers handlers on the social account's three id properties so the linked flags and button
 * captions follow them. Each public action either starts a platform login, whose callback decides
 * between attaching and a change prompt, or, when already linked, asks for confirmation before
 * detaching. Results come back through bool callbacks that show a message dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Linq.Expressions;
using Newtonsoft.Json.Linq;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelAccountView))]
	public class PanelAccountVM : MainTopPopupVM
	{
        /// <summary>
        /// Records which platform a retrieval was started from, so RetrieveAccountsReply can name
        /// it when no account is found. SwitchAccount sets Facebook, and otherwise the field keeps
        /// its default, None.
        /// </summary>
        enum SnaMode
        {
            None,
            Facebook,
            GameCenter,
            GooglePlay,
        }

        SnaMode snaMode;

        public class Parameters
        {
        }

		#region ViewBinding

		/// <summary>
		/// Placeholder text; the constructor overwrites it with the formatted player id.
		/// </summary>
		private string _playerId = "playerId";
		private bool _fbLinked;
		private bool _gpLinked;
		private bool _gcLinked;
		/// <summary>
		/// Button captions start empty and get "Connect" or "Disconnect" from the Update methods
		/// during construction.
		/// </summary>
		private string _facebookBtn = string.Empty;
		private string _googleBtn = string.Empty;
		private string _gamecenterBtn = string.Empty;

		public PanelAccountVM(VMBundle parameterBundle = null)
		{

			// A null bundle skips UpdateContent; Create always passes a bundle holding an empty
			// Parameters.
			if (parameterBundle != null)
			{
                UpdateContent(parameterBundle.Read<Parameters>());
			}

			// acc and ua have to be assigned before the Bind and Update calls below, because those
			// calls read ua.
			acc = Service.GameAccountService.GetUsrGameAccount();
            ua = Service.GameAccountService.GetUsrAccount();

            // The label comes from Language.Get, so a player id of 123 is shown as the localized
            // label followed by " : 123".
            playerId = string.Format("{0} : {1}", Language.Get("Player ID"), acc.playerId);

            // Each Bind ties one id property of ua to its Update method, so a changed id can
            // refresh the matching flag and caption.
            this.Bind<Model.Selreza.UsrAccount, string>(ua, a => a.facebookId, UpdateFacebook);
            this.Bind<Model.Selreza.UsrAccount, string>(ua, a => a.googleId, UpdateGoogle);
            this.Bind<Model.Selreza.UsrAccount, string>(ua, a => a.gameCentreId, UpdateGameCenter);

            // These are called once directly, so the flags and captions are set before any change
            // notification arrives.
            UpdateFacebook();
            UpdateGoogle();
            UpdateGameCenter();
		}
		/// <summary>
		/// Every setter goes through SetProperty with a lambda that names the property being
		/// changed.
		/// </summary>
		public string playerId
		{
			get { return _playerId; }
			set { this.SetProperty(ref _playerId, value, () => playerId); }
		}
		public bool fbLinked
		{
			get { return _fbLinked; }
			set { this.SetProperty(ref _fbLinked, value, () => fbLinked); }
		}
		public bool gpLinked
		{
			get { return _gpLinked; }
			set { this.SetProperty(ref _gpLinked, value, () => gpLinked); }
		}
		public bool gcLinked
		{
			get { return _gcLinked; }
			set { this.SetProperty(ref _gcLinked, value, () => gcLinked); }
		}
		public string facebookBtn
		{
			get { return _facebookBtn; }
			set { this.SetProperty(ref _facebookBtn, value, () => facebookBtn); }
		}
		public string googleBtn
		{
			get { return _googleBtn; }
			set { this.SetProperty(ref _googleBtn, value, () => googleBtn); }
		}
		public string gamecenterBtn
		{
			get { return _gamecenterBtn; }
			set { this.SetProperty(ref _gamecenterBtn, value, () => gamecenterBtn); }
		}
		#endregion

		Model.Game.UsrGameAccount acc;
        Model.Selreza.UsrAccount ua;

        private void UpdateFacebook()
        {
            // Linked means the id is neither null nor empty. The button then offers
            // "Disconnect".
            fbLinked = !string.IsNullOrEmpty(ua.facebookId) ;
            facebookBtn = fbLinked ? "Disconnect" : "Connect";
        }
        private void UpdateGoogle()
        {
            gpLinked = !string.IsNullOrEmpty(ua.googleId) ;
            googleBtn = gpLinked ? "Disconnect" : "Connect";
        }
        private void UpdateGameCenter()
        {
            gcLinked = !string.IsNullOrEmpty(ua.gameCentreId) ;
            gamecenterBtn = gcLinked ? "Disconnect": "Connect";
        }
        /// <summary>
        /// Logs in to Facebook and, only on success, asks the server for the accounts attached to
        /// the Facebook id stored in PlayerPrefs under Constant.Url() + "FBId". The two empty
        /// strings leave the other ids unset. A failed login shows nothing.
        /// </summary>
        public void SwitchAccount()
        {
            snaMode = SnaMode.Facebook;

            Service.FacebookService.Login((bool _return) => {
                if (_return)
                {
                    Service.GameAccountService.RetrieveAccounts(
                        PlayerPrefs.GetString(Constant.Url() + "FBId"),
                        string.Empty,
                        string.Empty,
                        RetrieveAccountsReply);
                }
            });
        }

        /// <summary>
        /// Reads the raw reply from Connector.Instance.requestReply rather than from the callback,
        /// so it sees whatever reply the connector last stored.
        /// </summary>
        private void RetrieveAccountsReply(bool success)
        {
            JObject jobject = Connector.Instance.requestReply;

            if ( !success)
            {
                // error stays null when the reply is null or has no "error" key, and the dialog
                // then gets a null message.
                JToken error = null;
                if (jobject != null)
                    jobject.TryGetValue("error", out error);
                MessageVM.CreateMessage("Error", (string)error, "OK", null, true);
                return ;
            }
            else
            {
                // One or more retrieved accounts open a selection panel. Zero shows an error that
                // names the platform held in snaMode.
                var accs = Service.GameAccountService.instance.snaAccounts;

                if (accs.Length > 0)
                {
                    // Copies name, id and udId one for one. For example, two server accounts give
                    // the selection panel a two-element array in the same order.
                    var snaAccounts = new SnaAccountVM.Parameters[accs.Length];
                    for (int i = 0; i < snaAccounts.Length; i++)
                    {
                        snaAccounts[i] = new SnaAccountVM.Parameters();
                        snaAccounts[i].name = accs[i].name;
                        snaAccounts[i].id = accs[i].id;
                        snaAccounts[i].udId = accs[i].udId;
                    }

                    VMBundle bundle = new VMBundle();
                    var p1 = new SelectSnaAccountVM.Parameters() { snaAccounts = snaAccounts};
                    bundle.Write(p1);
                    BaseVM.CreateViewModel<SelectSnaAccountVM>(bundle);

                }
                else
                {
                    switch (snaMode)
                    {
                        case SnaMode.Facebook:
                            MessageVM.CreateMessage("Error", "No account is attached to this Facebook Id.", "OK", null, true);
                            break;
                        case SnaMode.GameCenter:
                            MessageVM.CreateMessage("Error", "No account is attached to this GameCenter Id.", "OK", null, true);
                            break;
                        case SnaMode.GooglePlay:
                            MessageVM.CreateMessage("Error", "No account is attached to this GooglePlay Id.", "OK", null, true);
                            break;

                        default:
                            MessageVM.CreateMessage("Error", "No account can be founded.", "OK", null, true);
                            break;
                    }
                }
            }
        }
        public void Facebook()
        {
            // When not linked, this starts a login whose result goes to FBLoginCallback. When
            // linked, it asks first and detaches only if OK is pressed.
            if(!fbLinked)
            {
                Service.FacebookService.Login(FBLoginCallback);
            }
            else
            {
                MessageVM.CreateMessage("Confirmation", "Are you sure to disconnect Over Space from Facebook?", "OK", () => {
                    Service.GameAccountService.DetachFacebook(DetachCallback);
                }, true, "Cancel");
            }
        }

        /// <summary>
        /// Shared by all three detach paths. Only a failure shows a dialog, and it uses the
        /// service's status text.
        /// </summary>
        private void DetachCallback(bool status)
        {
            if ( !status )
            {
                MessageVM.CreateMessage("Error", Service.GameAccountService.instance.status, "OK", null, false);
            }
        }

		private void FBLoginCallback(bool _return)
		{
			if (_return)
			{
                // An empty facebookId means the account has no link yet, so it attaches at once.
                // An id that differs from the PlayerPrefs value under Constant.Url() + "FBId"
                // raises a Yes/No prompt. When the two match, nothing happens.
                if (string.IsNullOrEmpty(ua.facebookId))
                {
                    Service.GameAccountService.AttachFacebook(AttachFacebookCallback);
                }
                else if ( ua.facebookId != PlayerPrefs.GetString(Constant.Url() + "FBId", string.Empty))
                {
					MessageVM.CreateMessage("Notice", "FacebookAccountChanged", "Yes", ChangeFacebookUser, true, "No");
                }
			}
			else
			{
				// Retry calls Facebook again, which rechecks fbLinked before logging in.
				MessageVM.CreateMessage("Error", "Failed to logon to Facebook.", "Retry", Facebook, true, "Cancel");
			}
		}

        private void AttachFacebookCallback(bool res)
        {
            if (!res)
            {
				MessageVM.CreateMessage("Error", Service.GameAccountService.instance.status, "OK", null, false);
            }
            else
            {
				MessageVM.CreateMessage("Congratulations!", "You have binded the account to Facebook successfully.", "OK", null, false);
            }
        }


		/// <summary>
		/// Runs when Yes is pressed in the change prompt. It attaches with the same callback that a
		/// first-time link uses.
		/// </summary>
		private void ChangeFacebookUser()
		{
			Service.GameAccountService.AttachFacebook(AttachFacebookCallback);
		}

        public void Google()
        {
            if (!gpLinked)
            {
                Service.GooglePlayService.Login(GooglePlayConnectCallback);
            }
            else
            {
                MessageVM.CreateMessage("Confirmation", "Are you sure to disconnect Over Space from Google Play?", "OK", ()=>
                {
                    Service.GameAccountService.DetachGoogle(DetachCallback);
                }, true, "Cancel");
            }
        }

		public void GameCenter()
		{
			if (!gcLinked)
			{
				Service.GameCenterService.Login(GameCenterConnectCallback);
			}
			else
			{
				MessageVM.CreateMessage("Confirmation", "Are you sure to disconnect Over Space from Game Center?", "OK", ()=>
				{
					Service.GameAccountService.DetachGameCenter(DetachCallback);
				}, true, "Cancel");
			}
		}

		private void GameCenterConnectCallback(bool res)
		{
			if (res)
			{
				string key = Constant.Url();
				// Reads the first stored UsrAccount from the repository instead of the ua field,
				// so at least one must exist, because First throws on an empty collection. This
				// local acc hides the acc field.
				var acc = Model.RepositoryDao<Model.Selreza.UsrAccount>.GetAll().First().Value;

				// Makes the same three-way choice as FBLoginCallback: attach when the id is empty,
				// prompt when it differs from the "GameCenterId" PlayerPrefs value under
				// Constant.Url(), and do nothing when they are equal.
				if (string.IsNullOrEmpty(acc.gameCentreId))
				{
					Service.GameAccountService.AttachGameCenter(AttachGameCenterCallback);
				}
				else if ( acc.gameCentreId != PlayerPrefs.GetString(key + "GameCenterId", string.Empty))
				{
					MessageVM.CreateMessage("Notice", "GameCenterAccountChanged", "Yes", ChangeGameCenterUser, true, "No");
				}
			}
			else
			{
				MessageVM.CreateMessage("Error", "Failed to logon to Game Center.", "Retry", GameCenter, true, "Cancel");
			}
		}
        private void ChangeGameCenterUser()
        {
			Service.GameAccountService.AttachGameCenter(AttachGameCenterCallback);
        }

		private void AttachGameCenterCallback(bool res)
		{
			if (!res)
			{
				MessageVM.CreateMessage("Error", Service.GameAccountService.instance.status, "OK", null, false);
			}
			else
			{
				MessageVM.CreateMessage("Congratulations!", "You have binded the account to Game Center successfully.", "OK", null, false);
			}
		}
        private void GooglePlayConnectCallback(bool res)
        {
            if (res)
            {
                string key = Constant.Url();
                // Uses the same repository lookup as GameCenterConnectCallback, then makes the
                // same choice against the "GoogleId" PlayerPrefs entry.
                var acc = Model.RepositoryDao<Model.Selreza.UsrAccount>.GetAll().First().Value;

                if (string.IsNullOrEmpty(acc.googleId))
                {
                    Service.GameAccountService.AttachGoogle(AttachGoogleCallback);
                }
                else if ( acc.googleId != PlayerPrefs.GetString(key + "GoogleId", string.Empty))
                {
                    MessageVM.CreateMessage("Notice", "GooglePlayAccountChanged", "Yes", ChangeGoogleUser, true, "No");
                }
            }
            else
            {
                // Retry re-enters Google, so an account that became linked in the meantime gets
                // the detach prompt instead of another login.
                MessageVM.CreateMessage("Error", "Failed to logon to Google Play Games.", "Retry", Google, true, "Cancel");
            }
        }

        private void ChangeGoogleUser()
        {
            Service.GameAccountService.AttachGoogle(AttachGoogleCallback);
        }

        private void AttachGoogleCallback(bool res)
        {
            if (!res)
            {
                MessageVM.CreateMessage("Error", Service.GameAccountService.instance.status, "OK", null, false);
            }
            else
            {
                MessageVM.CreateMessage("Congratulations!", "You have binded the account to Google Play Games successfully.", "OK", null, false);
            }
        }

		/// <summary>
		/// Builds a bundle holding an empty Parameters and lets CreateViewModel construct the panel
		/// through the bundle constructor.
		/// </summary>
		public static PanelAccountVM Create()
		{
			VMBundle bundle = new VMBundle();
            var p = new Parameters();
			bundle.Write(p);
			return CreateViewModel<PanelAccountVM>(bundle);
		}
        
        public void UpdateContent(Parameters parameters)
        {
			
        }	
	}	
}
