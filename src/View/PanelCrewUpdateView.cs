/*
 * Lists crew update entries in a wrapping grid. Start sets the grid's bounds from crewUpdateEntrys
 * and routes each slot to the matching view in crewUpdateEntryViewList, and the OK button calls
 * the view model's Ok.
 */
using System.Collections.Generic;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Farm/panel crew update")]
    public class PanelCrewUpdateView : UIView
    {
        [SerializeField]
        private UIButton btnOk;

        [SerializeField]
        private UIWrapContentMF gridDetail;

        [SerializeField]
        private List<CrewUpdateEntryView> crewUpdateEntryViewList;

        public ViewModel.PanelCrewUpdateVM viewModel
        {
            get { return (ViewModel.PanelCrewUpdateVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind(btnOk, viewModel.Ok, "07_sfx/sfx generic click");

            gridDetail.onInitializeItem = UpdateCrewUpdateEntry;
            gridDetail.minIndex = 0;
            gridDetail.maxIndex = viewModel.crewUpdateEntrys.Length - 1;


            AddFadeInToPanel();
        }
        void UpdateCrewUpdateEntry(GameObject go, int wrapIndex, int realIndex)
        {
            // Slots outside 0..Length-1 are left untouched. An empty crewUpdateEntrys sets
            // maxIndex to -1, so no slot is filled.
            if (realIndex >= gridDetail.minIndex && realIndex <= gridDetail.maxIndex)
            {
                // wrapIndex picks the reused view, and realIndex picks the data.
                crewUpdateEntryViewList[wrapIndex].viewModel.UpdateContent(
                    viewModel.crewUpdateEntrys[realIndex]);
            }
        }
    }
}
