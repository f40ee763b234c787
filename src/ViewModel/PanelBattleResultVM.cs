/*
 * Builds the post-battle result screen. The constructor takes the finished battle, lists the ally
 * ships that lost units, records the account level, and at once submits the outcome to the battle
 * service. On success the callback registers Continue as the popup handler and runs ShowResult.
 * ShowResult fills in rewards, score, exp and vault text from the first pending reward bundle,
 * then removes that bundle. On failure the callback offers a retry or a cancel. UpdateLevel
 * compares the account level against the recorded one to set levelUp, which
 * CreateLvUpDialogIfNeeded and IfLvUpDialogClose use to open the level-up popup and wait for it.
 * Dispose closes the child view models and the popup.
 */
using System.Collections.Generic;
using Model.Battle;
using System.Linq;
using Humanizer;
using Model;
using Model.Character;
using Model.Game;
using Model.Item;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelBattleResultView))]
    public class PanelBattleResultVM : BaseVM
    {
        private string _victory = "Victory";
        private Model.Battle.GBattle _battle;
        private string _score = string.Empty;
        private string _levelCurrent = string.Empty;
        private string _levelNext = string.Empty;
        private string _exp = string.Empty;
        private float _levelProgress;
        private string _vaultDesc = string.Empty;
        private string _moneyProtected = "0";
        private string _res1Protected = "0";
        private string _res2Protected = "0";
        private string _res3Protected = "0";
        private List<ThingIconVM> _rewardVms = new List<ThingIconVM>();
        private bool _resultSubmitted;
        private List<FleetItemWithHpVM> _shipsVms = new List<FleetItemWithHpVM>();
        private bool _resultUpdated;
        private bool _levelUp;

        /// <summary>
        /// Read at the start of each SubmitResult, so the score line shows the value from before
        /// this battle's reward.
        /// </summary>
        private long scoreBeforeSubmit;
        private UsrGameAccount acc;
        private string pvpOpponentId = string.Empty;

        /// <summary>
        /// Account level when the screen was built; UpdateLevel sets levelUp when acc.level is
        /// above it.
        /// </summary>
        private int currentLevelI;

        /// <summary>
        /// Holds the level-up panel so Dispose can close it and IfLvUpDialogClose can check it.
        /// </summary>
        private BaseVM popupVm;
        
        public PanelBattleResultVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            foreach (var gShip in battle.teamAList)
            {
                var gs = (GShip) gShip;
                var itemVmBundle = new VMBundle();
                // Only ships with fewer units than at the start get an entry: a ship at 7 of 10 is
                // listed, one at 10 of 10 is not.
                if (gs.countCurrent < gs.countMax)
                {
                    var p = new FleetItemWithHpVM.Parameters() {userheroId = gs.usrShip.repoId, currentHp = gs.currentHp, currentCount = gs.countCurrent, maxCount = gs.countMax, showLost = true};
                    itemVmBundle.Write(p);
                    var rVm = new FleetItemWithHpVM(itemVmBundle);
                    shipsVms.Add(rVm);
                }
            }
            
            acc = Service.GameAccountService.GetUsrGameAccount();
            // The level is recorded before SubmitResult runs, so the UpdateLevel call in
            // ShowResult compares against the level from before the submission.
            currentLevelI = acc.level;
            pvpOpponentId = acc.pvpOpponentId;
            UpdateLevel();

            // This stays until ShowResult sets a vault message.
            vaultDesc = "Checking the opponent's vault..."; 
            
            // Submission starts from the constructor, so battle must already be set from the
            // bundle.
            SubmitResult();
        }

        #region Component
        public GBattle battle
        {
            get { return _battle; }
            set { SetProperty(ref _battle, value, () => battle); }
        }

        public string victory
        {
            get { return _victory; }
            set { SetProperty(ref _victory, value, () => victory); }
        }

        public string score
        {
            get { return _score; }
            set { SetProperty(ref _score, value, () => score); }
        }

        public string levelCurrent
        {
            get { return _levelCurrent; }
            set { SetProperty(ref _levelCurrent, value, () => levelCurrent); }
        }

        public string levelNext
        {
            get { return _levelNext; }
            set { SetProperty(ref _levelNext, value, () => levelNext); }
        }

        public string exp
        {
            get { return _exp; }
            set { SetProperty(ref _exp, value, () => exp); }
        }

        public float levelProgress
        {
            get { return _levelProgress; }
            set { SetProperty(ref _levelProgress, value, () => levelProgress); }
        }

        public string vaultDesc
        {
            get { return _vaultDesc; }
            set { SetProperty(ref _vaultDesc, value, () => vaultDesc); }
        }

        public string moneyProtected
        {
            get { return _moneyProtected; }
            set { SetProperty(ref _moneyProtected, value, () => moneyProtected); }
        }

        public string res1Protected
        {
            get { return _res1Protected; }
            set { SetProperty(ref _res1Protected, value, () => res1Protected); }
        }

        public string res2Protected
        {
            get { return _res2Protected; }
            set { SetProperty(ref _res2Protected, value, () => res2Protected); }
        }

        public string res3Protected
        {
            get { return _res3Protected; }
            set { SetProperty(ref _res3Protected, value, () => res3Protected); }
        }

        public bool resultSubmitted
        {
            get { return _resultSubmitted; }
            set { SetProperty(ref _resultSubmitted, value, () => resultSubmitted); }
        }

        public List<ThingIconVM> rewardVms
        {
            get { return _rewardVms; }
            set { SetProperty(ref _rewardVms, value, () => rewardVms);}
        }

        public List<FleetItemWithHpVM> shipsVms
        {
            get { return _shipsVms; }
            set { SetProperty(ref _shipsVms, value, () => shipsVms);}
        }

        public bool resultUpdated
        {
            get { return _resultUpdated; }
            set { SetProperty(ref _resultUpdated, value, () => resultUpdated);}
        }

        public bool levelUp
        {
            get { return _levelUp; }
            set { SetProperty(ref _levelUp, value, () => levelUp);}
        }
        #endregion
        
        #region Operation
		
		public void SubmitResult()
        {
			scoreBeforeSubmit = Service.GameAccountService.GetScore(string.Empty);
            
            // Counts how many of the five battle flags are true, giving a value from 0 to 5. For
            // example, noUnitDestroyed and damage30Percent both true gives 2.
            int noUnitDestoryed = 0 + (battle.noUnitDestroyed?1:0) + (battle.twoUnitsDestroyed?1:0) +
                                  (battle.damage30Percent?1:0) + (battle.damage50Percent?1:0) + (battle.damage70Percent?1:0);

            // Parallel arrays: index i pairs a ship's config thing id with the units it lost.
            // Every ship is listed, including those with no losses. A loss is countMax minus
            // countCurrent clamped at 0, so 10 and 7 give 3.
            var teamALostCount = battle.teamAList.Count;
            var teamALostTypeIdCountList = new string[teamALostCount];
            var teamALostCountList = new int[teamALostCount];
            for (var i = 0; i < teamALostCount; i++)
            {
                var gCharacter = (GShip)battle.teamAList[i];
                var usrChar = gCharacter.usrShip;
                var cfgChar = usrChar.cfgShip;
                
                teamALostTypeIdCountList[i] = gCharacter.usrShip.cfgThingId;
                teamALostCountList[i] = Mathf.Max(0, gCharacter.countMax - gCharacter.countCurrent);
            }
            
            var teamBLostCount = battle.teamBList.Count;
            var teamBLostTypeIdCountList = new string[teamBLostCount];
            var teamBLostCountList = new int[teamBLostCount];
            for (var i = 0; i < teamBLostCount; i++)
            {
                var gCharacter = (GShip)battle.teamBList[i];
                var usrChar = gCharacter.usrShip;
                var cfgChar = usrChar.cfgShip;

                teamBLostTypeIdCountList[i] = gCharacter.usrShip.cfgThingId;
                teamBLostCountList[i] = Mathf.Max(0, gCharacter.countMax - gCharacter.countCurrent);
            }
            
			// The first argument is true only for GameState.Victory, and SubmitResultCallback
			// receives the outcome.
			Service.BattleService.SubmitResult(battle.gameState == GameState.Victory, noUnitDestoryed,
                teamALostTypeIdCountList, teamALostCountList, 
                teamBLostTypeIdCountList, teamBLostCountList,
                SubmitResultCallback);
        }

        void UpdateLevel()
        {
            // Below level 75 the screen shows the next level and the share expCurrent / expToNext,
            // so 300 of 1200 gives 0.25. At 75 or above the next-level text is empty and progress
            // is 0. The float cast keeps the division fractional when the operands are integers.
            levelUp = acc.level > currentLevelI;
            
            levelCurrent = string.Format("{0}{1}", Language.Get("lv"), acc.level);
            if (acc.level < 75)
            {
                levelNext = string.Format("{0}{1}", Language.Get("lv"), acc.level + 1);
                levelProgress = (float) acc.expCurrent / acc.expToNext;
            }
            else
            {
                levelNext = string.Empty;
                levelProgress = 0f;
            }
        }

        public void CreateLvUpDialogIfNeeded()
        {
            // The level-up panel opens and the analytics event is logged only when levelUp is set;
            // the panel is kept in popupVm.
            if (levelUp)
            {
                popupVm = PanelLvUpVM.Create();
                Service.AnalyticsService.LogEventPlayerLevelUp();
            }
        }
        
        public void SubmitResultCallback(bool status)
        {
            // On failure, Retry re-runs SubmitResult, which takes a new score snapshot, and Cancel
            // leads to SubmitResultCancel. AutoPlayVM is told the status in both cases.
            if (status)
            {
                PopupVM.Add(this, Continue);
                ShowResult();
            }
            else
            {
                MessageVM.CreateMessage("Error", Service.BattleService.status, "Retry", SubmitResult, true, "Cancel", SubmitResultCancel, false, true);
            }
            BaseVM.Instance<AutoPlayVM>(true).PanelBattleResultSubmitCallback(status);
        }
        
        private void SubmitResultCancel()
        {
            // Reloads the Battle scene and closes this screen.
            AppVM.LoadLevel("Battle", true, true);
            Close();
        }
        
        public override void Close()
        {
            PopupVM.Remove(this);
            base.Close();
        }
		
		public void ShowResult()
        {
            // Reads the first pending reward bundle. For items and consumables the shown count is
            // the account's consumableDict entry for that id; equipment always shows 1.
            UsrRewardBundle reward = Service.ItemService.GetFirstUsrRewardBundle();
            UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();
            
            // items
            for (var i = 0; i < reward.itemList.Count; i++)
            {
                var cfgItem = RepositoryDao<CfgThing>.Get(reward.itemList[i]);
                var count = acc.consumableDict[reward.itemList[i]];
                var p = ThingIconVM.New(cfgItem, null, cfgItem.iconText, count.ToString());
                rewardVms.Add(p);
            }

            // equipments
            for (var i = 0; i < reward.equipmentList.Count; i++)
            {
                var cfgItem = RepositoryDao<CfgThing>.Get(reward.equipmentList[i]);
                var count = acc.modifierDict[reward.equipmentList[i]];
                var p = ThingIconVM.New(cfgItem, null, cfgItem.iconText, 1.ToString());
                rewardVms.Add(p);
            }

            // consumables
            for (var i = 0; i < reward.consumableList.Count; i++)
            {
                var cfgItem = RepositoryDao<CfgThing>.Get(reward.consumableList[i]);
                var count = acc.consumableDict[reward.consumableList[i]];
                var p = ThingIconVM.New(cfgItem, null, cfgItem.iconText, count.ToString());
                rewardVms.Add(p);
            }
            
            // Money and the three resources each get an icon only when positive, with the amount
            // formatted in metric-prefix form by Humanizer's ToMetric.
            if (reward.money > 0)
            {
                var p = ThingIconVM.New(null, null, ((double)reward.money).ToMetric(false, true), "icon_res_cash1");
                rewardVms.Add(p);
            }
            
            if (reward.resource1 > 0)
            {
                var p = ThingIconVM.New(null, null, ((double)reward.resource1).ToMetric(false, true), "icon_res_power1");
                rewardVms.Add(p);
            }
            
            if (reward.resource2 > 0)
            {
                var p = ThingIconVM.New(null, null, ((double)reward.resource2).ToMetric(false, true), "icon_res_metal1");
                rewardVms.Add(p);
            }

            if (reward.resource3 > 0)
            {
                var p = ThingIconVM.New(null, null, ((double)reward.resource3).ToMetric(false, true), "icon_res_dm1");
                rewardVms.Add(p);
            }

            // The score line is built only for a positive gain. It shows the planet name, the
            // score before submission and the gain inside bracketed colour tags.
            if (reward.score > 0)
            {
                var scoreSign = reward.score > 0 ? string.Format("[00FF00]+{0}[-]", reward.score) : string.Format("[FF0000]{0}[-]", reward.score);
                score = string.Format("{0} {1} : {2} {3}", Language.Get("Score in"), Service.MapService.GetPlanetName(reward.planetId), scoreBeforeSubmit, scoreSign);
            }
            else
            {
                score = string.Empty;
            }
			
            exp = string.Format("{0} +{1:N0}", Language.Get("Exp"), reward.exp);

            // Vault describe
            if(pvpOpponentId!=string.Empty)
            {
                var pvpAttackEvent = RepositoryDao<UsrAttackEvent>.GetAll().Where(e => e.Value.attackerId == acc.repoId)
                    .OrderByDescending(e => e.Value.attackTime).FirstOrDefault();
                if (pvpAttackEvent.Value != null)
                {
                    moneyProtected = ((double)pvpAttackEvent.Value.moneyProtected).ToMetric(false, true);
                    res1Protected = ((double)pvpAttackEvent.Value.resource1Protected).ToMetric(false, true);
                    res2Protected = ((double)pvpAttackEvent.Value.resource2Protected).ToMetric(false, true);
                    res3Protected = ((double)pvpAttackEvent.Value.resource3Protected).ToMetric(false, true);

                    if (pvpAttackEvent.Value.moneyProtected > 0 || pvpAttackEvent.Value.resource1Protected > 0 ||
                        pvpAttackEvent.Value.resource2Protected > 0 || pvpAttackEvent.Value.resource3Protected > 0)
                    {
                        vaultDesc = "The opponent's vault prevents you from stealing the following";
                    }
                    else
                    {
                        vaultDesc = "The opponent's vault has no effect.";
                    }
                }
            }
            else
            {
                vaultDesc = "The opponent's vault has no effect.";
            }

            // resultUpdated marks that reward data is filled in, and UpdateLevel runs again so the
            // level fields reflect the account after this reward.
            resultUpdated = true;
            UpdateLevel();
            
            // The bundle is removed from the repository once all its fields have been read for
            // display.
            RepositoryDao<UsrRewardBundle>.RemoveFromRepository(reward.repoId);
        }
		
		public void Continue()
        {
            // Continue is the popup handler registered on a successful submission and leads back
            // to the Home scene.
            AppVM.LoadLevel("Home", true, true);
		}

        public void UpdateContent(Parameters parameters)
        {
            battle = parameters.battle;
        }

        public override void Dispose()
        {
            // Closes the reward and ship entries and any level-up panel before the base dispose.
            if (rewardVms != null)
            {
                foreach (var rewardVm in rewardVms)
                {
                    rewardVm.Close();
                }
            }

            if (shipsVms != null)
            {
                foreach (var shipVm in shipsVms)
                {
                    shipVm.Close();
                }
            }

            if (popupVm != null)
            {
                popupVm.Close();
                popupVm = null;
            }
            
            base.Dispose();
        }

        public bool IfLvUpDialogClose()
        {
            // True when no level-up panel was created or it has already closed; false while it is
            // still open.
            if (popupVm != null && !popupVm.closed)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Heap

        /// <summary>
        /// Read from the constructor's VMBundle; battle must be set for the constructor and
        /// SubmitResult to run.
        /// </summary>
        public class Parameters
        {
            public GBattle battle;
        }
        #endregion
    }
}
