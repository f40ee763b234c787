/*
 * Drives one selectable troop-type button. UpdateContent copies a Parameters object into bindable
 * properties and formats per-unit stat strings. When no UsrShip is given, the stats come from the
 * config alone; otherwise they come from the owned ship plus its equipment. It then registers
 * bindings so the stack count, lock flags and selection re-run when the account or the parent
 * panel changes. CreateTroop and UpdateSelected both check the create panel first, so when both
 * panels are set the transform panel is ignored.
 */
using System;
using View;
using Model;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using Model.Item;
using Model.Game;
using Model.Character;

namespace ViewModel
{
	[ViewModel(typeof(CreateTroopButtonView))]
	public class CreateTroopButtonVM : BaseVM
	{
		/// <summary>
		/// Input for UpdateContent, either passed directly or read from the VMBundle by the
		/// constructor; cfgShip must be non-null because UpdateContent dereferences it right away.
		/// </summary>
		public class Parameters {
			public CfgShip cfgShip;
			/// <summary>
			/// Null selects the config-only stat path and the shipDict binding; non-null selects
			/// the calculated stat path and the binding on its stack.
			/// </summary>
			public UsrShip usrShip;
			/// <summary>
			/// Checked before transformTroopVm everywhere it is used, so it takes precedence when
			/// both are set.
			/// </summary>
			public PanelCreateTroopVM createTroopVm;
			/// <summary>
			/// Copied into the highlight property; CreateTroop clears it after a click.
			/// </summary>
			public bool highlight;
			public PanelTransformTroopVM transformTroopVm;
		}

		public string title {
			get { return _title; }
			set { SetProperty (ref _title, value, ()=>title); }
		}
		string _title = "title";

		public string lockedText {
			get { return _lockedText; }
			set { SetProperty (ref _lockedText, value, ()=>lockedText); }
		}
		string _lockedText = string.Empty;

		public string count {
			get { return _count; }
			set { SetProperty (ref _count, value, ()=>count); }
		}
		/// <summary>
		/// Filled by UpdateStack in the current culture's N0 format, e.g. 1234 becomes "1,234"
		/// under an English culture.
		/// </summary>
		string _count = "0";

		public CfgShip cfgShip {
			get { return _cfgShip; }
			set { SetProperty (ref _cfgShip, value, ()=>cfgShip); }
		}
		CfgShip _cfgShip;

		public UsrShip usrShip {
			get { return _usrShip; }
			set { SetProperty (ref _usrShip, value, ()=>usrShip); }
		}
		UsrShip _usrShip;

		public string level {
			get { return _level; }
			set { SetProperty (ref _level, value, ()=>level); }
		}
		/// <summary>
		/// Set to the level number only when hasStar is true, otherwise empty.
		/// </summary>
		string _level;

		public string icon {
			get { return _icon; }
			set { SetProperty (ref _icon, value, ()=>icon); }
		}
		string _icon;

		public PanelCreateTroopVM createTroopVm {
			get { return _createTroopVm; }
			set { SetProperty (ref _createTroopVm, value, ()=>createTroopVm); }
		}
		PanelCreateTroopVM _createTroopVm;

		public PanelTransformTroopVM transformTroopVm {
			get { return _transformTroopVm; }
			set { SetProperty (ref _transformTroopVm, value, ()=>transformTroopVm); }
		}
		PanelTransformTroopVM _transformTroopVm;

		public string atk {
			get { return _atk; }
			set { SetProperty (ref _atk, value, ()=>atk); }
		}
		string _atk = string.Empty;

		public string def {
			get { return _def; }
			set { SetProperty (ref _def, value, ()=>def); }
		}
		string _def = string.Empty;

		public string hp {
			get { return _hp; }
			set { SetProperty (ref _hp, value, ()=>hp); }
		}
		string _hp = string.Empty;

		public string spd {
			get { return _spd; }
			set { SetProperty (ref _spd, value, ()=>spd); }
		}
		string _spd = string.Empty;

		public string range {
			get { return _range; }
			set { SetProperty (ref _range, value, ()=>range); }
		}
		string _range = string.Empty;

