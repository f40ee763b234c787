/*
 * Presents selectable player icons from a PanelChangeIconVM in a wrap grid backed by a pool of
 * BtnPlayerIconView buttons, with change and close buttons bound to view-model commands. UpdateBtn
 * runs once at start and again whenever btnPlayerIcons changes, resetting the grid's range and
 * rebuilding its items.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;
using ViewModel;
using Random = UnityEngine.Random;

namespace View
{
    [View("05_Prefabs/UI/Farm/panel change icon")]
    public class PanelChangeIconView : UIView
    {
        [SerializeField]
        private UIButton btnChange;
        [SerializeField]
        private UIButton btnClose;

        [SerializeField]
        private UIWrapContentMF grid;

        [SerializeField]
        private List<BtnPlayerIconView> btnPlayerIconViewList;

        public PanelChangeIconVM viewModel
        {
            get { return (PanelChangeIconVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind(btnChange, viewModel.Change);
            Bind(btnClose, viewModel.Close);
            Bind<PanelChangeIconVM, BtnPlayerIconVM.Parameters[]>(viewModel, vm => vm.btnPlayerIcons, UpdateBtn);
            UpdateBtn();
        }

        /// <summary>
        /// An empty btnPlayerIcons gives a range of 0 to -1, so no pooled button is filled.
        /// </summary>
        private void UpdateBtn()
        {
            grid.onInitializeItem = UpdateBtnPlayerIcon;
            grid.minIndex = 0;
            grid.maxIndex = viewModel.btnPlayerIcons.Length - 1;
            grid.ForceResetContent();
        }

        /// <summary>
        /// wrapIndex picks the pooled button and realIndex the icon data; indices outside the range
        /// set in UpdateBtn are skipped.
        /// </summary>
        private void UpdateBtnPlayerIcon(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= grid.minIndex && realIndex <= grid.maxIndex)
            {
                btnPlayerIconViewList[wrapIndex].viewModel.UpdateContent(viewModel.btnPlayerIcons[realIndex]);
            }
        }

    }
}
