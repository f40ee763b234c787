using Service;

namespace ViewModel
{
    /// <summary>
    /// Connection test panel: opens the socket, runs the login flow, goes home, and sets or
    /// shows the session cookie; status shows the last step and its result.
    /// </summary>
    [ViewModel(typeof(View.PopDataImportView))]
    public class PopDataImportVM : BaseVM
    {
        public PopDataImportVM(VMBundle parameterBundle = null) : base(null)
        {
        }

        private string _status = string.Empty;
        public string status
        {
            get { return _status; }
            set { SetProperty(ref _status, value, () => status); }
        }

        public void PopUp()
        {
            Connector.Instance.ConnectWebSocket();
            status = "Socket connecting";
        }

        public void LoginFlow()
        {
            status = "Login flow";
            GameAccountService.LoginFlow((ok) =>
            {
                status = string.Format("Login flow: {0}", ok ? "OK" : GameAccountService.instance.status);
            });
        }

        public void Home()
        {
            AppVM.LoadLevel("Home", true, true);
        }

        /// <summary>
        /// This build has no encryption to test.
        /// </summary>
        public void TestEncrypt()
        {
            status = "Encrypt: not available";
        }

        /// <summary>
        /// Logs in again, which makes the server set a new session cookie.
        /// </summary>
        public void TestSetSession()
        {
            status = "Set session";
            Connector.Instance.Login((ok) =>
            {
                status = string.Format("Set session: {0} {1}", ok ? "OK" : "failed", CookieControl.Instance.GetCookieSessionId());
            });
        }

        public void TestGetSession()
        {
            status = string.Format("Session: {0}", CookieControl.Instance.IsSessionCookieSet() ? CookieControl.Instance.GetCookieSessionId() : "none");
        }
    }
}
