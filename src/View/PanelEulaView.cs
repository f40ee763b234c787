/*
 * Drives the end-user agreement panel on the login screen. Each of its five buttons plays the
 * generic click sound and calls the matching PanelEulaVM command: confirm, privacy policy, terms
 * of use, EULA or switch language. The panel then fades in.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute(@"05_Prefabs/UI/Login/panel eula")]
    public class PanelEulaView : UIView
    {
        [SerializeField]
        UIButton btnOk;
        [SerializeField]
        UIButton btnSelrezaPrivacy;
        [SerializeField]
        UIButton btnTermsOfUse;
        [SerializeField]
        UIButton btnEula;
        [SerializeField]
        UIButton btnLanguage;

        public new PanelEulaVM viewModel
        {
            get { return (PanelEulaVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind(btnOk, viewModel.Ok, "07_sfx/sfx generic click");
            Bind(btnSelrezaPrivacy, viewModel.PrivacyPolicy, "07_sfx/sfx generic click");
            Bind(btnTermsOfUse, viewModel.TermsOfUse, "07_sfx/sfx generic click");
            Bind(btnEula, viewModel.Eula, "07_sfx/sfx generic click");
            Bind(btnLanguage, viewModel.SwitchLanguage, "07_sfx/sfx generic click");

            // Added after all bindings are in place, so the panel fades in already wired.
            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn);
        }
    }
}
