/*
 * Drives the equipment menu tab, whose buttons are bound through BindWithLoading to the model's
 * Equip, Pet, Sell, Strengthening, Evolve and ClassAndSkill members. A binding on show calls
 * ShowHide, which toggles the tab object and fades the panel in. The background button is bound to
 * the static EquipmentVM.HideTab. The object survives scene loads through DontDestroyOnLoad.
 */
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
	[View("05_Prefabs/UI/Equipment/Equipment")]
	public class EquipmentView: UIView
	{
		// Equipment Tab
		[SerializeField] UIButton btnEquip;
		[SerializeField] UIButton btnPet;
		[SerializeField] UIButton btnSell;
		[SerializeField] UIButton btnStrengthening;
		[SerializeField] UIButton btnEvolve;
		[SerializeField] UIButton btnClassAndSkill;
		[SerializeField] UIButton btnDepthBg;
		[SerializeField] GameObject equipmentTab;

		UIPanelFadeIn uiPanelFadeIn;

		public new ViewModel.EquipmentVM viewModel{
			get{ return (ViewModel.EquipmentVM)base.viewModel; }
			set{ base.viewModel = value; }
		}

		void OnEnable(){}

		void OnDisable(){}

		// Use this for initialization
		override protected void Start() {
			base.Start ();

			BindWithLoading (btnEquip, viewModel.Equip);
			BindWithLoading (btnPet, viewModel.Pet);
			BindWithLoading (btnSell, viewModel.Sell);
			BindWithLoading (btnStrengthening, viewModel.Strengthening);
			BindWithLoading (btnEvolve, viewModel.Evolve);
			BindWithLoading (btnClassAndSkill, viewModel.ClassAndSkill);
			Bind (btnDepthBg, ViewModel.EquipmentVM.HideTab, "07_sfx/sfx generic click");
			this.Bind (viewModel, x => x.show, ShowHide);
			// Run once so the tab starts in whatever state show holds at Start.
			ShowHide ();
			DontDestroyOnLoad (gameObject);
		}

		static EventDelegate.Callback ank;

		void Update(){
		}

		void ShowHide(){
			if (viewModel.show) {
				// On the first show, AddFadeInToPanel attaches the fade and its UIPanelFadeIn is
				// cached. Later shows reuse the cached component and call FadeIn(0.15f) instead of
				// adding it again.
				if (uiPanelFadeIn == null) {
					AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f, null);
					equipmentTab.SetActive (true);
					uiPanelFadeIn = gameObject.GetComponent<UIPanelFadeIn>();
				} else {
					equipmentTab.SetActive (true);
					uiPanelFadeIn.FadeIn(0.15f);
				}
			} else
				equipmentTab.SetActive (false);
		}
	}
}
