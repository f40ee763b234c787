using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Login/Panel Game Start")]
    public class PanelGameStartView : UIView
    {
        #region SerializedFields

        [SerializeField] private UIButton     btnNewUser;
        [SerializeField] private UIButton     btnNewUserFacebook;
        [SerializeField] private UIButton     btnNewUserGameCenter;
        [SerializeField] private UIButton     btnNewUserGooglePlus;
        [SerializeField] private UIButton     btnRetrieve;
        [SerializeField] private UIButton     btnRetrieve2;
        [SerializeField] private UIButton     btnContinue;
        [SerializeField] private UIButton     btnFacebook;
        [SerializeField] private UIButton     btnGameCenter;
        [SerializeField] private UIButton     btnGooglePlus;
        [SerializeField] private GameObject   gPage1;
        [SerializeField] private GameObject   gPage2;
        [SerializeField] private UILabel      lblVersion;
        [SerializeField] private UILabel      lblCopyright;
        [SerializeField] private GameObject   objFacebookReady;
        [SerializeField] private GameObject   objGooglePlusReady;
        [SerializeField] private GameObject   objGameCenterReady;
        [SerializeField] private UIButton     btnShowBindDesc;
        [SerializeField] private UIButton     btnCloseBindDesc;
        [SerializeField] private UIButton     btnLanguage;
        [SerializeField] private GameObject objSwitchLanguage;

        #endregion

        #region Properties

        public PanelGameStartVM viewModel
        {
            get { return (PanelGameStartVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion

        #region Unity Methods

        protected override void Start()
        {
            base.Start();

            lblVersion.text   = Constant.VersionText ();
            lblCopyright.text = Constant.CopyrightText ();

            Bind (btnNewUser, viewModel.NewUser, "07_sfx/sfx generic click");
            Bind (btnNewUserFacebook, viewModel.NewUserFacebook, "07_sfx/sfx generic click");
            Bind (btnNewUserGameCenter, viewModel.NewUserGameCenter, "07_sfx/sfx generic click");
            Bind (btnNewUserGooglePlus, viewModel.NewUserGooglePlus, "07_sfx/sfx generic click");
            Bind (btnRetrieve, viewModel.Retrieve, "07_sfx/sfx generic click");
            // Both retrieve buttons run the same Retrieve command, so either page can start a
            // retrieve.
            Bind (btnRetrieve2, viewModel.Retrieve, "07_sfx/sfx generic click");
            Bind (btnContinue, viewModel.Continue, "07_sfx/sfx generic click");
            Bind (btnFacebook, viewModel.Facebook, "07_sfx/sfx generic click");
            Bind (btnGameCenter, viewModel.GameCenter, "07_sfx/sfx generic click");
            Bind (btnGooglePlus, viewModel.GooglePlus, "07_sfx/sfx generic click");
            Bind (viewModel, x => x.showPage1, UpdatePages);
            Bind (viewModel, x => x.showPage2, UpdatePages);
            Bind (viewModel, x => x.attachedFacebook, UpdatePages);
            Bind (viewModel, x => x.attachedGoogle, UpdatePages);
            Bind (viewModel, x => x.attachedGameCenter, UpdatePages);
            Bind (btnShowBindDesc, viewModel.ToggleBindDesc, "07_sfx/sfx generic click");
            // The close button always sets the description to hidden, while the show button
            // toggles it.
            Bind (btnCloseBindDesc,
                () =>
                {
                    viewModel.ShowBindDesc (false);
                }, "07_sfx/sfx generic click");
            // Each button's visibility follows its own flag: showBindAlert for the show button and
            // showBindDesc for the close button.
            Bind (btnShowBindDesc.gameObject, viewModel, x => x.showBindAlert);
            Bind (btnCloseBindDesc.gameObject, viewModel, x => x.showBindDesc);
            Bind (btnLanguage, viewModel.Language, "07_sfx/sfx generic click");
            Bind (objSwitchLanguage, viewModel, x => x.allowSwitchLanguage);
            UpdatePages ();

            // GameCenter login is disabled
            btnNewUserGameCenter.gameObject.SetActive (false);
            btnGameCenter.gameObject.SetActive (false);
        }

        /// <summary>
        /// A linked account disables its link button and shows its ready marker. For example, with
        /// attachedFacebook true, btnFacebook is disabled and objFacebookReady is shown. The two
        /// pages are set on their own, so both or neither may be visible.
        /// </summary>
        private void UpdatePages()
        {
            gPage1.SetActive (viewModel.showPage1);
            gPage2.SetActive (viewModel.showPage2);
            btnFacebook.isEnabled = !viewModel.attachedFacebook;
            objFacebookReady.SetActive (viewModel.attachedFacebook);
            objGooglePlusReady.SetActive (viewModel.attachedGoogle);
            btnGooglePlus.isEnabled = !viewModel.attachedGoogle;
        }

        #endregion
    }
}
