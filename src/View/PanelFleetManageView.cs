/*
 * Shows fleet management in three recycled UIWrapContentMF grids for fleet entries, attribute
 * entries and crew entries, each filling its pooled row views from the view-model list at the
 * index the grid asks for. Start wires each grid's callback and range. The attribute and crew
 * lists are also bound, so a change resets their range and rebuilds the grid. The fleet grid's
 * range is set only once, from fleetEntrys.Length in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/SubMap/panel fleet manage")]
    public class PanelFleetManageView : UIView
    {
        [SerializeField]
        UIButton btnClose;

        [SerializeField]    
        UIWrapContentMF fleetGrid;

        [SerializeField]
        List<FleetEntryView> fleetEntryViewList;

        [SerializeField]    
        UIWrapContentMF attrGrid;

        [SerializeField]
        List<AttrEntryView> attrEntryViewList;

        [SerializeField]
        UIWrapContentMF crewGrid;

        [SerializeField]
        List<BtnDeployCrewView> crewEntryViewList;

        [SerializeField]
        UILabel lblCommanders;

        public PanelFleetManageVM viewModel
        {
            get { return (PanelFleetManageVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
			Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");

        	
        	fleetGrid.onInitializeItem = UpdateFleetEntry;
            fleetGrid.minIndex = 0;
            fleetGrid.maxIndex = viewModel.fleetEntrys.Length-1;

            attrGrid.onInitializeItem = UpdateAttrEntry;
            attrGrid.minIndex = 0;
            attrGrid.maxIndex = viewModel.attrEntrys.Count-1;

            crewGrid.onInitializeItem = UpdateCrewEntry;
            crewGrid.minIndex = 0;
            crewGrid.maxIndex = viewModel.crewEntrys.Count-1;

            // Bound after the initial ranges are set. Each change recomputes maxIndex from the new
            // count and forces the grid to refill.
            Bind(viewModel, vm => vm.crewEntrys, UpdateCrews);
            Bind(viewModel, vm => vm.attrEntrys, UpdateAttr);

            Bind(lblCommanders, viewModel, vm => vm.lblCommanders, true);
        }

        void UpdateAttr()
        {
            attrGrid.minIndex = 0;
            attrGrid.maxIndex = viewModel.attrEntrys.Count - 1;
            attrGrid.ForceResetContent();
        }

        void UpdateCrews()
        {
            crewGrid.minIndex = 0;
            crewGrid.maxIndex = viewModel.crewEntrys.Count - 1;
            crewGrid.ForceResetContent();
        }

        void UpdateFleetEntry(GameObject go, int wrapIndex, int realIndex)
        {
            // All three callbacks follow this pattern. wrapIndex picks the pooled view and
            // realIndex the data item, and indices outside the grid's range are skipped. An empty
            // list gives maxIndex -1, so no index passes.
            if (realIndex >= fleetGrid.minIndex && realIndex <= fleetGrid.maxIndex)
            {
                fleetEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.fleetEntrys[realIndex]);
            }
        }

        void UpdateAttrEntry(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= attrGrid.minIndex && realIndex <= attrGrid.maxIndex)
            {
                attrEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.attrEntrys[realIndex]);
            }
        }

        void UpdateCrewEntry(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= crewGrid.minIndex && realIndex <= crewGrid.maxIndex)
            {
                // crewEntryViewList needs an entry for every wrapIndex the crew grid uses.
                crewEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.crewEntrys[realIndex]);
            }
        }

    }
}
