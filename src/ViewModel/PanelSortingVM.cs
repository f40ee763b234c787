/*
 * Holds a pending sort choice for the item grid. The buttons only change the bound sortType and
 * orderType, and nothing is applied until Ok. Ok passes both values to the first open
 * PanelEquipmentSelectVM and then fades out.
 */
using Model;

namespace ViewModel
{
    /// <summary>
    /// Sort options of the equipment grid: what to sort by and in which order. Ok applies them to
    /// the open grid and closes.
    /// </summary>
    [ViewModel(typeof(View.PanelSortingView))]
    public class PanelSortingVM : BaseVM
    {
        public class Parameters
        {
            /// <summary>
            /// These defaults match the grid's own starting order, Level and Descending.
            /// </summary>
            public SortType sortType = SortType.Level;
            public OrderType orderType = OrderType.Descending;
        }

        public PanelSortingVM(VMBundle parameterBundle = null) : base(null)
        {
            var parameters = parameterBundle != null ? parameterBundle.Read<Parameters>() : new Parameters();
            sortType = parameters.sortType;
            orderType = parameters.orderType;
        }

        private SortType _sortType;
        public SortType sortType
        {
            get { return _sortType; }
            set { SetProperty(ref _sortType, value, () => sortType); }
        }

        private OrderType _orderType;
        public OrderType orderType
        {
            get { return _orderType; }
            set { SetProperty(ref _orderType, value, () => orderType); }
        }

        public void Rare() { sortType = SortType.Rare; }
        public void Level() { sortType = SortType.Level; }
        public void Cost() { sortType = SortType.Cost; }
        public void TotalPower() { sortType = SortType.TotalPower; }
        /// <summary>
        /// The grid has no ordering of its own for ObtainedTime; it keeps the account's dictionary
        /// order and reverses it when descending.
        /// </summary>
        public void ObtainedTime() { sortType = SortType.ObtainedTime; }
        public void Ascending() { orderType = OrderType.Ascending; }
        public void Descending() { orderType = OrderType.Descending; }

        public void Ok()
        {
            // With no open grid, the choice is dropped, but the panel still closes.
            var selectVm = VMManager.ResolveSingle<PanelEquipmentSelectVM>(e => !e.closed);
            if (selectVm != null)
            {
                selectVm.Sort(sortType, orderType);
            }
            FadeOutNClose();
        }
    }
}
