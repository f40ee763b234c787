/*
 * Runs the settings panel. Each settings button (language, sound, display, push notifications,
 * help, account, privacy policy, terms of use, EULA) is bound to the matching view model action.
 * The close button fades out and closes the panel. A coming-soon button is shown or hidden by
 * comingSoon and closes that notice when tapped. Rate us asks a review component found in the
 * scene to show itself. Public Tap methods give prefab event wiring a by-name route to the same
 * view model actions.
 */
namespace View {
    using UnityEngine;
    using ViewModel;

    [ViewAttribute("05_Prefabs/UI/Farm/panel setting")]
    public class PanelSettingView : UIView {
        [SerializeField] private UIButton btnClose;

        [SerializeField] private UIButton btnS1Language;
        [SerializeField] private UIButton btnS2Sound;
        [SerializeField] private UIButton btnS3Display;
        [SerializeField] private UIButton btnS4PushNotification;
        [SerializeField] private UIButton btnS5Help;
        [SerializeField] private UIButton btnS0Account;
        [SerializeField] private UIButton btnComingSoon;
        [SerializeField] private UIButton btnS6PrivacyPolicy;
        [SerializeField] private UIButton btnS7TermsOfUse;
        [SerializeField] private UIButton btnS8Eula;
        [SerializeField] private UIButton btnRateUs;

        // ================================================================================
        public new PanelSettingVM viewModel {
            get { return (PanelSettingVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        // ================================================================================
        protected override void Start(){
		    base.Start();

            // [Binding]
            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
            // Every button here passes the same click sound; only close uses the cancel sound.
            Bind(btnS1Language, viewModel.S1Language, "07_sfx/sfx generic click");
            Bind(btnS2Sound, viewModel.S2Sound, "07_sfx/sfx generic click");
            Bind(btnS3Display, viewModel.S3Display, "07_sfx/sfx generic click");
            Bind(btnS4PushNotification, viewModel.S4PushNotification, "07_sfx/sfx generic click");
            Bind(btnS5Help, viewModel.S5Help, "07_sfx/sfx generic click");
            Bind(btnS0Account, viewModel.S0Account, "07_sfx/sfx generic click");
            Bind(btnComingSoon, viewModel.CloseComingSoon, "07_sfx/sfx generic click");

            // This binding only toggles the coming-soon button's object with comingSoon; its click
            // action is bound separately above.
            Bind(btnComingSoon.gameObject, viewModel, vm => vm.comingSoon);
            Bind(btnS6PrivacyPolicy, viewModel.PrivacyPolicy, "07_sfx/sfx generic click");
            Bind(btnS7TermsOfUse, viewModel.TermsOfUse, "07_sfx/sfx generic click");
            Bind(btnS8Eula, viewModel.Eula, "07_sfx/sfx generic click");
            // Bound to a local method rather than the view model, because the review prompt comes
            // from an object in the scene.
            Bind(btnRateUs, RateUs, "07_sfx/sfx generic click");
            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }

        private void RateUs() {
            // Returns quietly if no object is tagged Review or it has no review component, so the
            // button then does nothing.
            var review = GameObject.FindWithTag("Review");
            if (review == null) return;

            var sdkboxReview = review.GetComponent<Sdkbox.Review>();
            if (sdkboxReview == null) return;

            sdkboxReview.Show(true);
        }

        // ================================================================================
        // Tap handlers a prefab can call by name.
        public void TapGameLanguage()
        {
            // Runs the same action as the language button's binding, without the sound passed to
            // Bind.
            viewModel.S1Language();
        }
        public void TapSfx()
        {
            viewModel.S2Sound();
        }
        public void TapDisplay()
        {
            viewModel.S3Display();
        }
        public void TapPushNotification()
        {
            viewModel.S4PushNotification();
        }
        public void TapHelpAndSupport()
        {
            viewModel.S5Help();
        }
        public void TapEula()
        {
            viewModel.Eula();
        }
        public void TapPrivacyPolicy()
        {
            viewModel.PrivacyPolicy();
        }
        public void TapTermsOfUse()
        {
            viewModel.TermsOfUse();
        }
        public void TapGameAccountSetting()
        {
            viewModel.S0Account();
        }
        public void TapResetGame()
        {
        }
        public void TapLink3()
        {
        }
    }
}
