/*
 * Lets the player pick how long a mining or scouting fleet is sent out, shows the energy that
 * duration costs, and sends the deployment request. Create passes the fleet type in a bundle,
 * which the constructor reads back after loading the game config. Changing val refreshes the time
 * text and the button label. Deploy either opens a refill-energy popup when the account is short
 * or asks the fleet service to start the stage. Its callback closes the fleet panels on success,
 * offers a retry on failure, and reports the result to AutoPlayVM either way.
 */
using UnityEngine;
using Model;
using Model.Game;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelConfirmDeployView))]
    public class PanelConfirmDeployVM : BaseVM
    {
        #region Viewmodel variables
        private string _title = "title";
        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => this.title); }
        }

        private string _time = "time";
        public string time
        {
            get { return _time; }
            set { SetProperty(ref _time, value, () => this.time); }
        }

        private int _val = 4;
        public int val
        {
            get { return _val; }
            // Setting val also recomputes time and deployBtnText, so the chosen value and its
            // labels stay in step.
            set { SetProperty(ref _val, value, () => this.val); UpdateTime(); }
        }

        /// <summary>
        /// Range values exposed to the view, defaulting to 1 and 8 around the default val of 4.
        /// </summary>
        private int _min = 1;
        public int min
        {
            get { return _min; }
            set { SetProperty(ref _min, value, () => this.min); }
        }

        private int _max = 8;
        public int max
        {
            get { return _max; }
            set { SetProperty(ref _max, value, () => this.max); }
        }

        private string _deployBtnText = "Deploy";
        public string deployBtnText
        {
            get { return _deployBtnText; }
            set { SetProperty(ref _deployBtnText, value, () => this.deployBtnText); }
        }
        #endregion

        Model.FleetType fleetType;

        CfgGame cfgGame;

        /// <summary>
        /// Refill popup opened from Deploy, held so that Dispose can close it.
        /// </summary>
        BaseVM popupVm;

        #region Constructors
        public PanelConfirmDeployVM( VMBundle parameterBundle = null ) : base( null )
        {
            // The game config with key "1" supplies energyPerMiningHour and is loaded before the
            // parameters, so later cost calculations can use it.
            this.cfgGame = RepositoryDao<CfgGame>.Get("1");

            // Read ViewModel Constructor Parameters
            if ( parameterBundle != null )
            {
                UpdateContent( parameterBundle.Read<Parameters>() );
            }
        }
        #endregion

        #region Dispose
        public override void Dispose()
        {
            if (popupVm != null)
            {
                popupVm.Close();
                popupVm = null;
            }


            base.Dispose();
        }
        #endregion

        #region UI callbacks
        public void Deploy()
        {
            // The cost scales linearly with val, e.g. 5 energy per hour times a val of 4 costs 20.
            var total = cfgGame.energyPerMiningHour * val;

            var acc = Service.GameAccountService.GetUsrGameAccount();
            if (acc.energy < total)
            {
                // Not enough energy
                // Open popup to refill energy
                var parameters = new VMBundle();
                var param = new PanelUseConsumableVM.Parameters()
                {
                    thingType = Model.ThingType.RefillEnergy,
                };
                parameters.Write( param );
                // Deploy stops here without sending anything; it must be called again after a
                // refill.
                popupVm = BaseVM.CreateViewModel< PanelUseConsumableVM >(parameters);
                return;
            }

            var fleetName = Language.Get( Service.FleetService.GetFleetName(fleetType) );

            // The duration is sent as val * 60, e.g. a val of 4 sends 240, and the result arrives
            // in UpdateStageCallback.
            Service.FleetService.UpdateUsrStage(fleetType.ToString(), val * 60, fleetName, true, UpdateStageCallback);
        }
        #endregion

        #region Private functions
        void UpdateTime()
        {
            time = Helpers.FormatTime(val * 60);

            var totalEnergy = cfgGame.energyPerMiningHour * val;

            deployBtnText = string.Format("{0} ({1} {2})", Language.Get("Deploy"), totalEnergy, Language.Get("AP"));
        }

        void UpdateStageCallback(bool status)
        {
            if (status)
            {
                // On success, the fleet panels that led here are closed along with this one, each
                // only if it is still open.
                var fleetVm = VMManager.ResolveSingle<PanelFleetVM>(e=>!e.closed);
                if ( fleetVm != null )
                {
                    fleetVm.Close();
                }

                var fleetSetupVm = VMManager.ResolveSingle<PanelFleetSetupVM>(e=>!e.closed);
                if ( fleetSetupVm != null )
                {
                    fleetSetupVm.Close();
                }

                Close();
            }
            else
            {
                // Retry reruns Deploy with the same val, which checks energy again before
                // resending.
                MessageVM.CreateMessage("Error", Service.FleetService.status, "Retry", (Deploy), true, "Cancel", null, false, true);
            }

            // AutoPlayVM is told the outcome for both success and failure.
            BaseVM.Instance<AutoPlayVM>(true).MiningCallback(status);
        }
        #endregion

        #region Other functions
        public static PanelConfirmDeployVM Create( Model.FleetType kFleetType )
        {
            var parameterBundle = new VMBundle();

            var param = new Parameters()
            {
                fleetType = kFleetType,
            };
            parameterBundle.Write( param );

            var result = BaseVM.CreateViewModel< PanelConfirmDeployVM >( parameterBundle );
            return result;
        }

        public void UpdateContent( Parameters parameters )
        {
            fleetType = parameters.fleetType;
            // Other fleet types keep the current title, which defaults to placeholder text.
            if (fleetType == Model.FleetType.Mining1 || fleetType == Model.FleetType.Mining2)
            {
                title = "Choose a duration to mine";
            }
            else if (fleetType == Model.FleetType.Explore1 || fleetType == Model.FleetType.Explore2)
            {
                title = "Choose a duration to scout";
            }
        }
        #endregion

        public class Parameters
        {
            public Model.FleetType fleetType;
        }
    }
}
