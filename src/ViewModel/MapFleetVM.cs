/*
 * Holds the display state of one fleet marker on the map, built from a UsrStage record. Create
 * packs the stage into a VMBundle, and the constructor unpacks it into UpdateContent, which
 * derives the name, planet, type and position. Detail opens a mining panel for the fleet type, and
 * Dispose closes that panel before the base teardown.
 */
using Model;
using Model.Atlas;
using Model.Battle;
using System.Linq.Expressions;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(View.MapFleetView))]
    public class MapFleetVM : BaseVM
    {
        public class Parameters
        {
            public UsrStage usrStage;
        }

        /// <summary>
        /// With a null bundle no content is loaded, so every property keeps its field default until
        /// UpdateContent is called.
        /// </summary>
        public MapFleetVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string fleetName
        {
            get { return _fleetName; }
            set { SetProperty(ref _fleetName, value, () => fleetName); }
        }

        public UsrStage usrStage
        {
            get { return _usrStage; }
            set { SetProperty(ref _usrStage, value, () => usrStage); }
        }

        public string planetId
        {
            get { return _planetId; }
            set { SetProperty(ref _planetId, value, () => planetId); }
        }

        public FleetType fleetType
        {
            get { return _fleetType; }
            set { SetProperty(ref _fleetType, value, () => fleetType); }
        }

        public Vector3 pos
        {
            get { return _pos; }
            private set { SetProperty(ref _pos, value, () => pos); }
        }

        public static MapFleetVM Create(UsrStage kUsrStage)
        {
            var bundle = new VMBundle();
            var param = new Parameters() { usrStage = kUsrStage };
            bundle.Write(param);
            
            return CreateViewModel<MapFleetVM>(bundle);
        }

        /// <summary>
        /// usrStage must be non-null. planetId is assigned before the position lookup because
        /// GetPosition reads it, and both fleetType and the name come from stageType.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            usrStage = parameters.usrStage;
            fleetName = Service.FleetService.GetFleetName(usrStage.stageType);
            planetId = usrStage.planet;
            fleetType = usrStage.stageType;
            pos = Service.MapService.instance.GetPosition(planetId);
        }

        public override void Dispose()
        {
            if (panelMiningVm != null)
            {
                panelMiningVm.Close();
            }
            
            base.Dispose();
        }

        /// <summary>
        /// The created panel is kept so that Dispose can close it along with this marker.
        /// </summary>
        public void Detail()
        {
            panelMiningVm = PanelMiningVM.Create(fleetType);
        }

        private string _fleetName = "fleetName";
        private UsrStage _usrStage;
        private string _planetId = string.Empty;
        private FleetType _fleetType;
        private Vector3 _pos;

        private PanelMiningVM panelMiningVm;
    }
}
