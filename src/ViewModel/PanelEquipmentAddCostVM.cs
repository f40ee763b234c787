/*
 * Keeps a budget of points equal to the current hero's level and four per-slot counts drawn from
 * it. Every command changes a count and then calls UpdateTexts. UpdateTexts recomputes the free
 * points from the budget and refreshes the display strings and the Confirm flag, so the free count
 * is only current after that call. ConfirmCommand sends the counts to CharacterService and hides
 * the panel on success. On failure it shows the service status in a message.
 */
using Model.Item;
using Service;
using View;

namespace ViewModel
{
    /// <summary>
    /// Splits the hero's cost points (one per hero level) among the weapon, support, armor and
    /// accessory slots. Add moves one free point to a slot, Remove gives one back, All moves every
    /// free point, Auto spreads them evenly; Confirm sends the four amounts.
    /// </summary>
    [ViewModel(typeof(PanelEquipmentAddCostView))]
    public class PanelEquipmentAddCostVM : BaseVM
    {
        /// <summary>
        /// The whole budget, fixed at construction: the hero level, or 0 when there is no current
        /// hero.
        /// </summary>
        private int totalCost;

        /// <summary>
        /// Derived value, rewritten by every UpdateTexts call as the budget minus the four counts.
        /// </summary>
        private int _myTotalCost;
        private int _assignedWeaponCost;
        private int _assignedSupportCost;
        private int _assignedArmorCost;
        private int _assignedAccessoryCost;
        private bool _enableConfirm;

        private string _weaponCost = "0";
        private string _weaponCurrentCost = "0";
        private string _supportCost = "0";
        private string _helmetCurrentCost = "0";
        private string _armorCost = "0";
        private string _armorCurrentCost = "0";
        private string _accessoryCost = "0";
        private string _accessoryCurrentCost = "0";
        private string _freeCost = "0";

        public PanelEquipmentAddCostVM(VMBundle parameterBundle = null) : base(null)
        {
            UsrShip hero = GameAccountService.GetCurrentUsrShip();
            totalCost = hero != null ? hero.level : 0;
            // Fills the strings at once, so a level 7 hero opens with 7 free points and freeCost
            // "7/7".
            UpdateTexts();
        }

        public string weaponCost { get { return _weaponCost; } set { SetProperty(ref _weaponCost, value, () => weaponCost); } }
        public string weaponCurrentCost { get { return _weaponCurrentCost; } set { SetProperty(ref _weaponCurrentCost, value, () => weaponCurrentCost); } }
        public string supportCost { get { return _supportCost; } set { SetProperty(ref _supportCost, value, () => supportCost); } }
        public string helmetCurrentCost { get { return _helmetCurrentCost; } set { SetProperty(ref _helmetCurrentCost, value, () => helmetCurrentCost); } }
        public string armorCost { get { return _armorCost; } set { SetProperty(ref _armorCost, value, () => armorCost); } }
        public string armorCurrentCost { get { return _armorCurrentCost; } set { SetProperty(ref _armorCurrentCost, value, () => armorCurrentCost); } }
        public string accessoryCost { get { return _accessoryCost; } set { SetProperty(ref _accessoryCost, value, () => accessoryCost); } }
        public string accessoryCurrentCost { get { return _accessoryCurrentCost; } set { SetProperty(ref _accessoryCurrentCost, value, () => accessoryCurrentCost); } }
        public string freeCost { get { return _freeCost; } set { SetProperty(ref _freeCost, value, () => freeCost); } }

        /// <summary>
        /// Points still free to assign.
        /// </summary>
        public int myTotalCost { get { return _myTotalCost; } set { SetProperty(ref _myTotalCost, value, () => myTotalCost); } }
        public int assignedWeaponCost { get { return _assignedWeaponCost; } set { SetProperty(ref _assignedWeaponCost, value, () => assignedWeaponCost); } }
        public int assignedSupportCost { get { return _assignedSupportCost; } set { SetProperty(ref _assignedSupportCost, value, () => assignedSupportCost); } }
        public int assignedArmorCost { get { return _assignedArmorCost; } set { SetProperty(ref _assignedArmorCost, value, () => assignedArmorCost); } }
        public int assignedAccessoryCost { get { return _assignedAccessoryCost; } set { SetProperty(ref _assignedAccessoryCost, value, () => assignedAccessoryCost); } }

