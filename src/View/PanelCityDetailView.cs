/*
 * Shows details for a city cell: description, title, coordinate, occupier, capacity and three
 * resource slots with icons. It also has buttons for Close, Trade, View Profile, Scout, Attack and
 * Recall, each calling the matching PanelCityDetailVM method. Some buttons are shown or hidden and
 * others enabled or disabled, based on flags in the view model.
 */
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/SubMap/panel city detail")]
	public class PanelCityDetailView : UIView
	{
		[SerializeField] UILabel lblDesc = null;
		[SerializeField] UILabel lblTitle = null;
		[SerializeField] UILabel lblCoordinate = null;
		[SerializeField] UILabel lblOccupier = null;
		[SerializeField] UILabel lblCapacity = null;
		[SerializeField] UIButton bgNBtnClose = null;
		[SerializeField] UIButton btnTrade = null;
		[SerializeField] UIButton btnViewProfile = null;
		[SerializeField] UILabel lblViewProfile = null;
		[SerializeField] UIButton btnScout = null;
		[SerializeField] UILabel lblSpy = null;
		[SerializeField] UIButton btnAttack = null;
		[SerializeField] UILabel lblAttack = null;
		[SerializeField] UIButton btnRecall = null;

		[SerializeField] UISprite[] sptItems = null;
		[SerializeField] UILabel[] lblItems = null;
        [SerializeField] GameObject objOccupier = null;

		public new PanelCityDetailVM viewModel {
			get { return (PanelCityDetailVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start ()
		{
			base.Start();

            Bind(lblDesc, viewModel, vm => vm.desc, updateRegardless: true);
			Bind(lblTitle, viewModel, vm => vm.title, updateRegardless: true);
			// The resource slots use fixed indices 0 to 2, so lblItems and sptItems each need at
			// least three entries.
			Bind(lblItems[0], viewModel, vm => vm.lblResFrom, updateRegardless: true);
			Bind(lblItems[1], viewModel, vm => vm.lblResTo, updateRegardless: true);
			Bind(lblItems[2], viewModel, vm => vm.lblResTo2, updateRegardless: true);

            Bind(lblCapacity, viewModel, vm => vm.capacity, updateRegardless: true);
            Bind(lblCoordinate, viewModel, vm => vm.coordinate, updateRegardless: true);
            Bind(lblOccupier, viewModel, vm => vm.occupier, updateRegardless: true);

            Bind(sptItems[0], viewModel, vm => vm.iconResFrom);
			Bind(sptItems[1], viewModel, vm => vm.iconResTo);
            Bind(sptItems[2], viewModel, vm => vm.iconResTo2);

			Bind(bgNBtnClose, viewModel.Close);
            Bind(btnTrade, viewModel.Trade);
			Bind(btnViewProfile, viewModel.ViewProfile);
			Bind(lblViewProfile, viewModel, vm => vm.lblViewProfile, updateRegardless: true);
			Bind(btnScout, viewModel.Scout);
			Bind(lblSpy, viewModel, vm => vm.lblSpy, updateRegardless: true);
			Bind(btnAttack, viewModel.Attack);
			Bind(lblAttack, viewModel, vm => vm.lblAttack, updateRegardless: true);
			Bind(btnRecall, viewModel.Recall);
            Bind(objOccupier, viewModel, vm => vm.occupied);

            // The occupied flag both shows the occupier row above and controls the Trade button
            // through UpdateBtnTrade.
            Bind(viewModel, vm => vm.occupied, UpdateBtnTrade);
            // canBeEnemy controls Scout and Attack in different ways. Scout is hidden when it is
            // false, while Attack below stays visible but is disabled.
            Bind(btnScout.gameObject, viewModel, vm => vm.canBeEnemy);
            // Recall is shown only when the fleet at this cell is the player's own.
            Bind(btnRecall.gameObject, viewModel, vm => vm.myOwnFleet);
			BindEnable(btnAttack, viewModel, vm => vm.canBeEnemy);
			BindEnable(btnViewProfile, viewModel, vm => vm.canViewProfile);

            UpdateBtnTrade();
		}

        private void UpdateBtnTrade()
        {
            // Trading is possible only with an unoccupied city.
            btnTrade.isEnabled = !viewModel.occupied;
        }
	}
}
