/*
 * Drives an automatic player that operates the game through its open view models, as a player
 * tapping the screen would. Each Update, when autoPlay is on, it clears a queue that has stalled,
 * plans new steps into currentActionQueue, and runs the step at the head. A queued QuestAction
 * pairs a SingleAction delegate with an optional quest, and the head is removed only when its
 * delegate returns true. Steps that send a server request log themselves with AsyncActionStart,
 * and the public Callback methods settle them through ProcessCallback. Planning handles story,
 * reward and claim popups first, then side work or the recommended quest's step chain.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Game;
using Model.Item;
using Model.Battle;
using Model.Farm;
using View;

namespace ViewModel
{
    /// <summary>
    /// One instance holds both queues and the cross-step state that later steps read: the target
    /// position, the ship to equip, the fleet type and the resource amounts needed. Planner methods
    /// such as BattleIfNeed and MiningIfNeeded only append chains of steps. Step methods such as
    /// TapFarm and TapBuildShip act on the UI and return whether the queue may move on.
    /// </summary>
    [ViewModel(typeof(AutoPlayView))]
    public class AutoPlayVM : BaseVM
    {
        /// <summary>
        /// Empty carrier: Create writes one into the VMBundle and the constructor reads it back,
        /// but UpdateContent does nothing with it.
        /// </summary>
        public class Parameters
        {

            public Parameters()
            {

            }
        }
        /// <summary>
        /// One queued step. quest is null for side work and for steps inserted in reaction to
        /// something, such as TapShop after a failed callback; otherwise it is the recommended
        /// quest at the time it was queued. Instances are compared by reference, both in the stall
        /// check and when ProcessActionQueue removes the head.
        /// </summary>
        private class QuestAction
        {
            public SingleAction action;
            public UsrQuest quest;
        }
        /// <summary>
        /// Returns true when the step is done and may leave the queue. Returning false keeps it at
        /// the head, so it is tried again on the next Update; most UI steps return false when the
        /// panel they need has not opened yet.
        /// </summary>
        private delegate bool SingleAction(UsrQuest quest);
        #region Variables
        /// <summary>
        /// Static, so every instance of this view model shares the flag. It can be set only inside
        /// the class, and ToogleAutoPlay is the only place that does so.
        /// </summary>
        private static bool _autoPlay = false;
        public static bool autoPlay
        {
            get { return _autoPlay; }
            private set { _autoPlay = value; }
        }

        /// <summary>
        /// Ordered work list whose element 0 is executed. Planners append whole chains at the end.
        /// Urgent steps such as shop, buy, refill or story are inserted at index 0 so they run
        /// before the interrupted chain resumes.
        /// </summary>
        private List<QuestAction> currentActionQueue = new List<QuestAction>();
        /// <summary>
        /// Steps that have fired a request and are waiting for their callback. They are matched by
        /// delegate equality, first match wins, so a record carries the quest into a retry.
        /// </summary>
        private List<QuestAction> proccessingActionQueue = new List<QuestAction>();
        /// <summary>
        /// Cleared together with the queue each time auto play is toggled.
        /// </summary>
        private List<string> finishedQuestIds = new List<string>();
        /// <summary>
        /// Account fetched once in the constructor. Planning and steps read its fields directly.
        /// The fleet setup methods also decrement its troopRemain, bsRemain and unitRemain as they
        /// place units.
        /// </summary>
        private UsrGameAccount acc;
        /// <summary>
        /// Amounts that a blocked step needs: TapCreateBuilding, TapBuildShip or TapConfirmResearch
        /// store the full cost here before queuing a Buy step. BuyRes subtracts the current holding
        /// from these to get the shortfall.
        /// </summary>
        private int moneyNeed, res1Need, res2Need, res3Need;
        /// <summary>
        /// Stall detector state. lastAction is the head step seen on the previous Update and
        /// lastIntervalLast is how many Updates in a row it has stayed there.
        /// </summary>
        QuestAction lastAction = null;
        int lastIntervalLast = 0;
        /// <summary>
        /// Written by CheckBattleResult. While false, FinishProgressIfNeeded queues acceleration
        /// for every open progress panel, even when the queue is not empty.
        /// </summary>
        private bool lastBattleWin = true;
        /// <summary>
        /// Set by TapRecommendPlanetForTravel to the first recommended battle planet; travel
        /// repeats until the current planet equals it.
        /// </summary>
        private string targetPlanetId = string.Empty;
        /// <summary>
        /// Chosen by TapFleetSetup and read by SetupMiningFleet, which looks up the stage by this
        /// enum's name. TapFleetSetup must therefore run first in the mining chain.
        /// </summary>
        private FleetType miningFleetType = FleetType.Mining1;
        /// <summary>
        /// Set by the planner before it queues TapBsButtonForAssignCrew and BsChooseCrew; both
        /// steps read it to find the ship and a matching crew.
        /// </summary>
        private UsrShip usrShipToEquipACrew;
        /// <summary>
        /// Written by SuggestBuilding, which BuildFarmIfNeeded passes these two fields into by ref.
        /// OpenSuggestedBuilding reads the position and TapSelectSuggestBuilding reads the type.
        /// </summary>
        private string suggestedPositionId = string.Empty;
        private ThingType suggestType = ThingType.PowerMultiplier;
        #endregion
        #region Initialization Methods
        /// <summary>
        /// Applies any passed Parameters and then caches the account used by every planner and
        /// step.
        /// </summary>
        public AutoPlayVM(VMBundle parameterBundle = null) : base()
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
            acc = Service.GameAccountService.GetUsrGameAccount();
        }
        /// <summary>
        /// Builds a bundle holding fresh Parameters and lets BaseVM construct the view model, which
        /// calls the constructor above with that bundle.
        /// </summary>
        public static AutoPlayVM Create()
        {
            VMBundle bundle = new VMBundle();
            Parameters parameters = new Parameters();
            bundle.Write(parameters);
            return BaseVM.CreateViewModel<AutoPlayVM>(bundle);
        }
        public void UpdateContent(Parameters parameters)
        {
            
        }
        #endregion
        #region Update
        /// <summary>
        /// Order matters. The stall check runs first, so a cleared queue can be replanned in the
        /// same frame. Planning runs before processing, so anything it inserts at index 0 (story,
        /// rewards, claim) is executed in this same Update.
        /// </summary>
        public void Update()
        {
            if (autoPlay)
            {
                EmptyActionQueueIfErrorContinue();
                AssignActionQueue();
                ProcessActionQueue();
            }
        }
        /// <summary>
        /// Clears the whole queue once the same head step has stayed in place for more than ten
        /// counted Updates. An Update is counted only while the main top panel is open and no story
        /// panel is. For example, a new head sets the counter to 1, ten more Updates with that head
        /// bring it to 11, and 11 &gt; 10 clears the queue so planning starts over. While a story
        /// is showing, the counter neither rises nor resets.
        /// </summary>
        private void EmptyActionQueueIfErrorContinue()
        {
            PanelMainTopVM topPanel = VMManager.ResolveSingle<PanelMainTopVM>(e => !e.closed);
            PanelStoryVM storyPanel = VMManager.ResolveSingle<PanelStoryVM>(e => !e.closed);
            if (topPanel != null && storyPanel == null && currentActionQueue.Count() > 0)
            {
                QuestAction firstAction = currentActionQueue.First();
                // Reference comparison: a newly planned step that calls the same method is still a
                // different QuestAction and restarts the count.
                if (lastAction != firstAction)
                {
                    lastAction = firstAction;
                    lastIntervalLast = 1;
                }
                else
                {
                    lastIntervalLast++;
                    if (lastIntervalLast > 10)
                    {
                        currentActionQueue.Clear();
                        lastAction = null;
                        lastIntervalLast = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Flipping in either direction empties the pending queue, so turning auto play back on
        /// always starts from fresh planning. Records in proccessingActionQueue are left as they
        /// are.
        /// </summary>
        public void ToogleAutoPlay()
        {
            autoPlay = !autoPlay;
            currentActionQueue.Clear();
            finishedQuestIds.Clear();
        }
        
        /// <summary>
        /// Runs exactly one step per Update. The step may itself insert new steps at index 0.
        /// Remove then finds qa by reference wherever it now sits, so a step that returns true
        /// after inserting leaves the inserted step as the new head.
        /// </summary>
        private void ProcessActionQueue()
        {
            
            if (currentActionQueue.Count>0)
            {
                QuestAction qa = currentActionQueue.First();
                if(qa.action(qa.quest))
                {
                                    
                    currentActionQueue.Remove(qa);
                }
            }
        }

        /// <summary>
        /// True when a queued step belongs to the given quest, matched by repoId rather than by
        /// object, or when both the argument and a queued quest are null. This prevents a quest
        /// chain from being planned twice while any of its steps remain.
        /// </summary>
        private bool IsOnActionQueue(UsrQuest quest)
        {
            foreach (var action in currentActionQueue)
            {
                if (quest == null && action.quest == null)
                {
                    return true;
                }
                if (action != null && action.quest != null && quest!=null && action.quest.repoId == quest.repoId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Acts at once instead of queuing: it calls Command on every open, built (level 1 or
        /// above) power, ore, dark matter or trading building whose production started at least 30
        /// minutes ago. For example, a start at 10:00 and a local time of 10:31 gives 31 minutes,
        /// so it harvests. The result is true if anything was harvested, which ends this frame's
        /// planning.
        /// </summary>
        private bool AutoHarvesting()
        {
            bool added = false;
            var buildingVMs = VMManager.ResolveMult<AreaVM>(e => !e.closed && e.usrBuilding != null && e.usrBuilding.level >=1 && (e.usrBuilding.thingType == ThingType.DarkMatterMultiplier|| e.usrBuilding.thingType == ThingType.OreMultiplier|| e.usrBuilding.thingType == ThingType.PowerMultiplier||e.usrBuilding.thingType == ThingType.TradingFloor));
            foreach(var buildingVM in buildingVMs)
            {
                // prodStartAt is converted to local time so it can be compared with DateTime.Now.
                if((System.DateTime.Now - Service.TimeService.ToLocalTime(buildingVM.usrBuilding.prodStartAt)).TotalMinutes >=30)
                {
                    buildingVM.Command();
                    added = true;
                }
            }
            return added;
        }
        /// <summary>
        /// Counts started mining stages of the four mining fleet types. Only when that count is
        /// below the quota, and no mining chain is already queued, does it append the map, planet,
        /// fleet, setup and start steps. StartMining ends the chain and serves as its marker.
        /// </summary>
        private bool MiningIfNeeded()
        {
            int count = 0;
            foreach (var kv in acc.stageDict)
            {
                if(kv.Value.started)
                {
                    if(kv.Value.stageType == FleetType.Mining1
                    || kv.Value.stageType == FleetType.Mining2
                    || kv.Value.stageType == FleetType.Mining3
                    || kv.Value.stageType == FleetType.Mining4)
                    {
                        count++;
                    }
                }
            }
            if(count >= Service.FleetService.GetMiningFleetQuota())
            {
                return false;
            }
            else
            {
                if(CheckIfQuestInQueue(StartMining))
                {
                    return false;
                }
                Logging.Append("Start a mining");
                currentActionQueue.Add(new QuestAction(){ action = TapMap, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = TapCurrentPlanetMining, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = TapFleetSetup, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = SetupMiningFleet, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = StartMining, quest = null });
                return true;
            }
        }
        /// <summary>
        /// Plans a smuggling run only when the account's cfgSmugglingId equals string.Empty and no
        /// smuggle chain is queued. The chain is map, current planet, then the smuggle button.
        /// </summary>
        private bool SmuggleIfNeeded()
        {
            if(CheckIfQuestInQueue(TapSmuggle))
            {
                return false;
            }
            if(acc.cfgSmugglingId != string.Empty)
            {
                return false;
            }
            else
            {
                Logging.Append("Start a Smuggling");
                currentActionQueue.Add(new QuestAction(){ action = TapMap, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = TapCurrentPlanetSmuggling, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = TapSmuggle, quest = null });
                return true;
            }
        }
        /// <summary>
        /// Relies on C# delegate equality: two delegates made from the same method on the same
        /// instance compare equal. A chain's final or distinctive step can therefore be used to
        /// detect that the chain is already queued.
        /// </summary>
        private bool CheckIfQuestInQueue(SingleAction singleAction)
        {
            foreach(var action in currentActionQueue)
            {
                if(action.action == singleAction)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True only when the built count equals the cap exactly. Tank, Speeder and Ranger use
        /// their own cap variables. Any other class, Battleship included, falls to the battleship
        /// count and BsCap. Caps missing from acc.vals read as 0, so a yard with 0 built and no cap
        /// counts as full.
        /// </summary>
        private bool IfShipyardFull(CharacterClass shipType)
        {
            int count = 0, cap = 0;
            switch(shipType)
            {
                case CharacterClass.Tank:
                    count = Service.GameAccountService.GetShipsBuilt(shipType);
                    cap = (int)acc.vals.GetValueOrDefault(VarType.CvCap, 0);
                    break;
                case CharacterClass.Speeder:
                    count = Service.GameAccountService.GetShipsBuilt(shipType);
                    cap = (int)acc.vals.GetValueOrDefault(VarType.DsCap, 0);
                    break;
                case CharacterClass.Ranger:
                    count = Service.GameAccountService.GetShipsBuilt(shipType);
                    cap = (int)acc.vals.GetValueOrDefault(VarType.FgCap, 0);
                    break;
                default:
                    count = Service.GameAccountService.GetBsBuilt();
                    cap = (int)acc.vals.GetValueOrDefault(VarType.BsCap, 0);
                    break;
            }
            return count == cap;
        }
        /// <summary>
        /// True when at least one open view model of type T exists.
        /// </summary>
        private bool IfVMExist<T>() where T : BaseVM
        {
            var vMs = VMManager.ResolveMult<T>(e => !e.closed);
            return vMs.Count() > 0;
        }
        /// <summary>
        /// Starts a battle only when all four yards are at their caps, since nothing more can be
        /// produced. The six-step chain ends with CheckBattleResult, which also acts as the
        /// duplicate guard.
        /// </summary>
        private bool BattleIfNeed()
        {
            if(CheckIfQuestInQueue(CheckBattleResult))
            {
                return false;
            }
            if (IfShipyardFull(CharacterClass.Tank) 
                && IfShipyardFull(CharacterClass.Speeder)
                && IfShipyardFull(CharacterClass.Ranger)
                && IfShipyardFull(CharacterClass.Battleship))
            {
                Logging.Append("Start a battle when shipyards are full");
                currentActionQueue.Add(new QuestAction(){ action = TapBattle, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = TapNewStage, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = TapFight, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = SetupOffenseFleet, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = StartBattle, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = CheckBattleResult, quest = null });
                return true;
            }
            return false;
        }
        /// <summary>
        /// Levels are 1-based here: level n reads config entry n-1. It checks each requirement
        /// against the account and returns false at the first unmet one. An empty requirement table
        /// counts as fulfilled.
        /// </summary>
        private bool IsUpgradeReqFullFilled(ThingType suggestType, int level)
        {
            var cfgThing = Service.FarmService.GetCfgThing(suggestType);
            var levelInfo = cfgThing.Level(level - 1);
            bool fullfilled = true;
            foreach(var pair in levelInfo.reqDict)
            {
                fullfilled &= CfgThingLevel.IsRequirementFullfilled(pair.Key, pair.Value, acc);
                if(!fullfilled)
                {
                    return fullfilled;
                }
            }
            return fullfilled;
        }

        /// <summary>
        /// Two phases. First it tries each open, unlocked empty slot. A slot allowing one type
        /// suggests that type; a slot allowing several suggests the type the account owns fewest
        /// of, and ties keep the earlier type because the comparison is strict. For example, counts
        /// 2, 0, 0 pick the second type. A slot whose level-1 requirements fail is skipped. If no
        /// empty slot qualifies, it falls back to upgrading the cheapest eligible building.
        /// </summary>
        private bool SuggestBuilding(ref string positionId, ref ThingType suggestType)
        {
            var unlockedBuilding = VMManager.ResolveMult<AreaVM>(e => !e.closed && e.usrBuilding == null && e.unlocked);
            foreach(var u in unlockedBuilding)
            {
                // positionId is overwritten for every slot examined, so after a failed first phase
                // it holds the last slot tried. The second phase then sets suggestedPositionId
                // only if it finds something.
                positionId = u.initialBuilding.positionId;
                if(u.initialBuilding.thingTypes.Count == 1)
                {
                    suggestType = u.initialBuilding.thingTypes[0];
                    if(IsUpgradeReqFullFilled(suggestType, 1))
                    {
                        return true;
                    }
                }
                else
                {
                    int count = int.MaxValue;
                    for(int i = 0; i < u.initialBuilding.thingTypes.Count(); i++)
                    {
                        int currentCount = Service.GameAccountService.GetBuildingCount(u.initialBuilding.thingTypes[i]);
                        if (currentCount < count)
                        {
                            count = currentCount;
                            suggestType = u.initialBuilding.thingTypes[i];
                        }
                    }
                    
                    if (IsUpgradeReqFullFilled(suggestType, 1))
                    {
                        return true;
                    }
                }
            }
            
            // Upgrade phase: the cost is the sum of money and the three resources for the next
            // level. Only a building cheaper than the current best has its requirements checked.
            // With next-level totals of 500 and 300 and both eligible, the 300 building wins
            // whichever comes first.
            bool added = false;
            int m = int.MaxValue;
            var buildingVMs = VMManager.ResolveMult<AreaVM>(e => !e.closed && e.usrBuilding != null);
            foreach (var buildingVM in buildingVMs)
            {
                if (buildingVM.usrBuilding.levelMaxed)
                {
                    continue;
                }
                var cfgNextLevel = buildingVM.usrBuilding.nextLevel;
                int mn = cfgNextLevel.money + cfgNextLevel.resource1 + cfgNextLevel.resource2 + cfgNextLevel.resource3;
                if (mn < m)
                {
                    if (IsUpgradeReqFullFilled(buildingVM.usrBuilding.thingType, buildingVM.usrBuilding.level + 1))
                    {
                        m = mn;
                        // Writes the field directly rather than the ref parameter.
                        // BuildFarmIfNeeded passes that same field by ref, so both name one
                        // variable.
                        suggestedPositionId = buildingVM.usrBuilding.positionId;
                        suggestType = buildingVM.usrBuilding.thingType;
                        added = true;
                    }
                }
            }
            return added;
        }

        /// <summary>
        /// Side-work building. It yields to a recommended Building quest, which plans its own
        /// chain, and waits while any building is in progress. TapCreateBuilding in the queue means
        /// a building chain is already pending.
        /// </summary>
        private bool BuildFarmIfNeeded()
        {
            if (acc.recommendedQuest != null && acc.recommendedQuest.questType == QuestType.Building)
            {
                return false;
            }
            if (acc.buildingInProgress.Count() > 0)
            {
                return false;
            }
            if(CheckIfQuestInQueue(TapCreateBuilding))
            {
                return false;
            }
            if(SuggestBuilding(ref suggestedPositionId, ref suggestType))
            {
                Logging.Append(string.Format("Start a Building quest: {0} to lv:1", suggestType));
                currentActionQueue.Add(new QuestAction(){ action = TapFarm, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = OpenSuggestedBuilding, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = TapSelectSuggestBuilding, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = TapCreateBuilding, quest = null });
                return true;
            }
            return false;
        }

        /// <summary>
        /// An existing building at the suggested position is upgraded. Otherwise an empty slot with
        /// that position is opened. If neither is found the step stays at the head and retries.
        /// </summary>
        private bool OpenSuggestedBuilding(UsrQuest recommendedQuest)
        {
            var locked = VMManager.ResolveMult<AreaVM>(e => e.usrBuilding != null && e.usrBuilding.positionId == suggestedPositionId);
            if (locked.Count() > 0)
            {
                var areaVM = locked.First();
                areaVM.Upgrade();
                return true; ;
            }

            var building = VMManager.ResolveMult<AreaVM>(e => e.initialBuilding != null && e.initialBuilding.positionId == suggestedPositionId);
            if (building.Count() > 0)
            {
                var areaVM = building.First();
                areaVM.Open();
                return true; ;
            }

            return false;
        }
        /// <summary>
        /// Presses the action on a description panel for the suggested type if one is open. It
        /// returns true either way, so the chain moves on to TapCreateBuilding, which waits for the
        /// create panel.
        /// </summary>
        private bool TapSelectSuggestBuilding(UsrQuest recommendedQuest)
        {
            var buildingDesc = VMManager.ResolveMult<PanelBuildingDescVM>(e => !e.closed && e.buildingType == suggestType);
            if(buildingDesc.Count() > 0)
            {
                buildingDesc.First().Action();
            }
            return true;
        }
        /// <summary>
        /// Plans one ship-building chain for the given class when the account cap exceeds the built
        /// count, no matching yard is busy, and the yard cap also leaves room. For example, a CvCap
        /// of 30 with 20 Tanks built proceeds, unless a CvYard's production status is not Idle.
        /// </summary>
        private bool BuildShipIfNeeded(VarType capType,CharacterClass shipType)
        {
            int cap = (int)acc.vals.GetValueOrDefault(capType, 0);
            int built = Service.GameAccountService.GetShipsBuilt(shipType);
            if(cap > built)
            {
                foreach(var kv in acc.buildingDict)
                {
                    var building = kv.Value;
                    if( (building.thingType == ThingType.CvYard && shipType==CharacterClass.Tank) ||
                        (building.thingType == ThingType.DsYard && shipType == CharacterClass.Speeder) ||
                        (building.thingType == ThingType.FgYard && shipType == CharacterClass.Ranger) ||
                        (building.thingType == ThingType.CvLandYard && shipType == CharacterClass.LandTank) ||
                        (building.thingType == ThingType.DsLandYard && shipType == CharacterClass.LandSpeeder) ||
                        (building.thingType == ThingType.DsLandYard && shipType == CharacterClass.LandRanger) ||
                        (building.thingType == ThingType.BsYard && shipType == CharacterClass.Battleship))
                    {
                        if(building.prodStatus != BuildingStatus.Idle)
                        {
                            return false;
                        }
                    }
                }
                // Second cap check against the per-yard limit. Battleships also need at least one
                // battleship slot unlocked.
                if (shipType == CharacterClass.Battleship)
                {
                    if (Service.GameAccountService.GetShipyardCap(shipType) <= Service.GameAccountService.GetBsBuilt() 
                        || Service.GameAccountService.GetBSUnlocked() == 0)
                    {
                        return false;
                    }
                }
                else
                {
                    if (Service.GameAccountService.GetShipyardCap(shipType) <= Service.GameAccountService.GetShipsBuilt(shipType))
                    {
                        return false;
                    }
                }
                // TapBestShipButton and TapBuildShip close every chain this method queues, so
                // finding either in the queue means a ship build is already pending.
                if (CheckIfQuestInQueue(OpenCvShipyard) 
                    || CheckIfQuestInQueue(OpenCvShipyard)
                    || CheckIfQuestInQueue(OpenCvShipyard)
                    || CheckIfQuestInQueue(OpenCvShipyard)
                    || CheckIfQuestInQueue(TapBestShipButton)
                    || CheckIfQuestInQueue(TapBuildShip))
                {
                    return false;
                }
                Logging.Append(string.Format("Start a Ship building: {0}", shipType));
                // Every chain starts by returning to the farm view, opens the yard for the class,
                // picks a ship button and then builds.
                currentActionQueue.Add(new QuestAction(){ action = TapFarm, quest = null });

                if (shipType == CharacterClass.Tank)
                {
                    currentActionQueue.Add(new QuestAction() { action = OpenCvShipyard, quest = null });
                }
                else if (shipType == CharacterClass.Speeder)
                {
                    currentActionQueue.Add(new QuestAction() { action = OpenDsShipyard, quest = null });
                }
                else if (shipType == CharacterClass.Ranger)
                {
                    currentActionQueue.Add(new QuestAction() { action = OpenFgShipyard, quest = null });
                }
                else if (shipType == CharacterClass.LandTank)
                {
                    currentActionQueue.Add(new QuestAction() { action = OpenCvLandShipyard, quest = null });
                }
                else if (shipType == CharacterClass.LandSpeeder)
                {
                    currentActionQueue.Add(new QuestAction() { action = OpenDsLandShipyard, quest = null });
                }
                else if (shipType == CharacterClass.LandRanger)
                {
                    currentActionQueue.Add(new QuestAction() { action = OpenDsLandShipyard, quest = null });
                }
                else
                {
                    currentActionQueue.Add(new QuestAction() { action = OpenBsShipyard, quest = null });
                }
                currentActionQueue.Add(new QuestAction() { action = TapBestShipButton, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = TapBuildShip, quest = null });
                return true;
            }
            return false;
        }

        /// <summary>
        /// When any ship can star up and no ShipStarUp step is queued, it plans farm, fleet lab,
        /// then ShipStarUp, which picks the ship itself.
        /// </summary>
        private bool StarUpShipIfNeeded()
        {
            if (acc.IsAnyShipCanStarUp())
            {
                if (CheckIfQuestInQueue(ShipStarUp))
                {
                    return false;
                }
                Logging.Append("Star Up a Ship");
                currentActionQueue.Add(new QuestAction(){ action = TapFarm, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = TapBsLab, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = ShipStarUp, quest = null });
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same shape for ship level-ups. TapBsButtonForLevelUp, called with a null quest, opens
        /// the first ship whose canLevelUp is set.
        /// </summary>
        private bool LevelUpShipIfNeeded()
        {
            if (acc.IsAnyShipCanLevelUp())
            {
                if (CheckIfQuestInQueue(TapBsLevelUp))
                {
                    return false;
                }
                Logging.Append("Level Up a Ship");
                currentActionQueue.Add(new QuestAction(){ action = TapFarm, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = TapBsLab, quest = null });
                currentActionQueue.Add(new QuestAction() { action = TapBsButtonForLevelUp, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = TapBsLevelUp, quest = null });
                return true;
            }
            return false;
        }
        /// <summary>
        /// Crew star-up through the training center. CrewStarUp picks the first crew that can star
        /// up.
        /// </summary>
        private bool StarUpCrewIfNeeded()
        {
            if (acc.IsAnyCrewCanStarUp())
            {
                if (CheckIfQuestInQueue(CrewStarUp))
                {
                    return false;
                }
                Logging.Append("Star Up a Crew");
                currentActionQueue.Add(new QuestAction(){ action = TapFarm, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = TapTrainingCenter, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = CrewStarUp, quest = null });
                return true;
            }
            return false;
        }
        /// <summary>
        /// Crew level-up. TapCrewButton, called with a null quest, opens the first crew whose
        /// canLevelUp is set.
        /// </summary>
        private bool LevelUpCrewIfNeeded()
        {
            if (acc.IsAnyCrewCanLevelUp())
            {
                if (CheckIfQuestInQueue(TapCrewLevelUp))
                {
                    return false;
                }
                Logging.Append("Level Up a Crew");
                currentActionQueue.Add(new QuestAction(){ action = TapFarm, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = TapTrainingCenter, quest = null });
                currentActionQueue.Add(new QuestAction() { action = TapCrewButton, quest = null });
                currentActionQueue.Add(new QuestAction(){ action = TapCrewLevelUp, quest = null });
                return true;
            }
            return false;
        }
        /// <summary>
        /// Inserting TapAccelerateByGem and then TapFreeProgress at index 0 leaves the order
        /// TapFreeProgress, TapAccelerateByGem at the head. One pair is inserted for each open
        /// progress panel that shows a free button.
        /// </summary>
        private bool FinishFreeProgressIfNeeded()
        {
            if(CheckIfQuestInQueue(TapAccelerateByGem)
            || CheckIfQuestInQueue(TapFreeProgress)
            || CheckIfQuestInQueue(TapProgress))
            {
                return false;
            }
            bool added = false;
            var progressVMs = VMManager.ResolveMult<PanelProgressVM>(e => !e.closed);
            foreach(var progressVM in progressVMs)
            {
                if(progressVM.showFreeButton)
                {
                    currentActionQueue.Insert(0, new QuestAction(){ action = TapAccelerateByGem, quest = null });
                    currentActionQueue.Insert(0, new QuestAction(){ action = TapFreeProgress, quest = null });
                    added = true;
                }
            }
            return added;
        }
        /// <summary>
        /// count is taken before any insertion. On the optional-quest path this runs only with an
        /// empty queue, so count is 0 and every open progress panel gets a TapProgress,
        /// TapAccelerateByGem pair. On the mandatory path a pair is added only after a lost battle
        /// or when a free button is showing.
        /// </summary>
        private bool FinishProgressIfNeeded()
        {
            if(CheckIfQuestInQueue(TapAccelerateByGem)
            || CheckIfQuestInQueue(TapFreeProgress)
            || CheckIfQuestInQueue(TapProgress))
            {
                return false;
            }
            bool added = false;
            int count = currentActionQueue.Count();
            var progressVMs = VMManager.ResolveMult<PanelProgressVM>(e => !e.closed);
            foreach(var progressVM in progressVMs)
            {
                if(!lastBattleWin
                    || count == 0              
                    || progressVM.showFreeButton)
                {
                    currentActionQueue.Insert(0, new QuestAction(){ action = TapAccelerateByGem, quest = null });
                    currentActionQueue.Insert(0, new QuestAction(){ action = TapProgress, quest = null });
                    added = true;
                }
            }
            return added;
        }
        /// <summary>
        /// Battle readiness needs a battleship stack of at least 1, tested as a class flag, plus at
        /// least one Tank, Speeder or Ranger stack of 10 or more. The else-if chain means each ship
        /// counts toward only the first class it matches.
        /// </summary>
        private bool IsTroopsReadyForBattle()
        {
            bool cv = false;
            bool ds = false;
            bool fg = false;
            bool bs = false;
            foreach(var kv in acc.shipDict)
            {
                if(kv.Value.cfgShip.classType == CharacterClass.Tank && kv.Value.stack >= 10)
                {
                    cv = true;
                }
                else if(kv.Value.cfgShip.classType == CharacterClass.Speeder && kv.Value.stack >= 10)
                {
                    ds = true;
                }
                else if(kv.Value.cfgShip.classType == CharacterClass.Ranger && kv.Value.stack >= 10)
                {
                    fg = true;
                }
                else if((kv.Value.cfgShip.classType & CharacterClass.Battleship) > 0 && kv.Value.stack >= 1)
                {
                    bs = true;
                }
            }
            return bs && (cv || ds || fg);
        }

        /// <summary>
        /// Puts one close step ahead of everything while a VIP level-up popup is open, unless one
        /// is already queued.
        /// </summary>
        private bool CheckVipUpgrade()
        {
            var vipUpVM = VMManager.ResolveMult<PanelVipUpVM>(e => !e.closed);
            if(vipUpVM.Count() > 0 && !CheckIfQuestInQueue(CloseVipUpDialog))
            {
                currentActionQueue.Insert(0, new QuestAction(){ action = CloseVipUpDialog, quest = null });
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fades out and closes every open VIP popup. It returns true even when none is found, so
        /// it never blocks the queue.
        /// </summary>
        private bool CloseVipUpDialog(UsrQuest recommendedQuest)
        {
            var vipUpVM = VMManager.ResolveMult<PanelVipUpVM>(e => !e.closed);
            if(vipUpVM.Count() > 0)
            {
                foreach(var vm in vipUpVM)
                {
                    vm.FadeOutNClose();
                }
                return true;
            }
            return true;
        }
        /// <summary>
        /// Finds the first battleship with no equipment and the first unequipped crew whose class
        /// is Any or matches the ship. On a dictionary, FirstOrDefault with no match yields a
        /// default pair whose Value is null, which skips the ship. The ship found is stored for the
        /// two steps that follow.
        /// </summary>
        private bool AssignACrewIfNeeded()
        {
            if(CheckIfQuestInQueue(BsChooseCrew))
            {
                return false;
            }
            foreach(var kv in acc.shipDict)
            {
                var usrShip = kv.Value;
                if ((usrShip.classType & CharacterClass.Battleship) > 0 && usrShip.equipIdDict.Count == 0)
                {
                    var choosedEquipment = acc.equipmentDict.FirstOrDefault(e => !e.Value.equipped && (e.Value.classType == CharacterClass.Any || usrShip.classType == e.Value.classType )).Value;
                    if(choosedEquipment != null)
                    {
                        usrShipToEquipACrew = usrShip;
                        Logging.Append("Equip a crew:");
                        currentActionQueue.Add(new QuestAction(){ action = TapFarm, quest = null });
                        currentActionQueue.Add(new QuestAction(){ action = TapBsLab, quest = null });
                        currentActionQueue.Add(new QuestAction(){ action = TapBsButtonForAssignCrew, quest = null });
                        currentActionQueue.Add(new QuestAction(){ action = BsChooseCrew, quest = null });
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Plans at most one thing per Update in priority order: story, reward dialog, quest claim,
        /// then side work or mandatory ship building, and finally the recommended quest chain. Each
        /// early return stops lower priorities from adding steps in the same frame.
        /// </summary>
        private void AssignActionQueue()
        {
            PanelStoryVM storyVM = VMManager.ResolveSingle<PanelStoryVM>(e => !e.closed);
            if (storyVM != null)
            {
                // TapStory is pushed to the head unless it is already there, and nothing else is
                // planned while a story is open. TapStory returns false until the story closes, so
                // it stays at the head throughout.
                if (currentActionQueue.Count() == 0 || (currentActionQueue.Count()>0 && currentActionQueue.First().action != TapStory))
                {
                    currentActionQueue.Insert(0, new QuestAction(){ action = TapStory, quest = null });
                    
                }
                return;
            }


            var rewardVM = VMManager.ResolveMult<PanelRewardsVM>(e => !e.closed);
            // Reward popups block the UI. CloseRewardDialog jumps the queue unless one is already
            // queued.
            if (rewardVM.Count() > 0 && !CheckIfQuestInQueue(CloseRewardDialog))
            {
                currentActionQueue.Insert(0, new QuestAction(){ action = CloseRewardDialog, quest = null });
                return;
            }

            // progress of at least 1 marks the quest as ready to claim. The claim is queued only
            // from the main screen, and only once.
            if (acc.recommendedQuest != null && acc.recommendedQuest.progress >= 1)
            {
                PanelMainTopVM topPanel = VMManager.ResolveSingle<PanelMainTopVM>(e => !e.closed);
                if (topPanel != null && !CheckIfQuestInQueue(TapRecommendedQuestClaim))
                {
                    currentActionQueue.Insert(0, new QuestAction(){ action = TapRecommendedQuestClaim, quest = acc.recommendedQuest });
                    return;
                }
            }
            // With no recommended quest, this is planned as for optional quests. For optional
            // quests, side work runs in fixed priority order only when the queue is empty, and at
            // most one item is added per frame.
            if(acc.recommendedQuest == null || !acc.recommendedQuest.mandatory)
            {
                // Side work is planned only from the main screen and only when nothing else is
                // queued, which also keeps different side chains from mixing.
                PanelMainTopVM topPanel = VMManager.ResolveSingle<PanelMainTopVM>(e => !e.closed);
                if(topPanel != null && currentActionQueue.Count() == 0)
                {
                    if(CheckVipUpgrade())
                    {
                        return;
                    }
                    if (AutoHarvesting())
                    {
                        return;
                    }
                    if(FinishFreeProgressIfNeeded())
                    {
                        return;
                    }
                    if(AssignACrewIfNeeded())
                    {
                        return;
                    }
                    if(StarUpShipIfNeeded())
                    {
                        return;
                    }

                    if(LevelUpShipIfNeeded())
                    {
                        return;
                    }
                    if(StarUpCrewIfNeeded())
                    {
                        return;
                    }

                    if(LevelUpCrewIfNeeded())
                    {
                        return;
                    }
                    if(BattleIfNeed())
                    {
                        return;
                    }
                    if(SmuggleIfNeeded())
                    {
                        return;
                    }
                    if (MiningIfNeeded())
                    {
                        return;
                    }
                        
                    if (BuildShipIfNeeded(VarType.CvCap, CharacterClass.Tank))
                    {
                        return;
                    }
                    if (BuildShipIfNeeded(VarType.DsCap, CharacterClass.Speeder))
                    {
                        return;
                    }
                    if (BuildShipIfNeeded(VarType.FgCap, CharacterClass.Ranger))
                    {
                        return;
                    }
                    if (BuildShipIfNeeded(VarType.BsCap, CharacterClass.Battleship))
                    {
                        return;
                    }
                    if(BuildFarmIfNeeded())
                    {
                        return;
                    }
                    if(FinishProgressIfNeeded())
                    {
                        return;
                    }
                }
            }
            else
            {
                // A mandatory quest skips the queue-empty rule. Ship building and progress
                // acceleration are still tried first each frame, each guarded by its own duplicate
                // check, before the quest chain itself.
                if (BuildShipIfNeeded(VarType.CvCap, CharacterClass.Tank))
                {
                    return;
                }
                if (BuildShipIfNeeded(VarType.DsCap, CharacterClass.Speeder))
                {
                    return;
                }
                if (BuildShipIfNeeded(VarType.FgCap, CharacterClass.Ranger))
                {
                    return;
                }
                if (BuildShipIfNeeded(VarType.BsCap, CharacterClass.Battleship))
                {
                    return;
                }
                
                if(FinishProgressIfNeeded())
                {
                    return;
                }
            }
            
            // Quest chains are planned once: IsOnActionQueue matches on the quest's repoId, so a
            // new chain waits until every step of the previous one is gone. Each case also has its
            // own guard steps and prerequisites.
            if(acc.recommendedQuest != null && !IsOnActionQueue(acc.recommendedQuest))
            {
                var cfgThing = RepositoryDao<CfgThing>.Get(acc.recommendedQuest.cfgThingId);

                switch (acc.recommendedQuest.questType)
                {
                    case QuestType.Building:
                        // Only while the achieved count is below req. Building waits for its level
                        // requirements, because TapCreateBuilding cannot succeed without them.
                        if (acc.recommendedQuest.achieved < acc.recommendedQuest.req)
                        {
                            if(CheckIfQuestInQueue(TapCreateBuilding))
                            {
                                break;
                            }
                            if(!IsUpgradeReqFullFilled(cfgThing.thingType, acc.recommendedQuest.level))
                            {
                                break;
                            }
                            Logging.Append(string.Format("Start a Building quest: {0} to lv:{1}", cfgThing.thingType, acc.recommendedQuest.level));
                            currentActionQueue.Add(new QuestAction(){ action = TapFarm, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapRecommendedQuestGo, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = OpenBuilding, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapSelectBuilding, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapCreateBuilding, quest = acc.recommendedQuest });
                            // Mandatory quests also queue a progress tap and acceleration so the
                            // build finishes at once instead of waiting out its timer.
                            if(acc.recommendedQuest.mandatory)
                            {
                                currentActionQueue.Add(new QuestAction(){ action = TapProgress, quest = acc.recommendedQuest });
                                currentActionQueue.Add(new QuestAction(){ action = TapAccelerateByGem, quest = acc.recommendedQuest });
                            }
                        }
                    break;

                    case QuestType.ShipBuilding:
                        if (acc.recommendedQuest.achieved < acc.recommendedQuest.req)
                        {
                            if(CheckIfQuestInQueue(TapBuildShip))
                            {
                                break;
                            }
                            var shipCfgThing = (CfgShip)cfgThing;
                            // Skips when the yard for this ship class is already at its cap, since
                            // TapBuildShip could not start production.
                            if(shipCfgThing != null && Service.GameAccountService.GetShipyardCap(shipCfgThing.classType)
                                <= Service.GameAccountService.GetShipsBuilt(shipCfgThing.classType)
                            )
                            {
                                break;
                            }

                            Logging.Append(string.Format("Start a Ship building quest: {0} count:{1}", cfgThing.repoId, acc.recommendedQuest.req));
                            currentActionQueue.Add(new QuestAction(){ action = TapFarm, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapRecommendedQuestGo, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = OpenShipyard, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapShipButton, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapBuildShip, quest = acc.recommendedQuest });
                            if(acc.recommendedQuest.mandatory)
                            {
                                currentActionQueue.Add(new QuestAction(){ action = TapProgress, quest = acc.recommendedQuest });
                                currentActionQueue.Add(new QuestAction(){ action = TapAccelerateByGem, quest = acc.recommendedQuest });
                            }
                        }
                    break;

                    case QuestType.Mining:
                        if (acc.recommendedQuest.achieved < acc.recommendedQuest.req)
                        {
                            // Unlike MiningIfNeeded's quota check, a mining quest waits while any
                            // mining stage at all is running.
                            bool inMining = false;
                            foreach(var kv in acc.stageDict)
                            {
                                if(kv.Value.started)
                                {
                                    if(kv.Value.stageType == FleetType.Mining1 
                                    || kv.Value.stageType == FleetType.Mining2
                                    || kv.Value.stageType == FleetType.Mining3
                                    || kv.Value.stageType == FleetType.Mining4)
                                    {
                                        inMining = true;
                                    }
                                }
                            }
                            if(inMining)
                            {
                                break;
                            }
                            if(CheckIfQuestInQueue(StartMining))
                            {
                                break;
                            }
                            Logging.Append(string.Format("Start a mining quest: {0}, times:{1}", acc.recommendedQuest.cfgQuestId, acc.recommendedQuest.req));
                            currentActionQueue.Add(new QuestAction(){ action = TapMap, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapCurrentPlanetMining, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapFleetSetup, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = SetupMiningFleet, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = StartMining, quest = acc.recommendedQuest });
                            if(acc.recommendedQuest.mandatory)
                            {
                                currentActionQueue.Add(new QuestAction(){ action = TapProgress, quest = acc.recommendedQuest });
                                currentActionQueue.Add(new QuestAction(){ action = TapAccelerateByGem, quest = acc.recommendedQuest });
                            }
                        }
                    break;

                    case QuestType.ShipStar:
                        // Star-up quests are gated only on whether any ship can star up.
                        // ShipStarUp picks the first eligible battleship, which need not be the
                        // one the quest names.
                        if(acc.IsAnyShipCanStarUp())
                        {
                            if(CheckIfQuestInQueue(ShipStarUp))
                            {
                                break;
                            }
                            Logging.Append(string.Format("Star Up a Ship star:{0}, count:{1}",acc.recommendedQuest.level,acc.recommendedQuest.req));
                            currentActionQueue.Add(new QuestAction(){ action = TapFarm, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapBsLab, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = ShipStarUp, quest = acc.recommendedQuest });                            
                        }
                    break;

                    case QuestType.CrewStar:
                        if(acc.IsAnyCrewCanStarUp())
                        {
                            if(CheckIfQuestInQueue(CrewStarUp))
                            {
                                break;
                            }
                            Logging.Append(string.Format("Star Up a crew star:{0}, count:{1}",acc.recommendedQuest.level,acc.recommendedQuest.req));
                            currentActionQueue.Add(new QuestAction(){ action = TapFarm, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapTrainingCenter, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = CrewStarUp, quest = acc.recommendedQuest });                            
                        }
                    break;

                    case QuestType.EquipACrew:
                        // The quest's cfgThingId selects the ship from shipDict, and BsChooseCrew
                        // later finds a crew for that ship.
                        if (acc.recommendedQuest.achieved < acc.recommendedQuest.req)
                        {
                            if(CheckIfQuestInQueue(BsChooseCrew))
                            {
                                break;
                            }
                            usrShipToEquipACrew = acc.shipDict[acc.recommendedQuest.cfgThingId];
                            Logging.Append(string.Format("Equip a crew:{0}", acc.recommendedQuest.cfgThingId));
                            currentActionQueue.Add(new QuestAction(){ action = TapFarm, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapBsLab, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapBsButtonForAssignCrew, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = BsChooseCrew, quest = acc.recommendedQuest });                            
                        }
                    break;
                    
                    case QuestType.Battle:
                        // Battle quests run only when mandatory and when IsTroopsReadyForBattle
                        // finds a battleship plus one full stack of regular ships.
                        if (acc.recommendedQuest.mandatory && acc.recommendedQuest.achieved < acc.recommendedQuest.req)
                        {
                            if(CheckIfQuestInQueue(CheckBattleResult))
                            {
                                break;
                            }
                            if(!IsTroopsReadyForBattle())
                            {
                                break;
                            }
                            
                            Logging.Append(string.Format("Start a battle quest: {0}, times:{1}", acc.recommendedQuest.cfgQuestId, acc.recommendedQuest.req));
                            currentActionQueue.Add(new QuestAction(){ action = TapBattle, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapNewStage, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapFight, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = SetupOffenseFleet, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = StartBattle, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = CheckBattleResult, quest = acc.recommendedQuest });
                        }
                    break;

                    case QuestType.ShipLevel:
                        // Level-up quests run only when the named ship (or, below, the named crew)
                        // exists and reports canLevelUp.
                        if (acc.shipDict.ContainsKey(acc.recommendedQuest.cfgThingId) && acc.shipDict[acc.recommendedQuest.cfgThingId].canLevelUp)
                        {
                            if(CheckIfQuestInQueue(TapBsLevelUp))
                            {
                                break;
                            }
                            Logging.Append(string.Format("Level Up a Ship:{0}, level:{1}", acc.recommendedQuest.cfgThingId, acc.recommendedQuest.level));
                            currentActionQueue.Add(new QuestAction(){ action = TapFarm, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapBsLab, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction() { action = TapBsButtonForLevelUp, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapBsLevelUp, quest = acc.recommendedQuest });                            
                        }
                    break;

                    case QuestType.CrewLevel:
                        if (acc.equipmentDict.ContainsKey(acc.recommendedQuest.cfgThingId) && acc.equipmentDict[acc.recommendedQuest.cfgThingId].canLevelUp)
                        {
                            if(CheckIfQuestInQueue(TapCrewLevelUp))
                            {
                                break;
                            }
                            Logging.Append(string.Format("Level Up a Crew:{0}, level:{1}", acc.recommendedQuest.cfgThingId, acc.recommendedQuest.level));
                            currentActionQueue.Add(new QuestAction() { action = TapFarm, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction() { action = TapTrainingCenter, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction() { action = TapCrewButton, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapCrewLevelUp, quest = acc.recommendedQuest });                            
                        }
                    break;

                    case QuestType.Tech:
                        // Research starts only when the quest has not started, no research is
                        // running, and the tech's level requirements are met. The chain goes
                        // through lab, category, tree node, detail and confirmation.
                        if (!acc.recommendedQuest.started)
                        {
                            if(acc.researchInProgress.Count() > 0)
                            {
                                break;
                            }
                            if(CheckIfQuestInQueue(TapConfirmResearch))
                            {
                                break;
                            }
                            if(!IsUpgradeReqFullFilled(cfgThing.thingType, acc.recommendedQuest.level))
                            {
                                break;
                            }
                            Logging.Append(string.Format("Start a Request quest: {0} to lv:{1}", cfgThing.thingType, acc.recommendedQuest.level));
                            currentActionQueue.Add(new QuestAction(){ action = TapFarm, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapRecommendedQuestGo, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = OpenReseach, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapResearchCategory, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapResearchTree, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapResearch, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapConfirmResearch, quest = acc.recommendedQuest });
                            if(acc.recommendedQuest.mandatory)
                            {
                                currentActionQueue.Add(new QuestAction(){ action = TapProgress, quest = acc.recommendedQuest });
                                currentActionQueue.Add(new QuestAction(){ action = TapAccelerateByGem, quest = acc.recommendedQuest });
                            }
                        }
                    break;

                    case QuestType.Smuggling:
                        if (acc.recommendedQuest.achieved < acc.recommendedQuest.req)
                        {
                            // As in SmuggleIfNeeded, a run is planned only while cfgSmugglingId
                            // equals string.Empty.
                            if(acc.cfgSmugglingId != string.Empty)
                            {
                                break;
                            }
                            if(CheckIfQuestInQueue(TapSmuggle))
                            {
                                break;
                            }
                            Logging.Append(string.Format("Start a Smuggling quest: {0}, times:{1}", acc.recommendedQuest.cfgQuestId, acc.recommendedQuest.req));
                            currentActionQueue.Add(new QuestAction(){ action = TapMap, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapCurrentPlanetSmuggling, quest = acc.recommendedQuest });
                            currentActionQueue.Add(new QuestAction(){ action = TapSmuggle, quest = acc.recommendedQuest });
                            if(acc.recommendedQuest.mandatory)
                            {
                                currentActionQueue.Add(new QuestAction(){ action = TapProgress, quest = acc.recommendedQuest });
                                currentActionQueue.Add(new QuestAction(){ action = TapAccelerateByGem, quest = acc.recommendedQuest });
                            }
                        }
                    break;
                }
            }
        }

        /// <summary>
        /// ToArray materializes the open view models before any is closed, so closing cannot change
        /// the collection being looped over.
        /// </summary>
        public void CloseVM<T>() where T : BaseVM
        {
            var vms = VMManager.ResolveMult<T>(e => !e.closed).ToArray();
            foreach (var vm in vms)
            {
                if (vm != null)
                {
                    vm.Close();
                }
            }
        }
        /// <summary>
        /// Speeds up the first open progress panel with a free button, if any. It always returns
        /// true, so a missing panel does not block the queue.
        /// </summary>
        private bool TapFreeProgress(UsrQuest recommendedQuest)
        {
            var resultVM = VMManager.ResolveMult<PanelProgressVM>(e => !e.closed && e.showFreeButton);
            if (resultVM.Count() > 0)
            {
                resultVM.First().Speedup();
            }
            return true;
        }
        /// <summary>
        /// Picks the progress panel to speed up. A null quest takes the first open one. A quest
        /// matches a panel id: "Building" or "Producing" plus the yard or building position, a
        /// "Mining" prefix, "Research" plus cfgThingId, or "Smuggling". Every path returns true, so
        /// a panel that is not found simply lets the queue move on to TapAccelerateByGem.
        /// </summary>
        private bool TapProgress(UsrQuest recommendedQuest)
        {
            if(recommendedQuest == null)
            {
                var resultVM = VMManager.ResolveMult<PanelProgressVM>(e => !e.closed);
                if (resultVM.Count() > 0)
                {
                    resultVM.First().Speedup();
                }
                return true;
            }
            if (recommendedQuest.questType == QuestType.Building)
            {
                var usrBuildings = acc.GetBuildings(recommendedQuest.cfgThingId);
                foreach(var usrBuilding in usrBuildings)
                {
                    var resultVM = VMManager.ResolveMult<PanelProgressVM>(e => !e.closed && e.id == "Building" + usrBuilding.positionId);
                    if (resultVM.Count() > 0)
                    {
                        var cfgThing = RepositoryDao<CfgThing>.Get(recommendedQuest.cfgThingId);
                        Logging.Append(string.Format("Accelerate a Building quest: {0} to lv:{1}", cfgThing.thingType, recommendedQuest.level));
                        resultVM.First().Speedup();
                        return true;
                    }
                }
            }
            else if (recommendedQuest.questType == QuestType.ShipBuilding)
            {
                
                // A ship quest is matched by yard: every building of the yard type for the ship's
                // class is tried, and the first with an open "Producing" panel is sped up.
                var thingType = GetShipyard(recommendedQuest.cfgThingId);
                var usrBuildings = acc.buildingDict.Values.ToList();
                foreach(var usrBuilding in usrBuildings)
                {
                    if(usrBuilding.thingType == thingType)
                    {
                        var resultVM = VMManager.ResolveMult<PanelProgressVM>(e=>!e.closed && e.id == "Producing" + usrBuilding.positionId);
                        if (resultVM.Count() > 0)
                        {
                            var cfgThing = RepositoryDao<CfgThing>.Get(recommendedQuest.cfgThingId);
                            Logging.Append(string.Format("Accelerate a Building quest: {0} to lv:{1}", cfgThing.thingType, recommendedQuest.level));
                            resultVM.First().Speedup();
                            return true;
                        }
                    }
                }
            }
            else if(recommendedQuest.questType == QuestType.Mining)
            {
                var resultVM = VMManager.ResolveMult<PanelProgressVM>(e => !e.closed && e.id.StartsWith("Mining"));
                if(resultVM.Count() > 0)
                {
                    Logging.Append(string.Format("Accelerate a Mining quest: {0} to req:{1}", recommendedQuest.cfgQuestId, recommendedQuest.req));
                    resultVM.First().Speedup();
                    return true;
                }
            }
            else if(recommendedQuest.questType == QuestType.Tech)
            {
                var resultVM = VMManager.ResolveMult<PanelProgressVM>(e => !e.closed && e.id == "Research" + recommendedQuest.cfgThingId);
                if(resultVM.Count() > 0)
                {
                    var cfgThing = RepositoryDao<CfgThing>.Get(recommendedQuest.cfgThingId);
                    Logging.Append(string.Format("Accelerate a Building quest: {0} to lv:{1}", cfgThing.thingType, recommendedQuest.level));
                    resultVM.First().Speedup();
                    return true;
                }
            }
            else if(recommendedQuest.questType == QuestType.Smuggling)
            {
                var resultVM = VMManager.ResolveMult<PanelProgressVM>(e => !e.closed && e.id == "Smuggling");
                if(resultVM.Count() > 0)
                {
                    if(recommendedQuest!=null)
                    {
                        Logging.Append(string.Format("Accelerate a Smuggling quest: {0} to req:{1}", recommendedQuest.cfgQuestId, recommendedQuest.req));
                    }
                    else
                    {
                        Logging.Append("Accelerate a Smuggling");
                    }
                    resultVM.First().Speedup();
                    return true;
                }
            }
            return true;
        }

                


        /// <summary>
        /// Finishes an open acceleration panel. The remaining minutes times 60 gives seconds. The
        /// first owned item in repoId order whose speedUp covers them is used; for example, 5
        /// minutes needs 300 s, so items of 300 and 3600 qualify and a 60 s item does not. Failing
        /// that, it pays gems when the price is affordable. Otherwise TapShop is inserted and this
        /// step returns true, so the shop step becomes the head.
        /// </summary>
        private bool TapAccelerateByGem(UsrQuest recommendedQuest)
        {
            var resultVM = VMManager.ResolveMult<PanelAccelerateVM>(e => !e.closed);
            if (resultVM.Count() > 0)
            {
                double secondsRemain = resultVM.First().minuteToFinishCallback() * 60;
                var availableConsumables = VMManager.ResolveMult<AccelerateRowVM>(e => !e.closed && e.speedUp >= secondsRemain && e.stack > 0).OrderBy(e=>e.cfgConsumable.repoId);
                if (availableConsumables.Count() > 0)
                {
                    availableConsumables.First().Use();
                    if (recommendedQuest != null)
                    {
                        Logging.Append(string.Format("Accelerate of a quest: {0}, consumable:{1}", recommendedQuest.cfgQuestId, availableConsumables.First().cfgConsumable.repoId));
                    }
                    else
                    {
                        Logging.Append(string.Format("Accelerate of a progress consumable:{0}", availableConsumables.First().cfgConsumable.repoId));
                    }
                    // Logged as pending so FinishProgressCallback can clear it. That callback
                    // never retries.
                    AsyncActionStart(recommendedQuest, TapAccelerateByGem);
                    return true;
                }
                else if (resultVM.First().gem <= acc.gemCount)
                {
                    if (recommendedQuest != null)
                    {
                        Logging.Append(string.Format("Accelerate of a quest: {0}, by gem :{1}", recommendedQuest.cfgQuestId, resultVM.First().gem));
                    }
                    else
                    {
                        Logging.Append(string.Format("Accelerate of a progress by gem :{0}", resultVM.First().gem));
                    }
                    resultVM.First().FinishProgress();
                    AsyncActionStart(recommendedQuest, TapAccelerateByGem);
                    return true;
                }
                else
                {
                    currentActionQueue.Insert(0, new QuestAction(){ action = TapShop, quest = recommendedQuest });
                    return true;
                }
            }
            else
            {
                // With no acceleration panel open, any leftover panels of that type are closed and
                // the step counts as done.
                this.CloseVM<PanelAccelerateVM>();
                return true;
            }
        }

        /// <summary>
        /// Opens the shop from the main screen and puts TapBuyGem in front. Returning true removes
        /// TapShop, which leaves TapBuyGem at the head. Without the main screen it returns false
        /// and waits.
        /// </summary>
        private bool TapShop(UsrQuest recommendedQuest)
        {
            PanelMainTopVM mainTopVM = VMManager.ResolveSingle<PanelMainTopVM>(e => !e.closed);
            if(mainTopVM != null)
            {
                mainTopVM.Shop();
                currentActionQueue.Insert(0, new QuestAction(){ action = TapBuyGem, quest = recommendedQuest });
                return true;
            }
            return false;
        }

        private bool TapBuyGem(UsrQuest recommendedQuest)
        {
            // Only packages granting at least 3600 gems are considered, highest repoId first. With
            // none visible the step returns false and retries next frame.
            var availableIaps = VMManager.ResolveMult<IapPackageVM>(e => !e.closed && e.cfgIapPackage.gemCount >= 3600).OrderByDescending(e=>e.cfgIapPackage.repoId);
            if(availableIaps.Count() > 0)
            {
                Logging.Append(string.Format("Buy gem :{0}", availableIaps.First().gem));
                availableIaps.First().Buy();
                AsyncActionStart(recommendedQuest, TapBuyGem);
                return true;
            }
            return false;
        }


        /// <summary>
        /// On success, inserting CloseShop and then CloseRewardDialog at index 0 makes the reward
        /// dialog close first and the shop second.
        /// </summary>
        public void BuyGemCallback(bool status)
        {
            ProcessCallback(status, TapBuyGem);
            if (autoPlay && status)
            {
                currentActionQueue.Insert(0, new QuestAction(){ action = CloseShop, quest = null });
                currentActionQueue.Insert(0, new QuestAction(){ action = CloseRewardDialog, quest = null });
            }
        }

        private bool CloseShop(UsrQuest recommendedQuest)
        {
            this.CloseVM<PanelIapVM>();
            return true;
        }

        /// <summary>
        /// Presses OK on every open reward view, which requires each to be a PanelRewardsView. It
        /// returns true even when none is open.
        /// </summary>
        private bool CloseRewardDialog(UsrQuest recommendedQuest)
        {
            var rewardVM = VMManager.ResolveMult<PanelRewardsVM>(e => !e.closed);
            if (rewardVM.Count() > 0)
            {
                foreach(var rvm in rewardVM)
                {
                    (rvm.view as PanelRewardsView).OK();
                }
                return true;
            }
            return true;
        }
        /// <summary>
        /// The log reads the account's current recommended quest, while the pending record keeps
        /// the quest passed in. ClaimRewardCallback does not retry on failure.
        /// </summary>
        private bool TapRecommendedQuestClaim(UsrQuest recommendedQuest)
        {
            var resultVM = VMManager.ResolveSingle<RecommendedQuestVM>(e => !e.closed);
            if (resultVM != null)
            {
                Logging.Append(string.Format("Claim reaward of a quest: {0}", acc.recommendedQuest.cfgQuestId));
                resultVM.Claim();
                AsyncActionStart(recommendedQuest, TapRecommendedQuestClaim);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Presses Go on the recommended quest widget, which moves the UI toward the quest's
        /// target; the steps after it look for the panels that opens.
        /// </summary>
        private bool TapRecommendedQuestGo(UsrQuest recommendedQuest)
        {
            var resultVM = VMManager.ResolveSingle<RecommendedQuestVM>(e => !e.closed);
            if (resultVM != null)
            {
                resultVM.Go();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Prefers upgrading: among built, unlocked buildings of the quest's type below the quest
        /// level, the highest level is upgraded. For example, levels 2 and 4 with a quest level of
        /// 5 upgrade the level-4 building. Failing that, it opens an unlocked empty slot that
        /// accepts the type.
        /// </summary>
        private bool OpenBuilding(UsrQuest recommendedQuest)
        {
            var cfgThing = Service.FarmService.GetCfgThing(recommendedQuest.cfgThingId);
            var locked = VMManager.ResolveMult<AreaVM>(e => e.usrBuilding != null && e.usrBuilding.thingType == cfgThing.thingType && e.unlocked && e.usrBuilding.level < recommendedQuest.level).OrderByDescending(e=>e.usrBuilding.level);
            if (locked.Count() > 0)
            {
                var areaVM = locked.First();
                areaVM.Upgrade();
                return true;
            }

            var building = VMManager.ResolveMult<AreaVM>(e => e.usrBuilding == null && e.initialBuilding.thingTypes.Contains(cfgThing.thingType) && e.unlocked);
            if (building.Count() > 0)
            {
                var areaVM = building.First();
                areaVM.Open();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Advances the story one page per Update and returns false while the story is open, so
        /// TapStory stays at the head. It returns true only once the panel is gone.
        /// </summary>
        private bool TapStory(UsrQuest recommendedQuest)
        {
            PanelStoryVM storyVM = VMManager.ResolveSingle<PanelStoryVM>(e => !e.closed);
            if (storyVM != null)
            {
                storyVM.Next();
                return false;
            }
            return true;
        }

        /// <summary>
        /// TapStory never logs a pending record. A failed status therefore makes PopAsyncAction
        /// create a fresh TapStory step with a null quest, which is inserted at the head.
        /// </summary>
        public void UpdateStoryCallback(bool status)
        {
            ProcessCallback(status,TapStory);
        }

        /// <summary>
        /// Presses the action on the description panel for the quest's building type. It returns
        /// true even if the panel is not open, letting the chain proceed to TapCreateBuilding.
        /// </summary>
        private bool TapSelectBuilding(UsrQuest recommendedQuest)
        {
            var cfgThing = RepositoryDao<CfgThing>.Get(recommendedQuest.cfgThingId);
            var vm = VMManager.ResolveSingle<PanelBuildingDescVM>(e => !e.closed && e.buildingType == cfgThing.thingType);
            if (vm != null)
            {
                vm.Action();
            }
            return true;
        }

        /// <summary>
        /// Checks costs in a fixed order: money, then the three resources. At the first shortfall
        /// it records the full cost, opens that requirement row, inserts the matching Buy step
        /// ahead and returns false. TapCreateBuilding therefore stays just behind the purchase and
        /// is retried once it finishes. A missing or locked panel also returns false.
        /// </summary>
        private bool TapCreateBuilding(UsrQuest recommendedQuest)
        {
            var vm = VMManager.ResolveSingle<PanelCreateBldgVM>(e => !e.closed);
            if (vm!=null && vm.unlocked)
            {
                if (acc.money < vm.cfgNextLevel.money)
                {
                    moneyNeed = vm.cfgNextLevel.money;
                    var consumables = VMManager.ResolveMult<RequirementRowVM>(e => !e.closed && e.thingType == ThingType.Money);
                    if(consumables.Count() > 0)
                    {
                        consumables.First().Go();
                        currentActionQueue.Insert(0, new QuestAction(){ action = BuyMoney, quest = null });
                    }
                    
                    return false;
                }
                else if (acc.resource1 < vm.cfgNextLevel.resource1)
                {
                    res1Need = vm.cfgNextLevel.resource1;
                    var consumables = VMManager.ResolveMult<RequirementRowVM>(e => !e.closed && e.thingType == ThingType.Resource1);
                    if(consumables.Count() > 0)
                    {
                        consumables.First().Go();
                        currentActionQueue.Insert(0, new QuestAction(){ action = BuyRes1, quest = null });
                    }
                    
                    return false;
                }
                else if (acc.resource2 < vm.cfgNextLevel.resource2)
                {
                    res2Need = vm.cfgNextLevel.resource2;
                    var consumables = VMManager.ResolveMult<RequirementRowVM>(e => !e.closed && e.thingType == ThingType.Resource2);
                    if(consumables.Count() > 0)
                    {
                        consumables.First().Go();
                        currentActionQueue.Insert(0, new QuestAction(){ action = BuyRes2, quest = null });
                    }
                    
                    return false;
                }
                else if (acc.resource3 < vm.cfgNextLevel.resource3)
                {
                    res3Need = vm.cfgNextLevel.resource3;
                    var consumables = VMManager.ResolveMult<RequirementRowVM>(e => !e.closed && e.thingType == ThingType.Resource3);
                    if(consumables.Count() > 0)
                    {
                        consumables.First().Go();
                        currentActionQueue.Insert(0,new QuestAction() { action = BuyRes3, quest=null });
                    }
                    
                    return false;
                }
                else
                {
                    vm.Build();
                    // Build counts as sent only if no message box opened. If one did, the step
                    // returns false and retries, and the next ProcessCallback or retry handles the
                    // message.
                    if (VMManager.ResolveMult<MessageVM>(e => !e.closed).Count() == 0)
                    {
                        AsyncActionStart(recommendedQuest, TapCreateBuilding);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Shared handling for every request callback, ignored while auto play is off. A message
        /// mentioning "gems" queues TapShop, and all message boxes are closed. On failure the
        /// pending record, or a new null-quest step, is reinserted at the head. Inserted after
        /// TapShop, the retry runs before the shop visit. With retryIfFailed false, a failure
        /// neither requeues nor removes the record.
        /// </summary>
        private void ProcessCallback(bool status, SingleAction singleAction, bool retryIfFailed = true)
        {
            if (autoPlay)
            {
                IEnumerable<MessageVM> msgVM = VMManager.ResolveMult<MessageVM>(e => !e.closed);
                if (msgVM.Count() > 0 && msgVM.First().message.Contains("gems"))
                {
                    currentActionQueue.Insert(0, new QuestAction(){ action = TapShop, quest = null });
                }
                this.CloseVM<MessageVM>();
                if (!status)
                {
                    if (retryIfFailed)
                    {
                        var qa = PopAsyncAction(singleAction);
                        currentActionQueue.Insert(0, qa);
                    }
                }
                else
                {
                    AsyncActionFinished(singleAction);
                }
            }
        }

        /// <summary>
        /// Records that singleAction has sent a request, together with its quest, so the callback
        /// can find it by delegate.
        /// </summary>
        private void AsyncActionStart(UsrQuest recommendedQuest, SingleAction singleAction)
        {
            proccessingActionQueue.Add(new QuestAction(){ action = singleAction, quest = recommendedQuest });
        }

        public void CreateBuildingCallback(bool status)
        {
            ProcessCallback(status, TapCreateBuilding);

        }
        /// <summary>
        /// Acceleration is never retried. On success or failure while auto play is on,
        /// CloseRewardDialog goes to the head to clear any reward popup the finish produced.
        /// </summary>
        public void FinishProgressCallback(bool status)
        {
            ProcessCallback(status, TapAccelerateByGem, false);
            if (autoPlay)
            {
                currentActionQueue.Insert(0, new QuestAction(){ action = CloseRewardDialog, quest = null });
            }
        }
        /// <summary>
        /// Takes out the earliest pending record for this delegate. When none exists it returns a
        /// new step with a null quest, so a retry always has something to insert.
        /// </summary>
        private QuestAction PopAsyncAction(SingleAction action)
        {
            QuestAction retVal = null;
            int index = -1;
            for (int i = 0; i < proccessingActionQueue.Count; i++)
            {
                if (proccessingActionQueue[i].action == action)
                {
                    retVal = proccessingActionQueue[i];
                    index = i;
                    break;
                }
            }
            if (retVal != null)
            {
                proccessingActionQueue.RemoveAt(index);
            }
            else
            {
                retVal = new QuestAction(){ action = action, quest = null };
            }
            return retVal;
        }
        /// <summary>
        /// Removes only the earliest matching record. If a step was logged twice, one record stays
        /// behind.
        /// </summary>
        private void AsyncActionFinished(SingleAction action)
        {
            int index = -1;
            for (int i = 0; i < proccessingActionQueue.Count; i++)
            {
                if (proccessingActionQueue[i].action == action)
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                proccessingActionQueue.RemoveAt(index);
            }
        }
        public void ClaimRewardCallback(bool status)
        {
            ProcessCallback(status, TapRecommendedQuestClaim, false);
        }
        /// <summary>
        /// Maps the ship's class to its yard type. Classes not listed, Battleship among them, map
        /// to BsYard.
        /// </summary>
        private ThingType GetShipyard(string cfgThingId)
        {
            var cfgShip = Service.ShipService.GetCfgShip(cfgThingId);
            var thingType = ThingType.BsYard;
            if (cfgShip.classType == CharacterClass.Tank)
            {
                thingType = ThingType.CvYard;
            }
            else if (cfgShip.classType == CharacterClass.Speeder)
            {
                thingType = ThingType.DsYard;
            }
            else if (cfgShip.classType == CharacterClass.Ranger)
            {
                thingType = ThingType.FgYard;
            }
            else if (cfgShip.classType == CharacterClass.LandTank)
            {
                thingType =  ThingType.CvLandYard;
            }
            else if (cfgShip.classType == CharacterClass.LandSpeeder)
            {
                thingType = ThingType.DsLandYard;
            }
            else if (cfgShip.classType == CharacterClass.LandRanger)
            {
                thingType = ThingType.FgLandYard;
            }
            return thingType;
        }

        /// <summary>
        /// Build() on the yard's area view model is what opens its ship production panel. The quest
        /// overload derives the yard from the ship class; the next takes the yard type directly.
        /// </summary>
        private bool OpenShipyard(UsrQuest recommendedQuest)
        {
            var thingType = GetShipyard(recommendedQuest.cfgThingId);
            var shipyard = VMManager.ResolveMult<AreaVM>(e => !e.closed && e.usrBuilding != null && e.usrBuilding.thingType == thingType);
            if (shipyard.Count() > 0)
            {
                var areaVM = shipyard.First();
                areaVM.Build();
                return true;
            }

            return false;
        }
        private bool OpenShipyard(ThingType thingType)
        {
            var shipyard = VMManager.ResolveMult<AreaVM>(e => !e.closed && e.usrBuilding != null && e.usrBuilding.thingType == thingType);
            if (shipyard.Count() > 0)
            {
                var areaVM = shipyard.First();
                areaVM.Build();
                return true;
            }
            return false;
        }
        /// <summary>
        /// One wrapper per yard type gives each a distinct delegate, so each can be queued as a
        /// step.
        /// </summary>
        private bool OpenCvShipyard(UsrQuest recommendedQuest)
        {
            return OpenShipyard(ThingType.CvYard);
        }
        private bool OpenDsShipyard(UsrQuest recommendedQuest)
        {
            return OpenShipyard(ThingType.DsYard);
        }
        private bool OpenFgShipyard(UsrQuest recommendedQuest)
        {
            return OpenShipyard(ThingType.FgYard);
        }
        private bool OpenCvLandShipyard(UsrQuest recommendedQuest)
        {
            return OpenShipyard(ThingType.CvLandYard);
        }
        private bool OpenDsLandShipyard(UsrQuest recommendedQuest)
        {
            return OpenShipyard(ThingType.DsLandYard);
        }
        private bool OpenFgLandShipyard(UsrQuest recommendedQuest)
        {
            return OpenShipyard(ThingType.FgLandYard);
        }
        private bool OpenBsShipyard(UsrQuest recommendedQuest)
        {
            return OpenShipyard(ThingType.BsYard);
        }
        /// <summary>
        /// Buttons are tried in descending repoId order. The first regular ship button builds at
        /// once. A battleship button builds if the ship is not yet owned or has fewer built than
        /// the per-yard share. Otherwise the owned battleship with the smallest stack is kept as a
        /// fallback.
        /// </summary>
        private bool TapBestShipButton(UsrQuest recommendedQuest)
        {
            var buttons = VMManager.ResolveMult<CreateTroopButtonVM>(e => !e.closed && e.cfgShip != null && !e.lockedTroop).OrderByDescending(f=>f.cfgShip.repoId);

            if(buttons.Count() >0 )
            {
                int BsCap = (int)acc.vals.GetValueOrDefault(VarType.BsCap, 0);
                int BsUnlocked = Service.GameAccountService.GetBSUnlocked();
                if(BsUnlocked ==0)
                {
                    BsUnlocked =1;
                }
                // Integer division runs before CeilToInt. With a BsCap of 10 and 3 slots unlocked,
                // 10 / 3 gives 3, so the share is 3. Zero unlocked slots count as 1.
                int BsCapPerShipyard = Mathf.CeilToInt(BsCap / BsUnlocked);
                CreateTroopButtonVM lastBsButton = null;
                foreach(var button in buttons)
                {
                    if((button.cfgShip.classType & CharacterClass.Battleship) > 0)
                    {
                        int BsBuilt = Service.GameAccountService.GetBsBuilt(button.cfgShip.repoId);
                        if(button.usrShip == null || BsBuilt < BsCapPerShipyard) 
                        {
                            button.CreateTroop();
                            return true;
                        }
                        else
                        {
                            if(lastBsButton == null || lastBsButton.usrShip.stack > button.usrShip.stack)
                            {
                                lastBsButton = button;
                            }
                        }
                    }
                    else
                    {
                        button.CreateTroop();
                        return true;
                    }
                }
                if(lastBsButton != null)
                {
                    lastBsButton.CreateTroop();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Selects the button whose ship repoId equals the quest's cfgThingId, and returns false
        /// until that button is visible.
        /// </summary>
        private bool TapShipButton(UsrQuest recommendedQuest)
        {
            var buttons = VMManager.ResolveMult<CreateTroopButtonVM>(e => !e.closed && e.cfgShip != null && e.cfgShip.repoId == recommendedQuest.cfgThingId );

            if(buttons.Count() >0 )
            {
                var button = buttons.First();
                button.CreateTroop();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Waits (returns false) until the create panel is open. A yard that is already producing
        /// closes the panel and counts as done. For a battleship the amount is set to the per-yard
        /// share minus the number built, at least 1. For example, a cap of 12 over 4 slots gives 3;
        /// with 1 built it asks for 2, and with 5 built it asks for 1. Once the panel reports ready
        /// it builds and logs the request.
        /// </summary>
        private bool TapBuildShip(UsrQuest recommendedQuest)
        {
            var vm = VMManager.ResolveSingle<PanelCreateTroopVM>(e => !e.closed);
            if (vm != null)
            {
                if(vm.usrBuilding.prodStatus != BuildingStatus.Idle)
                {
                    this.CloseVM<PanelCreateTroopVM>();
                    return true;
                }
                var cfgShip = RepositoryDao<CfgShip>.Get(vm.cfgShipIdSelected) as CfgShip;
                if((cfgShip.classType & CharacterClass.Battleship) > 0)
                {
                    int BsCap = (int)acc.vals.GetValueOrDefault(VarType.BsCap, 0);
                    int remainBsCap = Mathf.Max(1, Mathf.CeilToInt(BsCap / Service.GameAccountService.GetBSUnlocked()) - Service.GameAccountService.GetBsBuilt(cfgShip.repoId));
                    vm.SetVal(remainBsCap);
                }
                if (vm.ReadyToBuild())
                {
                    if (recommendedQuest != null)
                    {
                        Logging.Append(string.Format("Build ship quest: {0}", recommendedQuest.cfgQuestId));
                    }
                    else
                    {
                        Logging.Append(string.Format("Build ship {0} x {1}",cfgShip.name, vm.val));
                    }
                    vm.Build();
                    AsyncActionStart(recommendedQuest, TapBuildShip);
                    return true;
                }
                // Shortfalls are handled only when no consumable panel is open, so one purchase
                // runs at a time. Each branch opens the add-resource flow, queues the matching Buy
                // step and returns false to come back here afterwards.
                if(!IfVMExist<PanelUseConsumableVM>())
                {
                    if (acc.money < vm.iMoney)
                    {
                        moneyNeed = vm.iMoney;
                        vm.AddMoney();
                        currentActionQueue.Insert(0, new QuestAction(){ action = BuyMoney, quest = null });
                        return false;
                    }
                    else if (acc.resource1 < vm.iRes1)
                    {
                        res1Need = vm.iRes1;
                        vm.AddRes1();
                        currentActionQueue.Insert(0, new QuestAction(){ action = BuyRes1, quest = null });
                        return false;
                    }
                    else if (acc.resource2 < vm.iRes2)
                    {
                        res2Need = vm.iRes2;
                        vm.AddRes2();
                        currentActionQueue.Insert(0, new QuestAction(){ action = BuyRes2, quest = null });
                        return false;
                    }
                    else if (acc.resource3 < vm.iRes3)
                    {
                        res3Need = vm.iRes3;
                        vm.AddRes3();
                        currentActionQueue.Insert(0, new QuestAction(){ action = BuyRes3, quest = null });
                        return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Shortfall = stored need − current holding. For example, a need of 2000 with 1200 held
        /// leaves 800. Items of the resource type are scanned in repoId order. The first whose
        /// level-0 value covers the shortfall is used from stock, or bought with gems if
        /// affordable, or else TapShop is queued. Always returns true, so the Buy step leaves the
        /// queue, and the blocked step behind it buys again if still short.
        /// </summary>
        private bool BuyRes(UsrQuest recommendedQuest, ThingType thingType)
        {
            long needMoreRes = 0;
            switch(thingType)
            {
                case ThingType.Money:
                    needMoreRes = moneyNeed - acc.money;
                break;
                case ThingType.Resource1:
                    needMoreRes = res1Need - acc.resource1;
                break;
                case ThingType.Resource2:
                    needMoreRes = res2Need - acc.resource2;
                break;
                case ThingType.Resource3:
                    needMoreRes = res3Need - acc.resource3;
                break;
            }
            var consumables = VMManager.ResolveMult<AccelerateRowVM>(e => !e.closed && e.cfgConsumable.thingType == thingType).OrderBy(e=>e.cfgConsumable.repoId);
            AccelerateRowVM lastConsumable = null;
            int lValue = 0;
            if(consumables.Count()>0)
            {
                foreach(var consumable in consumables)
                {
                    var cLevel = consumable.cfgConsumable.Level(0);
                    VarType vt = VarType.Money;
                    switch(thingType)
                    {
                        case ThingType.Money:
                            vt = VarType.Money;
                        break;
                        case ThingType.Resource1:
                            vt = VarType.Resource1;
                        break;
                        case ThingType.Resource2:
                            vt = VarType.Resource2;
                        break;
                        case ThingType.Resource3:
                            vt = VarType.Resource3;
                        break;
                    }
                    int val = (int)cLevel.vals.GetValueOrDefault(vt, 0);
                    if(val>=needMoreRes)
                    {
                        if(consumable.stack>0)
                        {
                            Logging.Append(string.Format("Use consumable {0}", consumable.cfgConsumable.repoId));
                            consumable.Use();
                            return true;
                        }
                        else
                        {
                            if(acc.gemCount >= consumable.cfgConsumable.Level(0).gemCount)
                            {
                                Logging.Append(string.Format("Buy and Use consumable {0}", consumable.cfgConsumable.repoId));
                                consumable.BuyNUse();
                                return true;
                            }
                            else
                            {
                                currentActionQueue.Insert(0, new QuestAction(){ action = TapShop, quest = recommendedQuest });
                            }
                                
                        }

                        break;
                    }
                    else
                    {
                        // Among items too small to cover the shortfall, the largest value is kept,
                        // and later items win ties because of >=. With values 200 and 500 and a
                        // shortfall of 800, the 500 item is used below.
                        if(lastConsumable == null || val >= lValue)
                        {
                            lastConsumable = consumable;
                            lValue = val;
                        }
                    }
                }
                if(lastConsumable != null)
                {
                    if(lastConsumable.stack>0)
                    {
                        Logging.Append(string.Format("Use consumable {0}", lastConsumable.cfgConsumable.repoId));
                        lastConsumable.Use();
                        return true;
                    }
                    else
                    {
                        if(acc.gemCount >= lastConsumable.cfgConsumable.Level(0).gemCount)
                        {
                            Logging.Append(string.Format("Buy and Use consumable {0}", lastConsumable.cfgConsumable.repoId));
                            lastConsumable.BuyNUse();
                            return true;
                        }
                        else
                        {
                            currentActionQueue.Insert(0, new QuestAction(){ action = TapShop, quest = recommendedQuest });
                        }
                            
                    }
                }
            }
            return true;
        }

        private bool BuyMoney(UsrQuest recommendedQuest)
        {
            return BuyRes(recommendedQuest,ThingType.Money);
        }
        private bool BuyRes1(UsrQuest recommendedQuest)
        {
            return BuyRes(recommendedQuest,ThingType.Resource1);
        }
        private bool BuyRes2(UsrQuest recommendedQuest)
        {
            return BuyRes(recommendedQuest,ThingType.Resource2);
        }
        private bool BuyRes3(UsrQuest recommendedQuest)
        {
            return BuyRes(recommendedQuest,ThingType.Resource3);
        }

        /// <summary>
        /// On success the consumable panel is closed, so the blocked step finds its own panel
        /// again. The three resource callbacks that follow do the same.
        /// </summary>
        public void BuyMoneyCallback(bool status)
        {
            ProcessCallback(status, BuyMoney);
            if (status && autoPlay)
            {
                this.CloseVM<PanelUseConsumableVM>();
            }
        }
        public void BuyRes1Callback(bool status)
        {
            ProcessCallback(status, BuyRes1);
            if (status && autoPlay)
            {
                this.CloseVM<PanelUseConsumableVM>();
            }
        }
        public void BuyRes2Callback(bool status)
        {
            ProcessCallback(status, BuyRes2);
            if (status && autoPlay)
            {
                this.CloseVM<PanelUseConsumableVM>();
            }
        }
        public void BuyRes3Callback(bool status)
        {
            ProcessCallback(status, BuyRes3);
            if (status && autoPlay)
            {
                this.CloseVM<PanelUseConsumableVM>();
            }
        }
        public void BuildShipCallback(bool status)
        {
            ProcessCallback(status, TapBuildShip);

        }
        /// <summary>
        /// Switches from the galaxy map to the farm when the map is open. It returns true
        /// regardless, so it acts as a no-op when the farm is already showing.
        /// </summary>
        private bool TapFarm(UsrQuest recommendedQuest)
        {
            UiGalaxyMapVM galaxyMapVM = VMManager.ResolveSingle<UiGalaxyMapVM>(e => !e.closed);
            if (galaxyMapVM != null)
            {
                galaxyMapVM.Farm();
            }
            return true;
        }

        /// <summary>
        /// The counterpart: moves from the farm to the map if the farm is open, and always returns
        /// true.
        /// </summary>
        private bool TapMap(UsrQuest recommendedQuest)
        {
            UiFarmVM farmVM = VMManager.ResolveSingle<UiFarmVM>(e => !e.closed);
            if (farmVM != null)
            {
                farmVM.Map();
            }
            return true;
        }

        /// <summary>
        /// Opens mining on the planet the account is on, waiting until that planet's view model is
        /// present.
        /// </summary>
        private bool TapCurrentPlanetMining(UsrQuest recommendedQuest)
        {
            PlanetVM planetVM = VMManager.ResolveSingle<PlanetVM>(e => !e.closed && e.cfgPlanet.repoId == acc.currentPlanetId);
            if (planetVM != null)
            {
                planetVM.Mining();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Picks the mining fleet to edit. The first mining stage not yet started is used as is.
        /// Otherwise it takes the highest started mining type by enum order and steps it up by one;
        /// for example, Mining1 and Mining2 both running yields the value after Mining2. It returns
        /// true even if no matching fleet button exists.
        /// </summary>
        private bool TapFleetSetup(UsrQuest recommendedQuest)
        {
            var faster = FleetType.Defense6;
            bool zero = false;
            foreach(var kv in acc.stageDict)
            {
                if(kv.Value.stageType == FleetType.Mining1
                || kv.Value.stageType == FleetType.Mining2
                || kv.Value.stageType == FleetType.Mining3
                || kv.Value.stageType == FleetType.Mining4)
                {
                    if(!kv.Value.started)
                    {
                        faster = kv.Value.stageType;
                        zero = true;
                        break;
                    }
                    else if(faster < kv.Value.stageType)
                    {
                        faster = kv.Value.stageType;
                    }
                }
            }
            if(!zero)
            {
                faster++;
            }
            miningFleetType = faster;
            var btns = VMManager.ResolveMult<BtnFleetVM>(e => !e.closed && e.fleetType == faster);
            if (btns.Count() > 0)
            {
                btns.First().Edit();
                return true;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the mining fleet from scratch. Per-ship stacks exclude the Mothership, with
        /// battleships kept apart. Ships already in the chosen mining stage are added back, so they
        /// can be placed again. Up to five regular ship types fill slots 1 to 5 in descending id
        /// order, each with at most 10 units within troopRemain. Battleships then continue from the
        /// next slot up to slot 10, one each within bsRemain.
        /// </summary>
        private bool SetupMiningFleet(UsrQuest recommendedQuest)
        {
            var vm = VMManager.ResolveSingle<PanelFleetMapVM>(e => !e.closed);
            if (vm != null)
            {
                vm.RemoveAll();
                Dictionary<string, int> bsTroop = new Dictionary<string, int>();
                Dictionary<string, int> troop = new Dictionary<string, int>();
                foreach(var value in acc.shipDict.Values)
                {
                    if(value.classType != CharacterClass.Mothership)
                    {
                        if((value.classType & CharacterClass.Battleship) != 0)
                        {
                            bsTroop[value.repoId] = value.stack;
                        }
                        else
                        {
                            troop[value.repoId] = value.stack;
                        }
                    }
                }
                string stageType = miningFleetType.ToString();
                if(acc.stageDict.ContainsKey(stageType))
                {
                    var value = acc.stageDict[stageType];
                    for(int j = 0; j < value.usrShipList.Length; j++)
                    {
                        if(bsTroop.ContainsKey(value.usrShipList[j]))
                        {
                            bsTroop[value.usrShipList[j]] += value.stack[j];
                        }
                        else if(troop.ContainsKey(value.usrShipList[j]))
                        {
                            troop[value.usrShipList[j]] += value.stack[j];
                        }
                    }
                }

                // Ten fixed placements. Slot n uses troopMap[n − 1], so the index must not pass
                // 10.
                var troopMap = new Vector3[]
                {
        
                            new Vector3(2,0,5),
                            new Vector3(4,0,5),
                            new Vector3(6,0,5),
                            new Vector3(3,0,4),
                            new Vector3(5,0,4),
                            new Vector3(2,0,3),
                            new Vector3(4,0,3),
                            new Vector3(6,0,3),
                            new Vector3(3,0,2),
                            new Vector3(5,0,2)
                };


                int index = 1;

                var res = Enumerable.ToArray(troop.Keys);
                var sorted = res.OrderByDescending(e=>e);
                foreach(var id in sorted)
                {
                    // For example, stacks of 25 and 7 with 15 units remaining place 10, then
                    // min(7, 5) = 5, leaving troopRemain at 0.
                    int val = Mathf.Min(troop[id], 10);
                    val = Mathf.Min(val, acc.troopRemain);
                    vm.UpdateItem((index).ToString(), id, troopMap[index - 1], val);
                    acc.troopRemain -= val;
                    acc.unitRemain--;
                    index++;
                    if(index > 5)
                    {
                        break;
                    }
                }

                
                res = Enumerable.ToArray(bsTroop.Keys);
                sorted = res.OrderByDescending(e=>e);

                foreach(var id in sorted)
                {
                    int val = Mathf.Min(bsTroop[id], 1);
                    val = Mathf.Min(val, acc.bsRemain);
                    vm.UpdateItem((index).ToString(), id, troopMap[index - 1], val);
                    acc.bsRemain -= val;
                    acc.unitRemain--;
                    index++;
                    if(index > 10)
                    {
                        break;
                    }
                }

            }
            return true;
        }
        /// <summary>
        /// Confirms the fleet and logs the request for MiningCallback. It returns true even without
        /// the setup panel, so the chain never blocks here.
        /// </summary>
        private bool StartMining(UsrQuest recommendedQuest)
        {
            var vm = VMManager.ResolveSingle<PanelFleetSetupVM>(e => !e.closed);
            if (vm != null)
            {
                vm.Ok();
                AsyncActionStart(recommendedQuest, StartMining);
                return true;
            }
            return true;
        }

        public void MiningCallback(bool status)
        {
            ProcessCallback(status, StartMining);
        }

        /// <summary>
        /// Fleet() on the main top panel opens the ship lab, which the star-up, level-up and crew
        /// steps work in.
        /// </summary>
        private bool TapBsLab(UsrQuest recommendedQuest)
        {
            PanelMainTopVM panelMainTopVM = VMManager.ResolveSingle<PanelMainTopVM>(e => !e.closed);
            if (panelMainTopVM != null)
            {
                panelMainTopVM.Fleet();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Goes through every battleship config and unlocks the first one that the account can star
        /// up and whose button is loaded. It returns false, and retries, when no such button is
        /// visible.
        /// </summary>
        private bool ShipStarUp(UsrQuest recommendedQuest)
        {
            var cfgShips = RepositoryDao<CfgShip>.GetAll().Where(e => (e.Value.classType & CharacterClass.Battleship) != 0);
            foreach(var pair in cfgShips)
            {
                var cfgShip = pair.Value;
                if (acc.IfShipCanStarUp(cfgShip))
                {
                    var cfgShipId = cfgShip.repoId;
                    var btnVMs = VMManager.ResolveMult<BtnBattleshipVM>(e => e.cfgShip != null && e.cfgShip.repoId == cfgShipId);
                    if(btnVMs.Count()>0)
                    {
                        btnVMs.First().Unlock();
                        Logging.Append(string.Format("Star Up a Ship:{0}", btnVMs.First().cfgShip.name));
                        AsyncActionStart(recommendedQuest, ShipStarUp);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// On success, closes the battleship tech and detail panels so later chains start from the
        /// farm view.
        /// </summary>
        public void BsStarUpCallback(bool status)
        {
            ProcessCallback(status, ShipStarUp);
            if (autoPlay && status)
            {
                this.CloseVM<PanelBattleshipTechVM>();
                this.CloseVM<PanelBsDetailVM>();
            }
        }

        /// <summary>
        /// Crew() on the main top panel opens the training center.
        /// </summary>
        private bool TapTrainingCenter(UsrQuest recommendedQuest)
        {
            PanelMainTopVM panelMainTopVM = VMManager.ResolveSingle<PanelMainTopVM>(e => !e.closed);
            if (panelMainTopVM != null)
            {
                panelMainTopVM.Crew();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks all crew configs and unlocks the first that can star up and has an open button.
        /// </summary>
        private bool CrewStarUp(UsrQuest recommendedQuest)
        {
            var cfgCrews = RepositoryDao<CfgEquipment>.GetAll();
            foreach(var pair in cfgCrews)
            {
                var cfgCrew = pair.Value;
                if (acc.IsCrewCanStarUp(cfgCrew))
                {
                    
                    var btnVMs = VMManager.ResolveMult<BtnCrewVM>(e => !e.closed && e.cfgCrew != null && e.cfgCrew.repoId == cfgCrew.repoId);
                    if(btnVMs.Count()>0)
                    {
                        btnVMs.First().Unlock();
                        Logging.Append(string.Format("Star Up a Crew:{0}", btnVMs.First().cfgCrew.name));
                        AsyncActionStart(recommendedQuest, CrewStarUp);
                        return true;
                    }
                }
            }
            return false;
        }

        public void CrewStarUpCallback(bool status)
        {
            ProcessCallback(status, CrewStarUp);
            if (autoPlay && status)
            {
                this.CloseVM<PanelCrewsVM>();
                this.CloseVM<PanelCrewDetailVM>();
            }
        }

        /// <summary>
        /// A quest-driven level-up opens the ship named by the quest. Side work opens the first
        /// ship that can level up.
        /// </summary>
        private bool TapBsButtonForLevelUp(UsrQuest recommendedQuest)
        {
            IEnumerable<BtnBattleshipVM> btnVMs = null;
            if (recommendedQuest != null)
            {
                btnVMs = VMManager.ResolveMult<BtnBattleshipVM>(e => !e.closed && e.cfgShip != null && e.cfgShip.repoId == recommendedQuest.cfgThingId);
            }
            else
            {
                btnVMs = VMManager.ResolveMult<BtnBattleshipVM>(e => !e.closed && e.usrShip != null && e.usrShip.canLevelUp);
            }
            if (btnVMs.Count() > 0)
            {
                btnVMs.First().Detail();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Needs usrShipToEquipACrew, set by the planner that queued this step, to pick the ship's
        /// button.
        /// </summary>
        private bool TapBsButtonForAssignCrew(UsrQuest recommendedQuest)
        {
            var btnVMs = VMManager.ResolveMult<BtnBattleshipVM>(e => !e.closed && e.usrShip != null && e.usrShip.repoId == usrShipToEquipACrew.repoId);
            if (btnVMs.Count() > 0)
            {
                btnVMs.First().Detail();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the same crew rule as AssignACrewIfNeeded: the first unequipped crew of class Any
        /// or the ship's class. It waits (returns false) until the detail panel is open and such a
        /// crew exists.
        /// </summary>
        private bool BsChooseCrew(UsrQuest recommendedQuest)
        {
            var btnVMs = VMManager.ResolveMult<PanelBsDetailVM>(e => !e.closed);
            if (btnVMs.Count() > 0)
            {
                var choosedEquipment = acc.equipmentDict.FirstOrDefault(e => !e.Value.equipped && (usrShipToEquipACrew != null && (e.Value.classType == CharacterClass.Any || usrShipToEquipACrew.classType == e.Value.classType) )).Value;
                if(choosedEquipment != null)
                {
                    btnVMs.First().ChooseCrew(choosedEquipment.cfgThingId);
                    AsyncActionStart(recommendedQuest, BsChooseCrew);
                    return true;
                }
            }
            return false;
        }

        public void EquipACrewCallback(bool status)
        {
            ProcessCallback(status, BsChooseCrew);
            if (autoPlay && status)
            {
                this.CloseVM<PanelBattleshipTechVM>();
            }
        }

        /// <summary>
        /// Battle() on the main top panel opens the stage list used by TapNewStage.
        /// </summary>
        private bool TapBattle(UsrQuest recommendedQuest)
        {
            PanelMainTopVM panelMainTopVM = VMManager.ResolveSingle<PanelMainTopVM>(e => !e.closed);
            if (panelMainTopVM != null)
            {
                panelMainTopVM.Battle();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Prefers the highest-numbered open, unlocked and uncleared stage; repoId is parsed as an
        /// integer and a null config sorts as 0. When none is left, it plans travel if a different
        /// recommended planet is within the account's level. If not, it replays the highest
        /// unlocked stage.
        /// </summary>
        private bool TapNewStage(UsrQuest recommendedQuest)
        {
            var stageEntryVM = VMManager.ResolveMult<StageEntryVM>(e => !e.closed && !e.locked && !e.cleared).OrderByDescending(e=>e.cfgStage != null ? int.Parse(e.cfgStage.repoId):0);
            if (stageEntryVM.Count() > 0 && stageEntryVM.First().cfgStage != null)
            {
                stageEntryVM.First().Select();
                return true;
            }
            var recPlanets = Service.MapService.instance.RecommendedPlanetsForBattle();
            if(recPlanets.Count() > 0 && recPlanets.First().repoId != acc.currentPlanetId && recPlanets.First().levelReq <= acc.level)
            {
                var stagePanels = VMManager.ResolveMult<PanelStageVM>(e => !e.closed);
                if(stagePanels.Count() > 0)
                {
                    stagePanels.First().QuestInOtherPlanets();
                    // TapNewStage returns false after this insert, so it stays queued behind the
                    // travel step and picks a stage once travel ends.
                    currentActionQueue.Insert(0, new QuestAction(){ action = TapRecommendPlanetForTravel, quest = acc.recommendedQuest });
                }
            }
            else
            {
                stageEntryVM = VMManager.ResolveMult<StageEntryVM>(e => !e.closed && !e.locked).OrderByDescending(e=>e.cfgStage != null ? int.Parse(e.cfgStage.repoId):0);
                if(stageEntryVM.Count() > 0 && stageEntryVM.First().cfgStage != null)
                {
                    stageEntryVM.First().Select();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Moves one hop at a time toward the first recommended planet. A route of more than two
        /// planets is cut to the next hop; for example, A→B→C→D becomes A→B. Low energy puts
        /// RefillEnergy in front. The step returns false and repeats until the current planet is
        /// the target, then appends TapBattle and returns true.
        /// </summary>
        private bool TapRecommendPlanetForTravel(UsrQuest recommendedQuest)
        {
            var recPlanets = Service.MapService.instance.RecommendedPlanetsForBattle();
            if(recPlanets.Count() > 0)
            {
                targetPlanetId = recPlanets.First().repoId;
                if(acc.currentPlanetId == targetPlanetId )
                {
                    currentActionQueue.Add(new QuestAction(){ action = TapBattle, quest = null });
                    return true;
                }
                
                var route = Service.MapService.instance.FindRoute(acc.currentPlanetId, targetPlanetId);
                if(route.planetIds.Count() > 2)//too far away
                {
                    route = Service.MapService.instance.FindRoute(acc.currentPlanetId, route.planetIds[1]);
                }
                PlanetVM planetVM = VMManager.ResolveSingle<PlanetVM>(e => !e.closed && e.cfgPlanet.repoId == route.planetIds[1]);
                if(planetVM != null)
                {
                    int ap = Service.MapService.instance.TravelAP(route);
                    planetVM.Travel();
                    if(acc.energy < ap)
                    {
                        currentActionQueue.Insert(0, new QuestAction(){ action = RefillEnergy, quest = recommendedQuest });
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Travel never logs a pending record, so a failure reinserts a fresh null-quest travel
        /// step at the head.
        /// </summary>
        public void TravelCallback(bool status)
        {
            ProcessCallback(status, TapRecommendPlanetForTravel);
        }

        /// <summary>
        /// Presses Fight on the enemy encounter panel and logs the request; SelectStageCallback
        /// settles it.
        /// </summary>
        private bool TapFight(UsrQuest recommendedQuest)
        {
            PanelEnemyEncounteredVM vmEncounter = VMManager.ResolveSingle<PanelEnemyEncounteredVM>(e => !e.closed);
            if (vmEncounter != null)
            {
                vmEncounter.Fight();
                AsyncActionStart(recommendedQuest, TapFight);
                return true;
            }
            return false;
        }

        public void SelectStageCallback(bool status)
        {
            ProcessCallback(status, TapFight);

        }

        /// <summary>
        /// Counter-pick helper. Among ships of the preferred class with units still unplaced, it
        /// keeps the one whose cfgThingId sorts last under String.Compare. Only when none exists
        /// does it look at the fallback class, using the same rule.
        /// </summary>
        private void ChooseShip(Dictionary<string, int> troopStack, ref UsrShip chosenShip, CharacterClass classPreferred, CharacterClass classStillOk)
        {
            foreach (var pair in acc.shipDict)
            {
                if (pair.Value.classType == classPreferred && troopStack[pair.Key]>0)
                {
                    if (chosenShip == null 
                        || String.Compare( chosenShip.cfgThingId, pair.Value.cfgThingId) < 0 
                        )
                    {
                        chosenShip = pair.Value;
                    }
                }
            }
            if (chosenShip == null)
            {
                foreach (var pair in acc.shipDict)
                {
                    if (pair.Value.classType == classStillOk && troopStack[pair.Key] > 0)
                    {
                        if (chosenShip == null 
                            || String.Compare( chosenShip.cfgThingId, pair.Value.cfgThingId) < 0
                            )
                        {
                            chosenShip = pair.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the attack fleet on the left fleet map against the current stage's enemy list.
        /// Stacks are keyed by cfgThingId and include ships already in Offense1. Regular ships are
        /// counter-picked: Speeder beats an enemy Ranger, Ranger beats Tank, Tank beats Speeder,
        /// each with the same class as fallback. Remaining slots are filled by id. Battleships
        /// follow the same scheme up to slot 10.
        /// </summary>
        private bool SetupOffenseFleet(UsrQuest recommendedQuest)
        {
            var vm = VMManager.ResolveSingle<PanelFleetMapVM>(e => !e.closed && e.side == PanelFleetMapVM.Side.Left);
            if (vm != null)
            {
                vm.RemoveAll();
                Dictionary<string, int> bsTroop = new Dictionary<string, int>();
                Dictionary<string, int> troop = new Dictionary<string, int>();
                foreach(var value in acc.shipDict.Values)
                {
                    if(value.classType != CharacterClass.Mothership)
                    {
                        if((value.classType & CharacterClass.Battleship) != 0)
                        {
                            bsTroop[value.cfgThingId] = value.stack;
                        }
                        else
                        {
                            troop[value.cfgThingId] = value.stack;
                        }
                    }
                }
                // Ships assigned to Offense1 are added back to the available stacks, since
                // RemoveAll has just freed them.
                string stageType = "Offense1";
                if(acc.stageDict.ContainsKey(stageType))
                {
                    var value = acc.stageDict[stageType];
                    for(int j = 0; j < value.usrShipList.Length; j++)
                    {
                        if(bsTroop.ContainsKey(value.usrShipList[j]))
                        {
                            bsTroop[value.usrShipList[j]] += value.stack[j];
                        }
                        else if(troop.ContainsKey(value.usrShipList[j]))
                        {
                            troop[value.usrShipList[j]] += value.stack[j];
                        }
                    }
                }

                var troopMap = new Vector3[]
                {
        
                            new Vector3(2,0,5),
                            new Vector3(4,0,5),
                            new Vector3(6,0,5),
                            new Vector3(3,0,4),
                            new Vector3(5,0,4),
                            new Vector3(2,0,3),
                            new Vector3(4,0,3),
                            new Vector3(6,0,3),
                            new Vector3(3,0,2),
                            new Vector3(5,0,2)
                };

                var stage = RepositoryDao<CfgStage>.Get(acc.currentStageId);
                int index = 1;
                for (int i = 0; i < stage.usrheroList.Count; i++)
                {
                    var ship = RepositoryDao<UsrShip>.Get(stage.usrheroList[i]) as UsrShip;
                    UsrShip chosenShip = null;
                    switch(ship.classType)
                    {
                        case CharacterClass.Ranger:
                            ChooseShip(troop, ref chosenShip, CharacterClass.Speeder, CharacterClass.Ranger);
                            break;
                        case CharacterClass.Tank:
                            ChooseShip(troop, ref chosenShip, CharacterClass.Ranger, CharacterClass.Tank);
                            break;
                        case CharacterClass.Speeder:
                            ChooseShip(troop, ref chosenShip, CharacterClass.Tank, CharacterClass.Speeder);
                            break;
                    }
                    if (chosenShip != null)
                    {
                        int val = Mathf.Min(troop[chosenShip.cfgThingId], 10);
                        val = Mathf.Min(val, acc.troopRemain);
                        // Each counter is placed opposite its enemy: x becomes 9 − x, so an enemy
                        // at x = 7 sits at x = 2. Units are capped at 10 and by troopRemain, then
                        // taken out of the stack so later picks see what is left.
                        vm.UpdateItem((index).ToString(), chosenShip.cfgThingId, new Vector3(9 - stage.usrheroPos[i].x, stage.usrheroPos[i].y, stage.usrheroPos[i].z), val);
                        acc.troopRemain -= val;
                        acc.unitRemain--;
                        troop[chosenShip.cfgThingId] -= val;
                        index++;
                    }
                    if (index > 5)
                    {
                        break;
                    }
                    
                }
                var res = Enumerable.ToArray(troop.Keys);
                var sorted = res.OrderByDescending(e => e);
                // Filler ships take fixed placements troopMap[index − 1], in descending id order,
                // until slot 5.
                if(acc.troopRemain > 0 && index < 5)
                {
                    foreach(var id in sorted)
                    {
                        int val = Mathf.Min(troop[id], 10);
                        val = Mathf.Min(val, acc.troopRemain);
                        vm.UpdateItem((index).ToString(), id, troopMap[index - 1], val);
                        acc.troopRemain -= val;
                        acc.unitRemain--;
                        troop[id] -= val;
                        index++;
                        if(index > 5)
                        {
                            break;
                        }
                    }
                }
                



                for (int i = 0; i < stage.usrheroList.Count; i++)
                {
                    var ship = RepositoryDao<UsrShip>.Get(stage.usrheroList[i]) as UsrShip;
                    UsrShip chosenShip = null;
                    switch (ship.classType)
                    {
                        case CharacterClass.BsRanger:
                            ChooseShip(bsTroop, ref chosenShip, CharacterClass.BsSpeeder, CharacterClass.BsRanger);
                            break;
                        case CharacterClass.BsTank:
                            ChooseShip(bsTroop, ref chosenShip, CharacterClass.BsRanger, CharacterClass.BsTank);
                            break;
                        case CharacterClass.BsSpeeder:
                            ChooseShip(bsTroop, ref chosenShip, CharacterClass.BsTank, CharacterClass.BsSpeeder);
                            break;
                    }
                    if (chosenShip != null)
                    {
                        int val = Mathf.Min(bsTroop[chosenShip.cfgThingId], 1);
                        val = Mathf.Min(val, acc.bsRemain);
                        vm.UpdateItem((index).ToString(), chosenShip.cfgThingId, new Vector3(9-stage.usrheroPos[i].x, stage.usrheroPos[i].y, stage.usrheroPos[i].z), val);
                        acc.bsRemain -= val;
                        bsTroop[chosenShip.cfgThingId] -= val;
                        index++;
                    }
                    if(index > 10)
                    {
                        break;
                    }
                }
                // Filler battleships start at placement troopMap[5] whatever the slot index, then
                // move along one placement each.
                int real_pos = 5;
                if (acc.bsRemain > 0 && index < 10)
                {
                    res = Enumerable.ToArray(bsTroop.Keys);
                    sorted = res.OrderByDescending(e => e);
                    foreach(var id in sorted)
                    {
                        int val = Mathf.Min(bsTroop[id], 1);
                        val = Mathf.Min(val, acc.bsRemain);
                        vm.UpdateItem((index).ToString(), id, troopMap[real_pos], val);
                        acc.bsRemain -= val;
                        bsTroop[id] -= val;
                        index++;
                        real_pos++;
                        if(index > 10)
                        {
                            break;
                        }
                    }
                }
                
                return true;
            }

            return false;
        }

        /// <summary>
        /// Presses Battle, then checks energy. If energy is short, RefillEnergy is inserted and
        /// this step still returns true. The refill callback then presses Battle again on the
        /// still-open panel.
        /// </summary>
        private bool StartBattle(UsrQuest recommendedQuest)
        {
            var vm = VMManager.ResolveSingle<PanelFleetVsVM>(e => !e.closed);
            if (vm != null)
            {
                vm.Battle();
                if(!vm.CheckEnergy())
                {
                    currentActionQueue.Insert(0, new QuestAction(){ action = RefillEnergy, quest = recommendedQuest });
                }
                else
                {
                    AsyncActionStart(recommendedQuest, StartBattle);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the first energy item from stock, or buys it with gems if affordable, and logs the
        /// request. When gems are short it queues TapShop and returns false, staying just behind
        /// the shop steps.
        /// </summary>
        private bool RefillEnergy(UsrQuest recommendedQuest)
        {
            var consumables = VMManager.ResolveMult<AccelerateRowVM>(e => !e.closed && e.cfgConsumable.thingType == ThingType.RefillEnergy);
            if(consumables.Count()> 0)
            {
                var consumable = consumables.First();
                if(consumable.stack>0)
                {
                    consumable.Use();
                    AsyncActionStart(recommendedQuest, RefillEnergy);
                    return true;
                }
                else
                {
                    if(acc.gemCount >= consumable.cfgConsumable.Level(0).gemCount)
                    {
                        consumable.BuyNUse();
                        AsyncActionStart(recommendedQuest, RefillEnergy);
                        return true;
                    }
                    else
                    {
                        currentActionQueue.Insert(0, new QuestAction(){ action = TapShop, quest = recommendedQuest });
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// On success it resumes whichever action was waiting: a battle panel gets Battle,
        /// otherwise a smuggling panel gets Go, otherwise the consumable panel is closed.
        /// </summary>
        public void RefillEnergyCallback(bool status)
        {
            ProcessCallback(status, RefillEnergy);
            if (status && autoPlay)
            {
                var battleVM = VMManager.ResolveMult<PanelFleetVsVM>(e => !e.closed);
                if(battleVM.Count() > 0)
                {
                    battleVM.First().Battle();
                    return;
                }
                var smuggleVM = VMManager.ResolveMult<PanelSmugglingVM>(e => !e.closed);
                if(smuggleVM.Count() > 0)
                {
                    smuggleVM.First().Go();
                    return;
                }
                this.CloseVM<PanelUseConsumableVM>();
            }
        }

        public void StartBattleCallback(bool status)
        {
            ProcessCallback(status, StartBattle);
        }

        /// <summary>
        /// Waits (returns false) while the battle is still running. A victory queues
        /// TapContinueAfterBattle at the head and sets lastBattleWin; a defeat only clears
        /// lastBattleWin.
        /// </summary>
        private bool CheckBattleResult(UsrQuest recommendedQuest)
        {
            BattleSceneVM battleSceneVM = VMManager.ResolveSingle<BattleSceneVM>(e => !e.closed);
            if (battleSceneVM != null)
            {
                if (battleSceneVM.gameState == GameState.Victory)
                {
                    Logging.Append(string.Format("Win"));
                    currentActionQueue.Insert(0, new QuestAction(){ action = TapContinueAfterBattle, quest = recommendedQuest });
                    lastBattleWin = true;
                    return true;
                }
                else if(battleSceneVM.gameState == GameState.Defeat)
                {
                    Logging.Append(string.Format("Lose"));
                    lastBattleWin = false;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Presses Continue on the result panel, waiting until it appears.
        /// </summary>
        private bool TapContinueAfterBattle(UsrQuest recommendedQuest)
        {
            PanelBattleResultVM panelBattleResultVM = VMManager.ResolveSingle<PanelBattleResultVM>(e => !e.closed);
            if (panelBattleResultVM != null)
            {
                panelBattleResultVM.Continue();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Submits the battle ending and logs the request for BattleEndingSubmitCallback, which
        /// retries on failure.
        /// </summary>
        private bool BattleEndingSubmit(UsrQuest recommendedQuest)
        {
            BattleEndingVM battleEndingVM = VMManager.ResolveSingle<BattleEndingVM>(e => !e.closed);
            if (battleEndingVM != null)
            {
                battleEndingVM.SubmitResult();
                AsyncActionStart(recommendedQuest, BattleEndingSubmit);
                return true;
            }
            return false;
        }

        public void BattleEndingSubmitCallback(bool status)
        {
            ProcessCallback(status, BattleEndingSubmit);
        }

        /// <summary>
        /// Submits from the result panel and logs the request for PanelBattleResultSubmitCallback.
        /// </summary>
        private bool PanelBattleResultSumit(UsrQuest recommendedQuest)
        {
            PanelBattleResultVM panelBattleResultVM = VMManager.ResolveSingle<PanelBattleResultVM>(e => !e.closed);
            if (panelBattleResultVM != null)
            {
                panelBattleResultVM.SubmitResult();
                AsyncActionStart(recommendedQuest, PanelBattleResultSumit);
                return true;
            }
            return false;
        }

        public void PanelBattleResultSubmitCallback(bool status)
        {
            ProcessCallback(status, PanelBattleResultSumit);
        }

        /// <summary>
        /// Levels up the ship in the open detail panel and logs the request. The log shows the
        /// level it will reach, the current level plus 1.
        /// </summary>
        private bool TapBsLevelUp(UsrQuest recommendedQuest)
        {
            var btnVMs = VMManager.ResolveMult<PanelBsDetailVM>(e => !e.closed);
            if (btnVMs.Count() > 0)
            {
                Logging.Append(string.Format("Level Up a Ship, ship:{0}, level:{1}",btnVMs.First().cfgShip.name, btnVMs.First().usrShip.level+1));
                btnVMs.First().LevelUp();
                AsyncActionStart(recommendedQuest, TapBsLevelUp);
                return true;
            }
            return false;
        }

        /// <summary>
        /// On success, closes both battleship panels so the next chain starts from a clean screen.
        /// </summary>
        public void BattleShipLevelUpCallback(bool status)
        {

            ProcessCallback(status, TapBsLevelUp);
            if (autoPlay && status)
            {
                this.CloseVM<PanelBattleshipTechVM>();
                this.CloseVM<PanelBsDetailVM>();
            }
        }

        /// <summary>
        /// Side work opens the first crew that can level up; a quest opens the crew whose config
        /// repoId is the quest's cfgThingId.
        /// </summary>
        private bool TapCrewButton(UsrQuest recommendedQuest)
        {
            IEnumerable<BtnCrewVM> btnVMs = null;
            if (recommendedQuest == null)
            {
                btnVMs = VMManager.ResolveMult<BtnCrewVM>(e => !e.closed && e.usrCrew != null && e.usrCrew.canLevelUp);
            }
            else
            {
                btnVMs = VMManager.ResolveMult<BtnCrewVM>(e => !e.closed && e.cfgCrew != null && e.cfgCrew.repoId == recommendedQuest.cfgThingId);
            }
            if (btnVMs.Count() > 0)
            {
                btnVMs.First().Detail();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Upgrades the crew in the open detail panel and logs the request for CrewLevelUpCallback.
        /// </summary>
        private bool TapCrewLevelUp(UsrQuest recommendedQuest)
        {
            var btnVMs = VMManager.ResolveMult<PanelCrewDetailVM>(e => !e.closed);
            if (btnVMs.Count() > 0)
            {
                Logging.Append(string.Format("Level Up a Crew:{0}, level:{1}",btnVMs.First().cfgCrew.name, btnVMs.First().usrCrew.level+1));
                btnVMs.First().Upgrade();
                AsyncActionStart(recommendedQuest, TapCrewLevelUp);
                return true;
            }
            return false;
        }

        public void CrewLevelUpCallback(bool status)
        {
            ProcessCallback(status, TapCrewLevelUp);
            if (autoPlay && status)
            {
                this.CloseVM<PanelCrewDetailVM>();
                this.CloseVM<PanelCrewsVM>();
            }
        }

        /// <summary>
        /// Opens research from the first built research lab area, without checking whether it is
        /// closed.
        /// </summary>
        private bool OpenReseach(UsrQuest recommendedQuest)
        {
            var areaVMs = VMManager.ResolveMult<AreaVM>(e => e.usrBuilding != null && e.usrBuilding.thingType == ThingType.ResearchLab);
            if (areaVMs.Count() > 0)
            {
                var areaVM = areaVMs.First();
                areaVM.Research();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens the tech panel's category containing the quest's config.
        /// </summary>
        private bool TapResearchCategory(UsrQuest recommendedQuest)
        {
            var techVMs = VMManager.ResolveMult<PanelTechVM>(e => !e.closed);
            if(techVMs.Count() > 0)
            {
                PanelTechVM panelTechVM = techVMs.First();
                panelTechVM.OpenByCfgThingId(recommendedQuest.cfgThingId);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Upgrades the first tech node whose type matches the quest's config, and returns false
        /// while no such node is loaded.
        /// </summary>
        private bool TapResearchTree(UsrQuest recommendedQuest)
        {
            var cfgThing = Service.FarmService.GetCfgThing(recommendedQuest.cfgThingId);
            var nodeVMs = VMManager.ResolveMult<TechNodeVM>(e => e.cfgThing != null && e.cfgThing.thingType == cfgThing.thingType);
            foreach (var nodeVM in nodeVMs)
            {
                nodeVM.Upgrade();
                return true;
            }
            return false;

        }
        /// <summary>
        /// Presses Research on the first open tech detail panel.
        /// </summary>
        private bool TapResearch(UsrQuest recommendedQuest)
        {
            var nodeVM = VMManager.ResolveMult<TechNodeDetailVM>(e => !e.closed);
            if(nodeVM.Count() > 0)
            {
                nodeVM.First().Research();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same cost order as TapCreateBuilding, but a shortfall is handled only while no
        /// consumable panel is open. While one is open, the step falls through to false and waits
        /// for that purchase. With every cost met it builds and logs the request for
        /// ResearchCallback.
        /// </summary>
        private bool TapConfirmResearch(UsrQuest recommendedQuest)
        {
            var researchVM = VMManager.ResolveMult<PanelCreateTechVM>(e => !e.closed);
            if (researchVM.Count() > 0)
            {
                var vm = researchVM.First();
                if (acc.money < vm.cfgNextLevel.money)
                {
                    if(!IfVMExist<PanelUseConsumableVM>())
                    {
                        moneyNeed = vm.cfgNextLevel.money;
                        var consumables = VMManager.ResolveMult<RequirementRowVM>(e => !e.closed && e.thingType == ThingType.Money);
                        if(consumables.Count() > 0)
                        {
                            consumables.First().Go();
                            currentActionQueue.Insert(0, new QuestAction(){ action = BuyMoney, quest = null });
                        }

                        return false;
                    }
                    
                }
                else if (acc.resource1 < vm.cfgNextLevel.resource1)
                {
                    if(!IfVMExist<PanelUseConsumableVM>())
                    {
                        res1Need = vm.cfgNextLevel.resource1;
                        var consumables = VMManager.ResolveMult<RequirementRowVM>(e => !e.closed && e.thingType == ThingType.Resource1);
                        if(consumables.Count() > 0)
                        {
                            consumables.First().Go();
                            currentActionQueue.Insert(0, new QuestAction(){ action = BuyRes1, quest = null });
                        }
                        return false;
                    }
                    
                }
                else if (acc.resource2 < vm.cfgNextLevel.resource2)
                {
                    if(!IfVMExist<PanelUseConsumableVM>())
                    {
                        res2Need = vm.cfgNextLevel.resource2;
                        var consumables = VMManager.ResolveMult<RequirementRowVM>(e => !e.closed && e.thingType == ThingType.Resource2);
                        if(consumables.Count() > 0)
                        {
                            consumables.First().Go();
                            currentActionQueue.Insert(0, new QuestAction(){ action = BuyRes2, quest = null });
                        }
                        return false;
                    }
                    
                }
                else if (acc.resource3 < vm.cfgNextLevel.resource3)
                {
                    if(!IfVMExist<PanelUseConsumableVM>())
                    {
                        res3Need = vm.cfgNextLevel.resource3;
                        var consumables = VMManager.ResolveMult<RequirementRowVM>(e => !e.closed && e.thingType == ThingType.Resource3);
                        if(consumables.Count() > 0)
                        {
                            consumables.First().Go();
                            currentActionQueue.Insert(0, new QuestAction(){ action = BuyRes3, quest = null });
                        }
                        return false;
                    }
                    
                }
                else
                {
                    vm.Build();
                    AsyncActionStart(recommendedQuest, TapConfirmResearch);
                    return true;
                }
            }
            return false;
        }

        public void ResearchCallback(bool status)
        {
            ProcessCallback(status, TapConfirmResearch);
        }

        /// <summary>
        /// Scouting() on the current planet opens the smuggling panel that TapSmuggle uses.
        /// </summary>
        private bool TapCurrentPlanetSmuggling(UsrQuest recommendedQuest)
        {
            PlanetVM planetVM = VMManager.ResolveSingle<PlanetVM>(e => !e.closed && e.cfgPlanet.repoId == acc.currentPlanetId);
            if (planetVM != null)
            {
                planetVM.Scouting();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Presses Go, then checks energy. If it is short, RefillEnergy is inserted and its
        /// callback presses Go again; otherwise the request is logged for SmuggleCallback.
        /// </summary>
        private bool TapSmuggle(UsrQuest recommendedQuest)
        {
            var resultVM = VMManager.ResolveMult<PanelSmugglingVM>(e => !e.closed);
            if(resultVM.Count() > 0)
            {
                var vm = resultVM.First();
                vm.Go();
                if(!vm.IsEnergyEnough())
                {
                    currentActionQueue.Insert(0, new QuestAction(){ action = RefillEnergy, quest = recommendedQuest });
                }
                else
                {
                    AsyncActionStart(recommendedQuest, TapSmuggle);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// On success the smuggling panel is closed, returning the UI to the map.
        /// </summary>
        public void SmuggleCallback(bool status)
        {
            ProcessCallback(status, TapSmuggle);
            if (autoPlay && status)
            {
                this.CloseVM<PanelSmugglingVM>();
            }
        }
        #endregion
    }
}
