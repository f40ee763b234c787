/*
 * Shows details for a capital cell: labels, a scrolling list of stationed troops, a row of result
 * slots, city cell sprites and a background tinted by the selected cell. Start binds the labels
 * and callbacks, fills the result slots and the selection colours, and starts a coroutine that
 * loads the city cells one fixed update later. The troop list is a wrapping grid that reuses a
 * fixed pool of entry views. The grid asks for rows through UpdateStationedTroopEntry, which maps
 * each pooled view to a real list index. Update calls UpdateProtection at most once every
 * updateInterval seconds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/SubMap/panel capital detail")]
	public class PanelCapitalDetailView : UIView
	{
        [SerializeField] UILabel lblTitle = null;
        [SerializeField] UILabel lblCoordinate = null;
        [SerializeField] UILabel lblCellName = null;
        [SerializeField] UILabel lblCellAlliance = null;
        [SerializeField] UILabel lblUnderProtection = null;
        [SerializeField] UILabel lblDefenderTitle = null;
        [SerializeField] UIButton bgNBtnClose = null;
        [SerializeField] UIWrapContentMF gridDetail = null;
        /// <summary>
        /// A pool of entry views indexed by the grid's wrapIndex, not by troop index. It must hold
        /// at least as many views as the grid has wrap slots.
        /// </summary>
        [SerializeField] List<StationedTroopEntryView> stationedTroopEntryViewList = null;
        [SerializeField] Gamelogic.Grids2.TKGridEventTrigger eventTrigger = null;
        [SerializeField] List<CityCellUIView> cityCells = null;
        [SerializeField] GameObject objNoStationedTroops = null;
        [SerializeField] UILabel[] lblTitleResult = null;
        [SerializeField] UILabel[] lblResult = null;
        [SerializeField] UISprite[] sptIconResult = null;
        /// <summary>
        /// Indexed by selectedIndex in UpdateBgColor, so selectedIndex must stay below its length.
        /// </summary>
        [SerializeField] Color[] cellBgColors = null;
        [SerializeField] SpriteRenderer[] cellsSelected = null;
        [SerializeField] UISprite detailBg = null;

        [SerializeField] float updateInterval = 1.0f;

        /// <summary>
        /// Starts at 0, so the first Update already calls UpdateProtection.
        /// </summary>
        float timeRemainToUpdate;

		public new PanelCapitalDetailVM viewModel {
			get { return (PanelCapitalDetailVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start ()
		{
			base.Start();

            Bind(lblTitle, viewModel, vm => vm.title, updateRegardless: true);
            Bind(lblCoordinate, viewModel, vm => vm.coordinate, updateRegardless: true);
            Bind(lblDefenderTitle, viewModel, vm => vm.defenderTitle, updateRegardless: true);
            Bind(lblCellName, viewModel, vm => vm.cellName, updateRegardless: true);
			Bind(lblCellAlliance, viewModel, vm => vm.cellAlliance, updateRegardless: true);
			Bind(lblUnderProtection, viewModel, vm => vm.underProtection, updateRegardless: true);
			Bind(viewModel, vm => vm.stationedTroopEntrys, UpdateTroops);
            Bind(viewModel, vm => vm.selectedIndex, UpdateBgColor);
            Bind(bgNBtnClose, viewModel.Close);

            gridDetail.onInitializeItem = UpdateStationedTroopEntry;

			StartCoroutine(UpdateSprites());
            UpdateTroops();
            UpdateBgColor();

            int i = 0;
            // Goes over sptIconResult.Length, so lblTitleResult and lblResult need at least that
            // many entries. Slots without view-model data are set to empty. For example, with 3
            // slots and 2 titles, slot 2's title becomes an empty string.
            for (i = 0; i < sptIconResult.Length; i++)
            {
                if (viewModel.titleResult.Length > i)
                {
                    lblTitleResult[i].text = viewModel.titleResult[i];
                }
                else
                {
                    lblTitleResult[i].text = string.Empty;
                }

                if (viewModel.result.Length > i)
                {
                    lblResult[i].text = viewModel.result[i];
                }
                else
                {
                    lblResult[i].text = string.Empty;
                }

                if (viewModel.iconResult.Length > i)
                {
                    sptIconResult[i].spriteName = viewModel.iconResult[i];
                }
                else
                {
                    sptIconResult[i].spriteName = string.Empty;
                }
            }

            // Pairs colours with selection sprites only up to the shorter of the two arrays. Any
            // extra items in either array are left untouched.
            for (int j = 0; j < cellBgColors.Length && j < cellsSelected.Length; j++)
            {
                cellsSelected[j].color = cellBgColors[j];
            }
		}

        private void UpdateBgColor()
        {
            detailBg.color = cellBgColors[viewModel.selectedIndex];
		}

		private void UpdateTroops()
		{
            objNoStationedTroops.SetActive(viewModel.stationedTroopEntrys.Count == 0);

            gridDetail.minIndex = 0;
			// With no troops, maxIndex becomes -1, so the range check in UpdateStationedTroopEntry
			// rejects every index.
			gridDetail.maxIndex = viewModel.stationedTroopEntrys.Count - 1;
			gridDetail.ForceResetContent();
		}

		IEnumerator UpdateSprites()
		{
            yield return new WaitForFixedUpdate();

            // Stops at the shorter of the parameter array and the view list. Extra views keep
            // their old content.
            for (int i = 0; i < viewModel.cityCellParams.Length && i < cityCells.Count; i++)
            {
                cityCells[i].viewModel.UpdateContent(viewModel.cityCellParams[i]);
            }
		}

		private void UpdateStationedTroopEntry(GameObject go, int wrapIndex, int realIndex)
		{
            // Wrap slots outside 0 to maxIndex are skipped, because they have no troop entry to
            // show.
            bool shouldUpdate = realIndex >= gridDetail.minIndex && realIndex <= gridDetail.maxIndex;
            if (shouldUpdate)
            {
				stationedTroopEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.stationedTroopEntrys[realIndex]);
            }
        }

        public void OnTap()
        {
            // Forwards both tap positions that the grid trigger recorded to the view model.
            viewModel.OnTap(eventTrigger.TapPosition, eventTrigger.TapPositionPhy);
        }

        public void Update()
        {
            // With an interval of 1.0 and frames of 0.3 s, the timer reaches -0.2 on the fourth
            // frame. It then resets to 1.0, which drops the extra 0.2 instead of carrying it over.
            timeRemainToUpdate -= Time.deltaTime;
            if (timeRemainToUpdate <= 0.0f)
            {
                timeRemainToUpdate = updateInterval;
                viewModel.UpdateProtection();
            }
        }
    }
}
