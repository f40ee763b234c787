/*
 * Shows the smuggling panel for the player's current planet. The constructor reads the account and
 * planet config once to fill the display strings, energy cost and reward icons, then binds to
 * cfgSmugglingId so that any change to it closes the panel. Go checks for an active run, low
 * energy and empty cargo before asking MapService to smuggle. SmuggleCallback passes the result to
 * AutoPlayVM and closes on success, and any popup Go opened is closed with the panel.
 */
using System.Linq.Expressions;

namespace ViewModel
{
	using View;
	using Model;
	using System;
	using UnityEngine;
	using Model.Game;
	using Model.Atlas;
	using Model.Item;
	using Stores;
	using Humanizer;

	[ViewModel(typeof(PanelSmugglingView))]
	public class PanelSmugglingVM : MainTopPopupVM {
		public class Parameters {

		}

		private ThingIconVM.Parameters[] _thingIcons;
		public ThingIconVM.Parameters[] thingIcons {
			get { return _thingIcons; }
			set { SetProperty(ref _thingIcons, value, () => thingIcons); }
		}

		private string _mission="mission";
		public string mission {
			get { return _mission; }
			set { SetProperty(ref _mission, value, () => mission); }
		}

		private string _cashPerCargo = "content";
		public string cashPerCargo {
			get { return _cashPerCargo; }
			set { SetProperty(ref _cashPerCargo, value, () => cashPerCargo); }
		}

		private string _estimatedTime="estimatedTime";
		public string estimatedTime {
			get { return _estimatedTime; }
			set { SetProperty(ref _estimatedTime, value, () => estimatedTime); }
		}

		private string _score="score";
		public string score {
			get { return _score; }
			set { SetProperty(ref _score, value, () => score); }
		}

		private string _cash="cash";
		public string cash {
			get { return _cash; }
			set { SetProperty(ref _cash, value, () => cash); }
		}

		private string _gem="gem";
		public string gem {
			get { return _gem; }
			set { SetProperty(ref _gem, value, () => gem); }
		}

		private string _ap=string.Empty;
		public string ap {
			get { return _ap; }
			set { SetProperty(ref _ap, value, () => ap); }
		}

		private string _time=string.Empty;
		public string time {
			get { return _time; }
			set { SetProperty(ref _time, value, () => time); }
		}

		private bool _enableGo;
		public bool enableGo {
			get { return _enableGo; }
			set { SetProperty(ref _enableGo, value, () => enableGo); }
		}

		private bool _enableAbort;
		public bool enableAbort {
			get { return _enableAbort; }
			set { SetProperty(ref _enableAbort, value, () => enableAbort); }
		}

		private bool _highlight;
		public bool highlight {
			get { return _highlight; }
			private set { SetProperty(ref _highlight, value, () => highlight); }
		}

		private int apReq;

		private UsrGameAccount acc;

		public PanelSmugglingVM(VMBundle parameterBundle = null) {
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}

			acc = Service.GameAccountService.GetUsrGameAccount();
			int cargoCap = acc.CargoCap();
			CfgPlanet planet = Service.MapService.GetCfgPlanet(acc.currentPlanetId);
			mission = string.Empty;
			// ToMetric from Humanizer shortens large numbers with a metric suffix, so 1500 shows
			// as "1.5k". The total cash below is money per cargo times cargo capacity: 200 x 30 =
			// 6000 shows as "6k".
			cashPerCargo = planet.moneyPerCargo.ToMetric();
			score = string.Format("{0:N0}", planet.scorePerSmuggle);
			cash = (planet.moneyPerCargo*cargoCap).ToMetric();

			// apReq is cached here and reused by IsEnergyEnough and Go, so a later change to
			// SmuggleEnergy is not seen while this panel is open.
			apReq = (int)Service.GameAccountService.SmuggleEnergy;
			ap = string.Format("{0} x {1:N0}", Language.Get("AP"), apReq);

