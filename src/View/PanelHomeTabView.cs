/*
 * Provides the home tab bar. Six buttons, each playing the shared click sound, call the matching
 * navigation command on PanelHomeTabVM, and the whole bar is shown or hidden by following the view
 * model's show flag.
 */
using UnityEngine;
using ViewModel;
namespace View
{
 	[View("05_Prefabs/UI/panel home tab")]
	public class PanelHomeTabView : UIView
	{
        public new PanelHomeTabVM viewModel
        {
            get { return (PanelHomeTabVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField]
		private UIButton						btnMain;
		[SerializeField]
		private UIButton						btnBattle;
		[SerializeField]
		private UIButton						btnEuip;
		[SerializeField]
		private UIButton						btnMenu;
		[SerializeField]
		private UIButton						btnShop;
		[SerializeField]
		private UIButton						btnSocial;

        protected override void Start()
		{
			base.Start();

			Bind(btnMain, viewModel.Main, "07_sfx/sfx generic click");
			Bind(btnBattle, viewModel.Battle, "07_sfx/sfx generic click");
			// btnEuip triggers the Equip command.
			Bind(btnEuip, viewModel.Equip, "07_sfx/sfx generic click");
			Bind(btnMenu, viewModel.Menu, "07_sfx/sfx generic click");
			Bind(btnShop, viewModel.Shop, "07_sfx/sfx generic click");
			Bind(btnSocial, viewModel.Social, "07_sfx/sfx generic click");
			this.Bind(viewModel, vm => vm.show, ShowHide);
        }

		private void Update(){
			
		}

		/// <summary>
		/// Toggles the whole GameObject, so while the bar is hidden its buttons get no input and
		/// its Update does not run.
		/// </summary>
		private void ShowHide(){
			gameObject.SetActive(viewModel.show);
		}
	}
}
