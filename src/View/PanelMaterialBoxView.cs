/*
 * Shows a material box panel: labels for count, owned money and required money, one texture and
 * one star sprite per material slot, and material buttons that all run viewModel.MaterialCommand
 * with a click sound. A change to viewModel.material calls OnIconUpdated, which reloads every
 * slot's texture and star sprite from the view model's arrays.
 */
namespace View
{

	using ViewModel;
	
	using UnityEngine;

	[View("05_Prefabs/UI/Equipment/Panel Material Box")]
	public class PanelMaterialBoxView : UIView 
	{
		[SerializeField] UIButton[] btnMaterial;
		[SerializeField] UITexture[] texMaterial;
		[SerializeField] UISprite[] sptStar;
		[SerializeField] UILabel 				lblRequiredMoney;
		[SerializeField] UILabel 				lblMyMoney;
		[SerializeField] UILabel 				lblCount;


		public PanelMaterialBoxVM viewModel
		{
			get { return (PanelMaterialBoxVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();
			
			Bind(lblCount , viewModel , (PanelMaterialBoxVM vm) => vm.count);
			Bind(lblMyMoney , viewModel , (PanelMaterialBoxVM vm) => vm.myMoney);
			Bind(lblRequiredMoney , viewModel , (PanelMaterialBoxVM vm) => vm.requiredMoneyStr);
			// This binding takes a callback instead of a widget, so a change to material re-runs
			// OnIconUpdated.
			Bind(viewModel , (PanelMaterialBoxVM vm) => vm.material , OnIconUpdated);
			for (int i = 0; i < btnMaterial.Length; i++) 
			{
				Bind(btnMaterial[i] , viewModel.MaterialCommand , "07_sfx/sfx generic click");
			}
			

			// Fills the slots once at start; after that, the binding above triggers the refresh.
			OnIconUpdated();
			
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn , 0.15f , 0.15f);
		}
		/// <summary>
		/// Update is called every frame, if the MonoBehaviour is enabled.
		/// </summary>
		void Update()
		{

		}

		void OnIconUpdated()
		{
			for (int i = 0; i < texMaterial.Length; i++) 
			{
				// Slot i loads material[i] as a Resources path; if no asset exists at that path,
				// Resources.Load returns null and the slot shows no texture.
				texMaterial[i].mainTexture = (Texture)Resources.Load(viewModel.material[i]);
			}
			for (int i = 0; i < texMaterial.Length; i++) 
			{
				sptStar[i].spriteName = viewModel.materialStar[i];
			}		
		}
	}
}
