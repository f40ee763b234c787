/*
 * Login choice popup. Facebook, Google Plus and cancel each play a click sound and call the
 * matching PanelGameStartPopupLogInVM command.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute(@"05_Prefabs/UI/Login/Panel Game Start Popup Log In")]
    public class PanelGameStartPopupLogInView : UIView
    {
        [SerializeField]
        UIButton btnFacebook;
        [SerializeField]
        UIButton btnGameCenter;
        [SerializeField]
        UIButton btnGooglePlus;
        [SerializeField]
        UIButton btnCancel;

        public new PanelGameStartPopupLogInVM viewModel
        {
            get { return (PanelGameStartPopupLogInVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind(btnFacebook, viewModel.Facebook, "07_sfx/sfx generic click");
            Bind(btnGooglePlus, viewModel.GooglePlus, "07_sfx/sfx generic click");
            // The Game Center button is hidden and never bound, so it cannot be tapped from this
            // view.
            btnGameCenter.gameObject.SetActive(false);
            Bind(btnCancel, viewModel.Cancel, "07_sfx/sfx generic click");
        }
    }

}
