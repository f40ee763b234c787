using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Model;
using Model.Battle;
using Model.Game;
using Model.Item;
using Model.SubMap;
using Service;
using View;

namespace ViewModel
{
    /// <summary>
    /// Chooses the battleships, troops, landing troops and commanders a fleet takes on the planet
    /// surface. An offense fleet is deployed at a target (an enemy fleet or an entity such as a
    /// city); the Mothership and Defense fleets stay home and defend. Either way the fleet's ships
    /// are first stored with FleetService.UpdateUsrStage (stage/update), as the fleet setup panel
    /// does; an offense fleet is then sent with SubMapService.Deploy.
    /// </summary>
    [ViewModel(typeof(PanelDeployFleetView))]
    public class PanelDeployFleetVM : MainTopPopupVM
    {
        public class Parameters
        {
            public string enemeyFleetPosId;
            public FleetType fleetType;
            public string usrEntityId;
        }

        /// <summary>
        /// Which kind of unit the item list shows.
        /// </summary>
        private enum Tab
        {
            Bs,
            Troop,
            Land,
        }

        /// <summary>
        /// Commander slots of a fleet, Crew1 to Crew3.
        /// </summary>
        const int commanderSlots = 3;

        /// <summary>
        /// Slots of the saved fleet layout that FleetService.UpdateUsrStage reads (1 to 16).
        /// </summary>
        const int layoutSlots = 16;

        /// <summary>
        /// Duration sent for fleets that stay out until recalled or stopped, as the fleet setup
        /// panel sends for non-mining fleets.
        /// </summary>
        const int stayMinutes = 1440000;

        static readonly FleetType[] offenseFleetTypes = new FleetType[]
        {
            FleetType.Offense2, FleetType.Offense3,
            FleetType.Offense4, FleetType.Offense5, FleetType.Offense6,
        };

        private FleetType fleetType;
        private string enemeyFleetPosId = string.Empty;
        private string usrEntityId = string.Empty;

        private UsrGameAccount acc;
        private CfgGame cfgGame;
        private UsrStage usrStage;
        private Tab tab = Tab.Bs;
        private BaseVM popupVm;

        private List<BtnShipDeployVM.Parameters> bsItems = new List<BtnShipDeployVM.Parameters>();
        private List<BtnShipDeployVM.Parameters> troopItems = new List<BtnShipDeployVM.Parameters>();
        private List<BtnShipDeployVM.Parameters> landItems = new List<BtnShipDeployVM.Parameters>();

        /// <summary>
        /// Commander slot to the chosen crew's config id (the key of the account's equipment).
        /// </summary>
        private Dictionary<EquipmentSlot, string> commanders = new Dictionary<EquipmentSlot, string>();

        #region properties
        private string _title = "title";
        private string _build = string.Empty;
        private string _time = string.Empty;
        private string _bsCount = "0/0";
        private string _troopCount = "0/0";
        private string _landCount = "0/0";
        private string _cargo = "0";
        private string _power = "0";
        private string _defenseBtnText = "Defend";
        private string _deployBtnText = "Deploy";
        private string _suggestedPower = string.Empty;
        private string _helpIcon = string.Empty;
        private string _lblCommanders = string.Empty;
        private bool _showHelp;
        private bool _highlightCrew;
        private bool _defense;
        private bool _canStopDefense;
        private bool _canDefense;
        private bool _refillFleet;
        private bool _refillFleetAvailable;
        private bool _nextBtnEnabled;
        private bool _inOperation;
        private int _iBsToBattle;
        private int _iTroopToBattle;
        private int _iLandToBattle;
        private int _iBsToBattleMax;
        private int _iTroopToBattleMax;
        private int _iLandToBattleMax;
        private List<BtnShipDeployVM.Parameters> _itemVMList = new List<BtnShipDeployVM.Parameters>();
        private List<BtnDeployCrewVM.Parameters> _crewVmLists = new List<BtnDeployCrewVM.Parameters>();
        private List<AttrEntryVM.Parameters> _attrEntries = new List<AttrEntryVM.Parameters>();

        public string title { get { return _title; } set { SetProperty(ref _title, value, () => title); } }

        /// <summary>
        /// What the fleet is sent to: the target's name, or the mothership when defending.
        /// </summary>
        public string build { get { return _build; } set { SetProperty(ref _build, value, () => build); } }

