
/*
 * Shows the player's vault caps for money and three resources as short metric text in a popup. The
 * constructor gets the user game account, binds its vals so any change reruns UpdateData, then
 * fills the four bound properties at once. Create writes an empty Parameters into a bundle for
 * CreateViewModel, and UpdateContent does nothing with it, so the panel takes no input.
 */
using UnityEngine;

using Model;
using Model.Game;
using Service;
using View;
using Humanizer;

namespace ViewModel
{
    [ViewModel(typeof(PanelVaultView))]
    public class PanelVaultVM : MainTopPopupVM
    {
        public class Parameters
        {
        }

        /// <summary>
        /// Each field backs a property that sets it through SetProperty. An empty string means that
        /// cap was not positive on the last refresh.
        /// </summary>
        private string _money;
        private string _res1;
        private string _res2;
        private string _res3;

        /// <summary>
        /// These starting texts are overwritten by UpdateData before the constructor returns.
        /// </summary>
        public PanelVaultVM(VMBundle parameterBundle = null)
        {
            _money = "money";
            _res1 = "res1";
            _res2 = "res2";
            _res3 = "res3";
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
            Model.Game.UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // The vault caps are read through the account's vals, so a change there refreshes all
            // four fields.
            Bind(acc, g => g.vals, UpdateData);
            UpdateData();
        }

        public string money
        {
            get { return _money; }
            set
            {
                SetProperty(ref _money, value, () => money);
            }
        }

        public string res1
        {
            get { return _res1; }
            set
            {
                SetProperty(ref _res1, value, () => res1);
            }
        }

        public string res2
        {
            get { return _res2; }
            set
            {
                SetProperty(ref _res2, value, () => res2);
            }
        }

        public string res3
        {
            get { return _res3; }
            set
            {
                SetProperty(ref _res3, value, () => res3);
            }
        }

        /// <summary>
        /// Fetches the account again on each call instead of keeping one from the constructor. The
        /// check reads the raw cap through Val, while the text comes from the matching cap method,
        /// so a cap of 25000 shows as "25k".
        /// </summary>
        void UpdateData() {
            Model.Game.UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // A non-positive cap is shown as an empty string for that resource.
            if(acc.Val(VarType.VaultMoneyCap) > 0)
            {
                money = acc.VaultMoneyCap().ToMetric();
            }
            else
            {
                money = string.Empty;
            }
            if (acc.Val(VarType.VaultRes1Cap) > 0)
            {
                res1 = acc.VaultRes1Cap().ToMetric();
            }
            else
            {
                res1 = string.Empty;
            }
            if (acc.Val(VarType.VaultRes2Cap) > 0)
            {
                res2 = acc.VaultRes2Cap().ToMetric();
            }
            else
            {
                res2 = string.Empty;
            }
            if (acc.Val(VarType.VaultRes3Cap) > 0)
            {
                res3 = acc.VaultRes3Cap().ToMetric();
            }
            else
            {
                res3 = string.Empty;
            }
        }

        /// <summary>
        /// The bundle's Parameters has no fields, so every panel built here starts the same way.
        /// </summary>
        public static PanelVaultVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new Parameters(){};

            bundle.Write(parameters);

            return CreateViewModel<PanelVaultVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
        }
    }
}
