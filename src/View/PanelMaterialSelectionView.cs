/*
 * Shows the material selection panel. It binds the clear and confirm buttons to commands and
 * embeds the selection view from viewModel.selectVM under contentPath, sized to sptSelectionSize.
 * OnSelectedItem keeps both buttons enabled or disabled according to viewModel.enableBtn, once at
 * start and again on each onItemSelected event.
 */
namespace View
{

	using ViewModel;
	
	using UnityEngine;

	[View("05_Prefabs/UI/Equipment/Panel Material Selection")]
	public class PanelMaterialSelectionView : UIView 
	{
		[SerializeField] UIButton 				btnClear;
		[SerializeField] UIButton 				btnConfirm;
		[SerializeField] UnityEngine.Transform 	contentPath;
		[SerializeField] UISprite				sptSelectionSize;
		Transform itemSelection;


		public PanelMaterialSelectionVM viewModel
		{
			get { return (PanelMaterialSelectionVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();

			Bind(btnClear , viewModel.OnClearCommand , "07_sfx/sfx generic click");
			Bind(btnConfirm , viewModel.ConfirmCommand , "07_sfx/sfx generic click");

			itemSelection = viewModel.selectVM.view.transform;
			// Subscribing before the first direct call means every later selection also updates
			// the buttons.
			viewModel.onItemSelected += () => OnSelectedItem();
			Helpers.SetParent(itemSelection , contentPath , true,true,true,false);
			sptSelectionSize.ResetAndUpdateAnchors();
			// -130 is added to the embedded view's bottom anchor offset, while the sales panel
			// adds -170 to its own embedded view.
			itemSelection.GetComponent<PanelEquipmentSelectView>().SetClipping(-130);
			// Height is copied after ResetAndUpdateAnchors so that the value reflects the current
			// layout.
			itemSelection.GetComponent<UISprite>().height = sptSelectionSize.height;
			itemSelection.GetComponentInChildren<UIPanel>().UpdateAnchors();


			OnSelectedItem();

			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn , 0.15f , 0.15f);
		}
		/// <summary>
		/// Update is called every frame, if the MonoBehaviour is enabled.
		/// </summary>
		void Update()
		{

		}

		void OnSelectedItem()
		{
			btnClear.isEnabled = viewModel.enableBtn;
			btnConfirm.isEnabled = viewModel.enableBtn;
		}
	}
}
