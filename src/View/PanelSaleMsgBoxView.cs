/*
 * Shows a sale confirmation box with cancel and confirm commands, a label bound to getMoney, and
 * one texture and star sprite per material slot. A change to viewModel.material calls
 * OnIconUpdated, which reloads every slot from the view model's material and materialStar arrays.
 * Start also calls it once so that the slots are filled before any change.
 */
namespace View
{

	using ViewModel;
	
	using UnityEngine;

	[View("05_Prefabs/UI/Equipment/Panel Sale Msg Box")]
	public class PanelSaleMsgBoxView : UIView 
	{
		[SerializeField] UITexture[] texMaterial;
		[SerializeField] UISprite[] sptStar;
		[SerializeField] UIButton 				btnCancel;
		[SerializeField] UIButton 				btnConfirm;
		[SerializeField] UILabel 				lblGetMoney;


		public PanelSaleMsgBoxVM viewModel
		{
			get { return (PanelSaleMsgBoxVM)base.viewModel; }
			set { base.viewModel = value; }
		}
		protected override void Start()
		{
			base.Start();

			Bind(btnCancel , viewModel.Cancel , "07_sfx/sfx generic click");
			Bind(btnConfirm , viewModel.Confirm , "07_sfx/sfx generic click");
			Bind(lblGetMoney , viewModel , (PanelSaleMsgBoxVM vm) => vm.getMoney);
			Bind(viewModel , (PanelSaleMsgBoxVM vm) => vm.material , OnIconUpdated);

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
				// Each entry of material is used as a Resources path; a path with no asset leaves
				// that slot's texture null.
				texMaterial[i].mainTexture = (Texture)Resources.Load(viewModel.material[i]);
			}
			for (int i = 0; i < texMaterial.Length; i++) 
			{
				// Star sprites are chosen by name, taken from materialStar at the same slot index.
				sptStar[i].spriteName = viewModel.materialStar[i];
			}		
		}
	}
}
