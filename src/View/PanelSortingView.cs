/*
 * Lets the user choose a sort key and a sort order. Each of the eight buttons runs its own view
 * model command with a click sound. Start then sets the button toggles once from
 * viewModel.sortType and viewModel.orderType through SetButton. SetButton handles the five key
 * buttons and the two order buttons as separate groups, turning on the toggle whose value matches
 * and turning off the rest.
 */
namespace View
{

	using Model;
	using ViewModel;
	
	using UnityEngine;

	[View("05_Prefabs/UI/Equipment/Panel Sorting")]
	public class PanelSortingView : UIView 
	{
		[SerializeField] UIButton 				btnRare;
		[SerializeField] UIButton 				btnLevel;
		[SerializeField] UIButton 				btnCost;
		[SerializeField] UIButton 				btnTotalPower;
		[SerializeField] UIButton 				btnObtainedTime;
		[SerializeField] UIButton 				btnAscending;
		[SerializeField] UIButton 				btnDescending;
		[SerializeField] UIButton 				btnOk;


		public PanelSortingVM viewModel
		{
			get { return (PanelSortingVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();

			Bind(btnRare 			, viewModel.Rare 			, "07_sfx/sfx generic click");
			Bind(btnLevel 			, viewModel.Level 			, "07_sfx/sfx generic click");
			Bind(btnCost 			, viewModel.Cost 			, "07_sfx/sfx generic click");
			Bind(btnTotalPower 		, viewModel.TotalPower 		, "07_sfx/sfx generic click");
			Bind(btnObtainedTime 	, viewModel.ObtainedTime 	, "07_sfx/sfx generic click");
			Bind(btnAscending 		, viewModel.Ascending 		, "07_sfx/sfx generic click");
			Bind(btnDescending 		, viewModel.Descending 		, "07_sfx/sfx generic click");
			Bind(btnOk 				, viewModel.Ok 				, "07_sfx/sfx generic click");

			// Called only here in this class, so the toggles show the view model's sort and order
			// as they stand when the panel starts.
			SetButton(viewModel.sortType, viewModel.orderType);
		}
		/// <summary>
		/// Update is called every frame, if the MonoBehaviour is enabled.
		/// </summary>
		void Update()
		{

		}

		void SetButton(SortType _sortType, OrderType _orderType) 
		{
			Debug.Log(_sortType);
			// For example, sortType Level turns btnLevel on and Rare, Cost, TotalPower and
			// ObtainedTime off; a sortType matching none of the five leaves all five off.
			btnRare 			.GetComponent<UIToggle>().Set(_sortType == SortType.Rare ? true : false , true);
			btnLevel		.GetComponent<UIToggle>().Set(_sortType == Model.SortType.Level ? true : false , true);
			btnCost			.GetComponent<UIToggle>().Set(_sortType == Model.SortType.Cost ? true : false , true);
			btnTotalPower	.GetComponent<UIToggle>().Set(_sortType == Model.SortType.TotalPower ? true : false , true);
			btnObtainedTime	.GetComponent<UIToggle>().Set(_sortType == Model.SortType.ObtainedTime ? true : false , true);

			// The order pair is set independently of the key, so Ascending turns btnAscending on
			// and btnDescending off whatever key is chosen.
			btnAscending	.GetComponent<UIToggle>().Set(_orderType == Model.OrderType.Ascending ? true : false , true);
			btnDescending	.GetComponent<UIToggle>().Set(_orderType == Model.OrderType.Descending ? true : false , true);
		}
	}
}
