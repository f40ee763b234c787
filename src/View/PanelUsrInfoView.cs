/*
 * User info panel that binds the level and name labels, the icon sprite and a close button, and
 * fills a recycling grid of text rows from the view model's textEntrys array. UpdateTextEntry is
 * called by the grid whenever a pooled TextEntryView is moved, and copies the entry at realIndex
 * into the pooled view at wrapIndex.
 */
using System.Collections.Generic;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Player/panel usr info")]
    public class PanelUsrInfoView : UIView
    {
        public ViewModel.PanelUsrInfoVM viewModel
        {
            get { return (ViewModel.PanelUsrInfoVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField] UILabel lblLv;
        [SerializeField] UILabel lblName;
        [SerializeField] UIButton btnClose;
        [SerializeField] UISprite sptIcon;
        [SerializeField] UIWrapContentMF grid;
        [SerializeField] List<TextEntryView> textEntryViewList;

        protected override void Start()
        {
            base.Start();

            Bind(lblLv, viewModel, vm => vm.lv, true);
            Bind(lblName, viewModel, vm => vm.name, true);

            Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            Bind(sptIcon, viewModel, vm => vm.icon);

            grid.onInitializeItem = new UIWrapContentMF.OnInitializeItem(UpdateTextEntry);
            grid.minIndex = 0;
            // The range is fixed from the array length at Start; an empty array gives maxIndex -1,
            // so no row receives content.
            grid.maxIndex = viewModel.textEntrys.Length - 1;
        }

        void UpdateTextEntry(GameObject go, int wrapIndex, int realIndex)
        {
            // Guards the data array so only indices between minIndex and maxIndex are read.
            bool valid = (realIndex >= grid.minIndex && realIndex <= grid.maxIndex);
            if (valid)
            {
                textEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.textEntrys[realIndex]);
            }
        }
    }
}
