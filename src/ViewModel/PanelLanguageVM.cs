/*
 * Shows a language picker popup. Choosing a language switches it, stores the code under the
 * PlayerPrefs key "Lang", notifies onLocalize listeners and, when an account exists, sends the
 * change to the server before closing. CreateIfNeeded opens the picker without a close option on
 * first launch, and in that mode the choice is also reported to the login view model.
 */
using Model;
using System.Linq.Expressions;
using System.Security.Cryptography;
using UnityEngine;
using View;

namespace ViewModel
{
    [ViewModel(typeof(PanelLanguageView))]
    public class PanelLanguageVM : PopupVM
    {

        #region PARAMETERS

        public class Parameters
        {

        }

        public delegate void OnLocalizeNotification();

        /// <summary>
        /// Static, so any subscriber is called on every language change made through any panel
        /// instance.
        /// </summary>
        public static OnLocalizeNotification onLocalize;
        #endregion
        #region PROPERTIES

        /// <summary>
        /// Set to false only in the first-launch path of CreateIfNeeded.
        /// </summary>
        private bool _withClose = true;

        public bool withClose
        {
            get { return _withClose; }
            set { SetProperty(ref _withClose, value, () => withClose); }
        }

        #endregion

        #region CONSTRUCTOR

        public PanelLanguageVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public void ChangeLanguageHelper(LanguageCode code)
        {
            Language.SwitchLanguage(code);
            // Storing the code here is what stops CreateIfNeeded from opening the picker again.
            PlayerPrefs.SetInt("Lang", (int)code);
            if (onLocalize != null)
            {
                onLocalize();
            }
            if (!withClose)
            {
                var vm = VMManager.ResolveSingle<LoginVM>();
                if (vm != null)
                {
                    vm.LanguageChosen();
                }

            }

            // Without an account nothing is sent and the panel closes at once.
            var acc = Service.GameAccountService.GetUsrGameAccount();
            if (acc != null)
            {
                Service.GameAccountService.UpdateLanguage((bool status) =>
                    {
                        if (status)
                        {
                            Close();
                        }
                        else
                        {
                            // On failure the panel stays open; Retry resends through
                            // UpdateLanguageCallback, which offers Retry again after each failure
                            // and closes on success.
                            MessageVM.CreateMessage("Error", Service.GameAccountService.instance.status, "Retry", () =>
                            {
                                Service.GameAccountService.UpdateLanguage(UpdateLanguageCallback);
                            }, false);
                        }
                    });
            }
            else
            {
                Close();
            }
        }

        private void UpdateLanguageCallback(bool status)
        {
            if (status)
            {
                Close();
            }
            else
            {
                MessageVM.CreateMessage("Error", Service.GameAccountService.instance.status, "Retry", () =>
                    {
                        Service.GameAccountService.UpdateLanguage(UpdateLanguageCallback);
                    }, false);
            }
        }

        #endregion

        #region STATIC CREATION METHODS

        public static PanelLanguageVM Create()
        {
            VMBundle parameterBundle = new VMBundle();
            Parameters parameters = new Parameters();
            parameterBundle.Write(parameters);
            return CreateViewModel<PanelLanguageVM>(parameterBundle);
        }

        #endregion

        public void UpdateContent(Parameters parameters)
        {

        }

        /// <summary>
        /// Returns true only when it opened the picker, which happens when there is no registered
        /// account and no stored language.
        /// </summary>
        public static bool CreateIfNeeded()
        {
            // check if new
            if (!Service.GameAccountService.HasRegisteredAccount() && !PlayerPrefs.HasKey("Lang"))
            {
                var vm = PanelLanguageVM.Create();
                vm.withClose = false;
                return true;
            }
            return false;

        }

    }

}
