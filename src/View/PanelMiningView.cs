/*
 * Mining log panel with two wrap grids, one for incident rows and one for gathered things. When
 * the view model replaces either list, the matching Update method resets that grid's maxIndex and
 * forces a rebuild. The grid's item callback then hands each pooled view the entry at its real
 * index. Start sets the callbacks and min indexes, then runs both updates once.
 */
using UnityEngine;
using System.Collections.Generic;
using Model;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Map/panel mining")]
    public class PanelMiningView : UIView
    {
        [SerializeField] UILabel lblTitle;
        [SerializeField] UIButton btnClose;
        [SerializeField] UIWrapContentMF wrapContentIncidents;
        [SerializeField] UIWrapContentMF wrapContentThings;
        [SerializeField] List<IncidentRowView> incidentRowViews;
        [SerializeField] List<ThingIconView> thingIconViews;

        public new PanelMiningVM viewModel { get { return (PanelMiningVM)base.viewModel; } set { base.viewModel = value; } }

        protected override void Start()
        {
            base.Start();
            Bind(lblTitle, viewModel, vm => vm.title, usekeyPopTextWhenChange: true);
            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");

            Bind(viewModel, vm => vm.incidentRows, UpdateIncidents);
            Bind(viewModel, vm => vm.thingIcons, UpdateThings);

            // minIndex stays 0; maxIndex is set only in UpdateIncidents and UpdateThings, which
            // Start calls below.
            wrapContentIncidents.onInitializeItem = UpdateIncidentsVM;
            wrapContentIncidents.minIndex = 0;

            wrapContentThings.onInitializeItem = UpdateThingsVM;
            wrapContentThings.minIndex = 0;

            UpdateIncidents();
            UpdateThings();

            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }

        void UpdateThings()
        {
            // An empty list gives maxIndex -1, so the check in UpdateThingsVM rejects every index
            // and no icon gets a view model.
            wrapContentThings.maxIndex = viewModel.thingIcons.Count - 1;
            wrapContentThings.ForceResetContent();
        }

        void UpdateThingsVM(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= wrapContentThings.minIndex && realIndex <= wrapContentThings.maxIndex)
            {
                thingIconViews[wrapIndex].ChangeVM(viewModel.thingIcons[realIndex]);
            }
        }

        void UpdateIncidents()
        {
            wrapContentIncidents.maxIndex = viewModel.incidentRows.Count - 1;
            wrapContentIncidents.ForceResetContent();
        }

        void UpdateIncidentsVM(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= wrapContentIncidents.minIndex && realIndex <= wrapContentIncidents.maxIndex)
            {
                // ChangeVM hands the pooled row the list entry itself, since the elements of
                // incidentRows are already view models.
                incidentRowViews[wrapIndex].ChangeVM(viewModel.incidentRows[realIndex]);
            }
        }

		void Update() {


		}

        
	}
}
