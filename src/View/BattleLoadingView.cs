/*
 * Shows a loading panel with one ready sprite per player, refreshed whenever the view model's
 * ready flag changes, and hides itself once ready is true.
 */
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/panel battle loading")]
	public class BattleLoadingView : UIView
	{
		[SerializeField] private UILabel labelLoading;

		[SerializeField] private UISprite[] 	spritePlayerReady;

		public BattleLoadingVM 			viewModel 				{ get { return (BattleLoadingVM) base.viewModel; } set { base.viewModel = value; } }
		
		public BattleLoadingView()
		{
			// for serialize
		}
		
		public override void BindVM(BaseVM _vm)
		{
			base.BindVM(_vm);
			
			labelLoading.text = Language.Get("Loading");

			this.Bind<BattleLoadingVM, bool>(viewModel, vm => vm.ready,  UpdateScreen);

			// Applies the current state right after binding, so the sprites match the view model
			// from the start.
			UpdateScreen();
		}

		private void UpdateScreen()
		{
			foreach (UISprite _sprite in spritePlayerReady)
				_sprite.enabled = false;

			int _iSpriteCount = 0;
			// Sprites are filled in playerLoaded's enumeration order, so playerLoaded must have no
			// more entries than spritePlayerReady has sprites, or the indexing throws.
			foreach (var kvPair in viewModel.playerLoaded)
			{
				spritePlayerReady[_iSpriteCount].enabled = kvPair.Value;
				_iSpriteCount++;
			}

			Debug.LogWarning("BattleLoading::UPdateScreen ready? " + viewModel.ready);
			if (viewModel.ready)
			{
				this.gameObject.SetActive(false);
			}
		}
	}
}
