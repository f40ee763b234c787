/*
 * Drives a popup for turning a player's owned ships of one character class into other ships by
 * spending a consumable, money and three resources. UpdateContent fetches the game account, builds
 * one button entry per configured ship of the class, and binds account balances so the "add"
 * buttons reappear whenever a balance falls below the current cost. Choosing a ship in
 * SelectCfgShip finds its recipe, sets the count to as many as the owned consumable allows, and
 * UpdateData scales every cost by that count into numbers and colour-tagged labels. Build sends
 * the recipe and count to ShipService and refreshes on success.
 */
using System.Collections.Generic;
using System.Linq;

using Humanizer;
using UnityEngine;
using Model;
using Model.Item;
using Model.Game;
using Service;

namespace ViewModel
{
	[ViewModelAttribute (typeof(View.PanelTransformTroopView))]
	public class PanelTransformTroopVM : MainTopPopupVM{
		#region properties
		/// <summary>
		/// One entry per eligible ship config; LoadChildrenVm refills this list in place rather
		/// than assigning a new one.
		/// </summary>
		List<CreateTroopButtonVM.Parameters> _createTroopButtons = new List<CreateTroopButtonVM.Parameters>();
		public List<CreateTroopButtonVM.Parameters> createTroopButtons{
			get { return _createTroopButtons; }
			set { this.SetProperty(ref _createTroopButtons, value, () => createTroopButtons); }
		}

		string _troopAmount = "troopAmount";
		public string troopAmount {
			get {
				return _troopAmount;
			}
			set {
				this.SetProperty (ref _troopAmount, value, () => troopAmount);
			}
		}

		string _thingAmount = "rubyAmount";
		public string thingAmount {
			get {
				return _thingAmount;
			}
			set {
				this.SetProperty (ref _thingAmount, value, () => thingAmount);
			}
		}

		string _money = "money";
		public string money {
			get {
				return _money;
			}
			set {
				this.SetProperty (ref _money, value, () => money);
			}
		}

		string _res1 = "res1";
		public string res1 {
			get {
				return _res1;
			}
			set {
				this.SetProperty (ref _res1, value, () => res1);
			}
		}

		string _res2 = "res2";
		public string res2 {
			get {
				return _res2;
			}
			set {
				this.SetProperty (ref _res2, value, () => res2);
			}
		}

		string _res3 = "res3";
		public string res3 {
			get {
				return _res3;
			}
			set {
				this.SetProperty (ref _res3, value, () => res3);
			}
		}

		string _troopIcon = "troopIcon";
		public string troopIcon {
			get {
				return _troopIcon;
			}
			set {
				this.SetProperty (ref _troopIcon, value, () => troopIcon);
			}
		}

		string _thingIcon = "troopIcon";
		public string thingIcon {
			get {
				return _thingIcon;
			}
			set {
				this.SetProperty (ref _thingIcon, value, () => thingIcon);
			}
		}

		CharacterClass _characterClass;
		public CharacterClass characterClass {
			get { return _characterClass; }
			set { this.SetProperty(ref _characterClass, value, () => characterClass); }
		}

		string _cfgShipIdSelected = string.Empty;
		public string cfgShipIdSelected {
			get { return _cfgShipIdSelected; }
			set { this.SetProperty(ref _cfgShipIdSelected, value, () => cfgShipIdSelected); }
		}

		bool _highlightCreateBtn = false;
		public bool highlightCreateBtn {
			get { return _highlightCreateBtn; }
			private set { this.SetProperty(ref _highlightCreateBtn, value, () => highlightCreateBtn); }
		}

		bool _displayDetail;
		public bool displayDetail {
			get { return _displayDetail; }
			set { this.SetProperty(ref _displayDetail, value, () => displayDetail); }
		}

		int _val = 0;
		public int val{
			get { return _val; }
			// After storing the value, UpdateData always runs, so costs, labels and buildEnabled
			// follow every change to the transform count.
			set { 
				this.SetProperty(ref _val, value, () => val);
				UpdateData ();
			}
		}

		int _max = 1;
		public int max{
			get { return _max; }
			set { this.SetProperty(ref _max, value, () => max); }
		}

		int _iMoney = 0;
		public int iMoney {
			get {
				return _iMoney;
			}
			set {
				this.SetProperty (ref _iMoney, value, () => iMoney);
			}
		}

