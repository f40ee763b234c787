using System;
using Model;
using Model.Game;
using Service;
using View;

namespace ViewModel
{
    /// <summary>
    /// Sell page of the equipment area: the player's money, the money the chosen items would
    /// bring, how many are chosen, and the item grid to choose from.
    /// </summary>
    [ViewModel(typeof(PanelEquipmentSalesView))]
    public class PanelEquipmentSalesVM : BaseVM
    {
        private UsrGameAccount acc;
        private int chosenCount;

        private string _myMoney = string.Empty;
        private string _getMoney = "0";
        private string _choseCountStr = string.Empty;
        private bool _enableBtn;

        public PanelEquipmentSelectVM selectVM;

        /// <summary>
        /// Raised when the chosen items change, so the sell and clear buttons follow enableBtn.
        /// </summary>
        public event Action onItemSelected;

        public event Action goBackToHome;

        public PanelEquipmentSalesVM(VMBundle parameterBundle = null) : base(null)
        {
            selectVM = EquipmentVM.CreatePanelEquipmentSelectVM(false, null, PanelEquipmentSelectVM.PanelType.Sales, ItemType.None);

            acc = GameAccountService.GetUsrGameAccount();
            if (acc != null)
            {
                Bind(acc, g => g.money, UpdateMoney);
                UpdateMoney();
            }
            UpdateChosen();
        }

        public string myMoney
        {
            get { return _myMoney; }
            set { SetProperty(ref _myMoney, value, () => myMoney); }
        }

        public string getMoney
        {
            get { return _getMoney; }
            set { SetProperty(ref _getMoney, value, () => getMoney); }
        }

        public string choseCountStr
        {
            get { return _choseCountStr; }
            set { SetProperty(ref _choseCountStr, value, () => choseCountStr); }
        }

        public bool enableBtn
        {
            get { return _enableBtn; }
            set { SetProperty(ref _enableBtn, value, () => enableBtn); }
        }

        private void UpdateMoney()
        {
            myMoney = string.Format("{0:N0}", acc.money);
        }

        private void UpdateChosen()
        {
            choseCountStr = string.Format("{0}: {1}", Language.Get("Selected"), chosenCount);
            enableBtn = chosenCount > 0;
            if (onItemSelected != null)
            {
                onItemSelected();
            }
        }

        /// <summary>
        /// The grid goes with the page.
        /// </summary>
        public override void Close()
        {
            if (selectVM != null)
            {
                selectVM.Close();
                selectVM = null;
            }
            base.Close();
        }
    }
}
