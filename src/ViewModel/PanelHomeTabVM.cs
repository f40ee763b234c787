namespace ViewModel
{
    /// <summary>
    /// Bottom tab strip of the home screens. It is shown while the equipment area's tab strip is
    /// (EquipmentVM.show, cleared by EquipmentVM.HideTab when a panel opens); each tab opens its
    /// screen in place of the others.
    /// </summary>
    [ViewModel(typeof(View.PanelHomeTabView))]
    public class PanelHomeTabVM : BaseVM
    {
        public PanelHomeTabVM(VMBundle parameterBundle = null) : base(null)
        {
            BindValue(EquipmentVM.instance, e => e.show, () => show);
        }

        private bool _show;
        public bool show
        {
            get { return _show; }
            set { SetProperty(ref _show, value, () => show); }
        }

        /// <summary>
        /// Back to the home top screen, closing the friend screen.
        /// </summary>
        public void Main()
        {
            FriendVM.CloseInstance();
            PanelMainTopVM.ShowInstance();
            EquipmentVM.ShowTab();
        }

        /// <summary>
        /// Battle goes through the home top screen, which checks the fleet first.
        /// </summary>
        public void Battle()
        {
            PanelMainTopVM.ShowInstance();
            var mainTopVm = VMManager.ResolveSingle<PanelMainTopVM>(e => !e.closed);
            if (mainTopVm != null)
            {
                mainTopVm.Battle();
            }
        }

        public void Equip()
        {
            EquipmentVM.instance.Equip();
        }

        public void Menu()
        {
            PanelSettingVM.Create();
        }

        public void Shop()
        {
            PanelIapVM.Create();
        }

        /// <summary>
        /// The friend screen takes the place of the home top screen.
        /// </summary>
        public void Social()
        {
            EquipmentVM.HideTab();
            PanelMainTopVM.CloseInstance();
            FriendVM.ShowInstance();
        }
    }
}
