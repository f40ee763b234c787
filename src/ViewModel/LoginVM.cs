using Service;
using UnityEngine;
using View;

namespace ViewModel
{
    /// <summary>
    /// Root of scene "Login": restores the language, asks for one on the first run, shows the
    /// agreement, connects and logs in through GameAccountService.LoginFlow, then opens the start
    /// panel on page 2 (logged in: Continue) or page 1 (New user / Retrieve). It also runs the
    /// registration and the Facebook / Google Play sign-ins the start panel asks for.
    /// </summary>
    [ViewModel(typeof(LoginView))]
    public class LoginVM : BaseVM
    {
        public class Parameters
        {
        }

        private enum SnaMode
        {
            None,
            Facebook,
            GooglePlay
        }

        private string _userName = string.Empty;
        private bool languageDone;
        private SnaMode snaMode = SnaMode.None;
        private PanelGameStartConnectingVM connectingVm;

        public LoginVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        /// <summary>
        /// The name a new account is registered with.
        /// </summary>
        public string userName
        {
            get { return _userName; }
            set { SetProperty(ref _userName, value, () => userName); }
        }

        public void UpdateContent(Parameters parameters)
        {
        }

        /// <summary>
        /// Called by the view once the scene is up.
        /// </summary>
        public void StartLogin()
        {
            ZeroFormatter.ZeroFormatterInitializer.Register();
            NotificationService.Init();
            PanelConnectingVM.Init();

            if (PlayerPrefs.HasKey("Lang"))
            {
                Language.SwitchLanguage((LanguageCode)PlayerPrefs.GetInt("Lang"));
            }

            // On the first run the language picker opens and calls LanguageChosen; otherwise the
            // start goes on at once.
            if (!PanelLanguageVM.CreateIfNeeded())
            {
                LanguageChosen();
            }
        }

        public void LanguageChosen()
        {
            if (languageDone)
            {
                return;
            }

            languageDone = true;
            PanelEulaVM.CreateIfNeeded();
            LoginFlow();
        }

        /// <summary>
        /// Connects, checks the version, loads the data and logs in when an account is stored.
        /// </summary>
        public void LoginFlow()
        {
            if (connectingVm == null || connectingVm.closed)
            {
                connectingVm = Instance<PanelGameStartConnectingVM>();
            }

            GameAccountService.LoginFlow(LoginFlowCallback);
        }

        private void LoginFlowCallback(bool status)
        {
            CloseConnecting();
            if (!status)
            {
                MessageVM.CreateMessage("Error", GameAccountService.instance.status, "Retry", LoginFlow);
                return;
            }

            ShowStartPanel();
        }

        /// <summary>
        /// Registers userName on the server chosen before (PlayerPrefs "serverId"), then logs in.
        /// </summary>
        public void Register()
        {
            GameAccountService.Register(userName, string.Empty, RegisterCallback);
        }

        private void RegisterCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", GameAccountService.instance.status, "OK", ShowStartPanel);
                return;
            }