		int _iRes1 = 0;
		public int iRes1 {
			get {
				return _iRes1;
			}
			set {
				this.SetProperty (ref _iRes1, value, () => iRes1);
			}
		}

		int _iRes2 = 0;
		public int iRes2 {
			get {
				return _iRes2;
			}
			set {
				this.SetProperty (ref _iRes2, value, () => iRes2);
			}
		}

		int _iRes3 = 0;
		public int iRes3 {
			get {
				return _iRes3;
			}
			set {
				this.SetProperty (ref _iRes3, value, () => iRes3);
			}
		}

		int _iThing = 0;
		public int iThing {
			get {
				return _iThing;
			}
			set {
				this.SetProperty (ref _iThing, value, () => iThing);
			}
		}

		int _iMyThing = 0;
		public int iMyThing {
			get {
				return _iMyThing;
			}
			set {
				this.SetProperty (ref _iMyThing, value, () => iMyThing);
			}
		}

		int _iTroopMax = 0;
		public int iTroopMax {
			get {
				return _iTroopMax;
			}
			set {
				this.SetProperty (ref _iTroopMax, value, () => iTroopMax);
			}
		}

		bool _displayMoneyBtn = false;
		public bool displayMoneyBtn {
			get {
				return _displayMoneyBtn;
			}
			set {
				this.SetProperty (ref _displayMoneyBtn, value, () => displayMoneyBtn);
			}
		}

		bool _displayRes1Btn = false;
		public bool displayRes1Btn {
			get {
				return _displayRes1Btn;
			}
			set {
				this.SetProperty (ref _displayRes1Btn, value, () => displayRes1Btn);
			}
		}

		bool _displayRes2Btn = false;
		public bool displayRes2Btn {
			get {
				return _displayRes2Btn;
			}
			set {
				this.SetProperty (ref _displayRes2Btn, value, () => displayRes2Btn);
			}
		}

		bool _displayRes3Btn = false;
		public bool displayRes3Btn {
			get {
				return _displayRes3Btn;
			}
			set {
				this.SetProperty (ref _displayRes3Btn, value, () => displayRes3Btn);
			}
		}

		bool _buildEnabled = false;
		public bool buildEnabled {
			get {
				return _buildEnabled;
			}
			set {
				this.SetProperty (ref _buildEnabled, value, () => buildEnabled);
			}
		}

		TipVM.Parameters _tipParam = new TipVM.Parameters{
			tip = "troop transformation tips"
		};
		public TipVM.Parameters tipParam{
			get{ return _tipParam; }
			set {
				this.SetProperty (ref _tipParam, value, () => tipParam);
			}
		}

		bool _showTip = false;
		public bool showTip{
			get { return _showTip; }
			set {
				this.SetProperty (ref _showTip, value, () => showTip);
			}
		}

		/// <summary>
		/// Holds the last consumable popup opened by an Add method; each call overwrites it, so
		/// Dispose closes only the most recent one.
		/// </summary>
		BaseVM popupVm;
		/// <summary>
		/// Recipe whose product is the selected ship; itemList[0] is the ship consumed and
		/// itemList[1] the consumable spent.
		/// </summary>
		CfgRecipe recipe;
		UsrGameAccount acc;
		/// <summary>
		/// Consumable units needed per single transform, taken from itemList[1].count; zero when
		/// the player owns none of the source ship.
		/// </summary>
		int iThingPerShip;

		#endregion

		/// <summary>
		/// With no bundle nothing is loaded and acc stays unset, so UpdateContent must run before
		/// any balance check.
		/// </summary>
		public PanelTransformTroopVM(VMBundle parameterBundle = null){
			if (parameterBundle != null) {
				UpdateContent (parameterBundle.Read<PanelTransformTroopVM.Parameters>());
			}
		}

		public void Info(){
			// Raises a change notification for showTip without changing its value, letting the
			// view react to the request.
			this.OnPropertyChanged(() => showTip);
		}

		public void Cancel(){
		}

		/// <summary>
		/// Build troop.
		/// </summary>
		public void Build(){
			// Does nothing until a ship with a matching recipe has been selected.
			if (recipe != null) {
				ShipService.Transform(recipe.repoId, val, BuildCallback);
			}
		}
		void BuildCallback(bool ok){
			// On failure the service's status text is shown in a message box; on success the costs
			// and owned amounts are recomputed.
			if (!ok) {
				MessageVM.CreateMessage("Error", ShipService.status, "OK");
			} else {
				UpdateData ();
			}
		}
			
