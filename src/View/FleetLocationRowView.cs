/*
 * A fleet row whose four labels and planet sprite show the view model's fleet name, power,
 * location, distance and planet icon, with the Go button calling the model's Go action.
 */
using ViewModel;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Farm/fleet location row")]
    public class FleetLocationRowView : UIView
    {
        public FleetLocationRowVM viewModel { get { return (FleetLocationRowVM)base.viewModel; } set { base.viewModel = value; } }

        [SerializeField] UILabel lblFleetName;
        [SerializeField] UILabel lblPower;
        [SerializeField] UILabel lblLocation;
        [SerializeField] UILabel lblDistance;
        [SerializeField] UIButton btnGo;
        [SerializeField] UISprite sptPlanet;

        protected override void Start()
        {
            base.Start();

            this.Bind<FleetLocationRowVM, string>(lblFleetName, viewModel, vm => vm.fleetName);
            this.Bind<FleetLocationRowVM, string>(lblPower, viewModel, vm => vm.power);
            this.Bind<FleetLocationRowVM, string>(lblLocation, viewModel, vm => vm.location);
            this.Bind<FleetLocationRowVM, string>(lblDistance, viewModel, vm => vm.distance);
            Bind(btnGo, viewModel.Go);
            this.Bind<FleetLocationRowVM, string>(sptPlanet, viewModel, vm => vm.planetIcon);
        }
    }
}