		public string cargo {
			get { return _cargo; }
			set { SetProperty (ref _cargo, value, ()=>cargo); }
		}
		string _cargo = string.Empty;

		/// <summary>
		/// Written only by UpdateSelected, by comparing the parent panel's selected id with
		/// cfgShip.dataId.
		/// </summary>
		public bool selected {
			get { return _selected; }
			set { SetProperty (ref _selected, value, ()=>selected); }
		}
		bool _selected = false;

		public string star {
			get { return _star; }
			set { SetProperty (ref _star, value, ()=>star); }
		}
		string _star = string.Empty;

		/// <summary>
		/// True when classType shares any bit with CharacterClass.BS.
		/// </summary>
		public bool hasStar {
			get { return _hasStar; }
			set { SetProperty (ref _hasStar, value, ()=>hasStar); }
		}
		bool _hasStar = false;

		/// <summary>
		/// UpdateLocked sets this and lockedBs back to true on each run and then clears them for
		/// unlocked cases.
		/// </summary>
		public bool lockedTroop {
			get { return _lockedTroop; }
			set { SetProperty (ref _lockedTroop, value, ()=>lockedTroop); }
		}
		bool _lockedTroop = false;

		public bool lockedBs {
			get { return _lockedBs; }
			set { SetProperty (ref _lockedBs, value, ()=>lockedBs); }
		}
		bool _lockedBs = false;

		/// <summary>
		/// Private setter; only UpdateContent and CreateTroop change it.
		/// </summary>
		public bool highlight {
			get { return _highlight; }
			private set { SetProperty (ref _highlight, value, ()=>highlight); }
		}
		bool _highlight = false;

		/// <summary>
		/// Without a bundle, every property keeps its field default until UpdateContent is called.
		/// </summary>
		public CreateTroopButtonVM( VMBundle parameterBundle = null ) : base( null ) {
			if (parameterBundle != null)
				UpdateContent( parameterBundle.Read<Parameters>() );
		}

		/// <summary>
		/// Sends this button's config id to whichever parent panel is set. The highlight is cleared
		/// even when neither panel is present.
		/// </summary>
		public void CreateTroop() {
			if (createTroopVm != null) {
				createTroopVm.SelectCfgShip (cfgShip.dataId);
			}
			else if (transformTroopVm != null) {
				transformTroopVm.SelectCfgShip (cfgShip.dataId);
			}

			highlight = false;
		}

		/// <summary>
		/// The account is fetched again on each UpdateContent call. UpdateLocked reads its
		/// thingDict, and the bindings watch its shipDict and vals.
		/// </summary>
		UsrGameAccount acc;

