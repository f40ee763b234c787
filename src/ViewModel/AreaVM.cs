/*
 * Backs one building slot on the farm map. The slot holds either a built UsrBuilding or an empty
 * CfgInitialBuilding plot, and exposes their position, prefab, icon, level, production and idle
 * state as bindable properties. UpdateContent fills these from a Parameters bundle and registers
 * bindings on the account and the building, so the unlock and idle flags are recomputed when those
 * change. Open, called when the slot is tapped, scrolls the farm to the slot. It then either
 * offers building choices for a plot or builds a button bar whose buttons depend on the building
 * type, whether its level is maxed, and the selected quest. A static highlightVm marks the one
 * highlighted area, and most actions that open a panel clear the highlight.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Battle;
using Model.Farm;
using Model.Game;
using Model.Item;
using UnityEngine;

namespace ViewModel
{
	/// <summary>
	/// The attribute names View.AreaView as the view type paired with this view model.
	/// </summary>
	[ViewModelAttribute(typeof(View.AreaView))]
	public class AreaVM : PopupContainerVM
	{
		/// <summary>
		/// Input for UpdateContent. When usrBuilding is set, the built building is shown. Otherwise
		/// initialBuilding must be non-null, because its position, prefab and icon are read without
		/// a check. Open checks initialBuilding first, so setting both opens the plot flow while
		/// the properties show the building.
		/// </summary>
		public class Parameters
		{
			public UsrBuilding usrBuilding;
			public CfgInitialBuilding initialBuilding;
		}

		/// <summary>
		/// The single highlighted area shared by all instances. Highlight sets it. HighlightDisable
		/// and Dispose clear it only when it points to their own instance. Open switches off any
		/// other area held here.
		/// </summary>
		private static AreaVM highlightVm = null;

		/// <summary>
		/// Backing fields for the bindable properties below. Each private setter routes through the
		/// inherited SetProperty, with a lambda that names the property.
		/// </summary>
		private Vector3 _position = Vector3.zero;

		private string _prefab;

		private string _icon;

		private UsrBuilding _usrBuilding;

		private CfgInitialBuilding _initialBuilding;

		private bool _upgrading;

		private bool _upgradeFinished;

		private int _level;

		private bool _idle;

		private bool _prodReady;

		private string _commandIcon;

		private bool _harvesting;

		private int _prodAccumulated;

		private bool _producing;

		private bool _highlight;

		private bool _full;

		private string _idleIcon;

		private bool _unlocked;

		/// <summary>
		/// The button bar this area opened last. Open checks whether it is still open so that a
		/// second tap closes it, and AddHighlightToButtonBar hooks its onClose event.
		/// </summary>
		private PanelButtonBarVM panelButtonBarVm;

		/// <summary>
		/// Game account cached by UpdateContent. The Open methods and the idle checks read the
		/// quest, quotas and dictionaries from it, so UpdateContent must run before any of them.
		/// </summary>
		private UsrGameAccount acc;

		public Vector3 position
		{
			get
			{
				return _position;
			}
			private set
			{
				SetProperty(ref _position, value, () => position);
			}
		}

		/// <summary>
		/// For a building at level 0 this holds the next level's prefab; otherwise it holds the
		/// current level's prefab. For a plot it holds the plot's own prefab.
		/// </summary>
		public string prefab
		{
			get
			{
				return _prefab;
			}
			private set
			{
				SetProperty(ref _prefab, value, () => prefab);
			}
		}

		/// <summary>
		/// Holds the icon of config level max(0, level - 1). For example, level 3 reads Level(2),
		/// while levels 0 and 1 both read Level(0).
		/// </summary>
		public string icon
		{
			get
			{
				return _icon;
			}
			private set
			{
				SetProperty(ref _icon, value, () => icon);
			}
		}

		public UsrBuilding usrBuilding
		{
			get
			{
				return _usrBuilding;
			}
			private set
			{
				SetProperty(ref _usrBuilding, value, () => usrBuilding);
			}
		}

		public CfgInitialBuilding initialBuilding
		{
			get
			{
				return _initialBuilding;
			}
			private set
			{
				SetProperty(ref _initialBuilding, value, () => initialBuilding);
			}
		}

		/// <summary>
		/// True while usrBuilding.progress stays below 1 after UpdateProgress in UpdateContent.
		/// </summary>
		public bool upgrading
		{
			get
			{
				return _upgrading;
			}
			private set
			{
				SetProperty(ref _upgrading, value, () => upgrading);
			}
		}

		/// <summary>
		/// Nothing in this class assigns it. UpdateContent raises its change notification as a
		/// signal when the level changes, when an upgrade ends, or when a building slot becomes a
		/// plot.
		/// </summary>
		public bool upgradeFinished
		{
			get
			{
				return _upgradeFinished;
			}
			private set
			{
				SetProperty(ref _upgradeFinished, value, () => upgradeFinished);
			}
		}

		public int level
		{
			get
			{
				return _level;
			}
			private set
			{
				SetProperty(ref _level, value, () => level);
			}
		}

		/// <summary>
		/// Recomputed per building type by UpdateIdle, UpdateBSLabIdle or UpdateTrainingCenterIdle.
		/// Types with no binding keep whatever value was last set.
		/// </summary>
		public bool idle
		{
			get
			{
				return _idle;
			}
			private set
			{
				SetProperty(ref _idle, value, () => idle);
			}
		}

		/// <summary>
		/// This property and harvesting, prodAccumulated and full are mirrored from the building
		/// through BindValue in UpdateContent.
		/// </summary>
		public bool prodReady
		{
			get
			{
				return _prodReady;
			}
			private set
			{
				SetProperty(ref _prodReady, value, () => prodReady);
			}
		}

		public string commandIcon
		{
			get
			{
				return _commandIcon;
			}
			private set
			{
				SetProperty(ref _commandIcon, value, () => commandIcon);
			}
		}

		public bool harvesting
		{
			get
			{
				return _harvesting;
			}
			private set
			{
				SetProperty(ref _harvesting, value, () => harvesting);
			}
		}

		public int prodAccumulated
		{
			get
			{
				return _prodAccumulated;
			}
			private set
			{
				SetProperty(ref _prodAccumulated, value, () => prodAccumulated);
			}
		}

		public bool producing
		{
			get
			{
				return _producing;
			}
			private set
			{
				SetProperty(ref _producing, value, () => producing);
			}
		}

		/// <summary>
		/// Quest highlight flag. It is turned on by Highlight and read by the Open methods and
		/// actions to decide which buttons or panels are highlighted.
		/// </summary>
		public bool highlight
		{
			get
			{
				return _highlight;
			}
			private set
			{
				SetProperty(ref _highlight, value, () => highlight);
			}
		}

		public bool full
		{
			get
			{
				return _full;
			}
			private set
			{
				SetProperty(ref _full, value, () => full);
			}
		}

		/// <summary>
		/// Set by UpdateIdle to a per-type indicator icon. Types that UpdateIdle does not handle
		/// leave it unchanged.
		/// </summary>
		public string idleIcon
		{
			get
			{
				return _idleIcon;
			}
			private set
			{
				SetProperty(ref _idleIcon, value, () => idleIcon);
			}
		}

		/// <summary>
		/// True for built buildings, and for plots whose required level is at most the account
		/// level.
		/// </summary>
		public bool unlocked
		{
			get
			{
				return _unlocked;
			}
			private set
			{
				SetProperty(ref _unlocked, value, () => unlocked);
			}
		}

		/// <summary>
		/// Without a bundle, the instance stays empty and acc stays null until UpdateContent is
		/// called.
		/// </summary>
		public AreaVM(VMBundle parameterBundle = null)
		{
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
			}
		}

		/// <summary>
		/// With exactly one allowed building type, this goes straight to the create panel. With
		/// zero or several types, a selection panel receives the plot and the current highlight
		/// flag.
		/// </summary>
		private void OpenForEmptyBuilding()
		{
			if (initialBuilding.thingTypes.Count == 1)
			{
				CreateBldgVM(initialBuilding.thingTypes[0]);
			}
			else
			{
				VMBundle vMBundle = new VMBundle();
				PanelSelectBldgVM.Parameters value = new PanelSelectBldgVM.Parameters
				{
					initialBuilding = initialBuilding,
					highlight = highlight
				};
				vMBundle.Write(value);
				Create<PanelSelectBldgVM>(vMBundle);
			}
		}

		/// <summary>
		/// Acts only when highlighted and a bar exists. It subscribes a one-shot handler that
		/// clears the highlight when the bar closes and then removes itself.
		/// </summary>
		private void AddHighlightToButtonBar()
		{
			if (panelButtonBarVm != null && highlight)
			{
				// The variable is declared before it is assigned so that the delegate body can
				// refer to itself when unsubscribing.
				System.Action onClose = null;
				onClose = delegate
				{
					HighlightDisable();
					panelButtonBarVm.onClose -= onClose;
				};
				panelButtonBarVm.onClose += onClose;
			}
		}

		/// <summary>
		/// A building at level 0 gets only Info and Upgrade, whatever its type. Other levels
		/// dispatch on thingType, and types not listed fall through to OpenNormalBuilding. The
		/// highlight hook is added after whichever bar was created.
		/// </summary>
		private void OpenForUsrBuilding()
		{
			if (usrBuilding.level == 0)
			{
				// The bar takes the building's config name as its title, then eight arguments per
				// button: label, an empty string, icon, action, a highlight flag, a flag that
				// OpenHeadQuarter fills with its alerts, 0, and a sound path.
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Upgrade", string.Empty, "v8_map_btn_icon_upgrade", Upgrade, highlight, false, 0, "07_sfx/sfx base enter room");
				AddHighlightToButtonBar();
				return;
			}
			switch (usrBuilding.thingType)
			{
			case ThingType.CvYard:
			case ThingType.DsYard:
			case ThingType.FgYard:
			case ThingType.BsYard:
			case ThingType.CvLandYard:
			case ThingType.DsLandYard:
			case ThingType.FgLandYard:
				OpenShipyard();
				break;
			case ThingType.ResearchLab:
				OpenResearchLab();
				break;
			case ThingType.BsLab:
				OpenBsLab();
				break;
			case ThingType.TrainingCenter:
				OpenTrainingCenter();
				break;
			case ThingType.HeadQuarter:
				OpenHeadQuarter();
				break;
			case ThingType.Vault:
				OpenVault();
				break;
			case ThingType.Cargo:
				OpenCargo();
				break;
			case ThingType.Garage:
				OpenGarage();
				break;
			case ThingType.ControlTower:
				OpenControlTower();
				break;
			case ThingType.BsEqFactory:
				OpenBsEqFactory();
				break;
			case ThingType.Cargo2:
				OpenCargo2();
				break;
			default:
				OpenNormalBuilding();
				break;
			}
			AddHighlightToButtonBar();
		}

		/// <summary>
		/// flag marks an unfinished LandDefense quest, and it highlights Safeguard instead of
		/// Upgrade. For example, achieved 2 and req 5 give flag true, so Upgrade stays
		/// unhighlighted even when highlight is on. flag does not depend on highlight.
		/// </summary>
		private void OpenControlTower()
		{
			bool flag = acc.selectedAdvQuest != null && acc.selectedAdvQuest.questType == QuestType.LandDefense && acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req;
			bool higlight = flag ? false : highlight;
			// A maxed building omits the Upgrade button. The other buttons keep their order.
			if (!usrBuilding.levelMaxed)
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Upgrade", string.Empty, "v8_map_btn_icon_upgrade", Upgrade, higlight, false, 0, "07_sfx/sfx base enter room", "Manage", string.Empty, "v8_map_btn_icon_manage", ManageFleet, false, false, 0, "07_sfx/sfx base enter room", "Safeguard", string.Empty, "v8_map_btn_icon_safeguard", LandDefense, flag, false, 0, "07_sfx/sfx base enter room");
			}
			else
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Manage", string.Empty, "v8_map_btn_icon_manage", ManageFleet, false, false, 0, "07_sfx/sfx base enter room", "Safeguard", string.Empty, "v8_map_btn_icon_safeguard", LandDefense, flag, false, 0, "07_sfx/sfx base enter room");
			}
		}

		/// <summary>
		/// Only when highlighted: Upgrade lights for a building quest that targets this type.
		/// Otherwise Elements lights for a ForgeModifier quest with progress below 1. Both flags
		/// stay false when highlight is off.
		/// </summary>
		private void OpenCargo2()
		{
			bool higlightBuild = false;
			bool higlight = false;
			if (highlight)
			{
				UsrQuest selectedAdvQuest = Service.GameAccountService.GetUsrGameAccount().selectedAdvQuest;
				if (selectedAdvQuest != null)
				{
					higlight = SetHighlightUpgradeOfBuilding(selectedAdvQuest);
					if (!higlight && selectedAdvQuest.questType == QuestType.ForgeModifier && selectedAdvQuest.progress < 1f)
					{
						higlightBuild = true;
					}
				}
			}
			if (!usrBuilding.levelMaxed)
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Upgrade", string.Empty, "v8_map_btn_icon_upgrade", Upgrade, higlight, false, 0, "07_sfx/sfx base enter room", "Elements", string.Empty, "v8_top_btn_icon_storage1", Elements, higlightBuild, false, 0, "07_sfx/sfx base enter room");
			}
			else
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Elements", string.Empty, "v8_top_btn_icon_storage1", Elements, higlightBuild, false, 0, "07_sfx/sfx base enter room");
			}
		}

		/// <summary>
		/// Opens the cargo panel with empty parameters, then clears the highlight.
		/// </summary>
		private void Elements()
		{
			VMBundle vMBundle = new VMBundle();
			PanelCargo2VM.Parameters value = new PanelCargo2VM.Parameters();
			vMBundle.Write(value);
			Create<PanelCargo2VM>(vMBundle);
			HighlightDisable();
		}

		/// <summary>
		/// Uses the same highlight rule as OpenCargo2. The Create delegate captures highlightBuild,
		/// so the forge panel receives the flag computed when the bar was built, not a later value.
		/// </summary>
		private void OpenBsEqFactory()
		{
			bool highlightBuild = false;
			bool higlight = false;
			if (highlight)
			{
				UsrQuest selectedAdvQuest = Service.GameAccountService.GetUsrGameAccount().selectedAdvQuest;
				if (selectedAdvQuest != null)
				{
					higlight = SetHighlightUpgradeOfBuilding(selectedAdvQuest);
					if (!higlight && selectedAdvQuest.questType == QuestType.ForgeModifier && selectedAdvQuest.progress < 1f)
					{
						highlightBuild = true;
					}
				}
			}
			if (!usrBuilding.levelMaxed)
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Upgrade", string.Empty, "v8_map_btn_icon_upgrade", Upgrade, higlight, false, 0, "07_sfx/sfx base enter room", "Create", string.Empty, "v8_map_btn_icon_forge", delegate
				{
					ForgeEq(highlightBuild);
				}, highlightBuild, false, 0, "07_sfx/sfx base enter room");
			}
			else
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Create", string.Empty, "v8_map_btn_icon_forge", delegate
				{
					ForgeEq(highlightBuild);
				}, highlightBuild, false, 0, "07_sfx/sfx base enter room");
			}
		}

		/// <summary>
		/// The flag is written into the bundle before HighlightDisable runs. The panel therefore
		/// sees the highlight even though this area's highlight is cleared.
		/// </summary>
		private void ForgeEq(bool higlight)
		{
			VMBundle vMBundle = new VMBundle();
			PanelForgeEquipmentVM.Parameters value = new PanelForgeEquipmentVM.Parameters
			{
				higlight = higlight
			};
			vMBundle.Write(value);
			Create<PanelForgeEquipmentVM>(vMBundle);
			HighlightDisable();
		}

		private void ManageFleet()
		{
			Create<PanelFleetManageVM>();
			HighlightDisable();
		}

		/// <summary>
		/// Repair is never highlighted. Only Upgrade can carry the quest highlight.
		/// </summary>
		private void OpenGarage()
		{
			if (!usrBuilding.levelMaxed)
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Upgrade", string.Empty, "v8_map_btn_icon_upgrade", Upgrade, highlight, false, 0, "07_sfx/sfx base enter room", "Repair", string.Empty, "v8_map_btn_icon_repair", Garage, false, false, 0, "07_sfx/sfx base enter room");
			}
			else
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Repair", string.Empty, "v8_map_btn_icon_repair", Garage, false, false, 0, "07_sfx/sfx base enter room");
			}
		}

		/// <summary>
		/// Opens the repair panel only when ShipService reports a ship to repair. Otherwise it
		/// shows an info message and leaves the highlight on.
		/// </summary>
		private void Garage()
		{
			if (Service.ShipService.HasShipToRepair())
			{
				Create<PanelGarageVM>();
				HighlightDisable();
			}
			else
			{
				MessageVM.CreateMessage("Info", "There is no ship to repair.", "OK", null, false, string.Empty);
			}
		}

		/// <summary>
		/// Uses the same layout as OpenGarage. The Cargo button is never highlighted.
		/// </summary>
		private void OpenCargo()
		{
			if (!usrBuilding.levelMaxed)
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Upgrade", string.Empty, "v8_map_btn_icon_upgrade", Upgrade, highlight, false, 0, "07_sfx/sfx base enter room", "Cargo", string.Empty, "v8_map_btn_icon_cargo", Cargo, false, false, 0, "07_sfx/sfx base enter room");
			}
			else
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Cargo", string.Empty, "v8_map_btn_icon_cargo", Cargo, false, false, 0, "07_sfx/sfx base enter room");
			}
		}

		private void Cargo()
		{
			Create<PanelCargoVM>();
			HighlightDisable();
		}

		/// <summary>
		/// Uses the same layout as OpenCargo, with the Vault action.
		/// </summary>
		private void OpenVault()
		{
			if (!usrBuilding.levelMaxed)
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Upgrade", string.Empty, "v8_map_btn_icon_upgrade", Upgrade, highlight, false, 0, "07_sfx/sfx base enter room", "Vault", string.Empty, "v8_map_btn_icon_vault", Vault, false, false, 0, "07_sfx/sfx base enter room");
			}
			else
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Vault", string.Empty, "v8_map_btn_icon_vault", Vault, false, false, 0, "07_sfx/sfx base enter room");
			}
		}

		private void Vault()
		{
			Create<PanelVaultVM>();
			HighlightDisable();
		}

		/// <summary>
		/// Overwrites all four outputs, so their incoming values do not matter. alertCrew is true
		/// when fewer equipped entries exist than HqHeadCount. Mining and scouting quotas are
		/// decremented for each started stage of the matching fleet types. For example, MiningQuota
		/// 3 with two started mining stages leaves 1, so alertMining is true. alertDefense starts
		/// true.
		/// </summary>
		private void CheckIfHQIsIdle(ref bool alertCrew, ref bool alertDefense, ref bool alertMining, ref bool alertScouting)
		{
			alertCrew = acc.equipIdDict.Count < acc.Val(VarType.HqHeadCount);
			alertMining = false;
			alertScouting = false;
			alertDefense = true;
			// The quota values are cast to int before counting down. Remaining counts below zero
			// also yield false.
			int num = (int)acc.Val(VarType.MiningQuota);
			int num2 = (int)acc.Val(VarType.ExploreQuota);
			foreach (KeyValuePair<string, UsrStage> item in acc.stageDict)
			{
				UsrStage value = item.Value;
				if (value.started && (value.stageType == FleetType.Mining1 || value.stageType == FleetType.Mining2))
				{
					num--;
				}
				else if (value.started && (value.stageType == FleetType.Explore1 || value.stageType == FleetType.Explore2))
				{
					num2--;
				}
				else if (value.stageType == FleetType.Defense1)
				{
					// stack and cfgShipList are read with the same index. One slot with a positive
					// stack whose ship class is not Mothership clears alertDefense, and nothing
					// sets it back.
					for (int i = 0; i < value.stack.Length; i++)
					{
						if (value.stack[i] > 0)
						{
							string shipId = value.cfgShipList[i];
							CfgShip cfgShip = Service.ShipService.GetCfgShip(shipId);
							if (cfgShip.classType != CharacterClass.Mothership)
							{
								alertDefense = false;
							}
						}
					}
				}
			}
			alertMining = num > 0;
			alertScouting = num2 > 0;
		}

		/// <summary>
		/// Each quest flag needs the selected quest to have achieved below req, and none depends on
		/// highlight. flag (SpaceDefense) lights Defense and suppresses the Upgrade highlight.
		/// flag2 (Mining or MiningMin) lights Mining. flag3 (Smuggling or SmugglingMin) lights
		/// Scouting. The alert badges come from CheckIfHQIsIdle.
		/// </summary>
		private void OpenHeadQuarter()
		{
			bool flag = acc.selectedAdvQuest != null && acc.selectedAdvQuest.questType == QuestType.SpaceDefense && acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req;
			bool higlight = flag ? false : highlight;
			bool flag2 = acc.selectedAdvQuest != null && (acc.selectedAdvQuest.questType == QuestType.Mining || acc.selectedAdvQuest.questType == QuestType.MiningMin) && acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req;
			bool flag3 = acc.selectedAdvQuest != null && (acc.selectedAdvQuest.questType == QuestType.Smuggling || acc.selectedAdvQuest.questType == QuestType.SmugglingMin) && acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req;
			bool alertCrew = false;
			bool alertDefense = false;
			bool alertMining = false;
			bool alertScouting = false;
			CheckIfHQIsIdle(ref alertCrew, ref alertDefense, ref alertMining, ref alertScouting);
			if (!usrBuilding.levelMaxed)
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Upgrade", string.Empty, "v8_map_btn_icon_upgrade", Upgrade, higlight, false, 0, "07_sfx/sfx base enter room", "Crew", string.Empty, "v8_map_btn_icon_captain", HQ, false, alertCrew, 0, "07_sfx/sfx base enter room", "Defense", string.Empty, "v8_map_btn_icon_defense", Defense, flag, alertDefense, 0, "07_sfx/sfx generic click", "Mining", string.Empty, "v8_map_btn_icon_mining", Mining, flag2, alertMining, 0, "07_sfx/sfx generic click", "Scouting", string.Empty, "v8_map_btn_icon_smuggling", Scouting, flag3, alertScouting, 0, "07_sfx/sfx generic click");
			}
			else
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Crew", string.Empty, "v8_map_btn_icon_captain", HQ, false, alertCrew, 0, "07_sfx/sfx base enter room", "Defense", string.Empty, "v8_map_btn_icon_defense", Defense, flag, alertDefense, 0, "07_sfx/sfx generic click", "Mining", string.Empty, "v8_map_btn_icon_mining", Mining, flag2, alertMining, 0, "07_sfx/sfx generic click", "Scouting", string.Empty, "v8_map_btn_icon_smuggling", Scouting, flag3, alertScouting, 0, "07_sfx/sfx generic click");
			}
		}

		/// <summary>
		/// Passes this building to the HQ panel, then clears the highlight.
		/// </summary>
		private void HQ()
		{
			VMBundle vMBundle = new VMBundle();
			PanelHqVM.Parameters value = new PanelHqVM.Parameters
			{
				usrBuilding = usrBuilding
			};
			vMBundle.Write(value);
			Create<PanelHqVM>(vMBundle);
			HighlightDisable();
		}

		/// <summary>
		/// Needs a positive CargoCap. The fleet panel is then limited to the two mining fleet
		/// types. Unlike most actions here, this does not clear the highlight.
		/// </summary>
		public void Mining()
		{
			if (acc.CargoCap() > 0)
			{
				VMBundle vMBundle = new VMBundle();
				PanelFleetVM.Parameters value = new PanelFleetVM.Parameters
				{
					fleetTypes = new FleetType[2]
					{
						FleetType.Mining1,
						FleetType.Mining2
					}
				};
				vMBundle.Write(value);
				Create<PanelFleetVM>(vMBundle);
			}
			else
			{
				MessageVM.CreateMessage("Notice", "You need cargo hold for mining.", "OK", null, false, "Cancel");
			}
		}

		/// <summary>
		/// Mirrors Mining for the two explore fleet types, with the same cargo requirement.
		/// </summary>
		public void Scouting()
		{
			if (acc.CargoCap() > 0)
			{
				VMBundle vMBundle = new VMBundle();
				PanelFleetVM.Parameters value = new PanelFleetVM.Parameters
				{
					fleetTypes = new FleetType[2]
					{
						FleetType.Explore1,
						FleetType.Explore2
					}
				};
				vMBundle.Write(value);
				Create<PanelFleetVM>(vMBundle);
			}
			else
			{
				MessageVM.CreateMessage("Notice", "You need cargo hold for scouting.", "OK", null, false, "Cancel");
			}
		}

		/// <summary>
		/// Opens fleet setup for the Defense1 fleet with no capacity check and no highlight change.
		/// </summary>
		public void Defense()
		{
			VMBundle vMBundle = new VMBundle();
			PanelFleetSetupVM.Parameters value = new PanelFleetSetupVM.Parameters
			{
				fleetType = FleetType.Defense1
			};
			vMBundle.Write(value);
			Create<PanelFleetSetupVM>(vMBundle);
		}

		/// <summary>
		/// Opens deployment for the Mothership fleet with an empty enemy position id.
		/// </summary>
		public void LandDefense()
		{
			VMBundle vMBundle = new VMBundle();
			PanelDeployFleetVM.Parameters value = new PanelDeployFleetVM.Parameters
			{
				fleetType = FleetType.Mothership,
				enemeyFleetPosId = string.Empty
			};
			vMBundle.Write(value);
			Create<PanelDeployFleetVM>(vMBundle);
		}

		/// <summary>
		/// Used for every type without its own layout: Info plus Upgrade, or Info alone once maxed.
		/// </summary>
		private void OpenNormalBuilding()
		{
			if (!usrBuilding.levelMaxed)
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Upgrade", string.Empty, "v8_map_btn_icon_upgrade", Upgrade, highlight, false, 0, "07_sfx/sfx base enter room");
			}
			else
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click");
			}
		}

		/// <summary>
		/// Only when highlighted, the checks run in priority order. A matching building quest
		/// lights Upgrade. Failing that, an unfinished ShipBuilding quest lights Build, or an
		/// unfinished TransformTroop quest lights Transform. BsYard never gets a Transform button.
		/// </summary>
		private void OpenShipyard()
		{
			bool higlightBuild = false;
			bool higlight = false;
			bool higlight2 = false;
			if (highlight)
			{
				UsrQuest selectedAdvQuest = Service.GameAccountService.GetUsrGameAccount().selectedAdvQuest;
				if (selectedAdvQuest != null)
				{
					higlight = SetHighlightUpgradeOfBuilding(selectedAdvQuest);
					if (!higlight && selectedAdvQuest.questType == QuestType.ShipBuilding && selectedAdvQuest.progress < 1f)
					{
						higlightBuild = true;
					}
					else if (!higlight && selectedAdvQuest.questType == QuestType.TransformTroop && selectedAdvQuest.progress < 1f)
					{
						higlight2 = true;
					}
				}
			}
			if (!usrBuilding.levelMaxed)
			{
				if (usrBuilding.thingType == ThingType.BsYard)
				{
					panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Upgrade", string.Empty, "v8_map_btn_icon_upgrade", Upgrade, higlight, false, 0, "07_sfx/sfx base enter room", "Build", string.Empty, "v8_map_btn_icon_produce", Build, higlightBuild, false, 0, "07_sfx/sfx base enter room");
				}
				else
				{
					panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Upgrade", string.Empty, "v8_map_btn_icon_upgrade", Upgrade, higlight, false, 0, "07_sfx/sfx base enter room", "Build", string.Empty, "v8_map_btn_icon_produce", Build, higlightBuild, false, 0, "07_sfx/sfx base enter room", "Transform", string.Empty, "v8_map_btn_icon_transform", TransformShip, higlight2, false, 0, "07_sfx/sfx base enter room");
				}
			}
			else if (usrBuilding.thingType == ThingType.BsYard)
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Build", string.Empty, "v8_map_btn_icon_produce", Build, higlightBuild, false, 0, "07_sfx/sfx base enter room");
			}
			else
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Build", string.Empty, "v8_map_btn_icon_produce", Build, higlightBuild, false, 0, "07_sfx/sfx base enter room", "Transform", string.Empty, "v8_map_btn_icon_transform", TransformShip, higlight2, false, 0, "07_sfx/sfx base enter room");
			}
		}

		private bool SetHighlightUpgradeOfBuilding(UsrQuest usrQuest)
		{
			// This returns true only for an unfinished building quest (QuestType.Building) that targets
			// the config of this building's type. With no building, the type None is compared.
			if (usrQuest.questType == QuestType.Building && usrQuest.progress < 1f)
			{
				ThingType t = ThingType.None;
				if (usrBuilding != null)
				{
					t = usrBuilding.thingType;
				}
				// Takes the first config of the matching type. If none matches, the default pair
				// has a null Value and the check below fails.
				KeyValuePair<string, CfgThing> keyValuePair = RepositoryDao<CfgThing>.GetAll().FirstOrDefault((KeyValuePair<string, CfgThing> e) => e.Value.thingType == t);
				if (keyValuePair.Value != null && keyValuePair.Value.repoId == usrQuest.cfgThingId)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The Upgrade highlight here comes from the selected quest alone, without checking the
		/// highlight flag. The Research button is always passed false.
		/// </summary>
		private void OpenBsLab()
		{
			bool higlight = false;
			bool higlight2 = false;
			UsrQuest selectedAdvQuest = Service.GameAccountService.GetUsrGameAccount().selectedAdvQuest;
			if (selectedAdvQuest != null)
			{
				higlight2 = SetHighlightUpgradeOfBuilding(selectedAdvQuest);
			}
			if (!usrBuilding.levelMaxed)
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Upgrade", string.Empty, "v8_map_btn_icon_upgrade", Upgrade, higlight2, false, 0, "07_sfx/sfx base enter room", "Research", string.Empty, "v8_map_btn_icon_bs", ResearchBs, higlight, false, 0, "07_sfx/sfx base enter room");
			}
			else
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Research", string.Empty, "v8_map_btn_icon_bs", ResearchBs, higlight, false, 0, "07_sfx/sfx base enter room");
			}
		}

		/// <summary>
		/// Follows the same rule as OpenBsLab: only Upgrade can be lit, from a matching building
		/// quest.
		/// </summary>
		private void OpenTrainingCenter()
		{
			bool higlight = false;
			bool higlight2 = false;
			UsrQuest selectedAdvQuest = Service.GameAccountService.GetUsrGameAccount().selectedAdvQuest;
			if (selectedAdvQuest != null)
			{
				higlight2 = SetHighlightUpgradeOfBuilding(selectedAdvQuest);
			}
			if (!usrBuilding.levelMaxed)
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Upgrade", string.Empty, "v8_map_btn_icon_upgrade", Upgrade, higlight2, false, 0, "07_sfx/sfx base enter room", "Crewmen", string.Empty, "v8_map_btn_icon_crew", Commanders, higlight, false, 0, "07_sfx/sfx base enter room");
			}
			else
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Crewmen", string.Empty, "v8_map_btn_icon_crew", Commanders, higlight, false, 0, "07_sfx/sfx base enter room");
			}
		}

		/// <summary>
		/// Clears the highlight property, then opens the battleship tech panel inside CallWithFade.
		/// </summary>
		public void ResearchBs()
		{
			highlight = false;
			CallWithFade(delegate
			{
				Create<PanelBattleshipTechVM>();
			});
		}

		/// <summary>
		/// Opens the crew panel with all crews listed and no callback.
		/// </summary>
		public void Commanders()
		{
			highlight = false;
			CallWithFade(delegate
			{
				VMBundle vMBundle = new VMBundle();
				PanelCrewsVM.Parameters value = new PanelCrewsVM.Parameters
				{
					unlockedOnly = false,
					callback = null
				};
				vMBundle.Write(value);
				Create<PanelCrewsVM>(vMBundle);
			});
		}

		/// <summary>
		/// When highlighted, an unfinished Tech quest lights Research. Every other case, including
		/// no quest, lights Upgrade instead. So exactly one of the two is lit when highlight is on,
		/// and neither when it is off.
		/// </summary>
		private void OpenResearchLab()
		{
			bool higlightBuild = false;
			bool higlight = false;
			if (highlight)
			{
				UsrQuest selectedAdvQuest = Service.GameAccountService.GetUsrGameAccount().selectedAdvQuest;
				if (selectedAdvQuest != null && selectedAdvQuest.questType == QuestType.Tech && selectedAdvQuest.progress < 1f)
				{
					higlightBuild = true;
				}
				if (!higlightBuild)
				{
					higlight = true;
				}
			}
			if (!usrBuilding.levelMaxed)
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Upgrade", string.Empty, "v8_map_btn_icon_upgrade", Upgrade, higlight, false, 0, "07_sfx/sfx base enter room", "Research", string.Empty, "v8_map_btn_icon_research", Research, higlightBuild, false, 0, "07_sfx/sfx base enter room");
			}
			else
			{
				panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(usrBuilding.cfgThing.name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click", "Research", string.Empty, "v8_map_btn_icon_research", Research, higlightBuild, false, 0, "07_sfx/sfx base enter room");
			}
		}

		/// <summary>
		/// highlight is copied into the parameters before HighlightDisable clears it, so the tech
		/// panel receives the earlier value.
		/// </summary>
		public void Research()
		{
			VMBundle vMBundle = new VMBundle();
			PanelTechVM.Parameters value = new PanelTechVM.Parameters
			{
				highlight = highlight
			};
			vMBundle.Write(value);
			Create<PanelTechVM>(vMBundle);
			HighlightDisable();
		}

		/// <summary>
		/// Expects an open FarmVM and scrolls it to this area first. A plot takes the empty-plot
		/// flow. For a building, a second tap while its bar is still open closes the popup and
		/// returns early, which skips the highlight handoff at the end. Otherwise, any other
		/// highlighted area is switched off last.
		/// </summary>
		public void Open()
		{
			FarmVM farmVM = VMManager.ResolveSingle((FarmVM e) => !e.closed);
			farmVM.SpringTo(this);
			if (initialBuilding != null)
			{
				OpenForEmptyBuilding();
			}
			else if (usrBuilding != null)
			{
				if (panelButtonBarVm != null && !panelButtonBarVm.closed)
				{
					ClosePopup();
					panelButtonBarVm = null;
					return;
				}
				else
				{
					OpenForUsrBuilding();
				}
			}
			if (highlightVm != null && highlightVm != this)
			{
				highlightVm.HighlightDisable();
			}
		}

		public void SpringTo()
		{
			FarmVM farmVM = VMManager.ResolveSingle((FarmVM e) => !e.closed);
			farmVM.SpringTo(this);
		}

		/// <summary>
		/// Creates a new building on this plot: no existing thing, the plot's position id, and the
		/// current highlight, which is cleared afterwards.
		/// </summary>
		private void CreateBldgVM(ThingType _buildingType)
		{
			VMBundle vMBundle = new VMBundle();
			PanelCreateBldgVM.Parameters value = new PanelCreateBldgVM.Parameters
			{
				thingType = _buildingType,
				usrThing = null,
				positionId = initialBuilding.positionId,
				highlight = highlight
			};
			vMBundle.Write(value);
			Create<PanelCreateBldgVM>(vMBundle);
			HighlightDisable();
		}

		/// <summary>
		/// Can be called again with new parameters, and each call rebuilds the state from scratch.
		/// </summary>
		public void UpdateContent(Parameters parameters)
		{
			// Existing bindings are cleared before new ones are registered, because every call
			// below registers its Bind handlers again.
			ClearBindings();
			// Keeps the previous building so that the plot branch can tell when a built building
			// was replaced by a plot.
			UsrBuilding usrBuilding = this.usrBuilding;
			this.usrBuilding = parameters.usrBuilding;
			initialBuilding = parameters.initialBuilding;
			acc = Service.GameAccountService.GetUsrGameAccount();
			HighlightDisable();
			// Unlock state is recomputed whenever the account level changes, and once right away.
			Bind(acc, (UsrGameAccount g) => g.level, UpdateUnlock);
			UpdateUnlock();
			if (this.usrBuilding != null)
			{
				// A level change, such as 2 to 3, updates level and signals upgradeFinished.
				if (level != this.usrBuilding.level)
				{
					level = this.usrBuilding.level;
					OnPropertyChanged(() => upgradeFinished);
				}
				position = this.usrBuilding.position.v;
				if (level == 0)
				{
					CfgThingLevel nextLevel = this.usrBuilding.nextLevel;
					prefab = nextLevel.prefab;
				}
				else
				{
					CfgThingLevel currentLevel = this.usrBuilding.currentLevel;
					prefab = currentLevel.prefab;
				}
				// BindValue keeps these four properties in step with the building's own fields.
				icon = this.usrBuilding.cfgThing.Level(Mathf.Max(0, level - 1)).icon;
				BindValue(this.usrBuilding, (UsrBuilding u) => u.prodReady, () => prodReady);
				BindValue(this.usrBuilding, (UsrBuilding u) => u.harvesting, () => harvesting);
				BindValue(this.usrBuilding, (UsrBuilding u) => u.prodAccumulated, () => prodAccumulated);
				BindValue(this.usrBuilding, (UsrBuilding u) => u.full, () => full);
				// Each type gets its idle recomputed when the relevant account or building data
				// changes, plus one immediate run. Other types get no idle binding.
				if (this.usrBuilding.thingType == ThingType.BsLab)
				{
					Bind(acc, (UsrGameAccount g) => g.thingDict, UpdateBSLabIdle);
					UpdateBSLabIdle();
				}
				else if (this.usrBuilding.thingType == ThingType.TrainingCenter)
				{
					Bind(acc, (UsrGameAccount g) => g.thingDict, UpdateTrainingCenterIdle);
					UpdateTrainingCenterIdle();
				}
				else if (this.usrBuilding.thingType == ThingType.Garage)
				{
					Bind(acc, (UsrGameAccount g) => g.shipDict, UpdateIdle);
					UpdateIdle();
				}
				else if (this.usrBuilding.thingType == ThingType.HeadQuarter)
				{
					Bind(acc, (UsrGameAccount g) => g.equipIdDict, UpdateIdle);
					Bind(acc, (UsrGameAccount g) => g.stageDict, UpdateIdle);
					UpdateIdle();
				}
				else if (this.usrBuilding.thingType == ThingType.ResearchLab || this.usrBuilding.thingType == ThingType.BsYard || this.usrBuilding.thingType == ThingType.CvYard || this.usrBuilding.thingType == ThingType.DsYard || this.usrBuilding.thingType == ThingType.FgYard || this.usrBuilding.thingType == ThingType.CvLandYard || this.usrBuilding.thingType == ThingType.DsLandYard || this.usrBuilding.thingType == ThingType.FgLandYard)
				{
					Bind(this.usrBuilding, (UsrBuilding u) => u.prodStatus, UpdateIdle);
					UpdateIdle();
				}
				// Progress is refreshed before it is compared. upgrading changes only when it
				// differs. When upgrading flips to false, upgradeFinished is signalled and any
				// popupVm is closed.
				this.usrBuilding.UpdateProgress(Service.GameAccountService.GetUsrGameAccount());
				bool flag = this.usrBuilding.progress < 1f;
				if (upgrading != flag)
				{
					upgrading = flag;
					if (!upgrading)
					{
						OnPropertyChanged(() => upgradeFinished);
						if (popupVm != null)
						{
							popupVm.Close();
						}
					}
					OnPropertyChanged(() => prodReady);
				}
				commandIcon = Service.FarmService.GetBuildingCommandIcon(this.usrBuilding.thingType);
				// These notifications are raised on every update, even when the values did not
				// change.
				OnPropertyChanged(() => level);
				OnPropertyChanged(() => idle);
			}
			else
			{
				// Plot branch: it takes visuals from the plot, and it forces upgrading and full to
				// false.
				position = this.initialBuilding.position.v;
				prefab = this.initialBuilding.prefab;
				icon = this.initialBuilding.icon;
				upgrading = false;
				full = false;
				// upgradeFinished is signalled only when a building previously occupied this slot.
				if (usrBuilding != null)
				{
					OnPropertyChanged(() => upgradeFinished);
				}
			}
		}

		/// <summary>
		/// For example, a plot needing level 5 is locked at account level 4 and unlocks at 5. Built
		/// buildings are always unlocked.
		/// </summary>
		private void UpdateUnlock()
		{
			unlocked = (initialBuilding == null || initialBuilding.level <= acc.level);
		}

		/// <summary>
		/// idle is true when at least one ship is available to unlock. The type check makes this a
		/// no-op for any other building.
		/// </summary>
		private void UpdateBSLabIdle()
		{
			if (usrBuilding != null && usrBuilding.thingType == ThingType.BsLab)
			{
				idle = (Service.QuestService.AvailableShipsToUnlock().Count > 0);
			}
		}

		/// <summary>
		/// idle is true when at least one crew is available to unlock. Buildings of other types are
		/// left unchanged.
		/// </summary>
		private void UpdateTrainingCenterIdle()
		{
			if (usrBuilding != null && usrBuilding.thingType == ThingType.TrainingCenter)
			{
				idle = (Service.QuestService.AvailableCrewsToUnlock().Count > 0);
			}
		}

		/// <summary>
		/// Starts from false on every run. A yard is idle when its production status is Idle and
		/// its cap exceeds the matching built count. For example, CvCap 5 with 3 tanks built gives
		/// true. ResearchLab needs only Idle status, Garage needs an empty repair list, and
		/// HeadQuarter is idle when any alert from CheckIfHQIsIdle is true.
		/// </summary>
		private void UpdateIdle()
		{
			idle = false;
			if (usrBuilding != null)
			{
				switch (usrBuilding.thingType)
				{
				case ThingType.CvYard:
					if (usrBuilding.prodStatus == BuildingStatus.Idle)
					{
						// The stored cap is cast to int before it is compared with the built
						// count.
						if ((int)acc.vals.GetValueOrDefault(VarType.CvCap) > Service.GameAccountService.GetShipsBuilt(CharacterClass.Tank))
						{
							idle = true;
						}
					}
					idleIcon = "v8_farm_icon_produce1";
					break;
				case ThingType.DsYard:
					if (usrBuilding.prodStatus == BuildingStatus.Idle)
					{
						if ((int)acc.vals.GetValueOrDefault(VarType.DsCap) > Service.GameAccountService.GetShipsBuilt(CharacterClass.Speeder))
						{
							idle = true;
						}
					}
					idleIcon = "v8_farm_icon_produce1";
					break;
				case ThingType.FgYard:
					if (usrBuilding.prodStatus == BuildingStatus.Idle)
					{
						if ((int)acc.vals.GetValueOrDefault(VarType.FgCap) > Service.GameAccountService.GetShipsBuilt(CharacterClass.Ranger))
						{
							idle = true;
						}
					}
					idleIcon = "v8_farm_icon_produce1";
					break;
				case ThingType.CvLandYard:
					if (usrBuilding.prodStatus == BuildingStatus.Idle)
					{
						if ((int)acc.vals.GetValueOrDefault(VarType.CvLandCap) > Service.GameAccountService.GetShipsBuilt(CharacterClass.LandTank))
						{
							idle = true;
						}
					}
					idleIcon = "v8_farm_icon_produce1";
					break;
				case ThingType.DsLandYard:
					if (usrBuilding.prodStatus == BuildingStatus.Idle)
					{
						if ((int)acc.vals.GetValueOrDefault(VarType.DsLandCap) > Service.GameAccountService.GetShipsBuilt(CharacterClass.LandSpeeder))
						{
							idle = true;
						}
					}
					idleIcon = "v8_farm_icon_produce1";
					break;
				case ThingType.FgLandYard:
					if (usrBuilding.prodStatus == BuildingStatus.Idle)
					{
						if ((int)acc.vals.GetValueOrDefault(VarType.FgLandCap) > Service.GameAccountService.GetShipsBuilt(CharacterClass.LandRanger))
						{
							idle = true;
						}
					}
					idleIcon = "v8_farm_icon_produce1";
					break;
				case ThingType.BsYard:
					if (usrBuilding.prodStatus == BuildingStatus.Idle)
					{
						// The battleship yard compares against GetBsBuilt instead of a per-class
						// count.
						if ((int)acc.vals.GetValueOrDefault(VarType.BsCap) > Service.GameAccountService.GetBsBuilt())
						{
							idle = true;
						}
					}
					idleIcon = "v8_farm_icon_produce1";
					break;
				case ThingType.ResearchLab:
					if (usrBuilding.prodStatus == BuildingStatus.Idle)
					{
						idle = true;
					}
					idleIcon = "v8_farm_icon_research1";
					break;
				case ThingType.Garage:
					if (acc.repairList.Count == 0)
					{
						idle = true;
					}
					idleIcon = "v8_farm_icon_repair1";
					break;
				case ThingType.HeadQuarter:
				{
					bool alertCrew = false;
					bool alertDefense = false;
					bool alertMining = false;
					bool alertScouting = false;
					CheckIfHQIsIdle(ref alertCrew, ref alertDefense, ref alertMining, ref alertScouting);
					idle = (alertCrew || alertDefense || alertMining || alertScouting);
					idleIcon = "v8_farm_icon_indicator1";
					break;
				}
				}
			}
		}

		/// <summary>
		/// Releases the static slot if it points here, so it does not keep referring to a disposed
		/// area.
		/// </summary>
		public override void Dispose()
		{
			if (highlightVm == this)
			{
				highlightVm = null;
			}
			base.Dispose();
		}

		/// <summary>
		/// usrBuilding is non-null here, because the Info button is only created by the usrBuilding
		/// paths.
		/// </summary>
		public void Info()
		{
			VMBundle vMBundle = new VMBundle();
			PanelInfoBldgVM.Parameters value = new PanelInfoBldgVM.Parameters
			{
				usrBuilding = usrBuilding
			};
			vMBundle.Write(value);
			Create<PanelInfoBldgVM>(vMBundle);
			HighlightDisable();
		}

		/// <summary>
		/// Reopens the create panel with the existing building as usrThing at its own position. The
		/// highlight is passed in before it is cleared.
		/// </summary>
		public void Upgrade()
		{
			VMBundle vMBundle = new VMBundle();
			PanelCreateBldgVM.Parameters value = new PanelCreateBldgVM.Parameters
			{
				thingType = usrBuilding.thingType,
				usrThing = usrBuilding,
				positionId = usrBuilding.positionId,
				highlight = highlight
			};
			vMBundle.Write(value);
			Create<PanelCreateBldgVM>(vMBundle);
			HighlightDisable();
		}

		/// <summary>
		/// Opens the accelerate panel for this position as this area's popup. UpdateContent closes
		/// it once upgrading turns false.
		/// </summary>
		public void SpeedUp()
		{
			PanelAccelerateVM panelVm = PanelBuildProgressVM.CreateAccelerate(usrBuilding.positionId);
			SetPopup(panelVm);
			HighlightDisable();
		}

		public void Build()
		{
			// Both the highlight read and HighlightDisable run inside the delegate, so the panel
			// gets the flag as it stands when the fade calls back.
			CallWithFade(delegate
			{
				VMBundle vMBundle = new VMBundle();
				PanelCreateTroopVM.Parameters value = new PanelCreateTroopVM.Parameters
				{
					usrBuilding = usrBuilding,
					highlight = highlight
				};
				vMBundle.Write(value);
				Create<PanelCreateTroopVM>(vMBundle);
				HighlightDisable();
			});
		}

		/// <summary>
		/// Maps each yard type to its troop class, such as FgLandYard to LandRanger. Any other
		/// type, including BsYard, keeps the Tank default.
		/// </summary>
		public void TransformShip()
		{
			CallWithFade(delegate
			{
				CharacterClass characterClass = CharacterClass.Tank;
				VMBundle vMBundle = new VMBundle();
				switch (usrBuilding.thingType)
				{
				case ThingType.CvYard:
					characterClass = CharacterClass.Tank;
					break;
				case ThingType.DsYard:
					characterClass = CharacterClass.Speeder;
					break;
				case ThingType.FgYard:
					characterClass = CharacterClass.Ranger;
					break;
				case ThingType.CvLandYard:
					characterClass = CharacterClass.LandTank;
					break;
				case ThingType.DsLandYard:
					characterClass = CharacterClass.LandSpeeder;
					break;
				case ThingType.FgLandYard:
					characterClass = CharacterClass.LandRanger;
					break;
				}
				PanelTransformTroopVM.Parameters value = new PanelTransformTroopVM.Parameters
				{
					characterClass = characterClass
				};
				vMBundle.Write(value);
				Create<PanelTransformTroopVM>(vMBundle);
				HighlightDisable();
			});
		}

		/// <summary>
		/// Does nothing without a building. The four production types are switched to harvesting,
		/// and MetaGameVM, if resolved, is asked to update the mine at this position. Yard types
		/// and all other types do nothing.
		/// </summary>
		public void Command()
		{
			if (usrBuilding == null)
			{
				return;
			}
			switch (usrBuilding.thingType)
			{
			case ThingType.TradingFloor:
			case ThingType.PowerMultiplier:
			case ThingType.OreMultiplier:
			case ThingType.DarkMatterMultiplier:
				usrBuilding.prodReady = false;
				usrBuilding.harvesting = true;
				MetaGameVM metaGameVM = VMManager.ResolveSingle<MetaGameVM>();
				if (metaGameVM != null)
				{
					metaGameVM.UpdateMine(usrBuilding.positionId);
				}
				break;
			case ThingType.CvYard:
			case ThingType.DsYard:
			case ThingType.FgYard:
			case ThingType.BsYard:
			case ThingType.CvLandYard:
			case ThingType.DsLandYard:
			case ThingType.FgLandYard:
				break;
			}
		}

		/// <summary>
		/// Locked areas ignore the call. Inside the fade, the previously highlighted area is
		/// disabled before this one takes the static slot, so only one area is highlighted at a
		/// time.
		/// </summary>
		public void Highlight()
		{
			if (unlocked)
			{
				CallWithFade(delegate
				{
					if (highlightVm != null)
					{
						highlightVm.HighlightDisable();
					}
					highlight = true;
					highlightVm = this;
				}, false, false);
			}
		}

		/// <summary>
		/// Always clears this area's flag, but frees the static slot only when it points here, so
		/// another area's claim survives.
		/// </summary>
		public void HighlightDisable()
		{
			highlight = false;
			if (highlightVm == this)
			{
				highlightVm = null;
			}
		}
	}
}
