/*
 * Builds a popup that compares a ship or crew item at its previous and current star count.
 * CreateShip and CreateCrew look up the config and the player's owned copy, then make two icons
 * for the old and new star. They add skill lines chosen by the current star, then a line for each
 * positive stat of the recalculated character. The result is written as Parameters into a
 * VMBundle. The constructor reads it back through UpdateContent, which copies the three fields
 * into bindable properties.
 */
using Model.Battle;
using UnityEngine;
using Model.Item;

namespace ViewModel
{
    using View;
    using System.Collections.Generic;
    using Model;
    using Model.Game;
    using Model.Character;

    [ViewModel(typeof(PanelStarUpView))]
    public class PanelStarUpVM : PopupVM {
        public class Parameters {
            public string title;
            public StatEntryVM.Parameters[] statEntrys;
			public ThingIconVM.Parameters[] thingIcons;
		}

		private ThingIconVM.Parameters[] _thingIcons;
		public ThingIconVM.Parameters[] thingIcons {
			get { return _thingIcons; }
			set { SetProperty(ref _thingIcons, value, () => thingIcons); }
		}

		private StatEntryVM.Parameters[] _statEntrys;
		public StatEntryVM.Parameters[] statEntrys {
			get { return _statEntrys; }
			set { SetProperty(ref _statEntrys, value, () => statEntrys); }
		}

