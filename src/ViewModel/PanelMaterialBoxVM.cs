/*
 * Holds the display state of an upgrade's material slots: each slot's texture and star text, a
 * "chosen/total" count, and the money needed and held. The constructor first fills every slot with
 * an empty string, then binds the account's money to UpdateMoney and computes the count.
 * MaterialCommand opens at most one material picker at a time, and Dispose closes any picker that
 * is still open.
 */
using Model.Game;
using Service;
using View;

namespace ViewModel
{
    /// <summary>
    /// Material slots of an equipment upgrade: the chosen materials' textures and stars, how many
    /// are chosen, the money it needs and the money the player has. A slot opens the material
    /// picker.
    /// </summary>
    [ViewModel(typeof(PanelMaterialBoxView))]
    public class PanelMaterialBoxVM : BaseVM
    {
        /// <summary>
        /// Number of material slots in the box.
        /// </summary>
        const int slotCount = 5;

        private UsrGameAccount acc;
        private PanelMaterialSelectionVM selectionVm;
        /// <summary>
        /// Formatted into requiredMoneyStr each time UpdateMoney runs.
        /// </summary>
        private long requiredMoney;

        private string _count = string.Empty;
        private string _myMoney = string.Empty;
        private string _requiredMoneyStr = string.Empty;
        /// <summary>
        /// Both arrays have one entry per slot; their elements stay null until the constructor sets
        /// them.
        /// </summary>
        private string[] _material = new string[slotCount];
        private string[] _materialStar = new string[slotCount];

        public PanelMaterialBoxVM(VMBundle parameterBundle = null) : base(null)
        {
            // Empty strings mark free slots, so UpdateCount on a new box yields "0/5".
            for (int i = 0; i < slotCount; i++)
            {
                _material[i] = string.Empty;
                _materialStar[i] = string.Empty;
            }
            acc = GameAccountService.GetUsrGameAccount();
            // UpdateMoney reads acc.money, so it is bound and called only when an account exists;
            // otherwise both money texts stay empty.
            if (acc != null)
            {
                Bind(acc, g => g.money, UpdateMoney);
                UpdateMoney();
            }
            UpdateCount();
        }

        public string count
        {
            get { return _count; }
            set { SetProperty(ref _count, value, () => count); }
        }

        public string myMoney
        {
            get { return _myMoney; }
            set { SetProperty(ref _myMoney, value, () => myMoney); }
        }

        public string requiredMoneyStr
        {
            get { return _requiredMoneyStr; }
            set { SetProperty(ref _requiredMoneyStr, value, () => requiredMoneyStr); }
        }

        /// <summary>
        /// Resources paths of the chosen materials' textures, one per slot; empty for a free slot.
        /// </summary>
        public string[] material
        {
            get { return _material; }
            set { SetProperty(ref _material, value, () => material); }
        }

        public string[] materialStar
        {
            get { return _materialStar; }
            set { SetProperty(ref _materialStar, value, () => materialStar); }
        }

        public void MaterialCommand()
        {
            // A picker is created only if none exists or the previous one has closed, so repeated
            // clicks never stack pickers.
            if (selectionVm == null || selectionVm.closed)
            {
                selectionVm = EquipmentVM.CreatePanelMaterialSelectionVM(false);
            }
        }

        private void UpdateMoney()
        {
            // N0 uses the current culture, e.g. 1234567 becomes "1,234,567" in en-US.
            myMoney = string.Format("{0:N0}", acc.money);
            requiredMoneyStr = string.Format("{0:N0}", requiredMoney);
        }

        private void UpdateCount()
        {
            // Each non-empty path counts as chosen, e.g. two filled slots give "2/5".
            var chosen = 0;
            foreach (var m in material)
            {
                if (!string.IsNullOrEmpty(m))
                {
                    chosen++;
                }
            }
            count = string.Format("{0}/{1}", chosen, slotCount);
        }

        public override void Dispose()
        {
            if (selectionVm != null)
            {
                selectionVm.Close();
            }
            base.Dispose();
        }
    }
}