			// An empty cfgSmugglingId means no run is active, so the scouting time is shown,
			// divided by 60 before formatting (3600 becomes 60). Otherwise the label switches to
			// the speed-up text.
			if(acc.cfgSmugglingId == string.Empty) {
				time = Helpers.FormatTime(Service .GameAccountService.ScoutingTime / 60);
			} else {
				//加速中
				time = "SpeedUp";
			}

			CfgRewardBundle cfgRewardBundle = RepositoryDao<CfgRewardBundle>.Get(planet.smugglingRewardId);
			// Holds one icon per reward item, in itemList order; an empty list gives an empty
			// array.
			thingIcons = new ThingIconVM.Parameters[cfgRewardBundle.itemList.Count];
			for(int i=0; i<cfgRewardBundle.itemList.Count; i++) {
				var thing = Service.ItemService.GetCfgThingByCfgId(cfgRewardBundle.itemList[i]);
				thingIcons[i] = new ThingIconVM.Parameters {
					cfgThing = thing,
					stackOverride = String.Empty	
				};
			}

			enableGo = true;
			highlight = acc.selectedAdvQuest != null 
				&& acc.selectedAdvQuest.questType == QuestType.Smuggling;

			// Any change to cfgSmugglingId runs UpdateProgress, which fades out and closes this
			// panel.
			Bind(acc, g => g.cfgSmugglingId, UpdateProgress);
		}

		private void UpdateProgress() {
			FadeOutNClose();
		}

		/// <summary>
		/// Calls Smuggle directly and skips the run, energy and cargo checks that Go makes.
		/// </summary>
		public void GoInstant() {
			Service.MapService.Smuggle(SmuggleCallback);
		}

		public bool IsEnergyEnough() {
			return acc.energy >= apReq;
		}

		private BaseVM popupVm;
		/// <summary>
		/// The checks run in this order: an active run opens the accelerate popup, too little
		/// energy opens the energy-refill consumable panel, zero cargo shows a message, and only
		/// then is the smuggle sent. Each early return leaves this panel open.
		/// </summary>
		public void Go() {
			if(acc.cfgSmugglingId != string.Empty) {
				popupVm = SmuggleProgressVM.CreateAccelerate();
				return;
			}

			if(acc.energy < apReq) {
				var parameterBundle = new VMBundle();
				PanelUseConsumableVM.Parameters param = new PanelUseConsumableVM.Parameters {
					thingType = ThingType.RefillEnergy					
				};
				parameterBundle.Write(param);
				popupVm = CreateViewModel<PanelUseConsumableVM>(parameterBundle);
				return;
			}

			if(acc.CargoCap() <= 0) {
				MessageVM.CreateMessage("Info", "You need cargo for smuggling.", "OK", null);
				return;
			}

			Service.MapService.Smuggle(SmuggleCallback);
		}

		public void Abort() {
			Service.MapService.Abort(SmuggleCallback);
		}

		/// <summary>
		/// Go, GoInstant and Abort all use this callback. AutoPlayVM is told before the status
		/// check, so it hears about failures too. On failure the panel stays open and shows
		/// MapService's status text.
		/// </summary>
		private void SmuggleCallback(bool status) {
			AutoPlayVM autoPlayVm = BaseVM.Instance<AutoPlayVM>(true);
			autoPlayVm.SmuggleCallback(status);

			if(!status) {
				MessageVM.CreateMessage("Error", 
					Service.MapService.instance.status,
					"OK", null);
				return;
			}
				
			Close();
		}

		public static PanelSmugglingVM Create() {
			return CreateViewModel<PanelSmugglingVM>();
		}

		public void UpdateContent(Parameters parameters) {
			
		}

		/// <summary>
		/// Closes the popup Go last opened so that it does not outlive this panel.
		/// </summary>
		public override void Dispose() {
			if(popupVm != null) {
				popupVm.Close();
			}

			base.Dispose();
		}
	}
}