		public void UpdateContent( Parameters parameters ) {
			// Runs before any Bind below, because UpdateContent can be called again on the same
			// instance with a different ship.
			ClearBindings ();
			acc = Service.GameAccountService.GetUsrGameAccount();
			cfgShip = parameters.cfgShip;
			usrShip = parameters.usrShip;
			createTroopVm = parameters.createTroopVm;
			transformTroopVm = parameters.transformTroopVm;
			highlight = parameters.highlight;

			icon = cfgShip.icon;
			// Defaults to 1 when usrShip is null; otherwise it takes the owned ship's character
			// level.
			int lv = 0;


			if (usrShip == null) {
				lv = 1;
				// Config totals are split across troopCount and rounded up. For example, an Atk of
				// 1000 with troopCount 3 gives 333.33, shown as "334". Speed, range and cargo are
				// shown undivided.
				atk = string.Format("{0:N0}", Math.Ceiling((double)cfgShip.Atk(acc) / cfgShip.troopCount));
				def = string.Format("{0:N0}", Math.Ceiling((double)cfgShip.Def(acc) / cfgShip.troopCount));
				hp = string.Format("{0:N0}", Math.Ceiling((double)cfgShip.Hp(acc) / cfgShip.troopCount));
				spd = string.Format("{0:N0}", cfgShip.Spd());
				range = string.Format("{0:N0}", cfgShip.Range());
				cargo = string.Format("{0:N0}", cfgShip.cargo);
				star = string.Empty;
				// Any change to the account's ship dictionary re-runs UpdateStack. The direct call
				// after it fills the count immediately.
				Bind<UsrGameAccount, Dictionary<string, UsrShip>> (acc, g => g.shipDict, UpdateStack);
				UpdateStack ();
			} else {
				lv = usrShip.character.level;
				// Base stats come from the ship's Calculate with the account's vals. Equipment
				// stats, when present, are added after the base is divided by troopCount.
				Character calculated = usrShip.Calculate (acc.vals, true);
				Character equipmentCalculated = null;

				var e = usrShip.equipment;
				if (e != null) {
					equipmentCalculated = e.Calculate (acc.vals, true);
				}

				// For example, a base AtkForDisplay of 900 with troopCount 3 gives 300; adding
				// equipment Atk 25 gives 325, shown as "325".
				atk = string.Format("{0:N0}", Math.Ceiling((double)calculated.AtkForDisplay() / cfgShip.troopCount + (equipmentCalculated==null? 0 : equipmentCalculated.AtkForDisplay())));
				def = string.Format("{0:N0}", Math.Ceiling((double)calculated.DefForDisplay() / cfgShip.troopCount + (equipmentCalculated==null? 0 : equipmentCalculated.DefForDisplay())));
				hp = string.Format("{0:N0}", Math.Ceiling((double)calculated.Hp() / cfgShip.troopCount + (equipmentCalculated==null? 0 : equipmentCalculated.Hp())));
				// Speed is not divided by troopCount, and the equipment speed is added whole.
				spd = string.Format("{0:N0}", calculated.Spd() + (e==null? 0 : equipmentCalculated.Spd()));
				range = string.Format("{0:N0}", cfgShip.Range());
				cargo = string.Format("{0:N0}", cfgShip.cargo);
				star = Service.ItemService.GetStarSprite(usrShip.star);
				// In this branch the binding watches the owned ship's stack rather than the whole
				// dictionary. UpdateStack still reads its number from ShipService.
				Bind<UsrShip, int> (usrShip, u => u.stack, UpdateStack);
				UpdateStack ();
			}

			title = cfgShip.character.name;

			// Only types with a BS bit show a star and a level.
			hasStar = (cfgShip.classType & CharacterClass.BS) > 0;

			if (hasStar) {
				level = lv.ToString();
			} else {
				level = string.Empty;
			}
				
			// Watches the same panel that CreateTroop and UpdateSelected use, with the create
			// panel first.
			if (createTroopVm != null) {
				Bind<PanelCreateTroopVM, string>(createTroopVm, vm => vm.cfgShipIdSelected, UpdateSelected);
			} else if (transformTroopVm != null) {
				Bind<PanelTransformTroopVM, string>(transformTroopVm, vm => vm.cfgShipIdSelected, UpdateSelected);
			}

			// Changes to the account's vals re-run UpdateLocked. The two direct calls set the
			// initial lock and selection state.
			Bind<UsrGameAccount, Dictionary<VarType, double>> (acc, g => g.vals, UpdateLocked);
			UpdateLocked ();
			UpdateSelected ();
		}

		/// <summary>
		/// The count comes from ShipService by repoId, not from usrShip.stack or shipDict. The
		/// bindings only trigger this refresh.
		/// </summary>
		void UpdateStack() {
			count = string.Format("{0:N0}", Service.ShipService.GetUsrShipBult( cfgShip.repoId ));
		}

