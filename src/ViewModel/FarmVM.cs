/*
 * Builds the farm screen's view-model. Load creates a child UiFarmVM, restores the zoom mode from
 * PlayerPrefs, and creates one AreaVM per non-demolished user building plus one per configured
 * empty slot that has no live building. Bindings on the mothership position and the game account
 * keep the moving and landed flags, the area contents, the fire status and the quest highlighting
 * current. UpdateBuilding refreshes the existing AreaVMs in place rather than creating new ones,
 * and then signals areaUpdated. UpdateAdvQuest finds the area that matches the selected quest type
 * and calls SpringTo and Highlight on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Farm;
using Model.Game;
using Model.Item;
using Service;
using UnityEngine;
using View;
using Model.SubMap;

namespace ViewModel
{
	[ViewModel(typeof(FarmView))]
	public class FarmVM : BaseVM
	{
		/// <summary>
		/// Stored as an int under the "farmZoom" PlayerPrefs key, so reordering the members changes
		/// what stored values mean.
		/// </summary>
		public enum ZoomMode
		{
			ZoomIn,
			Zoom3D
		};

		public class Parameters
		{
			public Parameters()
			{

			}
		}

		/// <summary>
		/// Read from PlayerPrefs in Load, defaulting to Zoom3D when no value is stored; Zoom
		/// changes it and saves it.
		/// </summary>
		private ZoomMode _zoom;
		public ZoomMode zoom {
			get { return _zoom; }
			private set { SetProperty (ref _zoom, value, () => zoom); }
		}

		private UiFarmVM _uiFarmVm;
		public UiFarmVM uiFarmVm {
			get { return _uiFarmVm; }
			private set { SetProperty (ref _uiFarmVm, value, () => uiFarmVm); }
		}

		/// <summary>
		/// Holds both built areas and empty-slot areas; it is filled once in Load, and later
		/// changes update these same AreaVM instances.
		/// </summary>
		private List<AreaVM> _areaVMs = new List<AreaVM> ();
		public List<AreaVM> areaVMs {
			get { return _areaVMs; }
			private set { SetProperty (ref _areaVMs, value, () => areaVMs); }
		}

		/// <summary>
		/// UpdateBuilding raises a change notification for this property without changing its
		/// value, as a signal that area contents were refreshed.
		/// </summary>
		private bool _areaUpdated;
		public bool areaUpdated {
			get { return _areaUpdated; }
			private set { SetProperty (ref _areaUpdated, value, () => areaUpdated); }
		}

		/// <summary>
		/// Set by SpringTo to the negated local position of the target's view.
		/// </summary>
		private Vector3 _springTo;
		public Vector3 springTo {
			get { return _springTo; }
			private set { SetProperty (ref _springTo, value, () => springTo); }
		}

		/// <summary>
		/// SpringTo raises its change notification without changing the value, so observers treat
		/// it as a trigger to read springTo.
		/// </summary>
		private bool _springNow;
		public bool springNow {
			get { return _springNow; }
			private set { SetProperty (ref _springNow, value, () => springNow); }
		}

		/// <summary>
		/// The subset of areaVMs that currently hold a non-demolished building; UpdateBuilding
		/// clears and refills it.
		/// </summary>
		private List<AreaVM> _builtAreas = new List<AreaVM> ();
		public List<AreaVM> builtAreas {
			get { return _builtAreas; }
			private set { SetProperty (ref _builtAreas, value, () => builtAreas); }
		}

		private bool _springEnabled = true;
		public bool springEnabled {
			get { return _springEnabled; }
			private set { SetProperty (ref _springEnabled, value, () => springEnabled); }
		}

		private bool _rotateEnabled = true;
		public bool rotateEnabled {
			get { return _rotateEnabled; }
			private set { SetProperty (ref _rotateEnabled, value, () => rotateEnabled); }
		}

		/// <summary>
		/// Kept in step with the account's status through BindValue in Load.
		/// </summary>
		private string _fireStatus = string.Empty;
		public string fireStatus {
			get { return _fireStatus; }
			private set { SetProperty (ref _fireStatus, value, () => fireStatus); }
		}

		private bool _isLanded;
		public bool isLanded {
			get { return _isLanded; }
			private set { SetProperty (ref _isLanded, value, () => isLanded); }
		}

		private bool _isMoving;
		public bool isMoving {
			get { return _isMoving; }
			private set { SetProperty (ref _isMoving, value, () => isMoving); }
		}

		#region Initialization

		/// <summary>
		/// The bundle is optional; Load runs whether or not one is given.
		/// </summary>
		public FarmVM(VMBundle parameterBundle = null) : base (null)
		{
			if (parameterBundle != null) {
				UpdateContent (parameterBundle.Read<Parameters> ());
			}
			Load ();
		}

		/// <summary>
		/// Runs two passes over positions: the first adds an area for each non-demolished user
		/// building, and the second adds an empty-slot area for each configured position that is
		/// absent or demolished. A position therefore never gets both; for example, a demolished
		/// building at position A is skipped by the first pass and gets an empty-slot area from
		/// config in the second.
		/// </summary>
		public void Load ()
		{
			VMBundle subBundle = new VMBundle ();
			UiFarmVM.Parameters subParameters = new UiFarmVM.Parameters {
				farmVm = this
			};
			subBundle.Write (subParameters);
			uiFarmVm = BaseVM.CreateViewModel<UiFarmVM> (subBundle);

			zoom = (ZoomMode)PlayerPrefs.GetInt ("farmZoom", (int)ZoomMode.Zoom3D);

			Dictionary<string, UsrBuilding> builtBuildings = Service.GameAccountService.GetUsrBuildings ();
			// Only the first CfgInitialFarm entry is used, and First throws if the repository
			// holds none.
			CfgInitialFarm initialFarmCfg = RepositoryDao<CfgInitialFarm>.GetAll ().First ().Value;

			foreach (KeyValuePair<string, UsrBuilding> pair in builtBuildings) {
				UsrBuilding building = pair.Value;
				if (building.status != BuildingStatus.Demolished) {
					subBundle = new VMBundle ();
					AreaVM.Parameters subSubParameters = new AreaVM.Parameters {
						usrBuilding = building,
						initialBuilding = null
					};
					subBundle.Write (subSubParameters);
					AreaVM areaVm = BaseVM.CreateViewModel<AreaVM> (subBundle);
					builtAreas.Add (areaVm);
					areaVm.AssignRoot ("3DRoot");
					areaVMs.Add (areaVm);
				}
			}
			foreach (CfgInitialBuilding initialBuilding in initialFarmCfg.emptyBldgs) {
				if (!builtBuildings.ContainsKey (initialBuilding.positionId) || builtBuildings [initialBuilding.positionId].status == BuildingStatus.Demolished) {
					subBundle = new VMBundle ();
					AreaVM.Parameters subSubParameters = new AreaVM.Parameters {
						usrBuilding = null,
						initialBuilding = initialBuilding
					};
					subBundle.Write (subSubParameters);
					AreaVM areaVm = BaseVM.CreateViewModel<AreaVM> (subBundle);
					areaVm.AssignRoot ("3DRoot");
					areaVMs.Add (areaVm);
				}
			}

			// Both ends of the route are bound to UpdateMoving, so the flags follow any change to
			// either one; UpdateMoving also runs once here for the starting state.
			UsrFleetPos mothershipPos = SubMapService.GetMothershipPos ();
			if (mothershipPos != null) {
				Bind (mothershipPos, vm => vm.from, UpdateMoving);
				Bind (mothershipPos, vm => vm.to, UpdateMoving);
				UpdateMoving ();
			}
			if (mothershipPos != null && mothershipPos.IsLanded ()) {
				isLanded = true;
			} else {
				isLanded = false;
			}

			// acc must be assigned before UpdateAdvQuest runs, because that method dereferences
			// it.
			acc = Service.GameAccountService.GetUsrGameAccount ();
			Bind (acc, g => g.buildingInProgress, UpdateBuilding);
			Bind (acc, g => g.selectedAdvQuest, UpdateAdvQuest);
			BindValue ( acc, g => g.status, () => fireStatus );
			AppVM.CallCoroutine (() => {
				UpdateAdvQuest();
			}, 0.02f);
		}


		/// <summary>
		/// Fetches the mothership position again from SubMapService instead of using the one bound
		/// in Load; when there is none, both flags end up false.
		/// </summary>
		private void UpdateMoving()
		{
			UsrFleetPos mothershipPos = SubMapService.GetMothershipPos ();
			if (mothershipPos != null && mothershipPos.IsMoving()) {
				isMoving = true;
			} else {
				isMoving = false;
			}
			if (mothershipPos != null && mothershipPos.IsLanded ()) {
				isLanded = true;
			} else {
				isLanded = false;
			}
		}

		/// <summary>
		/// Walks a copy of areaVMs and handles three cases. An empty slot whose position now has a
		/// live building switches to that building. A built area is refreshed with its latest
		/// record. A built area whose building is now demolished reverts to the configured empty
		/// slot for its position.
		/// </summary>
		private void UpdateBuilding ()
		{
			Dictionary<string, UsrBuilding> builtBuildings = Service.GameAccountService.GetUsrBuildings ();
			builtAreas.Clear ();
			foreach (AreaVM areaVm in areaVMs.ToArray()) {
				if (areaVm.initialBuilding != null) {
					if (builtBuildings.ContainsKey (areaVm.initialBuilding.positionId)) {
						UsrBuilding building = builtBuildings [areaVm.initialBuilding.positionId];
						if (building.status != BuildingStatus.Demolished) {
							VMBundle subBundle = new VMBundle ();
							AreaVM.Parameters subParameters = new AreaVM.Parameters {
								usrBuilding = building,
								initialBuilding = null
							};
							subBundle.Write (subParameters);
							areaVm.UpdateContent (subParameters);
							builtAreas.Add (areaVm);
						}
					}
				} else if (areaVm.usrBuilding != null) {
					// The indexer throws if the position is missing from the new dictionary, so
					// this branch depends on demolished buildings staying in it with Demolished
					// status.
					UsrBuilding building = builtBuildings [areaVm.usrBuilding.positionId];
					if (building.status != BuildingStatus.Demolished) {
						VMBundle subBundle = new VMBundle ();
						AreaVM.Parameters subParameters = new AreaVM.Parameters {
							usrBuilding = building,
							initialBuilding = null
						};
						subBundle.Write (subParameters);
						areaVm.UpdateContent (subParameters);
						builtAreas.Add (areaVm);
					} else {
						CfgInitialFarm initialFarmCfg = RepositoryDao<CfgInitialFarm>.GetAll ().First ().Value;
						foreach (CfgInitialBuilding initialBuilding in initialFarmCfg.emptyBldgs) {
							if (initialBuilding.positionId == areaVm.usrBuilding.positionId) {
								VMBundle subBundle = new VMBundle ();
								AreaVM.Parameters subParameters = new AreaVM.Parameters {
									usrBuilding = null,
									initialBuilding = initialBuilding
								};
								subBundle.Write (subParameters);
								areaVm.UpdateContent (subParameters);
								break;
							}
						}
					}
				}
			}
			OnPropertyChanged (() => areaUpdated);
		}

		public void UpdateContent (Parameters parameters)
		{

		}

		#endregion
		#region Logic

		/// <summary>
		/// The child UI view-model is closed first if it is still open, then the base disposal
		/// runs.
		/// </summary>
		public override void Dispose ()
		{
			if (uiFarmVm != null && !uiFarmVm.closed) {
				uiFarmVm.Close ();
			}
			base.Dispose ();
		}

		public void Zoom (ZoomMode mode)
		{
			PlayerPrefs.SetInt ("farmZoom", (int)mode);
			zoom = mode;
		}

		public void Cancel ()
		{
			PopupContainerVM.ClosePopup ();
		}

		/// <summary>
		/// obj must already have a view, because its transform is read directly.
		/// </summary>
		public void SpringTo (BaseVM obj)
		{
			springTo = -obj.view.transform.localPosition;
			OnPropertyChanged (() => springNow);
		}

		#endregion

		UsrGameAccount acc;
		/// <summary>
		/// Does nothing when no quest is selected; Package and NavCommand quests also do nothing.
		/// </summary>
		private void UpdateAdvQuest()
		{
			if (acc.selectedAdvQuest != null) {
				CfgThing cfg = null;
				AreaVM area = null;
				switch (acc.selectedAdvQuest.questType) {
				case QuestType.Building:
					cfg = FarmService.GetCfgThing ( acc.selectedAdvQuest.cfgThingId );
					// Prefers an unlocked area of the quest's building type whose level is below
					// the target, taking the highest level first. For example, with areas at
					// levels 3 and 5 and a target of 6, the level-5 area is picked; with a target
					// of 5, only the level-3 area qualifies.
					var availAreas = VMManager.ResolveMult<AreaVM>(e => { return e.usrBuilding != null && e.usrBuilding.thingType == cfg.thingType && e.unlocked && e.usrBuilding.level < acc.selectedAdvQuest.level;} ).OrderByDescending( e => { return e.usrBuilding.level; } );
					if ( availAreas.Count() > 0 ) {
						availAreas.First().SpringTo();
						availAreas.First().Highlight();
					} else {
						// Fallback: an unlocked empty slot whose allowed types include the quest's
						// type.
						var emptyAreas = VMManager.ResolveMult<AreaVM>(e => {return e.usrBuilding == null && e.initialBuilding.thingTypes.Contains(cfg.thingType) && e.unlocked;});
						if ( emptyAreas.Count() > 0 ) {
							emptyAreas.First().SpringTo();
							emptyAreas.First().Highlight();
						}
					}
					break;
				case QuestType.Tech:
					area = VMManager.ResolveSingle<AreaVM>(e => {return e.usrBuilding != null && e.usrBuilding.thingType == ThingType.ResearchLab && e.unlocked;});
					if ( area != null ) {
						area.SpringTo();
						area.Highlight();
					} 
					break;
				case QuestType.ShipBuilding:
				case QuestType.TransformTroop:
					CfgShip shipCfg = ShipService.GetCfgShip( acc.selectedAdvQuest.cfgThingId );
					ThingType bld = ThingType.BsYard;
					// Any class with the Battleship bit set uses BsYard; otherwise the class is
					// mapped to its yard, and classes that match no case also stay on BsYard.
					if ( ( shipCfg.classType & CharacterClass.Battleship ) == 0 ) {
						switch ( shipCfg.classType ) {
						case CharacterClass.Tank:
							bld = ThingType.CvYard;
							break;
						case CharacterClass.Speeder:
							bld = ThingType.DsYard;
							break;
						case CharacterClass.Ranger:
							bld = ThingType.FgYard;
							break;
						case CharacterClass.LandTank:
							bld = ThingType.CvLandYard;
							break;
						case CharacterClass.LandSpeeder:
							bld = ThingType.DsLandYard;
							break;
						case CharacterClass.LandRanger:
							bld = ThingType.FgLandYard;
							break;
						default:
							break;
						}	
					}
					area = VMManager.ResolveSingle<AreaVM>(e => {return e.usrBuilding != null && e.usrBuilding.thingType == bld && e.unlocked;});
					if ( area != null ) {
						area.SpringTo();
						area.Highlight();
					} 
					break;
				case QuestType.ForgeModifier:
					area = VMManager.ResolveSingle<AreaVM>(e => {return e.usrBuilding != null && e.usrBuilding.thingType == ThingType.BsEqFactory && e.unlocked;});
					if ( area != null ) {
						area.SpringTo();
						area.Highlight();
					} 
					break;
				case QuestType.LandDefense:
					area = VMManager.ResolveSingle<AreaVM>(e => {return e.usrBuilding != null && e.usrBuilding.thingType == ThingType.ControlTower && e.unlocked;});
					if ( area != null ) {
						area.SpringTo();
						area.Highlight();
					} 
					break;
				case QuestType.SpaceDefense:
					area = VMManager.ResolveSingle<AreaVM>(e => {return e.usrBuilding != null && e.usrBuilding.thingType == ThingType.HeadQuarter && e.unlocked;});
					if ( area != null ) {
						area.SpringTo();
						area.Highlight();
					} 
					break;
				case QuestType.Package:
					break;
				case QuestType.NavCommand:
					break;
				}
			}
		}

		/// <summary>
		/// Builds the farm with empty Parameters and attaches it under "3DRoot", the same root that
		/// Load gives each area.
		/// </summary>
		public static FarmVM Create()
		{
			VMBundle subBundle = new VMBundle ();
			Parameters subParameters = new Parameters {
            };
			subBundle.Write (subParameters);

			FarmVM vm = BaseVM.CreateViewModel<FarmVM> (subBundle);
			vm.AssignRoot ("3DRoot");
			return vm;
		}

		public override void Close ()
		{
			base.Close ();
		}

		public void SetSpring( bool status )
		{
			springEnabled = status;
		}

		public void SetRotate( bool status )
		{
			rotateEnabled = status;
		}
	}
}
