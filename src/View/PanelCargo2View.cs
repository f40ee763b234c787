/*
 * Lists cargo rows from a PanelCargo2VM in a wrap grid that reuses a fixed pool of ElementRowView
 * children, with a capacity label, a close button and a placeholder object shown when there are no
 * rows. Start wires the grid callback and range, and the first full refresh runs one fixed update
 * later through a coroutine; after that each itemChanged notification refreshes the grid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Farm/panel cargo2")]
    public class PanelCargo2View : UIView
    {
        [SerializeField]
        private UIButton btnClose;

        [SerializeField]
        private UIWrapContentMF grid;

        /// <summary>
        /// Pooled row views indexed by the grid's wrapIndex; separate from viewModel.elementRows,
        /// which holds the row data.
        /// </summary>
        [SerializeField]
        private List<ElementRowView> elementRows;

        [SerializeField]
        private UILabel lblCapacity;

        [SerializeField]
        private GameObject objNoRow;

        public PanelCargo2VM viewModel
        {
            get { return (PanelCargo2VM)base.viewModel; }
            set { base.viewModel = value; }
        }
        protected override void Start()
        {
            base.Start();

            Bind(btnClose, viewModel.Close);
            Bind<PanelCargo2VM, bool>(viewModel, vm => vm.itemChanged, ItemChanged);
            Bind<PanelCargo2VM, string>(lblCapacity, viewModel, vm => vm.capacity, true);
            grid.onInitializeItem = UpdateRow;
            grid.minIndex = 0;
            grid.maxIndex = viewModel.elementRows.Count - 1;

            StartCoroutine(ItemChangedAsync());
        }

        private IEnumerator ItemChangedAsync()
        {
            yield return new WaitForFixedUpdate();
            ItemChanged();
        }

        private void UpdateRow(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= grid.minIndex && realIndex <= grid.maxIndex)
            {
                elementRows[wrapIndex].viewModel.UpdateContent(viewModel.elementRows[realIndex]);
            }
        }

        /// <summary>
        /// With 0 rows the placeholder shows and maxIndex becomes -1, so UpdateRow fills nothing.
        /// </summary>
        private void ItemChanged()
        {
            objNoRow.SetActive(viewModel.elementRows.Count == 0);
            grid.minIndex = 0;
            grid.maxIndex = viewModel.elementRows.Count - 1;
            grid.ForceResetContent();
        }
    }
}
