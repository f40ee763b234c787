/*
 * Lets the player spread cost across weapon, helmet, armor and accessory slots. Start binds nine
 * labels to string members of PanelEquipmentAddCostVM, wires every button to a view model command
 * with the same click sound, and subscribes to five int members so button states follow the
 * numbers. It then runs each change handler once by hand so the buttons match the starting values.
 * Add, all and auto buttons depend on myTotalCost, each remove button on its slot's assigned
 * amount, and OK on enableConfirm.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute("05_Prefabs/UI/Equipment/Panel Equipment Add Cost")]
    public class PanelEquipmentAddCostView : UIView
    {
        [SerializeField]
        private UILabel lblFreeCost;
        [SerializeField]
        private UILabel lblWeaponCost;
        [SerializeField]
        private UILabel lblWeaponCurrentCost;
        [SerializeField]
        private UILabel lblHelmetCost;
        [SerializeField]
        private UILabel lblHelmetCurrentCost;
        [SerializeField]
        private UILabel lblArmorCost;
        [SerializeField]
        private UILabel lblArmorCurrentCost;
        [SerializeField]
        private UILabel lblAccessoryCost;
        [SerializeField]
        private UILabel lblAccessoryCurrentCost;
        [SerializeField]
        private UIButton btnDisableBgButton;
        [SerializeField]
        private UIButton btnClose;
        
        [SerializeField]
        private UIButton btnOk;
        [SerializeField]
        private UIButton btnWeaponAdd;
        [SerializeField]
        private UIButton btnWeaponRemove;
        [SerializeField] 
        private UIButton btnWeaponAll;
        [SerializeField]
        private UIButton btnAuto;
        [SerializeField]
        private UIButton btnHelmetAdd;
        [SerializeField]
        private UIButton btnHelmetRemove;
        [SerializeField] 
        private UIButton btnHelmetAll;
        [SerializeField]
        private UIButton btnArmorAdd;
        [SerializeField]
        private UIButton btnArmorRemove;
        [SerializeField] 
        private UIButton btnArmorAll;
        [SerializeField]
        private UIButton btnAccessoryAdd;
        [SerializeField]
        private UIButton btnAccessoryRemove;
        [SerializeField] 
        private UIButton btnAccessoryAll;

        public new PanelEquipmentAddCostVM viewModel
        {
            get
            {
                return (PanelEquipmentAddCostVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }
        protected override void Start()
        {
            base.Start();
            this.Bind<PanelEquipmentAddCostVM, string>(lblWeaponCost, viewModel, vm => vm.weaponCost);
            this.Bind<PanelEquipmentAddCostVM, string>(lblWeaponCurrentCost, viewModel, vm => vm.weaponCurrentCost);
            // The helmet row reads the view model's support-named members: supportCost here, and
            // SupportAddCost, SupportRemoveCost, SupportAddAllCost and assignedSupportCost below.
            this.Bind<PanelEquipmentAddCostVM, string>(lblHelmetCost, viewModel, vm => vm.supportCost);
            this.Bind<PanelEquipmentAddCostVM, string>(lblHelmetCurrentCost, viewModel, vm => vm.helmetCurrentCost);
            this.Bind<PanelEquipmentAddCostVM, string>(lblArmorCost, viewModel, vm => vm.armorCost);
            this.Bind<PanelEquipmentAddCostVM, string>(lblArmorCurrentCost, viewModel, vm => vm.armorCurrentCost);
            this.Bind<PanelEquipmentAddCostVM, string>(lblAccessoryCost, viewModel, vm => vm.accessoryCost);
            this.Bind<PanelEquipmentAddCostVM, string>(lblAccessoryCurrentCost, viewModel, vm => vm.accessoryCurrentCost);
            this.Bind<PanelEquipmentAddCostVM, string>(lblFreeCost, viewModel, vm => vm.freeCost);
            
            // The background and close buttons both cancel; only btnOk confirms.
            Bind(btnDisableBgButton, viewModel.CancelCommand, "07_sfx/sfx generic click");
            Bind(btnClose, viewModel.CancelCommand, "07_sfx/sfx generic click");
            Bind(btnOk, viewModel.ConfirmCommand, "07_sfx/sfx generic click");
            Bind(btnAuto, viewModel.Auto, "07_sfx/sfx generic click");
            Bind(btnWeaponAdd, viewModel.WeaponAddCost, "07_sfx/sfx generic click");
            Bind(btnWeaponRemove, viewModel.WeaponRemoveCost, "07_sfx/sfx generic click");
            Bind(btnWeaponAll, viewModel.WeaponAddAllCost, "07_sfx/sfx generic click");
            Bind(btnHelmetAdd, viewModel.SupportAddCost, "07_sfx/sfx generic click");
            Bind(btnHelmetRemove, viewModel.SupportRemoveCost, "07_sfx/sfx generic click");
            Bind(btnHelmetAll, viewModel.SupportAddAllCost, "07_sfx/sfx generic click");
            Bind(btnArmorAdd, viewModel.ArmorAddCost, "07_sfx/sfx generic click");
            Bind(btnArmorRemove, viewModel.ArmorRemoveCost, "07_sfx/sfx generic click");
            Bind(btnArmorAll, viewModel.ArmorAddAllCost, "07_sfx/sfx generic click");
            Bind(btnAccessoryAdd, viewModel.AccessoryAddCost, "07_sfx/sfx generic click");
            Bind(btnAccessoryRemove, viewModel.AccessoryRemoveCost, "07_sfx/sfx generic click");
            Bind(btnAccessoryAll, viewModel.AccessoryAddAllCost, "07_sfx/sfx generic click");

            // The handlers take no arguments, so each reads the current number back from viewModel
            // rather than receiving it from the binding.
            this.Bind<PanelEquipmentAddCostVM, int>(viewModel, vm => vm.myTotalCost, OnTotalCostChanged);
            this.Bind<PanelEquipmentAddCostVM, int>(viewModel, vm => vm.assignedWeaponCost, OnAssignedWeaponCostChanged);
            this.Bind<PanelEquipmentAddCostVM, int>(viewModel, vm => vm.assignedSupportCost, OnAssignedHelmetCostChanged);
            this.Bind<PanelEquipmentAddCostVM, int>(viewModel, vm => vm.assignedArmorCost, OnAssignedArmorCostChanged);
            this.Bind<PanelEquipmentAddCostVM, int>(viewModel, vm => vm.assignedAccessoryCost, OnAssignedAccessoryCostChanged);

            // Runs each handler once so the enabled states match the view model's starting values
            // without waiting for a binding to fire.
            OnTotalCostChanged();
            OnAssignedWeaponCostChanged();
            OnAssignedHelmetCostChanged();
            OnAssignedArmorCostChanged();
            OnAssignedAccessoryCostChanged();
        }

        void Update()
        {
        }

        /// <summary>
        /// Any positive total enables every add, all and auto button; zero or a negative total
        /// disables them all, e.g. myTotalCost 3 enables, 0 disables.
        /// </summary>
        private void OnTotalCostChanged()
        {
            bool _toggle = viewModel.myTotalCost > 0;
            AddButtonControl(_toggle);
        }

        private void OnAssignedWeaponCostChanged()
        {
            // A remove button is enabled only while its slot holds a positive amount:
            // assignedWeaponCost 2 enables btnWeaponRemove, 0 disables it. The helmet, armor and
            // accessory handlers below follow the same rule.
            bool _toggle = viewModel.assignedWeaponCost > 0;
            btnWeaponRemove.isEnabled = _toggle;
        }

        private void OnAssignedHelmetCostChanged()
        {
            bool _toggle = viewModel.assignedSupportCost > 0;
            btnHelmetRemove.isEnabled = _toggle;
        }

        private void OnAssignedArmorCostChanged()
        {
            bool _toggle = viewModel.assignedArmorCost > 0;
            btnArmorRemove.isEnabled = _toggle;
        }

        private void OnAssignedAccessoryCostChanged()
        {
            bool _toggle = viewModel.assignedAccessoryCost > 0;
            btnAccessoryRemove.isEnabled = _toggle;
        }

        /// <summary>
        /// Sets the eight per-slot add and all buttons plus btnAuto to one shared state, and
        /// refreshes btnOk in the same pass.
        /// </summary>
        private void AddButtonControl(bool _toggle)
        {
            btnWeaponAdd.isEnabled = _toggle;
            btnWeaponAll.isEnabled = _toggle;
            btnHelmetAdd.isEnabled = _toggle;
            btnHelmetAll.isEnabled = _toggle;
            btnArmorAdd.isEnabled = _toggle;
            btnArmorAll.isEnabled = _toggle;
            btnAccessoryAdd.isEnabled = _toggle;
            btnAccessoryAll.isEnabled = _toggle;
            btnAuto.isEnabled = _toggle;

            // btnOk is set only here, so its state reflects enableConfirm as read at Start or at
            // the latest myTotalCost change, not when assigned amounts alone change.
            btnOk.isEnabled = viewModel.enableConfirm;
        }
    }
}