            Login();
        }

        private void Login()
        {
            GameAccountService.Login(LoginCallback);
        }

        private void LoginCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", GameAccountService.instance.status, "Retry", Login);
                return;
            }

            // A player who signed in to a network before registering gets it attached now.
            switch (snaMode)
            {
                case SnaMode.Facebook:
                    snaMode = SnaMode.None;
                    GameAccountService.AttachFacebook(AttachCallback);
                    break;
                case SnaMode.GooglePlay:
                    snaMode = SnaMode.None;
                    GameAccountService.AttachGoogle(AttachCallback);
                    break;
                default:
                    ShowStartPanel();
                    break;
            }
        }

        /// <summary>
        /// Facebook sign-in from the start panel: attaches it to the logged-in account, or starts
        /// a new account named after the Facebook user.
        /// </summary>
        public void FBConnect()
        {
            FacebookService.Login(status => SnaConnectCallback(status, SnaMode.Facebook, "Failed to logon to Facebook."));
        }

        public void GooglePlayConnect()
        {
            GooglePlayService.Login(status => SnaConnectCallback(status, SnaMode.GooglePlay, "Failed to logon to Google Play Games."));
        }

        private void SnaConnectCallback(bool status, SnaMode mode, string failure)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", failure, "OK", ShowStartPanel);
                return;
            }

            if (GameAccountService.loginDone)
            {
                if (mode == SnaMode.Facebook)
                {
                    GameAccountService.AttachFacebook(AttachCallback);
                }
                else
                {
                    GameAccountService.AttachGoogle(AttachCallback);
                }
            }
            else
            {
                snaMode = mode;
                Instance<PanelGameStartVM>().NewUser();
            }
        }

        private void AttachCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", GameAccountService.instance.status, "OK", ShowStartPanel);
            }
            else
            {
                ShowStartPanel();
            }
        }

        /// <summary>
        /// Finds the accounts attached to the Facebook user and lets the player pick one.
        /// </summary>
        public void FBRetrieve()
        {
            FacebookService.Login(status =>
            {
                if (!status)
                {
                    MessageVM.CreateMessage("Error", "Failed to logon to Facebook.", "OK", ShowStartPanel);
                    return;
                }

                snaMode = SnaMode.Facebook;
                GameAccountService.RetrieveAccounts(PlayerPrefs.GetString(Constant.Url() + "FBId", string.Empty),
                    string.Empty, string.Empty, RetrieveAccountsCallback);
            });
        }

        public void GooglePlayRetrieve()
        {
            GooglePlayService.Login(status =>
            {
                if (!status)
                {
                    MessageVM.CreateMessage("Error", "Failed to logon to Google Play Games.", "OK", ShowStartPanel);
                    return;
                }

                snaMode = SnaMode.GooglePlay;
                GameAccountService.RetrieveAccounts(string.Empty, string.Empty,
                    PlayerPrefs.GetString(Constant.Url() + "GoogleId", string.Empty), RetrieveAccountsCallback);
            });
        }

        private void RetrieveAccountsCallback(bool status)
        {
            SnaMode mode = snaMode;
            snaMode = SnaMode.None;
            if (!status)
            {
                MessageVM.CreateMessage("Error", GameAccountService.instance.status, "OK", ShowStartPanel);
                return;
            }

            var accs = GameAccountService.instance.snaAccounts;
            if (accs == null || accs.Length == 0)
            {
                MessageVM.CreateMessage("Error",
                    mode == SnaMode.Facebook ? "No account is attached to this Facebook Id." : "No account is attached to this GooglePlay Id.",
                    "OK", ShowStartPanel);
                return;
            }

            var snaAccounts = new SnaAccountVM.Parameters[accs.Length];
            for (int i = 0; i < snaAccounts.Length; i++)
            {
                snaAccounts[i] = new SnaAccountVM.Parameters();
                snaAccounts[i].name = accs[i].name;
                snaAccounts[i].id = accs[i].id;
                snaAccounts[i].udId = accs[i].udId;
            }

            VMBundle bundle = new VMBundle();
            bundle.Write(new SelectSnaAccountVM.Parameters() { snaAccounts = snaAccounts });
            CreateViewModel<SelectSnaAccountVM>(bundle);
        }

        /// <summary>
        /// Page 2 (Continue) once logged in, page 1 (New user / Retrieve) otherwise.
        /// </summary>
        private void ShowStartPanel()
        {
            PanelGameStartVM startVm = Instance<PanelGameStartVM>();
            if (GameAccountService.loginDone)
            {
                // Logged in, the socket brings chat lines: the chat starts here (as PopLoginVM's login did) and its
                // panel is carried into the next scene (ChatView keeps itself across scene loads).
                ChatVM.CreateInstance();
                startVm.ShowPage2();
            }
            else
            {
                startVm.ShowPage1();
            }
        }

        private void CloseConnecting()
        {
            if (connectingVm != null)
            {
                connectingVm.Close();
                connectingVm = null;
            }
        }

        public override void Dispose()
        {
            CloseConnecting();
            base.Dispose();
        }
    }
}
