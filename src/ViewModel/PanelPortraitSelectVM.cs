/*
 * Lists the portraits the account may pick and applies the chosen one. The constructor reads the
 * VIP config of the account's tier and keeps the icons unlocked at that tier or below, ordered by
 * tier. It wraps each icon in a PlayerIconVM whose click calls Select. The account and its VIP
 * config must exist when the picker is built.
 */
using System.Collections.Generic;
using System.Linq;
using Service;

namespace ViewModel
{
    /// <summary>
    /// Portrait picker in rows of five: the icons the account's VIP tier allows. A tap on an icon
    /// makes it the account's icon and closes the picker.
    /// </summary>
    [ViewModel(typeof(View.PanelPortraitSelectView))]
    public class PanelPortraitSelectVM : BaseVM
    {
        const int rowLength = 5;

        public List<PlayerIconVM[]> playerIconRowVMList = new List<PlayerIconVM[]>();

        public PanelPortraitSelectVM(VMBundle parameterBundle = null) : base(null)
        {
            var acc = GameAccountService.GetUsrGameAccount();
            var cfgVip = GameAccountService.GetCfgVip(acc.vipTier);
            var icons = cfgVip.iconToVipTier.Where(e => e.Value <= acc.vipTier).OrderBy(e => e.Value).Select(e => e.Key).ToList();

            PlayerIconVM[] row = null;
            // A new row starts at every fifth icon. For example, 7 icons give two rows, and the
            // second row has icons in slots 0 and 1 and nulls in slots 2 to 4.
            for (int i = 0; i < icons.Count; i++)
            {
                if (i % rowLength == 0)
                {
                    row = new PlayerIconVM[rowLength];
                    playerIconRowVMList.Add(row);
                }
                var iconVm = PlayerIconVM.New(string.Empty, string.Empty, icons[i], PlayerIconVM.IconType.PortraitSelect);
                iconVm.onClicked += Select;
                row[i % rowLength] = iconVm;
            }
        }

        void Select(string icon)
        {
            // On failure the picker stays open and shows the service's status text.
            GameAccountService.ChangeIcon(icon, (status) =>
            {
                if (status)
                {
                    Close();
                }
                else
                {
                    MessageVM.CreateMessage("Error", GameAccountService.instance.status, "OK", null);
                }
            });
        }

        public void OnClose()
        {
            Close();
        }
    }
}