        /// <summary>
        /// Travel time to the target at the speed of the slowest chosen unit.
        /// </summary>
        public string time { get { return _time; } set { SetProperty(ref _time, value, () => time); } }
        public string bsCount { get { return _bsCount; } set { SetProperty(ref _bsCount, value, () => bsCount); } }
        public string troopCount { get { return _troopCount; } set { SetProperty(ref _troopCount, value, () => troopCount); } }
        public string landCount { get { return _landCount; } set { SetProperty(ref _landCount, value, () => landCount); } }
        public string cargo { get { return _cargo; } set { SetProperty(ref _cargo, value, () => cargo); } }
        public string power { get { return _power; } set { SetProperty(ref _power, value, () => power); } }
        public string defenseBtnText { get { return _defenseBtnText; } set { SetProperty(ref _defenseBtnText, value, () => defenseBtnText); } }
        public string deployBtnText { get { return _deployBtnText; } set { SetProperty(ref _deployBtnText, value, () => deployBtnText); } }

        /// <summary>
        /// Power advised against the target; empty hides the block.
        /// </summary>
        public string suggestedPower { get { return _suggestedPower; } set { SetProperty(ref _suggestedPower, value, () => suggestedPower); } }
        public string helpIcon { get { return _helpIcon; } set { SetProperty(ref _helpIcon, value, () => helpIcon); } }
        public string lblCommanders { get { return _lblCommanders; } set { SetProperty(ref _lblCommanders, value, () => lblCommanders); } }
        public bool showHelp { get { return _showHelp; } set { SetProperty(ref _showHelp, value, () => showHelp); } }

        /// <summary>
        /// Landing troops need commanders, so the crew slots are highlighted while none is
        /// chosen.
        /// </summary>
        public bool highlightCrew { get { return _highlightCrew; } set { SetProperty(ref _highlightCrew, value, () => highlightCrew); } }

        /// <summary>
        /// True for the fleets that defend (Mothership and Defense types): the defend and stop
        /// buttons show instead of deploy.
        /// </summary>
        public bool defense { get { return _defense; } set { SetProperty(ref _defense, value, () => defense); } }
        public bool canStopDefense { get { return _canStopDefense; } set { SetProperty(ref _canStopDefense, value, () => canStopDefense); } }
        public bool canDefense { get { return _canDefense; } set { SetProperty(ref _canDefense, value, () => canDefense); } }

        /// <summary>
        /// Whether the fleet is refilled from stock after its losses.
        /// </summary>
        public bool refillFleet { get { return _refillFleet; } set { SetProperty(ref _refillFleet, value, () => refillFleet); } }
        public bool refillFleetAvailable { get { return _refillFleetAvailable; } set { SetProperty(ref _refillFleetAvailable, value, () => refillFleetAvailable); } }

        /// <summary>
        /// Prev and Next step through the unlocked offense fleets; shown when there is more than
        /// one.
        /// </summary>
        public bool nextBtnEnabled { get { return _nextBtnEnabled; } set { SetProperty(ref _nextBtnEnabled, value, () => nextBtnEnabled); } }

        /// <summary>
        /// The fleet is out on the surface already, so it cannot be deployed again.
        /// </summary>
        public bool inOperation { get { return _inOperation; } set { SetProperty(ref _inOperation, value, () => inOperation); } }
        public int iBsToBattle { get { return _iBsToBattle; } set { SetProperty(ref _iBsToBattle, value, () => iBsToBattle); } }
        public int iTroopToBattle { get { return _iTroopToBattle; } set { SetProperty(ref _iTroopToBattle, value, () => iTroopToBattle); } }
        public int iLandToBattle { get { return _iLandToBattle; } set { SetProperty(ref _iLandToBattle, value, () => iLandToBattle); } }
        public int iBsToBattleMax { get { return _iBsToBattleMax; } set { SetProperty(ref _iBsToBattleMax, value, () => iBsToBattleMax); } }
        public int iTroopToBattleMax { get { return _iTroopToBattleMax; } set { SetProperty(ref _iTroopToBattleMax, value, () => iTroopToBattleMax); } }
        public int iLandToBattleMax { get { return _iLandToBattleMax; } set { SetProperty(ref _iLandToBattleMax, value, () => iLandToBattleMax); } }

