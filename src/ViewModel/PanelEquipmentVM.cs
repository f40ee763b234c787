/*
 * Assembles the equip page out of five item grids, all opened as Equipment panels with no item
 * selected, plus the hero stats and the hero avatar. The constructor binds the current hero ship,
 * so the view hears when that ship's equipment or level changes. Close shuts every child view
 * model before the page itself.
 */
using System;
using Model;
using Model.Item;
using Service;
using View;

namespace ViewModel
{
    /// <summary>
    /// Equip page of the equipment area: one item grid per slot kind (weapon, armor, helmet,
    /// accessory, pet), the hero's stats and the hero avatar. It tells the view when the hero's
    /// equipment or its stats change.
    /// </summary>
    [ViewModel(typeof(PanelEquipmentView))]
    public class PanelEquipmentVM : BaseVM
    {
        public PanelEquipmentSelectVM weaponVM;
        public PanelEquipmentSelectVM armorVM;
        public PanelEquipmentSelectVM helmetVM;
        public PanelEquipmentSelectVM accessoryVM;
        public PanelEquipmentSelectVM petVM;
        public PanelEquipmentHeroInfoVM heroInfoVM;
        public HeroAvatarVM heroAvatarVM;

        public event Action onEquipmentChanged;
        public event Action onCostUpated;
        public event Action goBackToHome;

        public PanelEquipmentVM(VMBundle parameterBundle = null) : base(null)
        {
            // All five grids share this panel type; only the item kind differs from slot to slot.
            var type = PanelEquipmentSelectVM.PanelType.Equipment;
            weaponVM = EquipmentVM.CreatePanelEquipmentSelectVM(false, null, type, ItemType.Weapon);
            armorVM = EquipmentVM.CreatePanelEquipmentSelectVM(false, null, type, ItemType.Armor);
            // The helmet slot holds support items.
            helmetVM = EquipmentVM.CreatePanelEquipmentSelectVM(false, null, type, ItemType.Support);
            accessoryVM = EquipmentVM.CreatePanelEquipmentSelectVM(false, null, type, ItemType.Crew);
            petVM = EquipmentVM.CreatePanelEquipmentSelectVM(false, null, type, ItemType.Pet);
            heroInfoVM = CreateViewModel<PanelEquipmentHeroInfoVM>();

            var bundle = new VMBundle();
            // The avatar starts with no hero and zoomed out.
            bundle.Write(new HeroAvatarVM.Parameters { hero = null, isZoomedIn = false });
            heroAvatarVM = CreateViewModel<HeroAvatarVM>(bundle);

            UsrShip hero = GameAccountService.GetCurrentUsrShip();
            // Without a current ship nothing is bound, and onEquipmentChanged and onCostUpated
            // never fire.
            if (hero != null)
            {
                Bind(hero, h => h.equipIdDict, EquipmentChanged);
                // A level change is reported as a cost update.
                Bind(hero, h => h.level, CostUpdated);
            }
        }

        private void EquipmentChanged()
        {
            if (onEquipmentChanged != null)
            {
                onEquipmentChanged();
            }
        }

        private void CostUpdated()
        {
            if (onCostUpated != null)
            {
                onCostUpated();
            }
        }

        public override void Close()
        {
            // Fields still unset are skipped. The children close before base.Close.
            foreach (var vm in new BaseVM[] { weaponVM, armorVM, helmetVM, accessoryVM, petVM, heroInfoVM, heroAvatarVM })
            {
                if (vm != null)
                {
                    vm.Close();
                }
            }
            base.Close();
        }
    }
}
