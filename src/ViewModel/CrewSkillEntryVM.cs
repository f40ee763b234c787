/*
 * Builds the display data for one crew member's skill card from its equipment config, optional
 * owned equipment and current star count. UpdateContent picks one of the character's skills by
 * star tier and localizes its name and description. It then sorts the stat values of the matching
 * config level into HQ entries and land-battle entries, which the view renders as CrewStatEntryVM
 * rows. Every value goes through SetProperty, so bound views see each change, and null parameters
 * hide the card instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Linq.Expressions;
using Model;
using Model.Battle;
using Model.Item;
using Service;
using View;

namespace ViewModel
{
	/// <summary>
	/// CrewSkillEntry data structure is described in this class. 
	/// </summary>
	[ViewModel(typeof(CrewSkillEntryView))]
    public class CrewSkillEntryVM : BaseVM
    {

		CfgEquipment _cfgEquipment;
		UsrEquipment _usrEquipment;
		/// <summary>
		/// Placeholder texts stay visible until UpdateContent sets a skill, and a star outside 1 to
		/// 6 never replaces them.
		/// </summary>
		string _skillName = "skillName";
		string _skillDesc = "skillDesc";
		/// <summary>
		/// Both stat arrays start empty rather than null, so a view can iterate them before any
		/// content arrives.
		/// </summary>
		CrewStatEntryVM.Parameters[] _landStatEntries = new CrewStatEntryVM.Parameters[]{};
		CrewStatEntryVM.Parameters[] _hqStatEntries = new CrewStatEntryVM.Parameters[]{};
		string _starSprite = string.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="CrewSkillEntryVM"/> class.
		/// </summary>
		/// <param name="parameterBundle">Belongs to parent.</param>
        public CrewSkillEntryVM(VMBundle parameterBundle=null) : base(null){
	
			// A null bundle skips UpdateContent and leaves every placeholder value in place.
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}
	
        }

		public string skillName {
			get {
				return _skillName;
			}
			set {
				SetProperty(ref _skillName, value, ()=>skillName);
			}
		}
		
		public string skillDesc {
			get {
				return _skillDesc;
			}
			set {
				SetProperty(ref _skillDesc, value, ()=>skillDesc);
			}
		}
		
		public CrewStatEntryVM.Parameters[] landStatEntries {
			get {
				return _landStatEntries;
			}
			set {
				SetProperty(ref _landStatEntries, value, ()=>landStatEntries);
			}
		}
		
		public CrewStatEntryVM.Parameters[] hqStatEntries {
			get {
				return _hqStatEntries;
			}
			set {
				SetProperty(ref _hqStatEntries, value, ()=>hqStatEntries);
			}
		}
		
		public CfgEquipment cfgEquipment {
			get {
				return _cfgEquipment;
			}
			set {
				SetProperty(ref _cfgEquipment, value, ()=>cfgEquipment);
			}
		}
		
		public UsrEquipment usrEquipment {
			get {
				return _usrEquipment;
			}
			set {
				SetProperty(ref _usrEquipment, value, ()=>usrEquipment);
			}
		}

		public string starSprite {
			get {
				return _starSprite;
			}
			set {
				SetProperty(ref _starSprite, value, ()=>starSprite);
			}
		}

		/// <summary>
		/// Creates the view model.
		/// </summary>
		/// <returns>The create.</returns>
        public static CrewSkillEntryVM Create() {
			
			var parameterBundle = new VMBundle();
			var parameters = new Parameters();
			parameterBundle.Write(parameters);

			return CreateViewModel<CrewSkillEntryVM>(parameterBundle);
        }

		/// <summary>
		/// Updates the content.
		/// </summary>
		/// <param name="parameters">Parameters.</param>
        public void UpdateContent(Parameters parameters) {

			if (parameters != null) {

				cfgEquipment = parameters.cfgEquipment;
				usrEquipment = parameters.usrEquipment;
				int crewStar = parameters.currentStar;
				int level = (usrEquipment == null ? 1 : usrEquipment.level);

				// The sprite name carries the star count, so star 4 gives "v8_battle_star4".
				starSprite = "v8_battle_star" + crewStar;

				CfgSkill cfgSkill = null;
				// Stars pair into tiers that index gameSkillList: 1 and 2 read [0], 3 and 4 read
				// [1], 5 and 6 read [2]. Any other star, such as 0, leaves skillName and skillDesc
				// as they were, and the list needs an entry for the highest tier reached.
				switch (crewStar) {

					case 1:
					case 2:
						cfgSkill = BattleService.GetSkillFromId(cfgEquipment.character.gameSkillList[0]);
						skillName = Language.Get(cfgSkill.skillName);
						skillDesc = Language.Get(cfgSkill.skillDesc);
						break;
					
					case 3:
					case 4:
						cfgSkill = BattleService.GetSkillFromId(cfgEquipment.character.gameSkillList[1]);
						skillName = Language.Get(cfgSkill.skillName);
						skillDesc = Language.Get(cfgSkill.skillDesc);
						break;
					
					case 5:
					case 6:
						cfgSkill = BattleService.GetSkillFromId(cfgEquipment.character.gameSkillList[2]);
						skillName = Language.Get(cfgSkill.skillName);
						skillDesc = Language.Get(cfgSkill.skillDesc);
						break;

				} // switch

				var landStatEntryList = new List<CrewStatEntryVM.Parameters>();
				var hqStatEntryList = new List<CrewStatEntryVM.Parameters>();
				// Config levels are zero-based by star, so star 3 reads Level(2), and star 0 is
				// clamped to Level(0) instead of -1.
				var cfgThingLevel = cfgEquipment.Level(Mathf.Max(0, crewStar - 1));
				foreach (var entry in cfgThingLevel.vals) {

					// The stat key is mapped to IsForHq by its name, and Enum.Parse throws if
					// IsForHq has no member with that name.
					var isForHq = (IsForHq)System.Enum.Parse(typeof(IsForHq), entry.Key.ToString());
					// HQ stats go only to the HQ list, and continue keeps them out of the land
					// checks below.
					if (isForHq > IsForHq.INVALID) {

						hqStatEntryList.Add(new CrewStatEntryVM.Parameters {
							buffIcon = FarmService.GetAttributeIcon(entry.Key),
							buff = string.Format("{0} {1}", FarmService.GetAttributeName(entry.Key), FarmService.FormatAttribute(true, true, entry.Key, cfgThingLevel)),
						});

						continue;

					} // if for hq

					// The land-to-battle multiplier is not shown as itself but as the resulting
					// troop count, under the MaxLandTroopToBatle icon and name.
					if (entry.Key == VarType.LandToBattleMult) {

						int landToBattle = 0;
						// Owned equipment reports its own maximum; without it, the count is
						// previewed for star 1, level 1, zero medals and this level's multiplier,
						// defaulting to 1.
						if (usrEquipment != null) {
							landToBattle = usrEquipment.MaxLandTroopToBattle();
						} else {
							// preview
							landToBattle = CrewService.LandTroopToBattle(cfgEquipment.repoId, 1, 1, 0, cfgThingLevel.vals.GetValueOrDefault(VarType.LandToBattleMult, 1));
						}

						// The [00ff00]...[-] markup colours the bonus value green.
						landStatEntryList.Add(new CrewStatEntryVM.Parameters {
							buffIcon = FarmService.GetAttributeIcon(VarType.MaxLandTroopToBatle),
							buff = string.Format("{0} [00ff00]+{1}[-]", FarmService.GetAttributeName(VarType.MaxLandTroopToBatle), landToBattle)
						});

						continue;

					} // if 

					// Attribute values for land battle.
					if (entry.Key.IsForLandBattle() && entry.Key.IsShowOnUi()) {
						
						// attr
						landStatEntryList.Add(new CrewStatEntryVM.Parameters {
							buffIcon = FarmService.GetAttributeIcon(entry.Key),
							buff = string.Format("{0} {1}", FarmService.GetAttributeName(entry.Key), FarmService.FormatAttribute(true, true, entry.Key, cfgThingLevel))
						});

					} // if 

				} // foreach

				// The lists become arrays once after the loop, so each bound array changes a
				// single time per update.
				landStatEntries = landStatEntryList.ToArray();
				hqStatEntries = hqStatEntryList.ToArray();

				// Show runs only after every property has been filled.
				Show();

			} else {

				Hide();

			} // if-else 
	
        }

		/// <summary>
		/// Parameters for VM.
		/// </summary>
        public class Parameters {
		
			public CfgEquipment cfgEquipment;
			public UsrEquipment usrEquipment;
			/// <summary>
			/// The star count drives the skill tier, the star sprite name and the config level
			/// read.
			/// </summary>
			public int currentStar;

        }


    } // class CrewSkillEntryVM


} // namespace ViewModel
