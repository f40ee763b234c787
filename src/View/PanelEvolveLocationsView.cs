/*
 * Shows a titled list of system entries in a wrapping grid. Start binds the title and description
 * labels, routes grid slots to systemEntryViewList by wrapIndex and to data by realIndex, and
 * moves the panel to local z -2000. Unlike the other panels here, it adds no fade-in.
 */
using System.Collections.Generic;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Farm/panel evolve locations")]
    public class PanelEvolveLocationsView : UIView
    {
        [SerializeField]
        private UILabel lblTitle;

        [SerializeField]
        private UILabel lblDesc;

        [SerializeField]
        private UIButton btnClose;

        [SerializeField]
        private UIWrapContentMF grid;

        [SerializeField]
        private List<SystemEntryView> systemEntryViewList;

        public ViewModel.PanelEvolveLocationsVM viewModel
        {
            get { return (ViewModel.PanelEvolveLocationsVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            Bind(lblTitle, viewModel, vm => vm.title, true);
            Bind(lblDesc, viewModel, vm => vm.desc, true);

            Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            
            grid.onInitializeItem = UpdateSystemEntry;
            grid.minIndex = 0;
            // An empty systemEntrys makes maxIndex -1, so UpdateSystemEntry fills no slot.
            grid.maxIndex = viewModel.systemEntrys.Length - 1;

            // Being set at Start, this replaces whatever local position the prefab carried.
            transform.localPosition = new Vector3(0, 0, -2000);
        }

        void UpdateSystemEntry(GameObject go, int wrapIndex, int realIndex)
        {
            // Slots asked for outside 0..maxIndex keep their previous content instead of reading
            // past systemEntrys.
            if (realIndex >= grid.minIndex && realIndex <= grid.maxIndex)
            {
                systemEntryViewList[wrapIndex].viewModel.UpdateContent(
                    viewModel.systemEntrys[realIndex]);
            }
        }
    }
}
