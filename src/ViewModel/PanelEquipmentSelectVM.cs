/*
 * Builds the item grid shared by the equipment, sales and material panels. UpdateContent stores
 * the panel's settings and Sort stores a new order; both end in UpdateRows. UpdateRows reads the
 * account's equipment, keeps the items of the chosen kind, orders them, and cuts the list into
 * rows of five icon slots. It also refreshes the bound sort label and item count. Sort raises
 * sortingOnChanged only after the rows are rebuilt, so listeners always read the new rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Game;
using Model.Item;
using Service;
using View;

namespace ViewModel
{
    /// <summary>
    /// Grid of the player's items of one kind, five icons a row, with the current sort and the
    /// item count. The equipment, sales and material panels each hold one.
    /// </summary>
    [ViewModel(typeof(PanelEquipmentSelectView))]
    public class PanelEquipmentSelectVM : BaseVM
    {
        /// <summary>
        /// Which panel the grid serves; matches the icon button types of EquipmentIconVM.
        /// </summary>
        public enum PanelType
        {
            None = 0,
            Equipment = 1,
            Sales = 2,
            Materials = 3,
            Strengthening = 4,
            Evolve = 5,
        }

        /// <summary>
        /// Settings passed in through a VMBundle. UpdateContent copies all four fields at once.
        /// </summary>
        public class Parameters
        {
            public bool isSkillEquipment;
            public string selectedItemId;
            public PanelType panelType;
            public ItemType selectItemType;
        }

        const int iconsPerRow = 5;

        private bool isSkillEquipment;
        private string selectedItemId;
        private PanelType panelType;
        private ItemType selectItemType;
        /// <summary>
        /// Defaults are Level and Descending, the same defaults PanelSortingVM.Parameters uses. A
        /// grid built without a bundle stays empty until UpdateContent or Sort runs.
        /// </summary>
        private SortType sortType = SortType.Level;
        private OrderType orderType = OrderType.Descending;
        private List<UsrEquipment> items = new List<UsrEquipment>();

        private string _sortText = string.Empty;
        private string _strItemCount = string.Empty;

        /// <summary>
        /// Each entry is a fixed array of iconsPerRow slots. Slots past the last item stay null, so
        /// the view must skip nulls in the final row.
        /// </summary>
        public List<EquipmentIconVM[]> itemIconVMRowList = new List<EquipmentIconVM[]>();

        /// <summary>
        /// Raised after the rows were rebuilt in a new order.
        /// </summary>
        public event Action sortingOnChanged;

        public PanelEquipmentSelectVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string sortText
        {
            get { return _sortText; }
            set { SetProperty(ref _sortText, value, () => sortText); }
        }

        public string strItemCount
        {
            get { return _strItemCount; }
            set { SetProperty(ref _strItemCount, value, () => strItemCount); }
        }

        public void Sort(SortType kSortType, OrderType kOrderType)
        {
            sortType = kSortType;
            orderType = kOrderType;
            UpdateRows();
            if (sortingOnChanged != null)
            {
                sortingOnChanged();
            }
        }

        public void UpdateContent(Parameters parameters)
        {
            isSkillEquipment = parameters.isSkillEquipment;
            selectedItemId = parameters.selectedItemId;
            panelType = parameters.panelType;
            selectItemType = parameters.selectItemType;
            UpdateRows();
        }

        /// <summary>
        /// Items are the account's equipment whose thing type has the item type's name (crew, for
        /// example); kinds the account cannot hold give an empty grid.
        /// </summary>
        private void UpdateRows()
        {
            var acc = GameAccountService.GetUsrGameAccount();
            items = new List<UsrEquipment>();
            ThingType thingType;
            // The item kind is matched to a ThingType by its enum name. When no ThingType has that
            // name, TryParse fails and the list stays empty. The list also stays empty when there
            // is no account or no equipment dictionary.
            if (acc != null && acc.equipmentDict != null && Enum.TryParse(selectItemType.ToString(), out thingType))
            {
                items = acc.equipmentDict.Values.Where(e => e.thingType == thingType).ToList();
            }

            IEnumerable<UsrEquipment> sorted;
            switch (sortType)
            {
                // Every key sorts ascending here; a descending order is made afterwards by
                // reversing. Level and Cost both order by level. Any other sort type keeps the
                // dictionary's own order.
                case SortType.Rare:
                    sorted = items.OrderBy(e => e.star);
                    break;
                case SortType.TotalPower:
                    sorted = items.OrderBy(e => e.might);
                    break;
                case SortType.Level:
                case SortType.Cost:
                    sorted = items.OrderBy(e => e.level);
                    break;
                default:
                    sorted = items;
                    break;
            }
            if (orderType == OrderType.Descending)
            {
                // OrderBy keeps equal keys in input order, so Reverse also flips the order of
                // ties.
                sorted = sorted.Reverse();
            }
            items = sorted.ToList();

            itemIconVMRowList.Clear();
            // Example: 12 items give rows starting at i = 0, 5 and 10. The third row fills slots 0
            // and 1, and slots 2 to 4 stay null.
            for (int i = 0; i < items.Count; i += iconsPerRow)
            {
                var row = new EquipmentIconVM[iconsPerRow];
                for (int c = 0; c < iconsPerRow && i + c < items.Count; c++)
                {
                    row[c] = new EquipmentIconVM();
                }
                itemIconVMRowList.Add(row);
            }

            sortText = Language.Get(sortType.ToString());
            // The text has the form "label: count", for example the localized "Items" label
            // followed by ": 12".
            strItemCount = string.Format("{0}: {1}", Language.Get("Items"), items.Count);
        }
    }
}
