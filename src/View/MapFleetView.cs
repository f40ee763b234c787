/*
 * Places a fleet marker on the map and binds its name label and detail button. GalaxyMapView calls
 * SetLocalPosition after it moves the marker under the map root.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Map/map fleet")]
    public class MapFleetView : BaseView
    {
        #region SerializedFields

        [SerializeField] private UILabel lblFleetName;
        [SerializeField] private UIButton btnDetail;
        /// <summary>
        /// Corner offsets, one for each fleet type, so up to four fleets at one position don't
        /// overlap. The inspector can override them, but the array must keep at least four entries,
        /// since SetLocalPosition indexes up to 3.
        /// </summary>
        [SerializeField] private Vector3[] offset = new Vector3[] {
            new Vector3(-60,  60, 0),
            new Vector3( 60,  60, 0),
            new Vector3(-60, -60, 0),
            new Vector3( 60, -60, 0)
        };

        #endregion

        #region Properties

        public MapFleetVM viewModel
        {
            get { return (MapFleetVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion

        #region Unity Methods

        protected override void Start()
        {
            base.Start();

            Bind (lblFleetName, viewModel, x => x.fleetName, true);
            Bind (btnDetail, viewModel.Detail, "07_sfx/sfx generic click");
        }

        /// <summary>
        /// Adds the offset for the fleet type to pos. For example, pos (100, 200, 0) with Mining2
        /// gives (160, 260, 0). Explore2 and any type not listed use the fourth offset.
        /// </summary>
        public void SetLocalPosition()
        {
            switch(viewModel.fleetType)
            {
            case Model.FleetType.Mining1:
                transform.localPosition = viewModel.pos + offset [0];
                break;
            case Model.FleetType.Mining2:
                transform.localPosition = viewModel.pos + offset [1];
                break;
            case Model.FleetType.Explore1:
                transform.localPosition = viewModel.pos + offset [2];
                break;
            case Model.FleetType.Explore2:
            default:
                transform.localPosition = viewModel.pos + offset [3];
                break;
            }
        }
        #endregion
    }
}
