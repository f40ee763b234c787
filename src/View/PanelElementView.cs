/*
 * Shows the element rows of PanelElementVM in a recycled UIWrapContentMF grid, filling pooled
 * SellElementRowView rows by index. When there are no rows, objNoElement is shown instead. Start
 * sets the initial range and empty state, and each change of elementRows repeats both and rebuilds
 * the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/SubMap/panel element")]
    /// <summary>
    /// The Element Panel, of SubMapUI
    /// </summary>
    public class PanelElementView : UIView
    {

        [SerializeField]
        UIButton btnClose;

        [SerializeField]
        UIWrapContentMF grid;

        [SerializeField]
        List<SellElementRowView> sellElementViewList;

        [SerializeField]
        GameObject objNoElement;

        public PanelElementVM viewModel
        {
            get { return (PanelElementVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            this.Bind(btnClose, this.viewModel.Close, "07_sfx/sfx generic click");

            this.Bind<PanelElementVM, List<SellElementRowVM.Parameters>>(this.viewModel, vm => vm.elementRows, this.UpdateElements);

            this.grid.onInitializeItem = UpdateRows;
            this.grid.minIndex = 0;
            this.grid.maxIndex = this.viewModel.elementRows.Count - 1;
            objNoElement.SetActive(this.viewModel.elementRows.Count == 0);

        }

        void UpdateElements()
        {
            objNoElement.SetActive(this.viewModel.elementRows.Count == 0);
            // An empty list gives maxIndex -1, so the grid requests no rows.
            this.grid.maxIndex = this.viewModel.elementRows.Count - 1;

            this.grid.ForceResetContent();
        }

        void UpdateRows(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= grid.minIndex && realIndex <= grid.maxIndex)
            {
                // wrapIndex picks the reused row view and realIndex the data row. Indices outside
                // 0..Count-1 leave the row untouched.
                sellElementViewList[wrapIndex].viewModel.UpdateContent(viewModel.elementRows[realIndex]);
            }
        }
    }
}
