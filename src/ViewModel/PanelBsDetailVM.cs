/*
 * Backs a battleship detail popup built from a config ship and, when the player owns it, the
 * matching user ship. Rebind is the central refresh. It clears old bindings, binds the Update,
 * UpdateCrew, UpdateStatus, UpdateQuest and UpdateShard handlers to model and account changes,
 * then runs them once to fill the display strings for stats, skills, shards, crew and upgrade
 * costs. Left and Right step through every configured battleship by index and rebind. LevelUp,
 * Evolve and ChooseCrew call ShipService with callbacks that show ShipService.status on failure
 * and report the result to AutoPlayVM.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Battle;
using Model.Character;
using Model.Game;
using Model.Item;
using Service;
using UnityEngine;

namespace ViewModel
{
	[ViewModel(typeof(View.PanelBsDetailView))]
	public class PanelBsDetailVM : MainTopPopupVM
	{
		/// <summary>
		/// These placeholder texts are what the view shows until Rebind overwrites them from the
		/// ship.
		/// </summary>
		private string _name = "name";
		private string _level = "level";
		private string _shardCount = "shardCount";
		private string _statNames = string.Empty;
		private string _statValues = string.Empty;
		private string _shipDesc = "shipDesc";

		private string _crewIcon = string.Empty;
		private string _crewName = "crewName";
		private string _crewStatValues = "crewStatValues";
		private string _crewStatNames = "crewStatNames";
		private string _crewButtonText = "Add";
		private string _icon = "icon";
		private string _star = "star";
		private string _ap = string.Empty;
		private string _shardIcon = "shardIcon";
		private string _crewStar = "crewStar";

		private float _evolveProgress;
		private Model.Item.CfgShip _cfgShip;
		private Model.Item.UsrShip _usrShip;
		private string[] _skillNames;
		private string[] _skillDescs;
		private string[] _starSprites;
		private string _prefab;
		/// <summary>
		/// -1 means not yet read. For an owned ship, Rebind sets both fields before Update compares
		/// them, so opening the panel raises no level or star change.
		/// </summary>
		private int _currentLevel = -1;
		private int _currentStar = -1;

		private Model.BuildingStatus _status;
		private bool _displayModel;
		private bool _canLevelUp;
		private bool _canEvolve;
		private bool _canAssignCrew;

		private ThingIconVM.Parameters[] _reqVms;
		private ModifierEntryVM.Parameters[] _modifierVms;
		private int _nextStar;

		private bool _highlightCrew;
		private bool _highlightUpgrade;
		private bool _highlightExtension;

		private bool _levelUp;
		private bool _starUp;
		private bool _isStarMax;
		private bool _crewUpdated;
		private bool _crewEquipped;

		private UsrGameAccount acc;
		/// <summary>
		/// The child popup most recently opened from this panel (shard sources, crew list or
		/// forge). It is closed on a successful equip and on Dispose.
		/// </summary>
		private BaseVM popupVm;
		/// <summary>
		/// Position of cfgShip in the ShipService.GetAllCfgBattleship list. Left and Right move it
		/// with wraparound.
		/// </summary>
		int currentShipIndex;
		/// <summary>
		/// Set by Rebind and cleared at the end of Update. While it is true, Update does not treat
		/// a level or star difference as an upgrade.
		/// </summary>
		private bool justRebinded;

		public PanelBsDetailVM(VMBundle parameterBundle = null)
		{
			// Read before UpdateContent because Rebind and Update read the account's ship,
			// consumable and quest data.
			acc = GameAccountService.GetUsrGameAccount();

			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<PanelBsDetailVM.Parameters>());
			}

			// Runs after UpdateContent so cfgShip is set. The loop finds the ship's position by
			// repoId, and if nothing matches the index stays 0.
			var ships = ShipService.GetAllCfgBattleship();
			var count = 0;

			foreach (var s in ships)
			{
				if (s.repoId == cfgShip.repoId)
				{
					currentShipIndex = count;
					break;
				}

				count++;
			}
		}

		public string name
        {
			get
            {
				return _name;
            }
			set
            {
				SetProperty(ref _name, value, () => name);
            }
        }

		public string level
		{
			get
			{
				return _level;
			}
			set
			{
				SetProperty(ref _level, value, () => level);
			}
		}

		public string shardCount
		{
			get
			{
				return _shardCount;
			}
			set
			{
				SetProperty(ref _shardCount, value, () => shardCount);
			}
		}

		public string statNames
		{
			get
			{
				return _statNames;
			}
			set
			{
				SetProperty(ref _statNames, value, () => statNames);
			}
		}

		public string statValues
		{
			get
			{
				return _statValues;
			}
			set
			{
				SetProperty(ref _statValues, value, () => statValues);
			}
		}

		public string shipDesc
		{
			get
			{
				return _shipDesc;
			}
			set
			{
				SetProperty(ref _shipDesc, value, () => shipDesc);
			}
		}

		public string crewIcon
		{
			get
			{
				return _crewIcon;
			}
			set
			{
				SetProperty(ref _crewIcon, value, () => crewIcon);
			}
		}

		public string crewName
		{
			get
			{
				return _crewName;
			}
			set
			{
				SetProperty(ref _crewName, value, () => crewName);
			}
		}

		public string crewStatValues
		{
			get
			{
				return _crewStatValues;
			}
			set
			{
				SetProperty(ref _crewStatValues, value, () => crewStatValues);
			}
		}

		public string crewStatNames
		{
			get
			{
				return _crewStatNames;
			}
			set
			{
				SetProperty(ref _crewStatNames, value, () => crewStatNames);
			}
		}

		public string crewButtonText
		{
			get
			{
				return _crewButtonText;
			}
			set
			{
				SetProperty(ref _crewButtonText, value, () => crewButtonText);
			}
		}

		public string icon
		{
			get
			{
				return _icon;
			}
			set
			{
				SetProperty(ref _icon, value, () => icon);
			}
		}

		public string star
		{
			get
			{
				return _star;
			}
			set
			{
				SetProperty(ref _star, value, () => star);
			}
		}

		public string ap
		{
			get
			{
				return _ap;
			}
			set
			{
				SetProperty(ref _ap, value, () => ap);
			}
		}

		public float evolveProgress
		{
			get
			{
				return _evolveProgress;
			}
			set
			{
				SetProperty(ref _evolveProgress, value, () => evolveProgress);
			}
		}

		public string shardIcon
		{
			get
			{
				return _shardIcon;
			}
			set
			{
				SetProperty(ref _shardIcon, value, () => shardIcon);
			}
		}

		public string crewStar
		{
			get
			{
				return _crewStar;
			}
			set
			{
				SetProperty(ref _crewStar, value, () => crewStar);
			}
		}

		public Model.Item.CfgShip cfgShip
		{
			get
			{
				return _cfgShip;
			}
			set
			{
				SetProperty(ref _cfgShip, value, () => cfgShip);
			}
		}

		public Model.Item.UsrShip usrShip
		{
			get
			{
				return _usrShip;
			}
			set
			{
				SetProperty(ref _usrShip, value, () => usrShip);
			}
		}

		public string[] skillNames
		{
			get
			{
				return _skillNames;
			}
			set
			{
				SetProperty(ref _skillNames, value, () => skillNames);
			}
		}

		public string[] skillDescs
		{
			get
			{
				return _skillDescs;
			}
			set
			{
				SetProperty(ref _skillDescs, value, () => skillDescs);
			}
		}

		public string[] starSprites
		{
			get
			{
				return _starSprites;
			}
			set
			{
				SetProperty(ref _starSprites, value, () => starSprites);
			}
		}

		public string prefab
		{
			get
			{
				return _prefab;
			}
			set
			{
				SetProperty(ref _prefab, value, () => prefab);
			}
		}

		public Model.BuildingStatus status
		{
			get
			{
				return _status;
			}
			set
			{
				SetProperty(ref _status, value, () => status);
			}
		}

		public bool displayModel
		{
			get
			{
				return _displayModel;
			}
			set
			{
				SetProperty(ref _displayModel, value, () => displayModel);
			}
		}

		public bool canLevelUp
		{
			get
			{
				return _canLevelUp;
			}
			set
			{
				SetProperty(ref _canLevelUp, value, () => canLevelUp);
			}
		}

		public bool canEvolve
		{
			get
			{
				return _canEvolve;
			}
			set
			{
				SetProperty(ref _canEvolve, value, () => canEvolve);
			}
		}

		public bool canAssignCrew
		{
			get
			{
				return _canAssignCrew;
			}
			set
			{
				SetProperty(ref _canAssignCrew, value, () => canAssignCrew);
			}
		}

		public ThingIconVM.Parameters[] reqVms
		{
			get
			{
				return _reqVms;
			}
			set
			{
				SetProperty(ref _reqVms, value, () => reqVms);
			}
		}

		public ModifierEntryVM.Parameters[] modifierVms
		{
			get
			{
				return _modifierVms;
			}
			set
			{
				SetProperty(ref _modifierVms, value, () => modifierVms);
			}
		}

		public int currentLevel
		{
			get
			{
				return _currentLevel;
			}
			set
			{
				SetProperty(ref _currentLevel, value, () => currentLevel);
			}
		}

		public int currentStar
		{
			get
			{
				return _currentStar;
			}
			set
			{
				SetProperty(ref _currentStar, value, () => currentStar);
			}
		}

		public int nextStar
		{
			get
			{
				return _nextStar;
			}
			set
			{
				SetProperty(ref _nextStar, value, () => nextStar);
			}
		}

		public bool highlightCrew
		{
			get
			{
				return _highlightCrew;
			}
			set
			{
				SetProperty(ref _highlightCrew, value, () => highlightCrew);
			}
		}

		public bool highlightUpgrade
		{
			get
			{
				return _highlightUpgrade;
			}
			set
			{
				SetProperty(ref _highlightUpgrade, value, () => highlightUpgrade);
			}
		}

		public bool highlightExtension
		{
			get
			{
				return _highlightExtension;
			}
			set
			{
				SetProperty(ref _highlightExtension, value, () => highlightExtension);
			}
		}

		/// <summary>
		/// This flag and starUp are used as signals. Update raises their change notifications
		/// without assigning them, so the view can play an upgrade effect.
		/// </summary>
		public bool levelUp
		{
			get
			{
				return _levelUp;
			}
			set
			{
				SetProperty(ref _levelUp, value, () => levelUp);
			}
		}

		public bool starUp
		{
			get
			{
				return _starUp;
			}
			set
			{
				SetProperty(ref _starUp, value, () => starUp);
			}
		}

		public bool isStarMax
		{
			get
			{
				return _isStarMax;
			}
			set
			{
				SetProperty(ref _isStarMax, value, () => isStarMax);
			}
		}

		public bool crewUpdated
		{
			get
			{
				return _crewUpdated;
			}
			set
			{
				SetProperty(ref _crewUpdated, value, () => crewUpdated);
			}
		}

		public bool crewEquipped
		{
			get
			{
				return _crewEquipped;
			}
			set
			{
				SetProperty(ref _crewEquipped, value, () => crewEquipped);
			}
		}

		public void LevelUp()
		{
			// An unowned ship sends level 0.
			ShipService.LevelUp(cfgShip.dataId, (usrShip != null ? usrShip.level : 0), LevelUpCallback);
		}

		/// <summary>
		/// On success, plays the level-up sound and tells any open PanelBattleshipTechVM that its
		/// item changed. On failure, shows ShipService.status. AutoPlayVM is told the result in
		/// both cases.
		/// </summary>
		private void LevelUpCallback(bool ok)
		{
			if (ok == true)
			{
				AppVM.PlaySfx("sfx level up");

				var vm = VMManager.ResolveSingle<PanelBattleshipTechVM>((e) => e.closed == false);

				if (vm != null)
				{
					vm.ItemChanged();
				}
			}
			else
			{
				MessageVM.CreateMessage(
					"Error",
					ShipService.status,
					"OK"
				);
			}

			AutoPlayVM vmm = BaseVM.Instance<AutoPlayVM>();

			vmm.BattleShipLevelUpCallback(ok);
		}

		public void Evolve()
		{
			// Sends the current star, or 0 for an unowned ship.
			ShipService.StarUp(cfgShip.dataId, (usrShip != null ? usrShip.star : 0), StarUpCallback);
		}

		/// <summary>
		/// Same shape as LevelUpCallback. The result is also reported through
		/// AutoPlayVM.BattleShipLevelUpCallback.
		/// </summary>
		private void StarUpCallback(bool ok)
		{
			if (ok == true)
			{
				AppVM.PlaySfx("sfx evolve");

				var vm = VMManager.ResolveSingle<PanelBattleshipTechVM>((e) => e.closed == false);

				if (vm != null)
				{
					vm.ItemChanged();
				}
			}
			else
			{
				MessageVM.CreateMessage(
					"Error",
					ShipService.status,
					"OK"
				);
			}

			AutoPlayVM vmm = BaseVM.Instance<AutoPlayVM>();

			vmm.BattleShipLevelUpCallback(ok);
		}

		public void AddShard()
		{
			// Opens the list of places to get this ship's shards and keeps it in popupVm so
			// Dispose can close it.
			popupVm = PanelEvolveLocationsVM.Create(cfgShip.repoId, ThingType.Ship);
		}

		public void ChangeCrew()
		{
			// The 3D model is hidden while the crew list is open, and EquipCallback shows it again
			// after a successful equip. ChooseCrew is passed as the selection callback.
			displayModel = false;
			popupVm = PanelCrewsVM.Create(true, ChooseCrew, cfgShip.classType, true);
		}

		public void ChooseCrew(string cfgThingId)
		{
			var cfg = CrewService.GetCfgCrew(cfgThingId);

			// Rejects a crew whose class is specific and differs from the ship's. The check reads
			// usrShip.classType, so it assumes an owned ship, which canAssignCrew gates. The class
			// named in the message is the first flag found: Speeder, then Ranger, else Tank. For
			// example, Speeder|Ranger is reported as Speeder.
			if (cfg != null && cfg.classType != CharacterClass.Any && cfg.classType != usrShip.classType)
			{
				string type = "Tank";

				if ((cfg.classType & CharacterClass.Speeder) > 0)
				{
					type =  "Speeder";
				}
				else if ((cfg.classType & CharacterClass.Ranger) > 0)
				{
					type =  "Ranger";
				}

				MessageVM.CreateMessage(
					"Info",
					string.Format(Language.Get("{0} can only be equipped to battleship of {1} type."), cfg.name, Language.Get(type)),
					"OK"
				);

				return;
			}

			// A crew with no config found skips the class check and goes straight to Equip.
			ShipService.Equip(cfgShip.repoId, cfgThingId, EquipCallback);
		}

		/// <summary>
		/// On success, closes the crew list and shows the model again. On failure, the list stays
		/// open behind the error message. AutoPlayVM gets the result either way.
		/// </summary>
		public void EquipCallback(bool ok)
		{
			if (ok == true)
			{
				if (popupVm != null)
				{
					popupVm.Close();
				}

				popupVm = null;
				displayModel = true;
			}
			else
			{
				MessageVM.CreateMessage(
					"Error",
					ShipService.status,
					"OK"
				);
			}

			AutoPlayVM vm = BaseVM.Instance<AutoPlayVM>();
			vm.EquipACrewCallback(ok);
		}

		public void Left()
        {
			// Any open modifier panels belong to the ship being left, so they are closed first.
			ClosePanelModifiers();

			// The list is fetched again on each step. Stepping left from index 0 in a list of 5
			// gives index 4.
			var ships = ShipService.GetAllCfgBattleship();

			currentShipIndex -= 1;

			if (currentShipIndex < 0)
            {
				currentShipIndex = ships.Count - 1;
            }

			var kCfgShip = ships[currentShipIndex];

			if (kCfgShip != null)
			{
				AssignShipHelper(kCfgShip);
			}
		}

		private void ClosePanelModifiers()
        {
			var vms = VMManager.ResolveMult<PanelModifiersVM>(e => e.closed == false).ToArray();

			foreach (var vm in vms)
			{
				vm.Close();
			}
		}

		public void Right()
		{
			ClosePanelModifiers();

			// Stepping right from index 4 in a list of 5 wraps to 0.
			var ships = ShipService.GetAllCfgBattleship();

			currentShipIndex += 1;

			if (currentShipIndex >= ships.Count)
			{
				currentShipIndex = 0;
			}

			var kCfgShip = ships[currentShipIndex];

			if (kCfgShip != null)
			{
				AssignShipHelper(kCfgShip);
			}
		}

		/// <summary>
		/// Looks up the player's ship by dataId. A missing entry means the ship is not owned, and
		/// the panel then shows config values.
		/// </summary>
		private void AssignShipHelper(CfgShip c)
        {
			cfgShip = c;
			usrShip = acc.shipDict.ContainsKey(cfgShip.dataId) == true ? acc.shipDict[cfgShip.dataId] : null;
			Rebind();
		}

		/// <summary>
		/// Packs both ships into a bundle. The constructor reads it back through UpdateContent.
		/// </summary>
		public static PanelBsDetailVM Create(CfgShip kCfgShip, UsrShip kUsrShip)
		{
			VMBundle b = new VMBundle();

			PanelBsDetailVM.Parameters p = new PanelBsDetailVM.Parameters()
			{
				cfgShip = kCfgShip,
				usrShip = kUsrShip
			};

			b.Write(p);

			return CreateViewModel<PanelBsDetailVM>(b);
		}

		/// <summary>
		/// Used by the constructor and callable again to show another ship. It also makes the 3D
		/// model visible.
		/// </summary>
		public void UpdateContent(PanelBsDetailVM.Parameters parameters)
		{
			cfgShip = parameters.cfgShip;
			usrShip = parameters.usrShip;

			displayModel = true;

			Rebind();
		}

		/// <summary>
		/// Rebuilds all ship-level display data from cfgShip and usrShip. Its bindings run it again
		/// when the ship's level or star changes.
		/// </summary>
		private void Update()
		{
			UpdateCanLevelUp();

			name = cfgShip.name;

			var prevStar = currentStar;
			currentStar = (usrShip != null ? usrShip.star : 1);

			// An owned ship whose star changed outside a rebind raises starUp and opens the
			// star-up panel.
			if (justRebinded == false && prevStar != currentStar && usrShip != null)
            {
				OnPropertyChanged(() => this.starUp);
				PanelStarUpVM.CreateShip(cfgShip.repoId);
			}

			// Shows the next star, kept within 2..5. Star 1 gives 2, star 5 stays 5, and an
			// unowned ship gives 2.
			nextStar = Mathf.Clamp((usrShip != null ? usrShip.star + 1 : 1), 2, 5);

			star = ItemService.GetStarSprite((usrShip == null ? 1 : usrShip.star));
			icon = cfgShip.icon;
			var prevLevel = currentLevel;
			currentLevel = (usrShip != null ? usrShip.level : 1);

			if (justRebinded == false && prevLevel != currentLevel)
            {
				OnPropertyChanged(() => this.levelUp);
			}

			// The level cap is the last entry of levelMax. The text is wrapped in color markup
			// tags.
			level = "[ffc864]" + string.Format(Language.Get("Lv {0}/{1}"), (usrShip != null ? usrShip.level : 1), cfgShip.levelMax[cfgShip.levelMax.Length - 1]) + "[-]";
			UpdateShard();

			// The crew is the first value in the ship's equipment dictionary. It adds green bonus
			// numbers to the stats below.
			UsrEquipment crew = null;

			if (usrShip != null)
			{
				var equipDic = usrShip.equipDict;

				if (equipDic.Count > 0)
				{
					crew = (usrShip.equipDict).First().Value;
				}
			}

			canAssignCrew = usrShip != null && usrShip.star > 0;

			shipDesc = cfgShip.desc;
			// These ten labels line up one to one with the ten lines built into statValues. Add or
			// remove entries in both places together.
			statNames =
				Language.Get("Attack") + '\n' +
				Language.Get("Defense") + '\n' +
				Language.Get("Structure Point") + '\n' +

				Language.Get("Atk Range") + '\n' +
				Language.Get("Speed") + '\n' +

				Language.Get("Critical Hit") + '\n' +
				Language.Get("Critical Hit Chance") + '\n' +

				Language.Get("Randomess") + '\n' +

				Language.Get("Mass") + '\n' +
				Language.Get("Element Capacity") + '\n';

			statValues = string.Empty;
			// An owned ship shows stats calculated with the account's values, and an unowned ship
			// shows config values. A crew bonus follows as "+n" inside green markup. For example,
			// attack 120 with a crew giving 15 renders as 120[00ff00]+15[-]. Without a crew, the
			// markup surrounds an empty string.
			Character cstats = usrShip != null ? usrShip.Calculate(acc.vals) : null;
			Character cstatsc = crew != null ? crew.Calculate(acc.vals) : null;
			statValues +=
				(usrShip != null ? cstats.AtkForDisplay() : cfgShip.Atk(acc)) +
				"[00ff00]" + (cstatsc != null ? "+" + cstatsc.AtkForDisplay().ToString()  : string.Empty) + "[-]" +
				'\n';

			statValues +=
				(usrShip != null ? cstats.DefForDisplay() : cfgShip.Def(acc)) +
				"[00ff00]" + (cstatsc != null ? "+" + cstatsc.DefForDisplay().ToString() : string.Empty) + "[-]" +
				'\n';

			statValues +=
				(usrShip != null ? cstats.Hp() : cfgShip.Hp(acc)) +
				"[00ff00]" + (cstatsc != null ? "+" + cstatsc.Hp().ToString() : string.Empty) + "[-]" +
				'\n';

			// Range, mass and cargo get no crew bonus.
			statValues +=
				cfgShip.Range() +
				"\n";

			statValues +=
				(usrShip != null ? cstats.Spd() : cfgShip.Spd()) +
				"[00ff00]" + (cstatsc != null ? "+" + cstatsc.Spd().ToString() : string.Empty) + "[-]" +
				'\n';

			statValues +=
				(usrShip != null ? cstats.CriticHitDamageC() : cfgShip.CriticHitDamageC(acc)) +
				"[00ff00]" + (cstatsc != null ? "+" + cstatsc.CriticHitDamageC() : string.Empty) + "[-]" +
				'\n';

			// P1 formats a fraction as a percentage with one decimal, so 0.125 shows as 12.5
			// percent in the current culture's format.
			statValues +=
				((usrShip != null ? cstats.CriticHitChance() : cfgShip.CriticHitChance())).ToString("P1") +
				"[00ff00]" + (cstatsc != null ? "+" + cstatsc.CriticHitChance().ToString("P1") : string.Empty) + "[-]" +
				'\n';

			statValues +=
				((usrShip != null ? cstats.RandomC() : cfgShip.RandomC())).ToString("P1") +
				"[00ff00]" + (cstatsc != null ? "+" + cstatsc.RandomC().ToString("P1") : string.Empty) + "[-]" +
				'\n';

			statValues +=
				(usrShip != null ? usrShip.mass : cfgShip.mass) +
				"\n";

			statValues +=
				(usrShip != null ? usrShip.cargo : cfgShip.cargo) +
				"\n";

			// Eight skill slots. Slots 0-3 hold attack skills and slots 4-7 hold defend skills.
			// Unused slots stay empty.
			skillNames = new string[] {
				string.Empty, string.Empty, string.Empty, string.Empty,
				string.Empty, string.Empty, string.Empty, string.Empty
			};

			skillDescs = new string[] {
				string.Empty, string.Empty, string.Empty, string.Empty,
				string.Empty, string.Empty, string.Empty, string.Empty
			};

			starSprites = new string[] {
				string.Empty, string.Empty
			};
			
			CfgSkill sInfo = null;

			starSprites[0] = "v8_battle_star" + currentStar;
			starSprites[1] = "v8_battle_star" + nextStar;

			var attack = new int[0];
			var defend = new int[0];

			// The star picks which entries of gameSkillList are shown. For star 3, attack indices
			// 1,2,3 fill slots 0-2 and defend indices 1,2,3,4 fill slots 4-7. A star outside 1..5,
			// such as 0, leaves every slot empty.
			switch (currentStar)
			{
				case 1: attack = new int[] { 1 }; defend = new int[] { 1, 2 }; break;
                case 2: attack = new int[] { 1, 2 }; defend = new int[] { 1, 2, 3 }; break;
                case 3: attack = new int[] { 1, 2, 3 }; defend = new int[] { 1, 2, 3, 4 }; break;
                case 4: attack = new int[] { 1, 2, 3, 4 }; defend = new int[] { 5, 2, 6, 4 }; break;
                case 5: attack = new int[] { 5, 2, 6, 4 }; defend = new int[] { 5, 2, 6, 4 }; break;
            }

			for (int i = 0; i < attack.Length; i++)
			{
				sInfo = BattleService.GetSkillFromId(cfgShip.character.gameSkillList[attack[i]]);

				skillNames[i] = Language.Get(sInfo.skillName);
				skillDescs[i] = Language.Get(sInfo.skillDesc);
			}

			for (int i = 0; i < defend.Length; i++)
			{
				sInfo = BattleService.GetSkillFromId(cfgShip.character.gameSkillList[defend[i]]);

				skillNames[4 + i] = Language.Get(sInfo.skillName);
				skillDescs[4 + i] = Language.Get(sInfo.skillDesc);
			}

			isStarMax = usrShip != null ? usrShip.starMaxed : false;

			OnPropertyChanged(() => this.star);
			OnPropertyChanged(() => this.skillNames);
			OnPropertyChanged(() => this.skillDescs);
			// The first model path is shown.
			prefab = cfgShip.model3D[0];

			UpdateReqVm();
			UpdateModifierVm();
			// Cleared last, so later binding-triggered runs compare against the values set here.
			justRebinded = false;
		}

		/// <summary>
		/// Fills the crew section from the first equipped entry, or clears it and labels the button
		/// Add when there is none.
		/// </summary>
		private void UpdateCrew()
		{
			crewEquipped = false;

			if (usrShip != null)
			{
				var equipDic = usrShip.equipDict;

				if (equipDic.Count > 0)
				{
					UsrEquipment kCrew = (usrShip.equipDict).First().Value;

					if (kCrew != null)
					{
						crewEquipped = true;
						var cstats = kCrew.Calculate(acc.vals);

						crewButtonText = Language.Get("Change");
						crewIcon = kCrew.icon;
						crewName = kCrew.character.name;
						crewStar = ItemService.GetStarSprite(kCrew.star);

						crewStatNames =
							Language.Get("Attack") + '\n' +
							Language.Get("Defense") + '\n' +
							Language.Get("Structure Point") + '\n' +
							Language.Get("Speed") + '\n' +
							Language.Get("Critical Hit Chance") + '\n' +
							Language.Get("Critical Hit") + '\n' +
							Language.Get("Randomess") + '\n';

						crewStatValues = string.Empty;
						crewStatValues +=
							cstats.AtkForDisplay() +
							"\n";
						crewStatValues +=
							cstats.DefForDisplay() +
							"\n";
						crewStatValues +=
							cstats.Hp() +
							"\n";
						crewStatValues +=
							cstats.Spd() +
							"\n";
						crewStatValues +=
							cstats.CriticHitChance().ToString("P1") +
							'\n';
						crewStatValues +=
							cstats.CriticHitDamageC() +
							"\n";
						crewStatValues +=
							cstats.RandomC().ToString("P1") +
							'\n';

						CfgSkill sInfo;
						var sName = string.Empty;
						var sDesc = string.Empty;

						// The crew skill needs at least three skills and depends on crew star:
						// stars 1-2 use index 0, 3-4 use index 1, 5-6 use index 2. Any other star
						// leaves the name and description empty and does not set ap.
						if (kCrew.character.gameSkillList.Count >= 3)
						{
							switch (kCrew.star)
							{
								case 1:
								case 2:
									{
										sInfo = BattleService.GetSkillFromId(kCrew.character.gameSkillList[0]);
										sName = Language.Get(sInfo.skillName);
										sDesc = Language.Get(sInfo.skillDesc);
										ap = string.Format("{0}", sInfo.ap);
									}
									break;
								case 3:
								case 4:
									{
										sInfo = BattleService.GetSkillFromId(kCrew.character.gameSkillList[1]);
										sName = Language.Get(sInfo.skillName);
										sDesc = Language.Get(sInfo.skillDesc);
										ap = string.Format("{0}", sInfo.ap);
									}
									break;
								case 5:
								case 6:
									{
										sInfo = BattleService.GetSkillFromId(kCrew.character.gameSkillList[2]);
										sName = Language.Get(sInfo.skillName);
										sDesc = Language.Get(sInfo.skillDesc);
										ap = string.Format("{0}", sInfo.ap);
									}
									break;
							}

							crewStatNames +=
								"\n[ff8664]" + sName + "[-]\n";

							crewStatNames +=
								sDesc;
						}

						return;
					}
				}
			}

			crewIcon = string.Empty;
			crewName = string.Empty;
			crewButtonText = Language.Get("Add");
			crewStar = string.Empty;
			crewStatNames = string.Empty;
			crewStatValues = string.Empty;
		}

		private void Rebind()
		{
			// Drops the previous ship's bindings so its changes no longer refresh this panel.
			ClearBindings();

			justRebinded = true;

			isStarMax = usrShip != null ? usrShip.starMaxed : false;

			// Only an owned ship gets model bindings. Seeding currentStar and currentLevel here
			// keeps Update from treating the switch as an upgrade.
			if (usrShip != null)
			{
				currentStar = usrShip.star;
				currentLevel = usrShip.level;

				Bind<UsrShip, int>(usrShip, u => u.level, Update);
				Bind<UsrShip, int>(usrShip, u => u.star, Update);
				Bind<UsrShip, BuildingStatus>(usrShip, u => u.status, UpdateStatus);
				Bind<UsrShip, Dictionary<Model.EquipmentSlot, string>>(usrShip, u => u.equipIdDict, UpdateCrew);
				Bind<UsrGameAccount, Dictionary<string, Model.Game.UsrQuest>>(acc, g => g.adventureQuests, UpdateQuest);

				UpdateQuest();
				UpdateStatus();
			}

			// Shard counts come from the account's consumables, so this binding applies to owned
			// and unowned ships alike.
			Bind<UsrGameAccount, Dictionary<string, int>>(acc, u => u.consumableDict, UpdateShard);

			Update();
			UpdateCrew();
			UpdateCanLevelUp();
			UPdateCanEvolve();

			OnPropertyChanged(() => star);
		}

		/// <summary>
		/// Highlights a button for the selected adventure quest. Crew and extension highlights
		/// apply only while the quest is unfinished and the ship has at least one star. The upgrade
		/// highlight applies while the quest level is above the ship level, for example quest level
		/// 10 with ship level 7.
		/// </summary>
		private void UpdateQuest()
		{
			if (acc.selectedAdvQuest != null && acc.selectedAdvQuest.questType == QuestType.EquipACrew && acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req)
			{
				highlightCrew = usrShip != null && usrShip.star > 0;
			}
			else
			{
				highlightCrew = false;
			}

			if(acc.selectedAdvQuest != null && acc.selectedAdvQuest.questType == QuestType.ShipLevel && usrShip != null && acc.selectedAdvQuest.level > usrShip.level)
            {
				highlightUpgrade = true;
            }
			else
            {
				highlightUpgrade = false;
            }

			if (acc.selectedAdvQuest != null && acc.selectedAdvQuest.questType == QuestType.EquipModifer && acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req)
			{
				highlightExtension = usrShip != null && usrShip.star > 0;
			}
			else
			{
				highlightExtension = false;
			}
		}

		/// <summary>
		/// Clears the extension highlight once the tab is opened. The next UpdateQuest run can set
		/// it again.
		/// </summary>
		public void OnModifierTab()
        {
			if (acc.selectedAdvQuest != null && acc.selectedAdvQuest.questType == QuestType.EquipModifer && acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req)
			{
				highlightExtension = false;
			}
		}

		/// <summary>
		/// Owned ships get three entries, one each for Atk, Def and Hp. Unowned ships get none. The
		/// backing field is written directly, so the notification is raised by hand.
		/// </summary>
		private void UpdateModifierVm()
		{
			if (usrShip == null)
			{
				_modifierVms = new ModifierEntryVM.Parameters[0];
			}
			else
			{
				_modifierVms = new ModifierEntryVM.Parameters[3];
				_modifierVms[0] = new ModifierEntryVM.Parameters()
				{
					modifierType = ModifierType.Atk,
					usrShip = usrShip,
				};

				_modifierVms[1] = new ModifierEntryVM.Parameters()
				{
					modifierType = ModifierType.Def,
					usrShip = usrShip,
				};

				_modifierVms[2] = new ModifierEntryVM.Parameters()
				{
					modifierType = ModifierType.Hp,
					usrShip = usrShip,
				};
			}

			OnPropertyChanged(() => this.modifierVms);
		}

		/// <summary>
		/// Lists one icon per item consumed by the next level, or nothing when the ship is unowned
		/// or has no next level. stackOverride shows how many the player holds. Tapping an icon
		/// opens the forge for that item.
		/// </summary>
		private void UpdateReqVm()
		{
			if (usrShip == null)
			{
				reqVms = new ThingIconVM.Parameters[0];
			}
			else
			{
				var lvInfo = usrShip.nextLevel;

				if (lvInfo == null)
				{
					reqVms = new ThingIconVM.Parameters[0];
				}
				else
				{
					// The array is sized by consumeDict.Count, and index fills it in dictionary
					// order.
					reqVms = new ThingIconVM.Parameters[lvInfo.consumeDict.Count];
					int index = 0;

					var crewC = CfgThing.ReqForUpgradeCrew(usrShip.level);
					
					foreach (var entry in lvInfo.consumeDict)
					{
						var thing = CrewService.GetCfgThing(entry.Key);

						reqVms[index] = new ThingIconVM.Parameters
						{
							cfgThing = thing,
							usrThing = null,
							stackOverride = acc.consumableDict.GetValueOrDefault(thing.repoId, 0).ToString(),
							command = () =>
							{
								popupVm = PanelForgeVM.Create(thing.repoId);
							},
							reqCount = (int)(crewC * entry.Value)
						};

						index++;
					}
				}
			}

			OnPropertyChanged(() => this.reqVms);
		}

		private void UpdateShard()
		{
			// The requirement is for the next star: a star-2 ship needs UnlockShardCount(3), and
			// an unowned ship uses star 1. The star is kept within 1..5.
			var actualStar = Mathf.Clamp((usrShip != null ? usrShip.star + 1 : 1), 1, 5);
			var shardCountTotal = acc.consumableDict.GetValueOrDefault(cfgShip.shardId, 0);
			var shardReqTotal = cfgShip.UnlockShardCount(actualStar);

			if(usrShip != null && usrShip.starMaxed == true)
            {
				shardCount = Language.Get("[00ff00]Max[-]");
			}
			else
            {
				shardCount = string.Format("{0}/{1}", shardCountTotal, shardReqTotal);
			}
			
			// Progress is clamped to 0..1. For example, 30 shards against 40 required gives 0.75.
			evolveProgress = Mathf.Clamp((float)shardCountTotal / (float)shardReqTotal, 0, 1);
			shardIcon = ItemService.GetCfgThingByCfgId(cfgShip.shardId).icon;

			// Runs after evolveProgress is set, because UPdateCanEvolve reads it.
			UPdateCanEvolve();
		}

		/// <summary>
		/// Evolving requires an owned ship, full shard progress, and a star below the config's star
		/// cap.
		/// </summary>
		private void UPdateCanEvolve()
		{
			if (usrShip == null)
			{
				canEvolve = false;
			}
			else if (evolveProgress >= 1 && usrShip.star < cfgShip.star)
			{
				canEvolve = true;
			}
			else
			{
				canEvolve = false;
			}
		}

		/// <summary>
		/// Levelling up requires an owned ship with at least one star whose own canLevelUp is true.
		/// </summary>
		private void UpdateCanLevelUp()
		{ 
			if (usrShip == null || usrShip.star == 0 || usrShip.canLevelUp == false)
			{
				canLevelUp = false;
			}
			else
			{
				canLevelUp = true;
			}
		}

		/// <summary>
		/// Rebind only binds and calls this when usrShip is non-null.
		/// </summary>
		private void UpdateStatus()
		{
			status = usrShip.status;
		}

		public void DisplayModel()
		{
			displayModel = true;
		}

		/// <summary>
		/// Carries both ships through the VMBundle from Create to the constructor. usrShip may be
		/// null for an unowned ship.
		/// </summary>
		public class Parameters
		{
			public Model.Item.CfgShip cfgShip;
			public Model.Item.UsrShip usrShip;
		}

        public override void Dispose()
        {
			// Closes the modifier panels and any child popup before the base dispose.
			ClosePanelModifiers();

			if (popupVm != null)
			{
				popupVm.Close();
			}

			base.Dispose();
        }
    }
}
