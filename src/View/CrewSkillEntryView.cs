/*
 * Displays one crew skill: name, description, star sprite and two scrolling stat lists, one for
 * land and one for HQ. Start binds the labels and sprite, ties each stat array to its update
 * method and runs both updates once. An update sets its wrap grid's index range and row callback.
 * The grid then calls the callback with a pooled slot and a data index, and the callback copies
 * that array element into the slot's CrewStatEntryView.
 */
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Farm/crew skill entry")]
	public class CrewSkillEntryView : UIView
	{
        [SerializeField] UILabel    lblSkillName;
        [SerializeField] UILabel    lblSkillDesc;
        [SerializeField] UISprite   sptStar;

        [SerializeField] UIWrapContentMF gridLand;
        [SerializeField] CrewStatEntryView[]   landStatEntries;

        [SerializeField] UIWrapContentMF gridHq;
        [SerializeField] CrewStatEntryView[]   hqStatEntries;

		public new CrewSkillEntryVM viewModel
		{
			get { return (CrewSkillEntryVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();
			Bind (lblSkillName,	viewModel, vm => vm.skillName,	true);
			Bind (lblSkillDesc,	viewModel, vm => vm.skillDesc,	true);
			Bind (sptStar,	    viewModel, vm => vm.starSprite);

            Bind(viewModel, vm => vm.landStatEntries, UpdateLandStatEntries);
            Bind(viewModel, vm => vm.hqStatEntries, UpdateHqStatEntries);

            // HQ is updated before land, so after Start the entry's visibility follows whether the
            // land array is empty.
            UpdateHqStatEntries();
            UpdateLandStatEntries();
        }

        public void UpdateHqStatEntries()
        {
            if (viewModel.hqStatEntries.Length == 0)    viewModel.Hide();
            else                                        viewModel.Show();

            gridHq.onInitializeItem = UpdateHqRow;
            gridHq.minIndex = 0;
            // Three entries give maxIndex 2; an empty array gives -1, so no index passes
            // UpdateHqRow's range check.
            gridHq.maxIndex = viewModel.hqStatEntries.Length - 1;
            gridHq.ForceResetContent();
        }

        private void UpdateHqRow(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= gridHq.minIndex && realIndex <= gridHq.maxIndex)
            {
                // wrapIndex picks the recycled row view, while realIndex picks the data element it
                // now shows.
                hqStatEntries[wrapIndex].viewModel.UpdateContent(viewModel.hqStatEntries[realIndex]);
            }
        }

        public void UpdateLandStatEntries()
        {
            if (viewModel.landStatEntries.Length == 0)  viewModel.Hide();
            else                                        viewModel.Show();

            gridLand.onInitializeItem = UpdateLandRow;
            gridLand.minIndex = 0;
            gridLand.maxIndex = viewModel.landStatEntries.Length - 1;
            gridLand.ForceResetContent();
        }

        private void UpdateLandRow(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= gridLand.minIndex && realIndex <= gridLand.maxIndex)
            {
                // Same mapping as the HQ rows: the pooled view at wrapIndex takes the land element
                // at realIndex.
                landStatEntries[wrapIndex].viewModel.UpdateContent(viewModel.landStatEntries[realIndex]);
            }
        }
    }
}
