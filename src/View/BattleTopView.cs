/*
 * Shows the battle's top bar: three labels bound to view model text, pause and auto buttons that
 * call the view model with a click sound, a pause screen shown while isPaused is true, and the
 * whole bar shown or hidden by showUI.
 */
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/panel battle top")]
	public class BattleTopView : UIView
	{
		[SerializeField]
		private UILabel labelWave;
		[SerializeField]
		private UILabel labelCoin;
		[SerializeField]
		private UILabel labelReward1;
		[SerializeField]
		private UIButton btnPause;
		[SerializeField]
		private UIButton btnAuto;
		
		[SerializeField]
		private GameObject GO_PauseScreen;
		
		public BattleTopVM 		viewModel 				{ get { return (BattleTopVM) base.viewModel; } set { base.viewModel = value; } }
		
		public BattleTopView()
		{
			// for serialize
		}
		
		protected override void Start()
		{
			base.Start();
			
			this.Bind<BattleTopVM, string>(labelWave, viewModel, vm => vm.txtWave);
			this.Bind<BattleTopVM, string>(labelCoin, viewModel, vm => vm.txtCoin);
			this.Bind<BattleTopVM, string>(labelReward1, viewModel, vm => vm.txtReward1);

			this.Bind(btnPause, viewModel.TogglePause, "07_sfx/sfx generic click");
			this.Bind(btnAuto, viewModel.Auto, "07_sfx/sfx generic click");

			this.Bind<BattleTopVM, bool>(viewModel, vm => vm.isPaused, 	UpdateIsPaused);
			this.Bind<BattleTopVM, bool>(viewModel, vm => vm.showUI, 	UpdateShowUI);

			// Only showUI is applied at start; the pause screen keeps its scene state until
			// isPaused changes.
			UpdateShowUI();
		}
		
		private void UpdateIsPaused()
		{
			GO_PauseScreen.SetActive(viewModel.isPaused);
		}
		
		private void UpdateShowUI()
		{
			this.gameObject.SetActive(viewModel.showUI);
		}
	}
}