		/// <summary>
		/// Opens a consumable-use popup filtered to money; AddRes1 to AddRes3 do the same for each
		/// resource type.
		/// </summary>
		public void AddMoney(){
			VMBundle bundle = new VMBundle();
			PanelUseConsumableVM.Parameters parameters = new PanelUseConsumableVM.Parameters{
				thingType = ThingType.Money
			};
			bundle.Write<PanelUseConsumableVM.Parameters>(parameters);
			popupVm = BaseVM.CreateViewModel<PanelUseConsumableVM> (bundle);
		}

		public void AddRes1(){
			VMBundle bundle = new VMBundle();
			PanelUseConsumableVM.Parameters parameters = new PanelUseConsumableVM.Parameters{
				thingType = ThingType.Resource1
			};
			bundle.Write<PanelUseConsumableVM.Parameters>(parameters);
			popupVm = BaseVM.CreateViewModel<PanelUseConsumableVM> (bundle);
		}

		public void AddRes2(){
			VMBundle bundle = new VMBundle();
			PanelUseConsumableVM.Parameters parameters = new PanelUseConsumableVM.Parameters{
				thingType = ThingType.Resource2
			};
			bundle.Write<PanelUseConsumableVM.Parameters>(parameters);
			popupVm = BaseVM.CreateViewModel<PanelUseConsumableVM> (bundle);
		}

		public void AddRes3(){
			VMBundle bundle = new VMBundle();
			PanelUseConsumableVM.Parameters parameters = new PanelUseConsumableVM.Parameters{
				thingType = ThingType.Resource3
			};
			bundle.Write<PanelUseConsumableVM.Parameters>(parameters);
			popupVm = BaseVM.CreateViewModel<PanelUseConsumableVM> (bundle);
		}

		/// <summary>
		/// Packs the class into a bundle so the constructor reaches UpdateContent through the
		/// bundle path.
		/// </summary>
		public static PanelTransformTroopVM Create(CharacterClass characterClass)
		{
			VMBundle bundle = new VMBundle();
			PanelTransformTroopVM.Parameters parameters = new PanelTransformTroopVM.Parameters {
				characterClass = characterClass
			};
			bundle.Write<PanelTransformTroopVM.Parameters>(parameters);
			return BaseVM.CreateViewModel<PanelTransformTroopVM> (bundle);
		}

		public void UpdateContent(Parameters parameters){
			// The account must be fetched before LoadChildrenVm, which reads its ship dictionary.
			acc = GameAccountService.GetUsrGameAccount ();
			characterClass = parameters.characterClass;
			LoadChildrenVm();
			this.Bind(acc, g => g.money, UpdateMoney);
			this.Bind(acc, g => g.resource1, UpdateResource1);
			this.Bind(acc, g => g.resource2, UpdateResource2);
			this.Bind(acc, g => g.resource3, UpdateResource3);
			// When the owned ships change, the current selection is rerun so stack limits and the
			// count reflect the new inventory.
			this.Bind(acc, g => g.shipDict, ()=>{
				SelectCfgShip(cfgShipIdSelected);
			});

			// Sets the shortfall flags immediately, using whatever costs are current, instead of
			// waiting for the first balance change.
			UpdateMoney();
			UpdateResource1();
			UpdateResource2();
			UpdateResource3();
		}

		void LoadChildrenVm(){
			createTroopButtons.Clear ();
			// Only ships of this class with a star rating above zero are offered, sorted by
			// repository id.
			var list = RepositoryDao<CfgShip>.GetAll().Values.Where(e=>e.classType == characterClass && e.star > 0).OrderBy(e => e.repoId);
			foreach (var shipConfig in list) {
				// Null when the player owns none of this ship; the button still appears.
				UsrShip shipItem = acc.shipDict.GetValueOrDefault (shipConfig.repoId);
				var child = new CreateTroopButtonVM.Parameters {
					cfgShip = shipConfig,
					createTroopVm = null,
					transformTroopVm = this,
					usrShip = shipItem,
					highlight = false,
				};
				createTroopButtons.Add (child);
			}
		}