		/// <summary>
		/// Both flags start true. Each listed ground class clears lockedBs, and its troop lock then
		/// follows the grade rule below. Grades outside 1 to 4 leave lockedTroop true.
		/// </summary>
		void UpdateLocked() {
			lockedTroop = true;
			lockedBs = true;
			switch (cfgShip.classType) {
				case CharacterClass.Tank:
					lockedBs = false;

					// Grade 1 is always open; grades 2 to 4 need an account thing of the matching
					// type whose status is Idle (built, not busy), otherwise the unlock hint text is shown.
					if (cfgShip.grade == 1) {
						lockedTroop = false;
					} else if (cfgShip.grade == 2) {
						// FirstOrDefault on a dictionary with no match yields a default pair whose
						// Value is null, hence the null check. Only the first matching thing is
						// tested.
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.Cv2).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.Cv2); 
						}
					} else if (cfgShip.grade == 3) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.Cv3).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.Cv3);
						}
					} else if (cfgShip.grade == 4) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.Cv4).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.Cv4);
						}
					}
					break;


			// Follows the same grade rule as Tank, but uses the Ds thing types.
			case CharacterClass.Speeder:
					lockedBs = false;

					if (cfgShip.grade == 1) {
						lockedTroop = false;
					} else if (cfgShip.grade == 2) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.Ds2).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.Ds2);
						}
					} else if (cfgShip.grade == 3) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.Ds3).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.Ds3);
						}
					} else if (cfgShip.grade == 4) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.Ds4).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.Ds4);
						}
					}

					break;

				// Follows the same grade rule, using the Fg thing types.
				case CharacterClass.Ranger:
					lockedBs = false;

					if (cfgShip.grade == 1) {
						lockedTroop = false;
					}
					else if (cfgShip.grade == 2) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.Fg2).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.Fg2);
						}
					}
					else if (cfgShip.grade == 3) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.Fg3).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.Fg3);
						}
					}
					else if (cfgShip.grade == 4) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.Fg4).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.Fg4);
						}
					}

					break;

				// Follows the same grade rule, using the CvLand thing types.
				case CharacterClass.LandTank:
					lockedBs = false;

					if (cfgShip.grade == 1) {
						lockedTroop = false;
					} else if (cfgShip.grade == 2) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.CvLand2).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.CvLand2);
						}
					} else if (cfgShip.grade == 3) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.CvLand3).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.CvLand3);
						}
					} else if (cfgShip.grade == 4) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.CvLand4).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.CvLand4);
						}
					}
					break;


				// Follows the same grade rule, using the DsLand thing types.
				case CharacterClass.LandSpeeder:
					lockedBs = false;

					if (cfgShip.grade == 1) {
						lockedTroop = false;
					} else if (cfgShip.grade == 2) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.DsLand2).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.DsLand2);
						}
					} else if (cfgShip.grade == 3) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.DsLand3).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.DsLand3);
						}
					} else if (cfgShip.grade == 4) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.DsLand4).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.DsLand4);
						}
					}

					break;

				// Follows the same grade rule, using the FgLand thing types.
				case CharacterClass.LandRanger:
					lockedBs = false;

					if (cfgShip.grade == 1) {
						lockedTroop = false;
					}
					else if (cfgShip.grade == 2) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.FgLand2).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.FgLand2);
						}
					}
					else if (cfgShip.grade == 3) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.FgLand3).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.FgLand3);
						}
					}
					else if (cfgShip.grade == 4) {
						var thing = acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.FgLand4).Value;
						if (thing != null && thing.status == BuildingStatus.Idle) {
							lockedTroop = false;
						} else { 
							lockedText = Service.GameAccountService.GetUnlockFeatureText(ThingType.FgLand4);
						}
					}

					break;

				// For BS classes the troop lock never applies. lockedBs clears only when an owned
				// usrShip exists.
				case CharacterClass.BsRanger:
				case CharacterClass.BsSpeeder:
				case CharacterClass.BsTank:

					lockedTroop = false;

					if (usrShip != null) {
						lockedBs = false;
					}

					break;

				// Any class not listed keeps both lockedTroop and lockedBs true.
				default:
					break;
			}
		
		}

		/// <summary>
		/// Compares string ids for equality. With neither panel set, selected keeps its previous
		/// value.
		/// </summary>
		void UpdateSelected() {
			if (createTroopVm != null) {
				selected = createTroopVm.cfgShipIdSelected == cfgShip.dataId;

			} else if (transformTroopVm != null) {
				selected = transformTroopVm.cfgShipIdSelected == cfgShip.dataId;
			}
		}
	}
}