        /// <summary>
        /// Rows of the unit kind shown (battleships, troops or landing troops).
        /// </summary>
        public List<BtnShipDeployVM.Parameters> itemVMList { get { return _itemVMList; } set { SetProperty(ref _itemVMList, value, () => itemVMList); } }
        public List<BtnDeployCrewVM.Parameters> crewVmLists { get { return _crewVmLists; } set { SetProperty(ref _crewVmLists, value, () => crewVmLists); } }

        /// <summary>
        /// Land battle bonuses the chosen commanders bring, summed per attribute.
        /// </summary>
        public List<AttrEntryVM.Parameters> attrEntries { get { return _attrEntries; } set { SetProperty(ref _attrEntries, value, () => attrEntries); } }
        #endregion

        public PanelDeployFleetVM(VMBundle parameterBundle = null)
        {
            acc = GameAccountService.GetUsrGameAccount();
            cfgGame = RepositoryDao<CfgGame>.Get("1");
            helpIcon = FarmService.GetAttributeIcon(VarType.MaxLandTroopToBatle);

            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public static PanelDeployFleetVM Create(string enemeyFleetPosId, FleetType fleetType, string usrEntityId)
        {
            var bundle = new VMBundle();
            bundle.Write(new Parameters
            {
                enemeyFleetPosId = enemeyFleetPosId,
                fleetType = fleetType,
                usrEntityId = usrEntityId,
            });
            return CreateViewModel<PanelDeployFleetVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            enemeyFleetPosId = parameters.enemeyFleetPosId ?? string.Empty;
            usrEntityId = parameters.usrEntityId ?? string.Empty;
            LoadFleet(parameters.fleetType);
        }

        #region UI callbacks
        public void Bs()
        {
            ShowTab(Tab.Bs);
        }

        public void Troop()
        {
            ShowTab(Tab.Troop);
        }

        public void LandTroop()
        {
            ShowTab(Tab.Land);
        }

        public void Prev()
        {
            StepFleet(-1);
        }

        public void Next()
        {
            StepFleet(1);
        }

        public void ToggleHelp()
        {
            showHelp = !showHelp;
        }

        public void CloseHelp()
        {
            showHelp = false;
        }

        /// <summary>
        /// Turns the free refill of the fleet on or off and tells the player which.
        /// </summary>
        public void NotifyRefill()
        {
            refillFleet = !refillFleet;
            acc.DisplayShortNotice(Language.Get(refillFleet ? "Fleet will be refilled after battle." : "Fleet will not be refilled after battle."));
        }

        /// <summary>
        /// Sends the fleet to its target. A busy fleet or an empty pick is refused; an attack on
        /// another player's fleet costs energy, and when it is short the refill popup opens
        /// instead and nothing is sent.
        /// </summary>
        public void SetupDeploy()
        {
            if (inOperation)
            {
                MessageVM.CreateMessage("Info", "This fleet is in operation now.", "OK", null);
                return;
            }
            if (iBsToBattle + iTroopToBattle + iLandToBattle <= 0)
            {
                MessageVM.CreateMessage("Notice", "Choose the units to deploy first.", "OK", null);
                return;
            }
            int energyCost = DeployEnergy();
            if (acc.energy < energyCost)
            {
                var bundle = new VMBundle();
                bundle.Write(new PanelUseConsumableVM.Parameters { thingType = ThingType.RefillEnergy });
                ClosePopup();
                popupVm = CreateViewModel<PanelUseConsumableVM>(bundle);
                return;
            }

            SaveLayout();
            FleetService.UpdateUsrStage(fleetType.ToString(), stayMinutes, FleetName(), refillFleet, DeployStageCallback);
        }

        /// <summary>
        /// Stores the chosen units as the defending fleet; sent again it updates the defense.
        /// </summary>
        public void SetupDefense()
        {
            if (iBsToBattle + iTroopToBattle + iLandToBattle <= 0)
            {
                MessageVM.CreateMessage("Notice", "Choose the units to defend with first.", "OK", null);
                return;
            }
            SaveLayout();
            FleetService.UpdateUsrStage(fleetType.ToString(), stayMinutes, FleetName(), refillFleet, DefenseCallback);
        }

        public void StopDefense()
        {
            FleetService.Stop(fleetType.ToString(), StopDefenseCallback);
        }
        #endregion

        #region called by the rows
        /// <summary>
        /// Totals of the chosen units per kind, the fleet's power (each unit's power scaled by the
        /// share of its troop count chosen, as FleetService.GetPowerFromAcc counts it) and its
        /// cargo.
        /// </summary>
        public void UpdatePower()
        {
            iBsToBattle = bsItems.Sum(e => e.selected);
            iTroopToBattle = troopItems.Sum(e => e.selected);
            iLandToBattle = landItems.Sum(e => e.selected);

            int powerVal = 0;
            long cargoVal = 0;
            foreach (var item in AllItems())
            {
                if (item.selected > 0)
                {
                    powerVal += item.usrShip.Power(acc.vals) * item.selected / item.usrShip.cfgShip.troopCount;
                    cargoVal += item.usrShip.cargo * item.selected;
                }
            }
            power = string.Format("{0:N0}", powerVal);
            cargo = string.Format("{0:N0}", cargoVal);

            UpdateCounts();
        }

        /// <summary>
        /// Travel time from the mothership to the target. Speed is the fleet speed times the
        /// multiplier of the slowest chosen unit (troops by grade, battleships by star), the rule
        /// UsrGameAccount.StageSpeedMult uses; with nothing chosen the best multiplier, 10.
        /// </summary>
        public void UpdateTime()
        {
            Vector3 target;
            var mothership = SubMapService.GetMothershipPos();
            if (defense || mothership == null || !TargetPos(out target) || cfgGame == null || cfgGame.fleetSpd <= 0)
            {
                time = string.Empty;
                return;
            }

            float speedMult = 10;
            foreach (var item in AllItems())
            {
                if (item.selected > 0)
                {
                    if (item.usrShip.star == 0)
                        speedMult = Mathf.Min(speedMult, UsrShip.TroopSpeedMult(item.usrShip.cfgShip.grade));
                    else
                        speedMult = Mathf.Min(speedMult, UsrShip.BsSpeedMult(item.usrShip.star));
                }
            }

            mothership.Update();
            float distance = Vector3.Distance(mothership.currentPos, target);
            time = Helpers.FormatTime(distance / (cfgGame.fleetSpd * speedMult));
        }

        /// <summary>
        /// Puts the chosen crew in a commander slot; an empty id clears the slot. A crew already
        /// commanding in another slot moves to this one.
        /// </summary>
        public void UpdateCrew(EquipmentSlot slot, string cfgCrewId)
        {
            if (string.IsNullOrEmpty(cfgCrewId))
            {
                commanders.Remove(slot);
            }
            else
            {
                if (CrewService.GetUsrCrew(cfgCrewId) == null)
                {
                    return;
                }
                foreach (var other in commanders.Where(e => e.Value == cfgCrewId && e.Key != slot).Select(e => e.Key).ToList())
                {
                    commanders.Remove(other);
                }
                commanders[slot] = cfgCrewId;
            }

            var crewsVm = VMManager.ResolveSingle<PanelCrewsVM>(e => !e.closed);
            if (crewsVm != null)
            {
                crewsVm.Close();
            }

            UpdateCommanders();
        }
        #endregion

        #region private
        private void LoadFleet(FleetType kFleetType)
        {
            ClearBindings();
            fleetType = kFleetType;
            defense = fleetType == FleetType.Mothership || fleetType.ToString().StartsWith("Defense");
            title = Language.Get(FleetService.GetFleetName(fleetType));
            usrStage = FleetService.GetUsrStage(fleetType.ToString());

            var usrFleetPos = RepositoryDao<UsrFleetPos>.Get(SubMapService.GetUsrFleetPosId(fleetType.ToString()));
            inOperation = !defense && usrFleetPos != null && usrFleetPos.InOperation();

            bool started = FleetService.IsStageStarted(fleetType);
            canStopDefense = defense && started;
            canDefense = defense && !FleetService.IsFleetLocked(fleetType);
            defenseBtnText = Language.Get(started ? "Update Defense" : "Defend");
            refillFleet = FleetService.IsStageAutoFill(fleetType);
            refillFleetAvailable = defense || usrEntityId != string.Empty;
            nextBtnEnabled = !defense && offenseFleetTypes.Count(e => !FleetService.IsFleetLocked(e)) > 1;

            int energyCost = DeployEnergy();
            deployBtnText = energyCost > 0
                ? string.Format("{0} ({1} {2})", Language.Get("Deploy"), energyCost, Language.Get("AP"))
                : Language.Get("Deploy");

            UpdateTarget();
            LoadCommanders();
            LoadItems();

            Bind(acc, g => g.bsMax, UpdateCounts);
            Bind(acc, g => g.troopMax, UpdateCounts);
            Bind(acc, g => g.shipDict, LoadItems);
        }

        /// <summary>
        /// One row per unit the account has, in stock or already in this fleet (val, taken out
        /// of stock while the fleet holds it). Units already in the fleet start chosen.
        /// </summary>
        private void LoadItems()
        {
            var inFleet = new Dictionary<string, int>();
            if (usrStage != null && usrStage.usrShipList != null && usrStage.stack != null)
            {
                for (int i = 0; i < usrStage.usrShipList.Length && i < usrStage.stack.Length; i++)
                {
                    inFleet[usrStage.usrShipList[i]] = inFleet.GetValueOrDefault(usrStage.usrShipList[i], 0) + usrStage.stack[i];
                }
            }

            bsItems = new List<BtnShipDeployVM.Parameters>();
            troopItems = new List<BtnShipDeployVM.Parameters>();
            landItems = new List<BtnShipDeployVM.Parameters>();
            if (acc.shipDict != null)
            {
                foreach (var usrShip in acc.shipDict.Values)
                {
                    int val = inFleet.GetValueOrDefault(usrShip.repoId, 0);
                    if (usrShip.stack + val <= 0)
                    {
                        continue;
                    }
                    var item = new BtnShipDeployVM.Parameters
                    {
                        usrShip = usrShip,
                        panelDeployFleetVm = this,
                        selected = val,
                        val = val,
                    };
                    switch (KindOf(usrShip))
                    {
                        case Tab.Bs:
                            bsItems.Add(item);
                            break;
                        case Tab.Troop:
                            troopItems.Add(item);
                            break;
                        case Tab.Land:
                            landItems.Add(item);
                            break;
                    }
                }
            }

            iBsToBattleMax = acc.bsMax;
            iTroopToBattleMax = acc.troopMax;
            UpdatePower();
            UpdateTime();
            ShowTab(tab);
        }

        /// <summary>
        /// Battleships carry the battleship bit; landing troops are the three land classes; the
        /// other three kinds are troops. The mothership is none of them and is left out.
        /// </summary>
        private static Tab? KindOf(UsrShip usrShip)
        {
            if ((usrShip.classType & CharacterClass.Ship) > 0)
                return Tab.Bs;
            if (usrShip.classType == CharacterClass.Tank || usrShip.classType == CharacterClass.Speeder || usrShip.classType == CharacterClass.Ranger)
                return Tab.Troop;
            if (usrShip.classType == CharacterClass.LandTank || usrShip.classType == CharacterClass.LandSpeeder || usrShip.classType == CharacterClass.LandRanger)
                return Tab.Land;
            return null;
        }

        private IEnumerable<BtnShipDeployVM.Parameters> AllItems()
        {
            return bsItems.Concat(troopItems).Concat(landItems);
        }

        private void ShowTab(Tab kTab)
        {
            tab = kTab;
            switch (tab)
            {
                case Tab.Troop:
                    itemVMList = troopItems;
                    break;
                case Tab.Land:
                    itemVMList = landItems;
                    break;
                default:
                    itemVMList = bsItems;
                    break;
            }
        }

        private void UpdateCounts()
        {
            iBsToBattleMax = acc.bsMax;
            iTroopToBattleMax = acc.troopMax;
            bsCount = string.Format("{0}/{1}", iBsToBattle, iBsToBattleMax);
            troopCount = string.Format("{0}/{1}", iTroopToBattle, iTroopToBattleMax);
            landCount = string.Format("{0}/{1}", iLandToBattle, iLandToBattleMax);
        }

        /// <summary>
        /// Commanders already set on the fleet's stage (slot name to crew equipment id) start in
        /// their slots.
        /// </summary>
        private void LoadCommanders()
        {
            commanders = new Dictionary<EquipmentSlot, string>();
            if (usrStage != null && usrStage.commanders != null)
            {
                foreach (var kv in usrStage.commanders)
                {
                    EquipmentSlot slot;
                    if (kv.Value == null || !Enum.TryParse(kv.Key, out slot))
                    {
                        continue;
                    }
                    var usrCrew = RepositoryDao<UsrEquipment>.Get(kv.Value);
                    if (usrCrew != null)
                    {
                        commanders[slot] = usrCrew.cfgThingId;
                    }
                }
            }
            UpdateCommanders();
        }

        /// <summary>
        /// Rebuilds the crew slots, the landing capacity (the sum of what each commander can bring,
        /// UsrEquipment.MaxLandTroopToBattle) and the commanders' land battle bonuses.
        /// </summary>
        private void UpdateCommanders()
        {
            bool locked = FleetService.IsFleetLocked(fleetType);
            var crews = new List<BtnDeployCrewVM.Parameters>();
            var bonus = new Dictionary<VarType, double>();
            int landMax = 0;
            for (int i = 1; i <= commanderSlots; i++)
            {
                var slot = (EquipmentSlot)i;
                UsrEquipment usrCrew = commanders.ContainsKey(slot) ? CrewService.GetUsrCrew(commanders[slot]) : null;
                crews.Add(new BtnDeployCrewVM.Parameters
                {
                    usrCrew = usrCrew,
                    slot = slot,
                    usrStage = usrStage,
                    locked = locked,
                });
                if (usrCrew != null)
                {
                    landMax += usrCrew.MaxLandTroopToBattle();
                    if (usrCrew.vals != null)
                    {
                        foreach (var kv in usrCrew.vals)
                        {
                            if (kv.Key.IsShowOnUi() && kv.Key.IsForLandBattle())
                            {
                                bonus[kv.Key] = bonus.GetValueOrDefault(kv.Key, 0) + kv.Value;
                            }
                        }
                    }
                }
            }

            int assigned = commanders.Count;
            crewVmLists = crews;
            attrEntries = bonus.Select(kv => new AttrEntryVM.Parameters { varType = kv.Key, val = kv.Value }).ToList();
            lblCommanders = string.Format("{0} {1}/{2}", Language.Get("Commanders"), assigned, commanderSlots);
            highlightCrew = assigned == 0;
            iLandToBattleMax = landMax;
            UpdateCounts();
        }

        /// <summary>
        /// Target name and advised power: an entity by its name and level, an enemy fleet by its
        /// player name; advised power is the target's might times the game's suggestedPowerMult.
        /// </summary>
        private void UpdateTarget()
        {
            suggestedPower = string.Empty;
            if (defense)
            {
                build = Language.Get("Mothership");
                return;
            }

            double targetMight = 0;
            if (enemeyFleetPosId != string.Empty)
            {
                var enemy = RepositoryDao<UsrFleetPos>.Get(enemeyFleetPosId);
                if (enemy != null)
                {
                    build = enemy.Name();
                    targetMight = enemy.power;
                }
            }
            else if (usrEntityId != string.Empty)
            {
                var usrEntity = RepositoryDao<UsrEntity>.Get(usrEntityId);
                if (usrEntity != null)
                {
                    build = string.Format("{0} {1}", Language.Get(usrEntity.name), string.Format(Language.Get("Lv{0}"), usrEntity.level));
                    targetMight = usrEntity.might;
                }
            }

            if (targetMight > 0 && cfgGame != null && cfgGame.suggestedPowerMult > 0)
            {
                suggestedPower = string.Format("{0:N0}", targetMight * cfgGame.suggestedPowerMult);
            }
        }

        private bool TargetPos(out Vector3 target)
        {
            target = Vector3.zero;
            if (enemeyFleetPosId != string.Empty)
            {
                var enemy = RepositoryDao<UsrFleetPos>.Get(enemeyFleetPosId);
                if (enemy == null)
                {
                    return false;
                }
                enemy.Update();
                target = enemy.currentPos;
                return true;
            }
            if (usrEntityId != string.Empty)
            {
                var usrEntity = RepositoryDao<UsrEntity>.Get(usrEntityId);
                if (usrEntity == null)
                {
                    return false;
                }
                target = SubMapService.GridPointToPhyPos(SubMapService.MapPointToGridPoint2(usrEntity.position));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Prev and Next move to the neighbouring unlocked offense fleet, wrapping around.
        /// </summary>
        private void StepFleet(int step)
        {
            var unlocked = offenseFleetTypes.Where(e => !FleetService.IsFleetLocked(e)).ToList();
            if (unlocked.Count == 0)
            {
                return;
            }
            int index = unlocked.IndexOf(fleetType);
            index = ((index < 0 ? 0 : index + step) % unlocked.Count + unlocked.Count) % unlocked.Count;
            LoadFleet(unlocked[index]);
        }

        /// <summary>
        /// Energy an attack on another player's fleet costs; other deployments are free.
        /// </summary>
        private int DeployEnergy()
        {
            if (defense || enemeyFleetPosId == string.Empty || cfgGame == null)
            {
                return 0;
            }
            return cfgGame.energyPerPvpLandBattle;
        }

        private string FleetName()
        {
            return Language.Get(FleetService.GetFleetName(fleetType));
        }

        /// <summary>
        /// Writes the chosen units as the fleet's saved layout, the keys FleetService.UpdateUsrStage
        /// reads: "{fleetType}.Left{n}" the unit id, "...x/y/z" its place (kept from the stage when
        /// it was there) and "{fleetType}.LeftCount{n}" how many.
        /// </summary>
        private void SaveLayout()
        {
            string key = fleetType.ToString();
            for (int n = 1; n <= layoutSlots; n++)
            {
                PlayerPrefs.DeleteKey(key + ".Left" + n);
                PlayerPrefs.DeleteKey(key + ".Left" + n + "x");
                PlayerPrefs.DeleteKey(key + ".Left" + n + "y");
                PlayerPrefs.DeleteKey(key + ".Left" + n + "z");
                PlayerPrefs.DeleteKey(key + ".LeftCount" + n);
            }

            int slot = 1;
            foreach (var item in AllItems().Where(e => e.selected > 0))
            {
                if (slot > layoutSlots)
                {
                    break;
                }
                Vector3 pos = Vector3.zero;
                if (usrStage != null && usrStage.usrShipList != null && usrStage.usrShipPos != null)
                {
                    int i = Array.IndexOf(usrStage.usrShipList, item.usrShip.repoId);
                    if (i >= 0 && i < usrStage.usrShipPos.Count)
                    {
                        pos = usrStage.usrShipPos[i].v;
                    }
                }
                PlayerPrefs.SetString(key + ".Left" + slot, item.usrShip.repoId);
                PlayerPrefs.SetFloat(key + ".Left" + slot + "x", pos.x);
                PlayerPrefs.SetFloat(key + ".Left" + slot + "y", pos.y);
                PlayerPrefs.SetFloat(key + ".Left" + slot + "z", pos.z);
                PlayerPrefs.SetInt(key + ".LeftCount" + slot, item.selected);
                slot++;
            }
        }

        private void DeployStageCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", FleetService.status, "Retry", SetupDeploy, true, "Cancel", null, false, true);
                return;
            }
            SubMapService.Deploy(fleetType.ToString(), enemeyFleetPosId, usrEntityId, DeployCallback);
        }

        private void DeployCallback(bool status)
        {
            if (status)
            {
                Close();
            }
            else
            {
                MessageVM.CreateMessage("Error", SubMapService.status, "Retry", SetupDeploy, true, "Cancel", null, false, true);
            }
        }

        private void DefenseCallback(bool status)
        {
            if (status)
            {
                MessageVM.CreateMessage("Info", "Your mothership is now under protection of the fleet.", "OK", null);
                Close();
            }
            else
            {
                MessageVM.CreateMessage("Error", FleetService.status, "Retry", SetupDefense, true, "Cancel", null, false, true);
            }
        }

        private void StopDefenseCallback(bool status)
        {
            if (status)
            {
                LoadFleet(fleetType);
            }
            else
            {
                MessageVM.CreateMessage("Error", FleetService.status, "Retry", StopDefense, true, "Cancel", null, false, true);
            }
        }

        private void ClosePopup()
        {
            if (popupVm != null)
            {
                popupVm.Close();
                popupVm = null;
            }
        }
        #endregion

        /// <summary>
        /// The energy refill popup this panel opened closes with it.
        /// </summary>
        public override void Dispose()
        {
            ClosePopup();
            base.Dispose();
        }
    }
}