		public void SelectCfgShip(string cfgShipId){
			cfgShipIdSelected = cfgShipId;
			highlightCreateBtn = false;
			// An empty id means nothing is selected and only hides the detail section.
			if (cfgShipId != string.Empty) {
				UpdateData ();
				// The first UpdateData fills iThingPerShip and the owned count; then the count is
				// set by integer division, e.g. 25 owned at 10 per ship gives 2, and that
				// assignment reruns UpdateData with the new count.
				if (iThingPerShip > 0) {
					val = (int)(_iMyThing / iThingPerShip);
				} else {
					val = 0;
				}
				buildEnabled = val > 0;
				// If the detail section is already open, a notification is raised anyway so the
				// view redraws for the newly chosen ship.
				if (!displayDetail) {
					displayDetail = true;
				} else {
					OnPropertyChanged (() => displayDetail);
				}
			} else {
				displayDetail = false;
			}
		}

		void UpdateData(){
			// When the selected id has no ship config, nothing is recomputed and previous values
			// stay.
			CfgShip shipConfig = RepositoryDao<CfgShip>.Get (cfgShipIdSelected);
			if (shipConfig != null) {
				// No matching recipe yields a default pair whose Value is null, which skips the
				// rest.
				recipe = RepositoryDao<CfgRecipe>.GetAll (
					).Where (
					e => e.Value.cfgThingId == cfgShipIdSelected
					).FirstOrDefault ().Value;
				if (recipe != null) {
					// Assumes the recipe lists at least two items.
					troopIcon = RepositoryDao<CfgShip>.Get(recipe.itemList[0].cfgThingId).icon;
					thingIcon = RepositoryDao<CfgThing>.Get(recipe.itemList[1].cfgThingId).icon;
					UsrShip shipItem = ShipService.GetUsrShip (recipe.itemList[0].cfgThingId);
					// If the player has none of the source ship, all costs and limits drop to
					// zero.
					if (shipItem != null) {
						max = shipItem.stack;

						// Each cost scales with the count and is truncated to int, e.g. 150 money
						// per ship with val 3 gives 450.
						iMoney = (int)(recipe.money * val);
						iRes1 = (int)(recipe.resource1 * val);
						iRes2 = (int)(recipe.resource2 * val);
						iRes3 = (int)(recipe.resource3 * val);
						iThing = recipe.itemList[1].count * val;
						iThingPerShip = recipe.itemList[1].count;
						iTroopMax = shipItem.stack;
					} else { // no existe
						max = 0;

						iMoney = 0;
						iRes1 = 0;
						iRes2 = 0;
						iRes3 = 0;
						iThing = 0;
						iThingPerShip = 0;
						iTroopMax = 0;
					}
					money = iMoney.ToMetric ();
					res1 = iRes1.ToMetric ();
					res2 = iRes2.ToMetric ();
					res3 = iRes3.ToMetric ();

					// Consumables the player does not hold count as 0.
					_iMyThing = acc.consumableDict.GetValueOrDefault (recipe.itemList [1].cfgThingId, 0);
					string tc = "[00ff00]";
					// Green when enough is owned, red otherwise; the shown amount is capped at the
					// need, e.g. 15 owned of 20 needed gives "[ff0000]15[-]/20".
					if (_iMyThing < iThing) {
						tc = "[ff0000]";
					}
					thingAmount = string.Format("{0}{1}[-]/{2}", tc, Mathf.Min(_iMyThing, iThing).ToMetric(), iThing.ToMetric ());
					tc = "[00ff00]";
					// Turns red when the requested count exceeds the owned stack of the source
					// ship.
					if (val > iTroopMax) {
						tc = "[ff0000]";
					}
					troopAmount = string.Format ("{0}{1}[-]/{2}", tc, val.ToMetric (), iTroopMax.ToMetric ());

					buildEnabled = val > 0;
					UpdateMoney();
					UpdateResource1();
					UpdateResource2();
					UpdateResource3();
				}
			}
		}
			
		void UpdateMoney(){
			// True when the balance is below the cost, which shows the button for adding money.
			displayMoneyBtn = acc.money < iMoney;
		}

		void UpdateResource1(){
			displayRes1Btn = acc.resource1 < iRes1;
		}

		void UpdateResource2(){
			displayRes2Btn = acc.resource2 < iRes2;
		}

		void UpdateResource3(){
			displayRes3Btn = acc.resource3 < iRes3;
		}

		public override void Dispose ()
		{
			// Closes any consumable popup this panel opened before releasing itself.
			if (popupVm != null) {
				popupVm.Close ();
			}
			base.Dispose ();
		}

		/// <summary>
		/// Bundle payload naming the character class whose ships the panel lists.
		/// </summary>
		public class Parameters{
			public CharacterClass characterClass;
		}
	}
}
