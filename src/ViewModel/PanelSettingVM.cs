/*
 * Settings popup view model whose handlers open one sub-panel each, through the generic Create<T>,
 * which keeps at most one tracked child popup in popupVm. The static Create writes an empty
 * Parameters object into a VMBundle and passes it to CreateViewModel, so the constructor reads it
 * back and hands it to UpdateContent, whose body is empty. The legal-document handlers forward
 * straight to AppVM.
 */
using Service;
using UnityEngine;
using View;
using ViewModel;

namespace ViewModel
{
    [ViewModel(typeof(PanelSettingView))]
    public class PanelSettingVM : MainTopPopupVM
    {
        public PanelSettingVM(VMBundle parameterBundle = null)
        {
            // With no bundle, as when the default null is used, UpdateContent is skipped.
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());
        }
        public class Parameters
		{
			public Parameters()
			{
			}
		}
        private bool _comingSoon;
        public bool comingSoon
        {
            get { return _comingSoon; }
            set
            {
                SetProperty(ref _comingSoon,value, () => comingSoon);
            }
        }
        public void S1Language()
        {
            Create<PanelLanguageVM>();
        }
        public void CloseComingSoon()
        {
            comingSoon = false;
        }
        public void S2Sound()
        {
            Create<PanelAudioVM>();
        }
        public void S3Display()
        {
            Create<PanelDisplayVM>();
        }
        public void S4PushNotification()
        {
            Create<PanelNotificationVM>();
        }
        public void S5Help()
        {
            Create<PanelAboutVM>();
        }
        public void S0Account()
        {
            Create<PanelAccountVM>();
        }

        /// <summary>
        /// Child popup last opened by Create&lt;T&gt;; null until the first handler runs.
        /// </summary>
        private BaseVM popupVm;

        public static PanelSettingVM Create()
        {
            VMBundle parametersBundle = new VMBundle();
            Parameters parameters = new Parameters()
            {
            };
            parametersBundle.Write<Parameters>(parameters);
            return CreateViewModel<PanelSettingVM>(parameterBundle: parametersBundle);
        }
        /// <summary>
        /// Does nothing while the tracked popup is still open and of exactly type T, otherwise
        /// closes the old one and opens a new T. Example: a second S2Sound call leaves the open
        /// audio panel alone, but S3Display closes it first.
        /// </summary>
        public void Create<T>() where T : BaseVM
        {
            if (popupVm==null || popupVm.closed || popupVm.GetType()!=typeof(T))
            {
                if (popupVm!=null) popupVm.Close();
                popupVm=CreateViewModel<T>();
            }
        }

        public void UpdateContent(PanelSettingVM.Parameters parameters)
        {
        }

        public void PrivacyPolicy(){
			AppVM.PrivacyPolicy();
        }

        public void TermsOfUse(){
			AppVM.TermsOfUse();
        }

        public void Eula(){
			AppVM.Eula();
        }
    }
}