        /// <summary>
        /// Confirm needs at least one assigned point.
        /// </summary>
        public bool enableConfirm { get { return _enableConfirm; } set { SetProperty(ref _enableConfirm, value, () => enableConfirm); } }

        /// <summary>
        /// Add checks the free count last computed by UpdateTexts; Remove stops at zero, so these
        /// methods never drive a count below zero.
        /// </summary>
        public void WeaponAddCost() { if (myTotalCost > 0) assignedWeaponCost++; UpdateTexts(); }
        public void WeaponRemoveCost() { if (assignedWeaponCost > 0) assignedWeaponCost--; UpdateTexts(); }
        /// <summary>
        /// Moves every free point to this slot: with 3 free and 2 on the weapon, the weapon ends
        /// with 5 and the free count drops to 0.
        /// </summary>
        public void WeaponAddAllCost() { assignedWeaponCost += myTotalCost; UpdateTexts(); }

        public void SupportAddCost() { if (myTotalCost > 0) assignedSupportCost++; UpdateTexts(); }
        public void SupportRemoveCost() { if (assignedSupportCost > 0) assignedSupportCost--; UpdateTexts(); }
        public void SupportAddAllCost() { assignedSupportCost += myTotalCost; UpdateTexts(); }

        public void ArmorAddCost() { if (myTotalCost > 0) assignedArmorCost++; UpdateTexts(); }
        public void ArmorRemoveCost() { if (assignedArmorCost > 0) assignedArmorCost--; UpdateTexts(); }
        public void ArmorAddAllCost() { assignedArmorCost += myTotalCost; UpdateTexts(); }

        public void AccessoryAddCost() { if (myTotalCost > 0) assignedAccessoryCost++; UpdateTexts(); }
        public void AccessoryRemoveCost() { if (assignedAccessoryCost > 0) assignedAccessoryCost--; UpdateTexts(); }
        public void AccessoryAddAllCost() { assignedAccessoryCost += myTotalCost; UpdateTexts(); }

        /// <summary>
        /// Free points are dealt one at a time in slot order, so 7 points give 2, 2, 2, 1.
        /// </summary>
        public void Auto()
        {
            // The free count is copied so the loop bound stays fixed, and myTotalCost is refreshed
            // only by UpdateTexts after the loop. The deal always starts at the weapon, even when
            // points are already assigned.
            int free = myTotalCost;
            for (int i = 0; i < free; i++)
            {
                switch (i % 4)
                {
                    case 0: assignedWeaponCost++; break;
                    case 1: assignedSupportCost++; break;
                    case 2: assignedArmorCost++; break;
                    default: assignedAccessoryCost++; break;
                }
            }
            UpdateTexts();
        }

        public void CancelCommand()
        {
            // Closes without calling the service.
            Hide();
        }

        public void ConfirmCommand()
        {
            // Array order is weapon, support, armor, accessory, and the service receives it in
            // that order.
            var costs = new int[] { assignedWeaponCost, assignedSupportCost, assignedArmorCost, assignedAccessoryCost };
            CharacterService.UpdateEquipmentCost(costs, ConfirmCallback);
        }

        private void ConfirmCallback(bool status)
        {
            if (status)
            {
                Hide();
            }
            else
            {
                // The panel stays open on failure, with the same counts still assigned.
                MessageVM.CreateMessage("Error", CharacterService.instance.status, "OK", null);
            }
        }

        private void UpdateTexts()
        {
            // Example: a budget of 10 with 3, 2, 0 and 1 assigned leaves 4 free, and freeCost
            // shows "4/10".
            myTotalCost = totalCost - assignedWeaponCost - assignedSupportCost - assignedArmorCost - assignedAccessoryCost;
            weaponCost = assignedWeaponCost.ToString();
            supportCost = assignedSupportCost.ToString();
            armorCost = assignedArmorCost.ToString();
            accessoryCost = assignedAccessoryCost.ToString();
            freeCost = string.Format("{0}/{1}", myTotalCost, totalCost);
            // With a zero budget this always stays false.
            enableConfirm = myTotalCost < totalCost;
        }
    }
}
