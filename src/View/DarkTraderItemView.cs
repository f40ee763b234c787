/*
 * Shows one dark trader offer: its price, a reward icon, a buy button and a "bought" marker.
 * Currency and gem icons are shown or hidden by the isCurrency and isGem flags. The buy button
 * calls DarkTraderItemVM.Buy, and the bought flag both shows the marker and disables the button.
 */
using System.Collections;
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/SubMap/dark trader item")]
	public class DarkTraderItemView : UIView
	{
        [SerializeField] UILabel lblRubyAmount = null;
        [SerializeField] RewardItemIconView rewardItemIconView = null;
        [SerializeField] GameObject objBought = null;
        [SerializeField] UIButton btnBuy = null;
        [SerializeField] GameObject objCurrencyIcon = null;
        [SerializeField] GameObject objGemIcon = null;

		public new DarkTraderItemVM viewModel {
			get { return (DarkTraderItemVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start ()
		{
			base.Start();

            Bind(lblRubyAmount, viewModel, vm => vm.rubyAmount, updateRegardless: true);
            Bind(viewModel, vm => vm.rewardItemIcon, UpdateIcon);
			Bind(btnBuy, viewModel.Buy);
            Bind(objBought, viewModel, vm => vm.bought);
            Bind(objCurrencyIcon, viewModel, vm => vm.isCurrency);
            Bind(objGemIcon, viewModel, vm => vm.isGem);

            // bought drives two things, the marker's visibility above and the button's enabled
            // state here. UpdateBought also runs once right away so the button starts in the
            // correct state.
            Bind(viewModel, vm => vm.bought, UpdateBought);
			UpdateBought();

			StartCoroutine(UpdateRewardItem());
		}

        private IEnumerator UpdateRewardItem()
        {
            yield return new WaitForFixedUpdate();
        }

		private void UpdateBought()
		{
			// A bought item can't be bought again, because the button stays disabled while bought
			// is true.
			btnBuy.isEnabled = !viewModel.bought;
		}

		private void UpdateIcon()
        {
            // The reward icon is not bound directly. Its data is pushed into the child icon view's
            // own view model each time rewardItemIcon changes.
            rewardItemIconView.viewModel.UpdateContent(viewModel.rewardItemIcon);
        }
	}
}
