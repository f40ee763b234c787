using View;
using ViewModel;
using Model;
using Service;

namespace View
{
    /// <summary>
    /// Every tap handler casts vm to PanelSettingVM, so this view only works when bound to that
    /// view-model; any other type throws InvalidCastException.
    /// </summary>
    public class PanelSettingView : PopupView
    {
        public void TapGameLanguage()
        {
            ((PanelSettingVM)vm).S1Language();
        }
        public void TapSfx()
        {
            ((PanelSettingVM)vm).S2Sound();
        }
        public void TapDisplay()
        {
            ((PanelSettingVM)vm).S3Display();
        }
        public void TapPushNotification()
        {
            ((PanelSettingVM)vm).S4PushNotification();
        }
        public void TapHelpAndSupport()
        {
            ((PanelSettingVM)vm).S5Help();
        }
        public void TapEula()
        {
            ((PanelSettingVM)vm).Eula();
        }
        public void TapPrivacyPolicy()
        {
            ((PanelSettingVM)vm).PrivacyPolicy();
        }
        public void TapTermsOfUse()
        {
            ((PanelSettingVM)vm).TermsOfUse();
        }
        public void TapGameAccountSetting()
        {
            ((PanelSettingVM)vm).S0Account();
        }
        public void TapResetGame()
        {
        }
        public void TapLink3()
        {
        }

    }
}
