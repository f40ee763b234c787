using Service;
using View;

namespace ViewModel
{
    /// <summary>
    /// The equipment item page; its list runs over every piece of equipment the player holds.
    /// </summary>
    [ViewModel(typeof(PanelEquipmentItemsView))]
    public class PanelEquipmentItemsVM : BaseVM
    {
        private int _maxEquipmentCount;

        public PanelEquipmentItemsVM(VMBundle parameterBundle = null) : base(null)
        {
            var acc = GameAccountService.GetUsrGameAccount();
            if (acc != null && acc.equipmentDict != null)
            {
                maxEquipmentCount = acc.equipmentDict.Count;
            }
        }

        public int maxEquipmentCount
        {
            get { return _maxEquipmentCount; }
            set { SetProperty(ref _maxEquipmentCount, value, () => maxEquipmentCount); }
        }
    }
}