        private string _title = "title";
        public string title {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        public PanelStarUpVM(VMBundle parameterBundle = null) {
            if (parameterBundle != null) {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        /// <summary>
        /// Writes an empty Parameters, so UpdateContent sets title, statEntrys and thingIcons to
        /// null and the "title" default is replaced.
        /// </summary>
        public static PanelStarUpVM Create() {
            var parameterBundle = new VMBundle();
            var paramters = new PanelStarUpVM.Parameters();
            parameterBundle.Write(paramters);
            return CreateViewModel<PanelStarUpVM>(parameterBundle);
        }

        public static PanelStarUpVM CreateShip(string cfgThingId) {
            UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();

            CfgShip thing = Service.ShipService.GetCfgShip(cfgThingId);
            // The ship must be in acc.shipDict, because the dictionary indexer throws
            // KeyNotFoundException for a missing id.
            UsrShip usrThing = acc.shipDict[cfgThingId];
            ThingIconVM.Parameters[] thingIcons = new ThingIconVM.Parameters[2];

            // The first icon shows one star fewer than the second, so a ship now at star 3 shows
            // icons for 2 and 3.
            thingIcons[0] = new ThingIconVM.Parameters {
                cfgThing = thing,
                icon = thing.icon,
                usrThing = usrThing,
                starOveride = usrThing.star - 1,
            };
            thingIcons[1] = new ThingIconVM.Parameters {
                cfgThing = thing,
                icon = thing.icon,
                usrThing = usrThing,
                starOveride = usrThing.star,
            };

            var statEntrys = new List<StatEntryVM.Parameters>();

            // Maps the current star to slots in the ship's gameSkillList. Stars 1 to 4 show slots
            // 1 up to the star, and star 5 shows slots 5, 2, 6 and 4. The list therefore needs at
            // least seven entries for a 5-star ship.
            int[] showSkillIndexList = null;
            switch (usrThing.star) {
                case 1: showSkillIndexList = new int[1] { 1 }; break;
                case 2: showSkillIndexList = new int[2] { 1, 2 }; break;
                case 3: showSkillIndexList = new int[3] { 1, 2, 3 }; break;
                case 4: showSkillIndexList = new int[4] { 1, 2, 3, 4 }; break;
                case 5: showSkillIndexList = new int[4] { 5, 2, 6, 4 }; break;
                default: break;
            }

            for (var i = 0; i < showSkillIndexList.Length; i++) {
                // Each skill becomes one line: the localized name, a colon, then the localized
                // description inside the [00ff00]...[-] markup.
                CfgSkill skill = Service.ItemService.GetCfgSkill(thing.character.gameSkillList[showSkillIndexList[i]]);
                statEntrys.Add(new StatEntryVM.Parameters {
                    text = string.Format("{0} : [00ff00]{1}[-]", Language.Get(skill.skillName), Language.Get(skill.skillDesc)),
                });
            }

            // The stats come from the owned ship recalculated against the account's vals, so they
            // describe the ship as it is now.
            Character character = usrThing != null ? usrThing.Calculate(acc.vals, true) : null;

            // Only positive stats are listed, each as a localized label, an arrow and the value,
            // for example "Attack → 120". A stat of zero or below adds no line, so the number of
            // entries varies from ship to ship.
            if (character.AtkForDisplay() > 0) {
                statEntrys.Add(new StatEntryVM.Parameters {
                    text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Attack"), character.AtkForDisplay()),
                });
            }
            if (character.DefForDisplay() > 0) {
                statEntrys.Add(new StatEntryVM.Parameters {
                    text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Defense"), character.DefForDisplay()),
                });
            }
            if (character.Hp() > 0) {
                statEntrys.Add(new StatEntryVM.Parameters {
                    text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Structure Point"), character.Hp()),
                });
            }
            if (character.Spd() > 0) {
                statEntrys.Add(new StatEntryVM.Parameters {
                    text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Speed"), character.Spd()),
                });
            }
            // Critical hit chance and the random value are compared with 0.0, while the other
            // stats are compared with 0.
            if (character.CriticHitChance() > 0.0) {
                statEntrys.Add(new StatEntryVM.Parameters {
                    text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Critical Hit Chance"), character.CriticHitChance()),
                });
            }
            if (character.CriticHitDamageC() > 0) {
                statEntrys.Add(new StatEntryVM.Parameters {
                    text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Critical Hit"), character.CriticHitDamageC()),
                });
            }
            if (character.RandomC() > 0.0) {
                statEntrys.Add(new StatEntryVM.Parameters {
                    text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Randomess"), character.RandomC()),
                });
            }

            // ToArray copies the list into the array type that Parameters expects. The title is
            // the config's name and is not passed through Language.Get here.
            var parameterBundle = new VMBundle();
            var paramters = new PanelStarUpVM.Parameters {
                title = thing.name,
                thingIcons = thingIcons,
                statEntrys = statEntrys.ToArray()
            };
            parameterBundle.Write(paramters);
            return CreateViewModel<PanelStarUpVM>(parameterBundle);
        }

        /// <summary>
        /// Follows the same flow as CreateShip, but for crew. The config comes from CrewService and
        /// the owned copy from acc.equipmentDict, which must contain the id. The current level's
        /// attributes are added between the skill lines and the stat lines.
        /// </summary>
        public static PanelStarUpVM CreateCrew(string cfgThingId) {
            UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();

            CfgEquipment thing = Service.CrewService.GetCfgCrew(cfgThingId);
            UsrEquipment usrThing = acc.equipmentDict[cfgThingId];
            // As with ships, icon 0 shows the previous star and icon 1 the current one.
            ThingIconVM.Parameters[] thingIcons = new ThingIconVM.Parameters[2];

            thingIcons[0] = new ThingIconVM.Parameters {
                cfgThing = thing,
                icon = thing.icon,
                usrThing = usrThing,
                starOveride = usrThing.star - 1,
            };
            thingIcons[1] = new ThingIconVM.Parameters {
                cfgThing = thing,
                icon = thing.icon,
                usrThing = usrThing,
                starOveride = usrThing.star,
            };

            var statEntrys = new List<StatEntryVM.Parameters>();

            int[] showSkillIndexList = null;
            // Crew show one skill line. new int[1] holds a zero, so stars 1 and 2 show slot 0,
            // stars 3 and 4 show slot 1, and star 5 shows slot 2.
            switch(usrThing.star) {
                case 1: showSkillIndexList = new int[1]; break;
                case 2: showSkillIndexList = new int[1]; break;
                case 3: showSkillIndexList = new int[1] { 1 }; break;
                case 4: showSkillIndexList = new int[1] { 1 }; break;
                case 5: showSkillIndexList = new int[1] { 2 }; break;
                default: break;
            }

            for (var i=0; i<showSkillIndexList.Length; i++) {
                CfgSkill skill = Service.ItemService.GetCfgSkill(thing.character.gameSkillList[showSkillIndexList[i]]);
                 statEntrys.Add(new StatEntryVM.Parameters {
                    text = string.Format("{0} : [00ff00]{1}[-]", Language.Get(skill.skillName), Language.Get(skill.skillDesc)),
                });
            }

            // Levels are zero-based while stars start at 1, so a 3-star crew reads level index 2.
            CfgThingLevel cfgThingLevel = thing.Level(usrThing.star - 1);
            foreach(var item in cfgThingLevel.vals) {
                // Only attributes that IsShowOnUi accepts get a line, made of the name and
                // formatted value from FarmService.
                if(VarTypeMethods.IsShowOnUi(item.Key)) {
                    statEntrys.Add(new StatEntryVM.Parameters {
                        text = string.Format("{0} → {1}",
                            Service.FarmService.GetAttributeName(item.Key),
                            Service.FarmService.FormatAttribute(true, true, item.Key, cfgThingLevel)),
                    });
                }                
            }

            // From here on the stat lines are built exactly as in CreateShip.
            Character character = usrThing != null ? usrThing.Calculate(acc.vals, true) : null;

            if (character.AtkForDisplay() > 0) {
                statEntrys.Add(new StatEntryVM.Parameters {
                    text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Attack"), character.AtkForDisplay()),
                });
            }
            if (character.DefForDisplay() > 0) {
                statEntrys.Add(new StatEntryVM.Parameters {
                    text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Defense"), character.DefForDisplay()),
                });
            }
            if (character.Hp() > 0) {
                statEntrys.Add(new StatEntryVM.Parameters {
                    text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Structure Point"), character.Hp()),
                });
            }
            if (character.Spd() > 0) {
                statEntrys.Add(new StatEntryVM.Parameters {
                    text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Speed"), character.Spd()),
                });
            }
            if (character.CriticHitChance() > 0.0) {
                statEntrys.Add(new StatEntryVM.Parameters {
                    text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Critical Hit Chance"), character.CriticHitChance()),
                });
            }
            if (character.CriticHitDamageC() > 0) {
                statEntrys.Add(new StatEntryVM.Parameters {
                    text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Critical Hit"), character.CriticHitDamageC()),
                });
            }
            if (character.RandomC() > 0.0) {
                statEntrys.Add(new StatEntryVM.Parameters {
                    text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Randomess"), character.RandomC()),
                });
            }

            var parameterBundle = new VMBundle();
            var paramters = new PanelStarUpVM.Parameters {
                title = thing.name,
                thingIcons = thingIcons,
                statEntrys = statEntrys.ToArray()
            };
            parameterBundle.Write(paramters);
            return CreateViewModel<PanelStarUpVM>(parameterBundle);
        }

        /// <summary>
        /// Only the constructor calls this here. Null fields from Create are stored as they are,
        /// through the property setters.
        /// </summary>
        public void UpdateContent(Parameters parameters) {
            title = parameters.title;
            statEntrys = parameters.statEntrys;
            thingIcons = parameters.thingIcons;
        }
    }
}
