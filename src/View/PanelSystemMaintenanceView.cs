using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Maintenance/panel system maintenance")]
    public class PanelSystemMaintenanceView : UIView
    {
        #region SerializedFields

        [SerializeField] private UILabel  lblMessage;
        [SerializeField] private UILabel  lblVersion;
        [SerializeField] private UILabel  lblCopyright;
        [SerializeField] private UIButton btnLogin;
        /// <summary>
        /// Seconds between reconnect attempts. With 10, the first attempt comes 10 seconds after
        /// Start, and later attempts follow every 10 seconds.
        /// </summary>
        [SerializeField] private int       waitInterval = 10;

        #endregion

        #region Properties

        public PanelSystemMaintenanceVM viewModel
        {
            get { return (PanelSystemMaintenanceVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion

        #region Unity Methods

        protected override void Start()
        {
            base.Start();

            lblVersion.text = Constant.VersionText ();
            lblCopyright.text = Constant.CopyrightText ();

            Bind (lblMessage, viewModel, x => x.message, true);
            Bind (btnLogin, viewModel.Login, "07_sfx/sfx generic click");
            Bind (viewModel, x => x.serverIsUp, UpdateServerUp);
            // Sets the login button's first visibility, because the binding covers only later
            // changes.
            UpdateServerUp ();
            StartCoroutine (ContactServer ());
        }

        private void UpdateServerUp()
        {
            btnLogin.gameObject.SetActive (viewModel.serverIsUp);
        }

        /// <summary>
        /// The inner loop checks only serverIsUp, so the closed flag is read again only after a
        /// reconnect succeeds.
        /// </summary>
        private IEnumerator ContactServer()
        {
            while (!viewModel.closed)
            {
                while (!viewModel.serverIsUp)
                {
                    yield return new WaitForSeconds (waitInterval);
                    viewModel.ConnectServer ();
                }
                yield return new WaitForFixedUpdate ();
            }
        }

        #endregion
    }
}
