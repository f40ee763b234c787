/*
 * Popup for choosing the player icon from those listed in the VIP config for the account's tier.
 * Each icon becomes a set of button parameters, sorted by the tier it needs, disabled when the
 * account's tier is lower, and wired back to Selected. Change then sends the chosen icon to the
 * account service.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Model;
using System.Linq.Expressions;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelChangeIconView))]
    public class PanelChangeIconVM : PopupVM
    {
        public delegate void SelectedDelegate(string icon);

        public class Parameters
        {

        }
        private BtnPlayerIconVM.Parameters[] _btnPlayerIcons = new BtnPlayerIconVM.Parameters[0];
        private string _selectedIcon = string.Empty;
        public PanelChangeIconVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                Parameters param = parameterBundle.Read<Parameters>();
                this.UpdateContent(param);
            }

            var acc = Service.GameAccountService.GetUsrGameAccount();
            // Set before the buttons are built, so the current icon starts out selected.
            this.selectedIcon = acc.icon;
            var cfgVips = Service.GameAccountService.GetCfgVip(acc.vipTier);
            List<BtnPlayerIconVM.Parameters> btns = new List<BtnPlayerIconVM.Parameters>();
            // Sorted by required tier, lowest first. For example, an icon that needs tier 3 shows
            // on a tier-2 account as disabled with the label "VIP 3".
            foreach (var kv in Enumerable.OrderBy(cfgVips.iconToVipTier, e => e.Value))
            {
                var icon = kv.Key;
                var tier = kv.Value;
                btns.Add(new BtnPlayerIconVM.Parameters
                    {
                        disable = acc.vipTier < tier,
                        icon = icon,
                        selectedDelegate = Selected,
                        vip = string.Format(Language.Get("VIP {0}"), tier),
                        selected = icon == selectedIcon,
                    });
            }
            btnPlayerIcons = btns.ToArray();
        }

        public BtnPlayerIconVM.Parameters[] btnPlayerIcons
        {
            get
            {
                return this._btnPlayerIcons;
            }
            set
            {
                base.SetProperty<BtnPlayerIconVM.Parameters[]>(ref this._btnPlayerIcons, value, () => this.btnPlayerIcons);
            }
        }
        public string selectedIcon
        {
            get
            {
                return this._selectedIcon;
            }
            set
            {
                base.SetProperty<string>(ref this._selectedIcon, value, () => this.selectedIcon);
            }
        }

        /// <summary>
        /// Called by a button. The selected flag is rewritten in place on each parameter object, so
        /// only the icon just picked stays marked.
        /// </summary>
        private void Selected(string icon)
        {
            this.selectedIcon = icon;
            foreach (var e in this.btnPlayerIcons)
            {
                e.selected = e.icon == selectedIcon;
            }
        }

        public void Change()
        {
            // On failure the service's status text is shown; success needs no handling here.
            Service.GameAccountService.ChangeIcon(selectedIcon, (bool status) =>
                {
                    if (!status)
                    {
                        MessageVM.CreateMessage("Error", Service.GameAccountService.instance.status);
                    }
                });
        }

        public static PanelChangeIconVM Create()
        {
            // Bundles an empty Parameters and lets BaseVM create the view model; UpdateContent
            // ignores it.
            VMBundle paramBundle = new VMBundle();
            Parameters param = new Parameters
            {
            };
            paramBundle.Write(param);
            PanelChangeIconVM result = BaseVM.CreateViewModel<PanelChangeIconVM>(paramBundle);
            return result;
            
        }
        public void UpdateContent(Parameters parameters)
        {
            
        }
    }
}
