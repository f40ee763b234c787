/*
 * Shows the login popup: a create-user button and a status label. Once the view model reports
 * loginDone, UpdateLoginStatus hides the button, the label and the background sprite. It is called
 * once in Start so the popup opens in the right state.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Login/Pop Login")]
    public class PopLoginView : UIView
    {
        #region SerializedFields

        [SerializeField] private UIButton btnCreateUser;
        [SerializeField] private UILabel  lblStatus;
        [SerializeField] private UISprite sprBg;

        #endregion

        #region Properties

        public PopLoginVM viewModel
        {
            set { base.viewModel = value; }
            get { return (PopLoginVM)base.viewModel; }
        }

        #endregion

        #region Unity Methods

        protected override void Start()
        {
            base.Start();

            Bind (btnCreateUser, viewModel.CreateUser, "07_sfx/sfx generic click");
            Bind (lblStatus, viewModel, x => x.status, true);
            Bind (viewModel, x => x.loginDone, UpdateLoginStatus);
            UpdateLoginStatus ();
        }

        private void Update()
        {
        }

        private void UpdateLoginStatus()
        {
            btnCreateUser.gameObject.SetActive (!viewModel.loginDone);
            lblStatus.gameObject.SetActive (!viewModel.loginDone);
            sprBg.gameObject.SetActive (!viewModel.loginDone);
        }

        #endregion
    }
}
