/*
 * Backs the popup that describes an enemy stage before a fight. The constructor reads a Parameters
 * bundle, then fills the bindable name, power, fleet, commander and reward properties, either from
 * a configured stage when cfgStageId is non-empty or from another player's stage. It then sets the
 * AP cost from the current planet. The callbacks act on that state: Fight starts a battle through
 * BattleService or after a reputation warning, Search looks for a PvP opponent or opens an energy
 * refill panel, and Delete marks a mail read. The popup field keeps that refill panel so Close can
 * shut it together with this one.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Humanizer;

using Model;
using Model.Atlas;
using Model.Item;
using Model.Game;
using Model.Battle;
using Model.SubMap;
using Service;
using Model.Multiplayer;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelEnemyEncounteredView))]
    public class PanelEnemyEncounteredVM : MainTopPopupVM
    {
        #region implemented abstract members of BaseVM

        /// <summary>
        /// Placeholder text that stays visible only until one of the two fill methods assigns the
        /// stage or player name.
        /// </summary>
        private string _name = "name";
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

        RewardItemIconVM.Parameters[] _items;
        public RewardItemIconVM.Parameters[] items
        {
            get
            {
                return _items;
            }
            set
            {
                SetProperty(ref _items, value, () => items);
            }
        }

        FleetItemWithHpVM.Parameters[] _troops;
        public FleetItemWithHpVM.Parameters[] troops
        {
            get
            {
                return _troops;
            }
            set
            {
                SetProperty(ref _troops, value, () => troops);
            }
        }

        ThingIconVM.Parameters[] _commanders;
        public ThingIconVM.Parameters[] commanders
        {
            get
            {
                return _commanders;
            }
            set
            {
                SetProperty(ref _commanders, value, () => commanders);
            }
        }

        Alignment _alignment;
        public Alignment alignment
        {
            get
            {
                return _alignment;
            }
            set
            {
                SetProperty(ref _alignment, value, () => alignment);
            }
        }

        ThingIconVM _thingIconVm;
        public ThingIconVM thingIconVm
        {
            get
            {
                return _thingIconVm;
            }
            set
            {
                SetProperty(ref _thingIconVm, value, () => thingIconVm);
            }
        }

        #endregion

        /// <summary>
        /// Filled only by the player-stage path; for a configured stage it stays empty.
        /// </summary>
        private string _might = string.Empty;
        public string might
        {
            get
            {
                return _might;
            }
            set
            {
                SetProperty(ref _might, value, () => might);
            }
        }

        /// <summary>
        /// Formatted like "Battleship x 3" by both fill methods from the ships whose class has bit
        /// value 16 set.
        /// </summary>
        private string _bsCount = string.Empty;
        public string bsCount
        {
            get
            {
                return _bsCount;
            }
            set
            {
                SetProperty(ref _bsCount, value, () => bsCount);
            }
        }

        /// <summary>
        /// Formatted like "Troop x 5" from every ship that is neither counted as a battleship nor a
        /// Mothership.
        /// </summary>
        private string _troopCount = string.Empty;
        public string troopCount
        {
            get
            {
                return _troopCount;
            }
            set
            {
                SetProperty(ref _troopCount, value, () => troopCount);
            }
        }

        private string _cfgEntityId = string.Empty;
        public string cfgEntityId
        {
            get
            {
                return _cfgEntityId;
            }
            set
            {
                SetProperty(ref _cfgEntityId, value, () => cfgEntityId);
            }
        }
        private string _usrMailId = string.Empty;
        public string usrMailId
        {
            get
            {
                return _usrMailId;
            }
            set
            {
                SetProperty(ref _usrMailId, value, () => usrMailId);
            }
        }

        string _power;
        public string power
        {
            get
            {
                return _power;
            }
            set
            {
                SetProperty(ref _power, value, () => power);
            }
        }

        UsrSchedule _usrSchedule;
        public UsrSchedule usrSchedule
        {
            get
            {
                return _usrSchedule;
            }
            set
            {
                SetProperty(ref _usrSchedule, value, () => usrSchedule);
            }
        }

        bool _selectingStage;
        public bool selectingStage
        {
            get
            {
                return _selectingStage;
            }
            set
            {
                SetProperty(ref _selectingStage, value, () => selectingStage);
            }
        }

        /// <summary>
        /// Display text for the AP cost, wrapped in the bracketed colour markup the label reads;
        /// exploreCost holds the same amount as a plain number.
        /// </summary>
        private string _ap = string.Empty;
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

        /// <summary>
        /// Raw explore cost of the current planet, compared against the account's energy in Search.
        /// </summary>
        int _exploreCost;
        public int exploreCost
        {
            get
            {
                return _exploreCost;
            }
            set
            {
                SetProperty(ref _exploreCost, value, () => exploreCost);
            }
        }

        bool _showSearchAgain;
        public bool showSearchAgain
        {
            get
            {
                return _showSearchAgain;
            }
            set
            {
                SetProperty(ref _showSearchAgain, value, () => showSearchAgain);
            }
        }

        /// <summary>
        /// Together with usrStageId this selects the source of the panel: a non-empty cfgStageId
        /// means a configured stage, otherwise usrStageId names another player's stage, both in the
        /// constructor and in Fight.
        /// </summary>
        private string cfgStageId;
        private string usrStageId;

        /// <summary>
        /// Fetched in the constructor before either fill method runs, because the player-stage path
        /// binds to it and the configured-stage path asks it about one-time rewards.
        /// </summary>
        private Model.Game.UsrGameAccount acc;
        /// <summary>
        /// Refill-energy panel opened by Search; Close shuts it before closing this panel.
        /// </summary>
        private BaseVM popup;

        /// <summary>
        /// Carried through Parameters; the base Create defaults to Left and the Ex variant always
        /// passes Right.
        /// </summary>
        public enum Alignment
        {
            Left,
            Right,
            Center
        }

        /// <summary>
        /// Plain carrier that Create writes into a VMBundle and the constructor reads back;
        /// UpdateContent copies each field one to one.
        /// </summary>
        public class Parameters
        {
            public string cfgStageId;
            public string usrStageId;
            public UsrSchedule usrSchedule;
            public bool selectingStage;
            public Alignment alignment;
            public string cfgEntityId;
            public string usrMailId;
            public bool showSearchAgain;
        }

        /// <summary>
        /// UpdateContent must run first so cfgStageId and the other inputs are set before the
        /// branch below picks a fill method.
        /// </summary>
        public PanelEnemyEncounteredVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                var parameters = parameterBundle.Read<Parameters>();
                UpdateContent(parameters);
            }

            acc = Service.GameAccountService.GetUsrGameAccount();

            // PvpCallback, for example, passes string.Empty here together with a player stage id,
            // so it takes the else branch.
            if (cfgStageId != string.Empty)
            {
                UpdateContentForCfgStage();
            }
            else
            {
                UpdateContentForUsrStage();
            }

            // 設定進入此關用掉多少 AP
            var planet = Service.MapService.GetCfgPlanet(acc.currentPlanetId);
            // For an exploreCost of 1500 in an English culture this yields the number 1,500 in the
            // colour markup, followed by the translated "AP" label.
            ap = string.Format("[ffff00]{0:N0}[-]", planet.exploreCost) + " " + Language.Get("AP");
            exploreCost = planet.exploreCost;
        }

        /// <summary>
        /// Registered through Bind against acc.pvpUsrStageId in the player-stage path; once that id
        /// is empty the panel fades out and closes.
        /// </summary>
        private void CloseIfUsrStageExpired()
        {
            if (acc.pvpUsrStageId == string.Empty)
            {
                FadeOutNClose();
            }
        }

        /// <summary>
        /// The PvP lock is released only when the account still has a PvP stage and the panel was
        /// opened to select a stage; the panel closes in every case.
        /// </summary>
        public void CloseManually()
        {
            if (acc != null && acc.pvpUsrStageId != string.Empty
                    && selectingStage == true)
            {
                Service.BattleService.UnlockPvp(null);
            }

            Close();
        }

        /// <summary>
        /// Removes the CfgStageId key that the configured-stage path stores, because this panel
        /// shows a player's stage instead.
        /// </summary>
        protected virtual void UpdateContentForUsrStage()
        {
            PlayerPrefs.DeleteKey("CfgStageId");

            var usrStage = Model.RepositoryDao<UsrStage>.Get(usrStageId);
            Bind(acc, g => g.pvpUsrStageId, CloseIfUsrStageExpired);
            var usrInfo = Model.RepositoryDao<UsrInfo>.Get(usrStage.usrGameAccountId);
            // Combines the player display name (with alliance tag) and the translated fleet name,
            // as "PlayerName (FleetName)".
            name = string.Format("{0} ({1})",
                                Service.GameAccountService.PlayerName(usrInfo.name, usrInfo.allianceTag),
                                Language.Get(FleetService.GetFleetName(usrStage.stageType)));

            power = string.Format("{0} {1:N0}", Language.Get("Power"), usrStage.power);
            might = string.Format("{0} {1:N0}", Language.Get("Might"), usrStage.might);

            int bsCountMutable = 0;
            int troopCountMutable = 0;

            UsrShip csUsrShip = null;
            var fleetItemParList = new List<FleetItemWithHpVM.Parameters>();
            // usrShipList and stack are parallel arrays indexed by the same i; slots whose stack
            // is zero or below add no row and no count.
            for (int i = 0; i < usrStage.usrShipList.Length; i++)
            {
                if (usrStage.stack[i] > 0)
                {
                    string key = usrStage.usrShipList[i];
                    var usrShip = Model.RepositoryDao<UsrShip>.Get(key);
                    var cfgShip = usrShip.cfgShip;

                    FleetItemWithHpVM.Parameters fleetPar = null;
                    // Player stages show only the current stack, so maxCount is zero.
                    fleetPar = new FleetItemWithHpVM.Parameters
                    {
                        userheroId = usrShip.repoId,
                        currentHp = usrShip.character.stat.hp,
                        currentCount = usrStage.stack[i],
                        maxCount = 0,
                        showLost = false
                    };
                    fleetItemParList.Add(fleetPar);

                    // Ships with bit value 16 of classType set go to the battleship tally, any
                    // other class except Mothership goes to troops, and a Mothership without that
                    // bit is counted in neither. For example, stacks of 3 (bit set), 5 (other
                    // class) and 1 (Mothership) give 3 battleships and 5 troops.
                    if (((int)usrShip.classType & 16) > 0)
                    {
                        bsCountMutable += usrStage.stack[i];
                    }
                    else if (usrShip.classType != CharacterClass.Mothership)
                    {
                        troopCountMutable += usrStage.stack[i];
                    }

                    // Keeps the ship with the highest Power under the stage's vals; the comparison
                    // is strict, so the earliest ship wins a tie.
                    if (csUsrShip == null ||
                        csUsrShip.Power(usrStage.vals) < usrShip.Power(usrStage.vals))
                    {
                        csUsrShip = usrShip;
                    }
                }
            }
            troopCount = string.Format("{0} x {1:N0}", Language.Get("Troop"), troopCountMutable);
            bsCount = string.Format("{0} x {1:N0}", Language.Get("Battleship"), bsCountMutable);

            troops = fleetItemParList.ToArray();

            var tisvParList = new List<ThingIconVM.Parameters>();
            // The commander map may be null; entries with a null value or an id that finds no
            // equipment are skipped.
            if (usrStage.commanders != null)
            {
                foreach (var kpairCmderList in usrStage.commanders)
                {
                    if (kpairCmderList.Value != null)
                    {
                        var usrCmder = RepositoryDao<UsrEquipment>.Get(kpairCmderList.Value);
                        if (usrCmder != null)
                        {
                            var cfgThing = usrCmder.cfgEquipment;
                            ThingIconVM.Parameters tisvPar = new ThingIconVM.Parameters
                            {
                                cfgThing = cfgThing,
                                usrThing = usrCmder,
                            };
                            tisvParList.Add(tisvPar);
                        }
                    }
                }
            }
            commanders = tisvParList.ToArray();

            var parList = new List<RewardItemIconVM.Parameters>();

            // Each key is tried first as a thing and then as a modifier; a key that matches
            // neither is left out, and the amount is shown with thousands separators.
            foreach (var kpair in usrStage.thingStack)
            {
                var cfgThing = Service.ItemService.GetCfgThingByCfgId(kpair.Key);

                if (cfgThing != null)
                {
                    var par = new RewardItemIconVM.Parameters
                    {
                        icon = cfgThing.icon,
                        text = string.Format("{0:N0}", kpair.Value),
                        detail = cfgThing.name,
                    };

                    parList.Add(par);
                }
                else
                {
                    var cfgModifier = RepositoryDao<CfgModifier>.Get(kpair.Key);
                    if (cfgModifier != null)
                    {
                        var par = new RewardItemIconVM.Parameters
                        {
                            icon = cfgModifier.icon,
                            text = string.Format("{0:N0}", kpair.Value),
                            detail = cfgModifier.name,
                        };

                        parList.Add(par);
                    }
                }
            }

            // Each resource appears only when positive, after the things, in the order money,
            // energy, ore, dark matter, and its amount uses Humanizer's metric form, so 12500
            // shows as "12.5k".
            if (usrStage.money > 0)
            {
                var par = new RewardItemIconVM.Parameters
                {
                    icon = "icon_res_cash1",
                    text = ((double)usrStage.money).ToMetric(),
                    detail = "money",

                };

                parList.Add(par);
            }

            if (usrStage.resource1 > 0)
            {
                var par = new RewardItemIconVM.Parameters
                {
                    icon = "icon_res_power1",
                    text = ((double)usrStage.resource1).ToMetric(),
                    detail = "energy",
                };

                parList.Add(par);
            }

            if (usrStage.resource2 > 0)
            {
                var par = new RewardItemIconVM.Parameters
                {
                    icon = "icon_res_metal1",
                    text = ((double)usrStage.resource2).ToMetric(),
                    detail = "ore",
                };

                parList.Add(par);
            }

            if (usrStage.resource3 > 0)
            {
                var par = new RewardItemIconVM.Parameters
                {
                    icon = "icon_res_dm1",
                    text = ((double)usrStage.resource3).ToMetric(),
                    detail = "dark matter",
                };

                parList.Add(par);
            }

            items = parList.ToArray();

            // The stage icon gets the owner's level as text; the configured-stage path sets no
            // level.
            thingIconVm = ThingIconVM.New(null, null, "", usrStage.icon, null, 0);
            thingIconVm.level = usrInfo.level + string.Empty;
        }

        /// <summary>
        /// Records the configured stage id in PlayerPrefs under CfgStageId; the player-stage path
        /// deletes this key.
        /// </summary>
        protected virtual void UpdateContentForCfgStage()
        {
            PlayerPrefs.SetString("CfgStageId", cfgStageId);

            var cfgStage = Model.RepositoryDao<CfgStage>.Get(cfgStageId);
            name = cfgStage.name;

            int bsCountMutable = 0;
            int troopCountMutable = 0;

            UsrShip csUsrShip = null;

            CfgEntity cfgEntity = null;
            // Both null (from the Ex Create) and empty (the base Create default) mean no entity,
            // so power and counts are shown unscaled.
            if (cfgEntityId != null && cfgEntityId != string.Empty)
            {
                cfgEntity = RepositoryDao<CfgEntity>.Get(cfgEntityId);
            }

            if (cfgEntity != null)
            {
                // With an entity the stage power is multiplied by countMult, so a power of 2000
                // and a multiplier of 1.5 show 3,000.
                power = string.Format("{0} {1:N0}", Language.Get("Power"), cfgStage.power * cfgEntity.countMult);
            }
            else
            {
                power = string.Format("{0} {1:N0}", Language.Get("Power"), cfgStage.power);
            }

            var fleetItemParList = new List<FleetItemWithHpVM.Parameters>();

            foreach (var key in cfgStage.usrheroList)
            {
                var usrShip = Model.RepositoryDao<UsrShip>.Get(key);
                var cfgShip = usrShip.cfgShip;

                FleetItemWithHpVM.Parameters fleetPar = null;
                // With an entity each stack is scaled by countMult and truncated to an int, so a
                // stack of 5 at 1.5 shows 7 with no maximum. Without an entity the panel shows
                // stack out of usrShip.count.
                if (cfgEntity != null)
                {
                    fleetPar = new FleetItemWithHpVM.Parameters
                    {
                        userheroId = usrShip.repoId,
                        currentHp = usrShip.character.stat.hp,
                        currentCount = (int)(usrShip.stack * cfgEntity.countMult),
                        maxCount = 0,
                        showLost = false
                    };

                    if (((int)usrShip.classType & 16) > 0)
                    {
                        bsCountMutable += (int)(usrShip.stack * cfgEntity.countMult);
                    }
                    else if (usrShip.classType != CharacterClass.Mothership)
                    {
                        troopCountMutable += (int)(usrShip.stack * cfgEntity.countMult);
                    }
                }
                else
                {
                    fleetPar = new FleetItemWithHpVM.Parameters
                    {
                        userheroId = usrShip.repoId,
                        currentHp = usrShip.character.stat.hp,
                        currentCount = usrShip.stack,
                        maxCount = usrShip.count,
                        showLost = false
                    };

                    if (((int)usrShip.classType & 16) > 0)
                    {
                        bsCountMutable += usrShip.stack;
                    }
                    else if (usrShip.classType != CharacterClass.Mothership)
                    {
                        troopCountMutable += usrShip.stack;
                    }
                }

                fleetItemParList.Add(fleetPar);

                // Same strongest-ship selection as the player path, using the configured stage's
                // vals.
                if (csUsrShip == null ||
                    csUsrShip.Power(cfgStage.vals) < usrShip.Power(cfgStage.vals))
                {
                    csUsrShip = usrShip;
                }
            }

            troops = fleetItemParList.ToArray();
            troopCount = string.Format("{0} x {1:N0}", Language.Get("Troop"), troopCountMutable);
            bsCount = string.Format("{0} x {1:N0}", Language.Get("Battleship"), bsCountMutable);

            var parList = new List<RewardItemIconVM.Parameters>();

            CfgRewardBundle cfgRewardBundle = null;

            // The entity's bundle takes priority; otherwise the planet's one-time bundle is used
            // when the account should still see it for this stage, and the stage's own bundle is
            // the fallback.
            if (cfgEntity != null)
            {
                cfgRewardBundle = RepositoryDao<CfgRewardBundle>.Get(cfgEntity.rewardBundleId);
            }
            else if (acc.ShouldShowOneTimeRewardOfPlanet(cfgStageId))
            {
                var planet = Service.MapService.GetCfgPlanet(acc.currentPlanetId);
                cfgRewardBundle = RepositoryDao<CfgRewardBundle>.Get(planet.oneTimeRewardBundleId);
            }
            else
            {
                cfgRewardBundle = RepositoryDao<CfgRewardBundle>.Get(cfgStage.rewardBundleId);
            }

            // Used as a set of keys already shown. Modifiers are listed first, then items, then
            // consumables, so a key in several lists appears once, in the first list where it
            // resolves.
            Dictionary<string, int> addedItemList = new Dictionary<string, int>();
            foreach (var key in cfgRewardBundle.modifierList)
            {
                var cfgModifier = RepositoryDao<CfgModifier>.Get(key);
                if (cfgModifier != null && !addedItemList.ContainsKey(key))
                {
                    var par = new RewardItemIconVM.Parameters
                    {
                        icon = cfgModifier.icon,
                        text = string.Empty,
                        detail = cfgModifier.name,
                    };

                    parList.Add(par);

                    addedItemList[key] = 1;
                }
            }

            // An item key resolves first as a thing, showing its iconText, and only then as a
            // modifier with no text; a key that resolves as neither is not recorded and is tried
            // again in the consumable list.
            foreach (var key in cfgRewardBundle.itemList)
            {
                if (!addedItemList.ContainsKey(key))
                {
                    var cfgThing = Service.ItemService.GetCfgThingByCfgId(key);
                    if (cfgThing != null)
                    {
                        var par = new RewardItemIconVM.Parameters
                        {
                            icon = cfgThing.icon,
                            text = cfgThing.iconText,
                            detail = cfgThing.name,
                        };

                        parList.Add(par);

                        addedItemList[key] = 1;
                    }
                    else
                    {
                        var cfgModifier = RepositoryDao<CfgModifier>.Get(key);
                        if (cfgModifier != null)
                        {
                            var par = new RewardItemIconVM.Parameters
                            {
                                icon = cfgModifier.icon,
                                text = string.Empty,
                                detail = cfgModifier.name,
                            };

                            parList.Add(par);

                            addedItemList[key] = 1;
                        }
                    }
                }
            }

            // Consumables follow the same thing-then-modifier lookup and skip keys already shown.
            foreach (var key in cfgRewardBundle.consumableList)
            {
                if (!addedItemList.ContainsKey(key))
                {
                    var cfgThing = Service.ItemService.GetCfgThingByCfgId(key);
                    if (cfgThing != null)
                    {
                        var par = new RewardItemIconVM.Parameters
                        {
                            icon = cfgThing.icon,
                            text = cfgThing.iconText,
                            detail = cfgThing.name,
                        };

                        parList.Add(par);

                        addedItemList[key] = 1;
                    }
                    else
                    {
                        var cfgModifier = RepositoryDao<CfgModifier>.Get(key);
                        if (cfgModifier != null)
                        {
                            var par = new RewardItemIconVM.Parameters
                            {
                                icon = cfgModifier.icon,
                                text = string.Empty,
                                detail = cfgModifier.name,
                            };

                            parList.Add(par);

                            addedItemList[key] = 1;
                        }
                    }
                }
            }

            items = parList.ToArray();

            thingIconVm = ThingIconVM.New(null, null, "", cfgStage.icon, null, 0);

            // Configured stages list no commanders, so the array is set to empty rather than left
            // unset.
            commanders = new ThingIconVM.Parameters[0];

        }

        #region Callback functions
        /// <summary>
        /// Configured stages store the schedule id, or an empty string without a schedule, in
        /// PlayerPrefs before SelectStage; the battle scene loads only from SelectStageCallback.
        /// </summary>
        public void Fight()
        {
            if (cfgStageId != string.Empty)
            {
                if (usrSchedule != null)
                {
                    PlayerPrefs.SetString("cfgScheduleId", usrSchedule.cfgScheduleId);
                }
                else
                {
                    PlayerPrefs.SetString("cfgScheduleId", string.Empty);
                }

                Service.BattleService.SelectStage(cfgStageId, SelectStageCallback);
            }
            else
            {
                // Player stages load the battle scene directly, after a confirmation when the
                // opponent's level costs reputation.
                var usrStage = Model.RepositoryDao<UsrStage>.Get(usrStageId);
                var usrInfo = Model.RepositoryDao<UsrInfo>.Get(usrStage.usrGameAccountId);

                // The warning shows the level gap and the reputation that will be lost; the battle
                // loads only when OK is chosen.
                if (GameAccountService.WillReputationBeDeductedWhenPvp(usrInfo.level))
                {
                    var levelDiff = GameAccountService.LevelDiff(usrInfo.level);
                    var reputation = GameAccountService.ReputationDeductedWhenPvp(usrInfo.level);
                    var reputationMsg = string.Format(Language.Get("Fighing player who is {0} levels lower than you will deduct reputation points by {1}. Are you sure?"),
                    	levelDiff,
                    	reputation);
                    MessageVM.CreateMessage("Warning", reputationMsg, "OK", () => AppVM.LoadLevel("Battle", true, true), true, "Cancel");
                }
                else
                {
                    AppVM.LoadLevel("Battle", true, true);
                }
            }
        }

        /// <summary>
        /// AutoPlayVM receives the status first, whatever it is; a failure then shows
        /// BattleService.status, and success loads the battle scene.
        /// </summary>
        private void SelectStageCallback(bool status)
        {
            Instance<AutoPlayVM>(true).SelectStageCallback(status);

            if (!status)
            {
                MessageVM.CreateMessage("Error", BattleService.status, "OK", null);
            }
            else
            {
                AppVM.LoadLevel("Battle", true, true);
            }
        }

        /// <summary>
        /// The displayed fields go through their property setters so bound views refresh, but the
        /// stage and reward content is filled only by the constructor, so calling this later does
        /// not rebuild it.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            cfgStageId = parameters.cfgStageId;
            usrStageId = parameters.usrStageId;
            usrSchedule = parameters.usrSchedule;
            selectingStage = parameters.selectingStage;
            alignment = parameters.alignment;
            cfgEntityId = parameters.cfgEntityId;
            usrMailId = parameters.usrMailId;
            showSearchAgain = parameters.showSearchAgain;
        }

        /// <summary>
        /// Defaults give a left-aligned, stage-selecting panel with no schedule, no entity and the
        /// search-again option on.
        /// </summary>
        public static PanelEnemyEncounteredVM Create(string kCfgStageId, string kUsrStageId, UsrSchedule kUsrSchedule = null, bool kSelectingStage = true, Alignment kAlignment = Alignment.Left, string kCfgEntityId = "", bool showSearchAgain = true)
        {
            VMBundle parameterBundle = new VMBundle();
            var parameters = new Parameters
            {
                cfgStageId = kCfgStageId,
                usrStageId = kUsrStageId,
                usrSchedule = kUsrSchedule,
                selectingStage = kSelectingStage,
                alignment = kAlignment,
                cfgEntityId = kCfgEntityId,
                showSearchAgain = showSearchAgain,
            };
            parameterBundle.Write<Parameters>(parameters);

            var vm = CreateViewModel<PanelEnemyEncounteredVM>(parameterBundle);

            return vm;
        }

        /// <summary>
        /// Marks the mail as read through MailService; the panel closes only when ReadCallback
        /// reports success.
        /// </summary>
        public void Delete()
        {
            if (usrMailId != null)
            {
                MailService.Read(usrMailId, true, ReadCallback);
            }
        }

        private void ReadCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", MailService.status, "OK", null);
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// The energy check has three levels. For example, with an exploreCost of 10 and an
        /// EnergyPerBattle of 5, 15 or more energy searches at once, 10 to 14 asks for confirmation
        /// first, and less opens the refill panel, which is kept in popup.
        /// </summary>
        public void Search()
        {
            if (acc.energy >= exploreCost + GameAccountService.EnergyPerBattle(string.Empty))
            {
                BattleService.FindPvp(PvpCallback);
            }
            else if (acc.energy >= exploreCost)
            {
                MessageVM.CreateMessage("Warning", "You don't have enough energy to fight. Are you sure to search for opponent?", "OK", ConfirmFindPvp, true, "Cancel");
            }
            else
            {
                var param = new VMBundle();
                var par = new PanelUseConsumableVM.Parameters
                {
                    thingType = ThingType.RefillEnergy
                };
                param.Write(par);

                popup = CreateViewModel<PanelUseConsumableVM>(param);
            }
        }

        private void ConfirmFindPvp()
        {
            BattleService.FindPvp(PvpCallback);
        }

        /// <summary>
        /// On success this panel closes. If the first reward bundle names a player stage, a new
        /// left-aligned panel is built for that stage and handed to the first open PanelStageVM
        /// found.
        /// </summary>
        private void PvpCallback(bool status)
        {
            if (status)
            {
                Close();

                var ubundle = ItemService.GetFirstUsrRewardBundle();
                if (ubundle != null && ubundle.usrStageId != string.Empty)
                {
                    var vmPar = PanelEnemyEncounteredVM.Create(string.Empty, ubundle.usrStageId, null, true, PanelEnemyEncounteredVM.Alignment.Left, string.Empty, true);
                    var vmStage = VMManager.ResolveSingle<PanelStageVM>(e => e.closed == false);
                    if (vmStage != null)
                    {
                        vmStage.AssignPopup(vmPar);
                    }
                }
            }
            else
            {
                MessageVM.CreateMessage("Info", BattleService.status, "OK", null);
            }
        }

        #endregion

        /// <summary>
        /// The refill panel is closed and its reference cleared before the base close, so it does
        /// not outlive this panel.
        /// </summary>
        public override void Close()
        {
            if (popup != null)
            {
                popup.Close();
                popup = null;
            }

            base.Close();
        }
    }
}
