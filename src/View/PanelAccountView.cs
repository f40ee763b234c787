/*
 * Shows the account panel: the player id, buttons for switching account and for Facebook, Google
 * and Game Center, and markers for linked accounts. Start binds each label and marker to a field
 * of PanelAccountVM and each button to a view model action with a click or cancel sound, then
 * fades the panel in.
 */
using UnityEngine;

namespace View
{
	[View("05_Prefabs/UI/Farm/panel account")] 
	public class PanelAccountView : UIView 
	{
		[SerializeField] private UILabel lblPlayerId = default;
		[SerializeField] private UIButton btnClose = default;
		[SerializeField] private UIButton btnSwitchAccount = default;
		[SerializeField] private UIButton btnFacebook = default;
		[SerializeField] private UIButton btnGoogle = default;
		[SerializeField] private UIButton btnGameCenter = default;
		[SerializeField] private GameObject objFacebookLinked = default;
		[SerializeField] private GameObject objGameCenterLinked = default;
		[SerializeField] private GameObject objGooglePlayLinked = default;
		[SerializeField] private UILabel lblFacebookBtn = default;
		[SerializeField] private UILabel lblGoogleBtn = default;
		[SerializeField] private UILabel lblGameCenterBtn = default;
		
		public ViewModel.PanelAccountVM viewModel
		{
			get { return (ViewModel.PanelAccountVM) base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();
			Bind(lblPlayerId, viewModel, vm => vm.playerId);
			Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
			Bind(btnSwitchAccount, viewModel.SwitchAccount, "07_sfx/sfx generic click");
			
			// The Game Center button is hidden every time the panel opens, whatever the view model
			// holds; its click binding and label below are still set up.
			btnGameCenter.gameObject.SetActive(false);
			// Each linked marker is bound to a view model flag, which presumably turns it on or
			// off. Only the Google Play and Facebook markers get a binding here.
			Bind(objGooglePlayLinked, viewModel, vm => vm.gpLinked);
			Bind(objFacebookLinked, viewModel, vm => vm.fbLinked);
			Bind(btnFacebook, viewModel.Facebook, "07_sfx/sfx generic click");
			Bind(btnGoogle, viewModel.Google, "07_sfx/sfx generic click");
			Bind(btnGameCenter, viewModel.GameCenter, "07_sfx/sfx generic click");
			
			Bind(lblFacebookBtn, viewModel, vm => vm.facebookBtn);
			Bind(lblGoogleBtn, viewModel, vm => vm.googleBtn);
			Bind(lblGameCenterBtn, viewModel, vm => vm.gamecenterBtn);

			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
		}
	}
}
