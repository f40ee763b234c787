/*
 * Builds the equipment sales panel by binding money and selection-count labels and embedding the
 * selection view owned by viewModel.selectVM under contentPath. That view is sized to
 * sptSelectionSize and its clip area is trimmed. The sell and clear buttons follow
 * viewModel.enableBtn: OnItemSelected sets them once at start and again on each onItemSelected
 * event.
 */
namespace View
{

	using ViewModel;
	
	using UnityEngine;

	[View("05_Prefabs/UI/Equipment/Panel Equipment Sales")]
	public class PanelEquipmentSalesView : UIView 
	{
		[SerializeField] UILabel 				lblMyMoney;
		[SerializeField] UILabel 				lblGetMoney;
		[SerializeField] UILabel 				lblChoose;

		[SerializeField] UIButton				btnClear;
		[SerializeField] UIButton				btnSell;

		[SerializeField] UnityEngine.Transform 	contentPath;
		[SerializeField] UISprite				sptSelectionSize;

		Transform itemSelection;


		public PanelEquipmentSalesVM viewModel
		{
			get { return (PanelEquipmentSalesVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();

			Bind(lblMyMoney , viewModel , (PanelEquipmentSalesVM vm) => vm.myMoney);
			Bind(lblGetMoney , viewModel , (PanelEquipmentSalesVM vm) => vm.getMoney);
			Bind(lblChoose , viewModel , (PanelEquipmentSalesVM vm) => vm.choseCountStr);

			itemSelection = viewModel.selectVM.view.transform;
			
			Helpers.SetParent(itemSelection , contentPath , true,true,true,false);
			// Anchors are refreshed first so that sptSelectionSize.height is current when it is
			// copied onto the embedded view.
			sptSelectionSize.ResetAndUpdateAnchors();
			// SetClipping adds to the bottom anchor offset instead of replacing it, so running
			// Start twice on the same selection view would shift it by -340.
			itemSelection.GetComponent<PanelEquipmentSelectView>().SetClipping(-170);
			itemSelection.GetComponent<UISprite>().height = sptSelectionSize.height;
			// The inner panel's anchors are updated after the height change so that they follow
			// the new size.
			itemSelection.GetComponentInChildren<UIPanel>().UpdateAnchors();

			viewModel.onItemSelected += () => OnItemSelected();
			// Called directly so the buttons reflect enableBtn before any selection event arrives.
			OnItemSelected();
			
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn , 0.15f , 0.15f);
		}
		/// <summary>
		/// Update is called every frame, if the MonoBehaviour is enabled.
		/// </summary>
		void Update()
		{

		}

		void OnItemSelected() 
		{
			btnSell.isEnabled = viewModel.enableBtn;
			btnClear.isEnabled = viewModel.enableBtn;
		}
	}
}
