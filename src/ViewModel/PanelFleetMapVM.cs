/*
 * Builds and stores the ship placements for one side of a fleet map. Each slot is kept in
 * PlayerPrefs and mirrored in posDict for the battle setup panels. The constructor fixes a mode
 * once, and ModeStr of that mode plus fleetType and side form every key, so Normal, Demo and Test
 * placements live under separate keys. CreateItems rebuilds the map from the account's stage for
 * the fleet type, from the demo stage, or from saved slots. It caps counts by owned ships and by
 * the account's remaining troop, battleship and unit counters, then creates a FleetModelVM for
 * each kept slot and writes it back through UpdateItem. RemoveItem, RemoveAll, LastForm and the
 * two Load methods edit the same keys and posDict.
 */
using System.Linq;
using System.Collections.Generic;
using Model;
using Model.Battle;
using Model.Game;
using Model.Item;
using Service;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelFleetMapView))]
    public class PanelFleetMapVM : BaseVM
    {
        /// <summary>
        /// Set to true at the end of CreateItems. LastForm and LoadCfgStage also raise its change
        /// notification directly.
        /// </summary>
        private bool _repositionNow;
        /// <summary>
        /// Set only when the right side falls back to the usr stage named by the battle rewards.
        /// </summary>
        private bool _formationUnknown;
        private Mode _mode;
        private UsrGameAccount acc;

        /// <summary>
        /// True only inside LastForm, while its CreateItems call runs; it makes stage slots take
        /// desiredStack instead of stack.
        /// </summary>
        private bool loadLastForm;

        public enum Side { None, Left, Right };

        /// <summary>
        /// The cast (FleetModelVM.Mode)mode maps by numeric value (Normal 0, Testing 1, DemoBattle
        /// 2), so reordering these members changes what FleetModelVM receives.
        /// </summary>
        public enum Mode { Normal, Testing,DemoBattle };
        private Side _side = Side.Left;
        /// <summary>
        /// Current placements keyed by instance id, the same id used in the slot keys. The values
        /// are the UsrFleet records written by UpdateItem.
        /// </summary>
        private Dictionary<string, UsrFleet> _posDict = new Dictionary<string, UsrFleet>();
        private FleetType _fleetType = FleetType.Offense1;

        /// <summary>
        /// Key prefix of ModeStr plus fleetType, recomputed only by CreateItems. LoadUsrStage and
        /// LoadCfgStage use whatever value the last CreateItems call left here.
        /// </summary>
        string prefix = string.Empty;
        /// <summary>
        /// UpdateContent runs before the mode is chosen. The mode is never changed afterwards,
        /// because its setter is private and this is the only place that assigns it.
        /// </summary>
        public PanelFleetMapVM(VMBundle parameterBundle = null) : base(null)
        {
            acc = GameAccountService.GetUsrGameAccount();
            if (parameterBundle != null) {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            // Testing wins over the demo check: any open BattleBalanceTestVM puts the map in
            // Testing mode even if the demo battle is unfinished.
            var testingVm = VMManager.ResolveSingle<BattleBalanceTestVM>(e=>e.closed == false);
            if (testingVm != null) {
                this.mode = Mode.Testing;
            }
            else if (!acc.DemoBattleFinished()) {
                this.mode = Mode.DemoBattle;
            }
            else {
                this.mode = Mode.Normal;
            }
        }


        public Side side
        {
            get { return _side; }
            set { this.SetProperty(ref _side, value, () => side); }
        }

        public Dictionary<string, UsrFleet> posDict
        {
            get { return _posDict; }
            set { this.SetProperty(ref _posDict, value, () => posDict); }
        }


        public bool repositionNow
        {
            get { return _repositionNow; }
            set { this.SetProperty(ref _repositionNow, value, () => repositionNow); }
        }


        public FleetType fleetType
        {
            get { return _fleetType; }
            set { this.SetProperty(ref _fleetType, value, () => fleetType); }
        }



        public bool formationUnknown
        {
            get { return _formationUnknown; }
            set { this.SetProperty(ref _formationUnknown, value, () => formationUnknown); }
        }


        public Mode mode
        {
            get { return _mode; }
            // Private, so the storage key prefix cannot change after construction.
            private set { this.SetProperty(ref _mode, value, () => mode); }
        }

        /// <summary>
        /// Rebuilds this side's placements and should run after side is set, since every key and
        /// the Npc override depend on it. Data comes from one of three sources: saved Test slots,
        /// the account's stage for the fleet type, or the saved left slots (seeded from the demo
        /// stage when needed). The right side falls back to a config or usr stage if nothing was
        /// created.
        /// </summary>
        public void CreateItems()
        {
            // The fleet type is copied from the setup panel when it exists and is kept on this VM,
            // so later RemoveItem and UpdateItem calls use the same keys.
            var panelVm = VMManager.ResolveSingle<PanelFleetSetupVM>(null);
            if (panelVm != null) {
                fleetType = panelVm.fleetType;
            }

            if (side == Side.Right && mode == Mode.Normal)
            {
                fleetType = Model.FleetType.Npc;
            }

            // For example, Testing with Offense1 gives the prefix "TestOffense1". Slot 3 on the
            // left is then "TestOffense1.Left3", its count "TestOffense1.LeftCount3" and its x
            // "TestOffense1.Left3x".
            prefix = this.ModeStr() + fleetType.ToString();

            bool createdNpc = false;
            // Testing mode replays saved slots 1 to 15 as they are, with no ownership or counter
            // limits. It returns early, so repositionNow is not set and the right-side fallback
            // does not run.
            if (mode == Mode.Testing) {
                for(int i=1;i<=15;i++) {
                    var kHeroId = PlayerPrefs.GetString(string.Format("{0}.{1}{2}", prefix, side, i), string.Empty);
                    var kCfgStageId = PlayerPrefs.GetString(string.Format("{0}.{1}{2}CfgStageId", prefix, side, i), string.Empty);
                    var kUsrStageId = PlayerPrefs.GetString(string.Format("{0}.{1}{2}UsrStageId", prefix, side, i), string.Empty);
                    var kCount = PlayerPrefs.GetInt(string.Format("{0}.{1}Count{2}", prefix, side, i), 0);
                    if (kHeroId != string.Empty) {
                        var kPos = Vector3.zero;
                        kPos.x = PlayerPrefs.GetFloat(string.Format("{0}.{1}{2}x", prefix, side, i), 0);
                        kPos.y = PlayerPrefs.GetFloat(string.Format("{0}.{1}{2}y", prefix, side, i), 0);
                        kPos.z = PlayerPrefs.GetFloat(string.Format("{0}.{1}{2}z", prefix, side, i), 0);
                        var instanceId = string.Format("{0}", i);
                        UsrShip kUsrShip = RepositoryDao<UsrShip>.Get(kHeroId);
                        // A slot naming a ship no longer in the repository has its keys deleted
                        // and is skipped. The instance ids of later slots keep their numbers.
                        if (kUsrShip == null) {
                            PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}x", prefix, side, i));
                            PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}y", prefix, side, i));
                            PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}z", prefix, side, i));
                            PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}", prefix, side, i));
                            PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}CfgStageId", prefix, side, i));
                            PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}UsrStageId", prefix, side, i));
                            continue;
                        }
                        CfgShip kCfgShip = kUsrShip.cfgShip;
                        FleetModelVM.Create(fleetType, instanceId, kHeroId, kPos, side, kCount, kCfgShip.star, kUsrShip.icon, kUsrShip.level.ToString(),false, kCfgStageId,(FleetModelVM.Mode)mode);
                        this.UpdateItem(instanceId,kHeroId, kPos, kCount, kCfgStageId,kUsrStageId);
                    }
                }
                return;
            }
            else {
                // Before login, the Normal and Demo paths stop here without touching the stored
                // slots or repositionNow.
                if (!GameAccountService.loginDone) {
                    return;
                }
                // Totals are keyed by cfgThingId and assigned rather than added, so a later ship
                // with the same cfgThingId replaces an earlier entry.
                var idToTotal = new Dictionary<string, int>();
                foreach (var kv in acc.shipDict) {
                    var usrShip = kv.Value;
                    idToTotal[usrShip.cfgThingId] = usrShip.stack;
                }

                // The account's stages are keyed by the fleet type name. When one exists, it
                // replaces whatever slots were saved for this prefix and side.
                if (acc.stageDict.ContainsKey(fleetType.ToString()))
                {
                    var usrStage = acc.stageDict[fleetType.ToString()];

                    // For fleet types other than Offense1, the stacks already placed in this stage
                    // are added to the owned totals before the counts are capped. Stack entries
                    // without a matching index are ignored.
                    if (fleetType != FleetType.Offense1)
                    {
                        for (var ii = 0; ii < usrStage.cfgShipList.Length; ii++) {
                            if (usrStage.stack.Length > ii) {
                                if (idToTotal.ContainsKey(usrStage.cfgShipList[ii])) {
                                    idToTotal[usrStage.cfgShipList[ii]] += usrStage.stack[ii];
                                }
                                else {
                                    idToTotal[usrStage.cfgShipList[ii]] = usrStage.stack[ii];
                                }
                            }
                        }
                    }


                    // All 15 slots are cleared first, because the stage rewrites only slots 1 to
                    // n. Otherwise saved keys above its ship count would survive.
                    var count = 0;
                    for (var i = 1; i <= 15; i++) {
                        PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}x", prefix, side, i));
                        PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}y", prefix, side, i));
                        PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}z", prefix, side, i));
                        PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}", prefix, side, i));
                        PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}CfgStageId", prefix, side, i));
                        PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}UsrStageId", prefix, side, i));
                        PlayerPrefs.DeleteKey(string.Format("{0}.{1}Count{2}", prefix, side, i));
                    }

                    for (var i=0;i<usrStage.cfgShipList.Length;i++) {
                        var instanceId = (i + 1).ToString();
                        var kHeroId = usrStage.cfgShipList[i];
                        var kUsrHeroId = usrStage.usrShipList[i];
                        var kPos = usrStage.usrShipPos[i];
                        var kCfgShip = Service.ShipService.GetCfgShip(kHeroId);
                        var kUsrShip = Service.ShipService.GetUsrShipById(kUsrHeroId);
                        // desiredStack is used only during LastForm and only if it has an entry at
                        // this index. Otherwise the saved stack is used, or 0 when stack is
                        // shorter.
                        if (usrStage.desiredStack.Length > i && loadLastForm ) {
                            count = usrStage.desiredStack[i];
                        }
                        else {
                            count = usrStage.stack.Length > i ? usrStage.stack[i] : 0;
                        }

                        // The count is capped by what remains of the shared total for this cfg id.
                        // For example, with 10 owned, a first slot asking 4 gets 4 (6 left), and a
                        // second slot asking 8 gets 6 (0 left). An id missing from the totals
                        // gives 0.
                        if (!idToTotal.ContainsKey(kHeroId))
                        {
                            count = 0;
                        }
                        else if (idToTotal[kHeroId] >= count) {
                            idToTotal[kHeroId] -= count;
                        }
                        else {
                            count = idToTotal[kHeroId];
                            idToTotal[kHeroId] = 0;
                        }
                        // A slot capped to 0 is not recreated, so it stays deleted from the keys
                        // cleared above. Only left-side non-motherships are charged here, by count
                        // against troopRemain or bsRemain and by 1 against unitRemain.
                        if (count > 0) {
                            if (side == Side.Left && kCfgShip.classType != CharacterClass.Mothership) {
                                if ((kCfgShip.classType & CharacterClass.Battleship) == 0) {
                                    acc.troopRemain -= count;
                                } else {
                                    acc.bsRemain -= count;
                                }
                                acc.unitRemain -= 1;
                            }
                            FleetModelVM.Create(fleetType, instanceId, kUsrHeroId, kPos.v, side, count, kCfgShip.star, kCfgShip.icon, kUsrShip.level.ToString(),false, string.Empty,(FleetModelVM.Mode)mode);
                            this.UpdateItem(instanceId, kUsrHeroId, kPos.v, count, string.Empty, usrStage.repoId);
                            // This is set for either side. On the right side it stops the stage
                            // fallback below from replacing these ships.
                            createdNpc = true;
                        }
                    }
                }
                else if (side == Side.Left) {
                    // While the demo battle is unfinished, the saved left slots are overwritten
                    // with the demo stage from game config "1". Each count is the ship's stack and
                    // the usrStageId is empty, and the loop below then reads these values back.
                    if (!acc.DemoBattleFinished()) {
                        for (var i = 1; i <= 15; i++) {
                            PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}x", prefix, side, i));
                            PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}y", prefix, side, i));
                            PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}z", prefix, side, i));
                            PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}", prefix, side, i));
                            PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}CfgStageId", prefix, side, i));
                            PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}UsrStageId", prefix, side, i));
                            PlayerPrefs.DeleteKey(string.Format("{0}.{1}Count{2}", prefix, side, i));
                        }
                        var game = RepositoryDao<Model.Game.CfgGame>.Get("1");

                        var demoStageAId = game.demoStageAId;
                        var stage = Service.BattleService.GetCfgStageById(demoStageAId);
                        if (stage != null) {
                            for (var i = 1; i <= stage.usrheroList.Count; i++) {
                                  
                                var kHero = RepositoryDao<UsrShip>.Get(stage.usrheroList[i - 1]);

                                PlayerPrefs.SetString(string.Format("{0}.{1}{2}", prefix, side, i), stage.usrheroList[i - 1]);
                                PlayerPrefs.SetString(string.Format("{0}.{1}{2}CfgStageId", prefix, side, i), demoStageAId);
                                PlayerPrefs.SetString(string.Format("{0}.{1}{2}UsrStageId", prefix, side, i), string.Empty);
                                PlayerPrefs.SetInt(string.Format("{0}.{1}Count{2}", prefix, side, i), kHero.stack);
                                PlayerPrefs.SetFloat(string.Format("{0}.{1}{2}x", prefix, side, i), stage.usrheroPos[i - 1].x);
                                PlayerPrefs.SetFloat(string.Format("{0}.{1}{2}y", prefix, side, i), stage.usrheroPos[i - 1].y);
                                PlayerPrefs.SetFloat(string.Format("{0}.{1}{2}z", prefix, side, i), stage.usrheroPos[i - 1].z);
                            }
                        }
                    }

                    // Saved left slots are read back with the same keys as in Testing, but here
                    // the counts are limited by ownership and by the account counters.
                    for (var i = 1; i <= 15; i++) {
                        var kHeroId = PlayerPrefs.GetString(string.Format("{0}.{1}{2}", prefix, side, i), string.Empty);
                        var kCfgStageId = PlayerPrefs.GetString(string.Format("{0}.{1}{2}CfgStageId", prefix, side, i), string.Empty);
                        var kUsrStageId = PlayerPrefs.GetString(string.Format("{0}.{1}{2}UsrStageId", prefix, side, i), string.Empty);
                        var kCount = PlayerPrefs.GetInt(string.Format("{0}.{1}Count{2}", prefix, side, i), 0);
                        if (kHeroId != string.Empty) {
                            var kPos = Vector3.zero;
                            kPos.x = PlayerPrefs.GetFloat(string.Format("{0}.{1}{2}x", prefix, side, i), 0);
                            kPos.y = PlayerPrefs.GetFloat(string.Format("{0}.{1}{2}y", prefix, side, i), 0);
                            kPos.z = PlayerPrefs.GetFloat(string.Format("{0}.{1}{2}z", prefix, side, i), 0);
                            var instanceId = string.Format("{0}", i);
                            UsrShip kUsrShip = RepositoryDao<UsrShip>.Get(kHeroId);
                            // As in Testing, a slot naming a missing ship is cleared and skipped.
                            if (kUsrShip == null) {
                                PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}x", prefix, side, i));
                                PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}y", prefix, side, i));
                                PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}z", prefix, side, i));
                                PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}", prefix, side, i));
                                PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}CfgStageId", prefix, side, i));
                                PlayerPrefs.DeleteKey(string.Format("{0}.{1}{2}UsrStageId", prefix, side, i));
                                continue;
                            }
                            CfgShip kCfgShip = kUsrShip.cfgShip;
                            // The saved count is capped first by what the player owns and then,
                            // except for motherships, by the remaining troop or battleship limit.
                            // Each placed slot other than a mothership also uses up one unit, even
                            // when its count ends up as 0.
                            if (idToTotal.ContainsKey(kUsrShip.cfgThingId)) {
                                kCount = Mathf.Clamp(kCount, 0, idToTotal[kUsrShip.cfgThingId]);
                            }
                            if(side == Side.Left && kUsrShip.classType != CharacterClass.Mothership) {
                                if ((kUsrShip.classType & CharacterClass.Battleship) == 0) {
                                    kCount = Mathf.Min(acc.troopRemain, kCount);
                                    acc.troopRemain -= kCount;
                                    acc.unitRemain -= 1;
                                } else {
                                    kCount = Mathf.Min(acc.bsRemain, kCount);
                                    acc.bsRemain -= kCount;
                                    acc.unitRemain -= 1;
                                }

                            }
                            // The final count is taken from the shared total so later slots of the
                            // same cfg id only get the rest. For example, with 5 owned and saved
                            // counts 3 then 4, the slots get 3 and then 2.
                            if (idToTotal.ContainsKey(kUsrShip.cfgThingId)) {
                                idToTotal[kUsrShip.cfgThingId] -= kCount;
                            }
                            FleetModelVM.Create(fleetType, instanceId, kHeroId, kPos, side, kCount, kCfgShip.star, kUsrShip.icon, kUsrShip.level.ToString(),false, kCfgStageId,(FleetModelVM.Mode)mode);
                            this.UpdateItem(instanceId, kHeroId, kPos, kCount,kCfgStageId,kUsrStageId);
                            createdNpc = true;
                        }
                    }
                }
            }
            // The right side loads an enemy only when nothing was created for it. A non-empty
            // global "CfgStageId" key selects a config stage; otherwise the usr stage from the
            // battle rewards is used, and its formation is flagged unknown.
            if (!createdNpc && side == Side.Right) {
                var repoId = PlayerPrefs.GetString("CfgStageId", string.Empty);
                if (repoId != string.Empty)
                {
                    //cfgStage
                    LoadCfgStage(repoId);
                }
                else
                {
                    var rewards = BattleService.GetUsrRewardBundleForBattle();
                    LoadUsrStage(rewards.usrStageId);
                    formationUnknown = true;
                }
            }

            // Skipped by every early return above (Testing, or not logged in).
            repositionNow = true;
        }

        /// <summary>
        /// The result forms the start of every slot key, so each mode reads and writes its own set
        /// of slots.
        /// </summary>
        private string ModeStr() {
            switch(mode) {
                case Mode.DemoBattle:
                    return "Demo";
                case Mode.Testing:
                    return "Test";
                default:
                    return string.Empty;
            }
        }



        /// <summary>
        /// Only the stored keys and the posDict entry are removed; any FleetModelVM for the slot is
        /// left to the caller. The panels are refreshed afterwards, because posDict changed.
        /// </summary>
        public void RemoveItem(string instanceId)
        {
            var mode = ModeStr();
            PlayerPrefs.DeleteKey(string.Format("{3}{0}.{1}{2}", fleetType, side, instanceId, mode));
            PlayerPrefs.DeleteKey(string.Format("{3}{0}.{1}Count{2}", fleetType, side, instanceId,mode));
            PlayerPrefs.DeleteKey(string.Format("{3}{0}.{1}{2}x",fleetType, side, instanceId, mode));
            PlayerPrefs.DeleteKey(string.Format("{3}{0}.{1}{2}y",fleetType, side, instanceId, mode));
            PlayerPrefs.DeleteKey(string.Format("{3}{0}.{1}{2}z", fleetType, side, instanceId, mode));
            PlayerPrefs.DeleteKey(string.Format("{3}{0}.{1}{2}CfgStageId",fleetType, side, instanceId, mode));
            PlayerPrefs.DeleteKey(string.Format("{3}{0}.{1}{2}UsrStageId",fleetType, side, instanceId, mode));
            if (this.posDict.ContainsKey(instanceId)) {
                this.posDict.Remove(instanceId);
            }
            this.UpdatePanelData();
        }

        /// <summary>
        /// Clears every slot on this side except motherships, in the stored keys, the open
        /// FleetModelVMs and posDict. It does not refresh the panels.
        /// </summary>
        public void RemoveAll() {
            var modeStr = ModeStr();

            for (var i = 1; i <= 15; i++)
            {
                var kHeroId = PlayerPrefs.GetString(string.Format("{3}{0}.{1}{2}", fleetType, side, i, modeStr), string.Empty);
                // A slot is kept only if its hero id is found in acc.shipDict as a mothership.
                // Unknown ids and empty slots are cleared.
                if (kHeroId != string.Empty && acc.shipDict.ContainsKey(kHeroId)) {
                    var usrShip = acc.shipDict[kHeroId];
                    if (usrShip.classType == CharacterClass.Mothership) {
                        continue;
                    }
                }

                PlayerPrefs.DeleteKey(string.Format("{3}{0}.{1}{2}", fleetType, side, i, modeStr));
                PlayerPrefs.DeleteKey(string.Format("{3}{0}.{1}Count{2}", fleetType, side, i, modeStr));
                PlayerPrefs.DeleteKey(string.Format("{3}{0}.{1}{2}x", fleetType, side, i, modeStr));
                PlayerPrefs.DeleteKey(string.Format("{3}{0}.{1}{2}y", fleetType, side, i, modeStr));
                PlayerPrefs.DeleteKey(string.Format("{3}{0}.{1}{2}z", fleetType, side, i, modeStr));
                PlayerPrefs.DeleteKey(string.Format("{3}{0}.{1}{2}CfgStageId", fleetType, side, i, modeStr));
                PlayerPrefs.DeleteKey(string.Format("{3}{0}.{1}{2}UsrStageId", fleetType, side, i, modeStr));
            }
            var fleetModels = VMManager.ResolveMult<FleetModelVM>((FleetModelVM vm) =>
            {
                return !vm.closed && vm.side == this.side;
            }).ToArray();
            foreach (var vm in fleetModels)
            {
                if (vm.usrShip.classType != CharacterClass.Mothership) {
                    vm.Close();
                }
            }
            // This runs after the non-mothership models close. In LastForm, CreateItems then
            // charges troopRemain, bsRemain and unitRemain again.
            acc.InitTroopNBsRemain();

            // The entries are copied before Clear so the loop can put the motherships back under
            // their original keys.
            var items = this.posDict.ToArray();
            this.posDict.Clear();

            foreach(var item in items) {
                var usrShip = Service.ShipService.GetUsrShipById(item.Value.usrHeroId);
                if (usrShip.classType == CharacterClass.Mothership) {
                    posDict[item.Key] = item.Value;
                }
            }

        }
        /// <summary>
        /// Refreshes only the side of the versus panel that this map edits, and the setup panel's
        /// power. Each one is skipped if that VM does not exist.
        /// </summary>
        private void UpdatePanelData() {
            var vm = VMManager.ResolveSingle<PanelFleetVsVM>(null);
            if (vm!=null) {
                if (side == Side.Left) {
                    vm.UpdateLeftData();
                }
                else {
                    vm.UpdateRightData();
                }
            }

            var panelSetup = VMManager.ResolveSingle<PanelFleetSetupVM>(null);
            if(panelSetup!=null) {
                panelSetup.UpdatePower();
            }
        }



        public void UpdateContent(Parameters parameters)
        {

        }

        /// <summary>
        /// Keeps the slot's stored stage ids, reading them from the existing keys (empty if
        /// absent), and writes them back with the new ship, position and count.
        /// </summary>
        public void UpdateItem(string instanceId, string kHeroId, Vector3 kPos, int kCount)
        {
            var mode = ModeStr();
            var kCfgStageId = PlayerPrefs.GetString(string.Format("{3}{0}.{1}{2}CfgStageId", fleetType, side, instanceId, mode), string.Empty);
            var kUsrStageId = PlayerPrefs.GetString(string.Format("{3}{0}.{1}{2}UsrStageId", fleetType, side, instanceId, mode), string.Empty);
            UpdateItem(instanceId, kHeroId, kPos, kCount, kCfgStageId,kUsrStageId);
        }

        /// <summary>
        /// Writes all seven keys of the slot and replaces its posDict entry. The panels refresh on
        /// every call, so CreateItems triggers one refresh per placed ship.
        /// </summary>
        public void UpdateItem(string instanceId, string kHeroId, Vector3 kPos, int kCount, string kCfgStageId,string kUsrStageId)
        {
            var mode = ModeStr();
            PlayerPrefs.SetString(string.Format("{3}{0}.{1}{2}", fleetType, side, instanceId, mode), kHeroId);
            PlayerPrefs.SetInt(string.Format("{3}{0}.{1}Count{2}", fleetType, side, instanceId, mode), kCount);
            PlayerPrefs.SetFloat(string.Format("{3}{0}.{1}{2}x", fleetType, side, instanceId, mode), kPos.x);
            PlayerPrefs.SetFloat(string.Format("{3}{0}.{1}{2}y", fleetType, side, instanceId, mode), kPos.y);
            PlayerPrefs.SetFloat(string.Format("{3}{0}.{1}{2}z", fleetType, side, instanceId, mode), kPos.z);
            PlayerPrefs.SetString(string.Format("{3}{0}.{1}{2}CfgStageId", fleetType, side, instanceId, mode), kCfgStageId);
            PlayerPrefs.SetString(string.Format("{3}{0}.{1}{2}UsrStageId", fleetType, side, instanceId, mode), kUsrStageId);

            // Left maps to TeamA and Right to TeamB; Side.None stays Neutral.
            var team = Team.Neutral;
            if(side == Side.Left) {
                team = Team.TeamA;
            } else if(side == Side.Right) {
                team = Team.TeamB;
            }

            posDict[instanceId] = new UsrFleet {
                usrHeroId = kHeroId,
                pos = new Vector3MF(kPos),
                count = kCount,
                team = team,
                cfgStageId = kCfgStageId,
                usrStageId = kUsrStageId
            };
            UpdatePanelData();
        }


        /// <summary>
        /// Positions are compared after the casts to int, which truncate toward zero. For example,
        /// (2.7, 0, -1.2) and a stored (2.1, 0.5, -1.9) both become (2, 0, -1), so the position
        /// counts as taken. Missing keys read as -100 and only match a position that truncates to
        /// -100 on all three axes.
        /// </summary>
        public bool CheckIfPosAvailable(Vector3 pos) {
            var mode = ModeStr();
            for (var i = 1; i <= 15; i++)
            {
                var x = (int) PlayerPrefs.GetFloat(string.Format("{3}{0}.{1}{2}x",fleetType, side, i, mode), -100);
                var y = (int) PlayerPrefs.GetFloat(string.Format("{3}{0}.{1}{2}y",fleetType, side, i, mode), -100);
                var z = (int) PlayerPrefs.GetFloat(string.Format("{3}{0}.{1}{2}z",fleetType, side, i, mode), -100);
                if((int) pos.x == x && (int) pos.y == y && (int) pos.z == z) {
                    return false;
                }
            }
            return true;
        }

      
        /// <summary>
        /// posDict is cleared for both sides, and every right-side FleetModelVM is closed. Only
        /// hero-id keys for slots 1 to 10 are deleted here.
        /// </summary>
        public void LoadUsrStage(string repoId) {
            //  清除界面数据.
            for (var i = 1; i <= 10; i++) {
                PlayerPrefs.DeleteKey(string.Format("{0}.Right{1}", prefix, i));
            }
            posDict.Clear();
            var rightItems = VMManager.ResolveMult<FleetModelVM>(e => e.side == PanelFleetMapVM.Side.Right).ToArray();
            for (var i = 0; i < rightItems.Length; i++) {
                rightItems[i].Close();
            }

            var usrStage = Service.BattleService.GetUsrStageById(repoId);
            if (usrStage!=null) {
                for (var i = 0; i < usrStage.usrShipList.Length; i++) {
                    // Instance ids here start at "0", unlike CreateItems, which starts at "1".
                    var instanceId = string.Format("{0}", i);
                    var kUsrShip = RepositoryDao<UsrShip>.Get(usrStage.usrShipList[i]);
                    var kCfgShip = kUsrShip.cfgShip;
                    // Only keys and posDict are written here: unlike LoadCfgStage, no FleetModelVM
                    // is created. The usr stage's repoId is stored as the usrStageId.
                    UpdateItem(instanceId, usrStage.usrShipList[i], usrStage.usrShipPos[i].v, usrStage.stack[i], string.Empty,usrStage.repoId);
                }
            }
        }

        /// <summary>
        /// Same clearing as LoadUsrStage but over slots 1 to 15. It then creates a right-side
        /// FleetModelVM for each ship in the config stage.
        /// </summary>
        public void LoadCfgStage(string repoId) {
            //  清除界面数据.
            for (var i = 1; i <= 15; i++) {
                PlayerPrefs.DeleteKey(string.Format("{0}.Right{1}", prefix, i));
            }
            posDict.Clear();
            var rightItems = VMManager.ResolveMult<FleetModelVM>(e => e.side == PanelFleetMapVM.Side.Right).ToArray();
            for (var i = 0; i < rightItems.Length; i++) {
                rightItems[i].Close();
            }

            var cfgStage = Service.BattleService.GetCfgStageById(repoId);
            if(cfgStage!=null) {
                for(var i=0;i<cfgStage.usrheroList.Count;i++) {
                    var instanceId = string.Format("{0}", i);

                    var kUsrShip = RepositoryDao<UsrShip>.Get(cfgStage.usrheroList[i]);
                    var kCfgShip = kUsrShip.cfgShip;
                    // Each count is the ship's own stack, and repoId is stored as the cfgStageId
                    // of every slot.
                    FleetModelVM.Create(fleetType, instanceId, cfgStage.usrheroList[i], cfgStage.usrheroPos[i].v, Side.Right, kUsrShip.stack, kCfgShip.star, kUsrShip.icon, kUsrShip.level.ToString(),false, repoId,(FleetModelVM.Mode)mode);
                    this.UpdateItem(instanceId, cfgStage.usrheroList[i], cfgStage.usrheroPos[i].v, kUsrShip.stack, repoId,string.Empty);
                }

                // Raised directly so the view repositions after the new ships are placed.
                this.OnPropertyChanged(() => repositionNow);
                Logging.Append(string.Format("Stage:{0}, power:{1}", repoId, cfgStage.power));
            }
        }

        /// <summary>
        /// Builds the view model with an empty Parameters bundle, which the constructor passes to
        /// UpdateContent.
        /// </summary>
        public static PanelFleetMapVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new Parameters();
            bundle.Write(parameters);
            return CreateViewModel<PanelFleetMapVM>(bundle);
        }

        /// <summary>
        /// Restores the last formation. RemoveAll clears the non-mothership slots and calls
        /// InitTroopNBsRemain, then CreateItems runs with loadLastForm set so stage slots use
        /// desiredStack. The flag is cleared afterwards so other CreateItems calls use stack.
        /// </summary>
        public void LastForm() {
            this.RemoveAll();
            this.loadLastForm = true;
            this.CreateItems();
            this.OnPropertyChanged(()=>repositionNow);
            this.loadLastForm = false;
        }

        /// <summary>
        /// Carried by the bundle from Create to the constructor; it has no members, and
        /// UpdateContent does nothing with it.
        /// </summary>
        public class Parameters
        {
        }
    }
}
