/*
 * Supplies fixed in-memory game data: LoadConfigData builds a fresh dictionary for the requested
 * document type, while both request methods do nothing. Only CfgMonster, UsrShip, CfgBattleAction,
 * CfgSkill and CfgAi get entries; any other type yields an empty dictionary. Each call constructs
 * new objects, so changes to one result do not reach the next. The shared instance comes from
 * Instance.
 */
using System;
using System.Collections.Generic;
using Model;
using Model.Item;
using Model.Character;
using Model.Battle;

namespace DataContext
{
    public class StaticTestDataContext : IDataContext
    {
        #region Singleton
        private static StaticTestDataContext _instance = null;
        public StaticTestDataContext() {
        }
        #endregion

        #region public events 
        /// <summary>
        /// Declared for IDataContext but never raised by this class.
        /// </summary>
        public event Action NotifyChanges;
        #endregion

        /// <summary>
        /// Never calls callback or perInstructionCallback; the same holds for
        /// RequestConfigDataUpdate.
        /// </summary>
        public void RequestConfigData<T>(Action<bool> callback, Action<int, int> perInstructionCallback) where T : CbDocument, new()
        {            
        }

        public void RequestConfigDataUpdate<T>(string lastUpdatedAt, Action<bool> callback, Action<int, int> perInstructionCallback) where T : CbDocument, new()
        {
        }

        public Dictionary<string, T> LoadConfigData<T>() where T : CbDocument, new()
        {
            // Add throws on a duplicate key, so keys within each branch must stay unique.
            Dictionary<string, T> testData = new Dictionary<string, T>();


            // The checks compare exact types, so a subclass of a listed type falls through to an
            // empty result.
            if (typeof(T) == typeof(CfgMonster))
            {
                testData.Add("0", new CfgMonster() as T);
            }
            // Eight ships keyed "0" to "7"; ship "0" has hp 1000 and the rest 500, all with skills
            // "1", "2" and "3".
            if (typeof(T) == typeof(UsrShip))
            {
                testData.Add("0", new UsrShip() { character = new Character() { stat = new CharStat() { atk = 20, atkMult = 1.5, df = 1, dfMult = 10, hp = 1000, hpMult = 1 }, gameSkillList = new List<String>() { "1", "2", "3" } } } as T);
                testData.Add("1", new UsrShip() { character = new Character() { stat = new CharStat() { atk = 20, atkMult = 1.5, df = 1, dfMult = 10, hp = 500, hpMult = 1 }, gameSkillList = new List<String>() { "1", "2", "3" } } } as T);
                testData.Add("2", new UsrShip() { character = new Character() { stat = new CharStat() { atk = 20, atkMult = 1.5, df = 1, dfMult = 10, hp = 500, hpMult = 1 }, gameSkillList = new List<String>() { "1", "2", "3" } } } as T);
                testData.Add("3", new UsrShip() { character = new Character() { stat = new CharStat() { atk = 20, atkMult = 1.5, df = 1, dfMult = 10, hp = 500, hpMult = 1 }, gameSkillList = new List<String>() { "1", "2", "3" } } } as T);
                testData.Add("4", new UsrShip() { character = new Character() { stat = new CharStat() { atk = 20, atkMult = 1.5, df = 1, dfMult = 10, hp = 500, hpMult = 1 }, gameSkillList = new List<String>() { "1", "2", "3" } } } as T);
                testData.Add("5", new UsrShip() { character = new Character() { stat = new CharStat() { atk = 20, atkMult = 1.5, df = 1, dfMult = 10, hp = 500, hpMult = 1 }, gameSkillList = new List<String>() { "1", "2", "3" } } } as T);
                testData.Add("6", new UsrShip() { character = new Character() { stat = new CharStat() { atk = 20, atkMult = 1.5, df = 1, dfMult = 10, hp = 500, hpMult = 1 }, gameSkillList = new List<String>() { "1", "2", "3" } } } as T);
                testData.Add("7", new UsrShip() { character = new Character() { stat = new CharStat() { atk = 20, atkMult = 1.5, df = 1, dfMult = 10, hp = 500, hpMult = 1 } , gameSkillList = new List<String>() {"1" ,"2" ,"3" }} } as T);
            }

            if (typeof(T) == typeof(CfgBattleAction))
            {
                // The values are CfgDmgAction and CfgHealAction objects cast with as T. "0" hits
                // All at 0.6 success chance, "2" hits UsrSel with dmgC 3, "4" hits AllOpp with
                // frequency 2, and "1" hits Self for constant 50 and names "2" as its next action.
                testData.Add("0", new CfgDmgAction() { actionType = GameActionType.Damage, nextGameActionId = "-1", successChance = 0.6, frequency = 1, position = ActionPos.All, dmgC =  1, constant = 0, percolatePower = true, elemAtkType = ElemType.Type1 , animation = "c1_Attack_01" } as T);
                testData.Add("1", new CfgDmgAction() { actionType = GameActionType.Damage, nextGameActionId = "2", successChance = 1, nextChance = 1, frequency = 1, percolatePower = true, position = ActionPos.Self, dmgC = 0, constant = 50, elemAtkType = ElemType.Type1 } as T);
                testData.Add("2", new CfgDmgAction() { actionType = GameActionType.Damage, nextGameActionId = "-1", successChance = 1, frequency = 1, percolatePower = true, position = ActionPos.UsrSel, dmgC = 3, constant = 0, elemAtkType = ElemType.Type1 , animation = "c1_Attack_01"   } as T);
                // The only CfgHealAction, aimed at AllAlly with healC 1 and constant 200.
                testData.Add("3", new CfgHealAction() { actionType = GameActionType.Heal, nextGameActionId = "-1", successChance = 1, frequency = 1, percolatePower = true, position = ActionPos.AllAlly, healC = 1, constant = 200, animation = "c1_Spell_01", holdGround = true } as T);
                testData.Add("4", new CfgDmgAction() { actionType = GameActionType.Damage, nextGameActionId = "-1", successChance = 1, frequency = 2, percolatePower = true, position = ActionPos.AllOpp, dmgC = 1.5f, constant = 0, elemAtkType = ElemType.Type1, animation = "c1_Attack_01" } as T);

            }

           
            if (typeof(T) == typeof(CfgSkill))
            {
                // Each battleActionId is a CfgBattleAction key: Double Edge uses "0", Sacrifice
                // "1", Med Kit "3", Double Attack "4"; action "2" is reached only as the next
                // action of "1".
                testData.Add("0", new CfgSkill() { skillName = "Double Edge", isPassive = false, skillPower = 2, battleActionId = "0", cooldown = 2, ap = 5, aiPower = 5, skillType = SkillType.Damage } as T);
                testData.Add("1", new CfgSkill() { skillName = "Sacrifice", isPassive = false, skillPower = 2, battleActionId = "1", cooldown = 6, ap = 5, aiPower = 10, skillType = SkillType.Damage } as T);
                testData.Add("2", new CfgSkill() { skillName = "Med Kit", isPassive = false, skillPower = 1, battleActionId = "3", cooldown = 2, ap = 5, aiPower = 5, skillType = SkillType.Heal } as T);
                testData.Add("3", new CfgSkill() { skillName = "Double Attack", isPassive = false, skillPower = 1, battleActionId = "4", cooldown = 4, ap = 5, aiPower = 5, skillType = SkillType.Damage } as T);
            }

            if (typeof(T) == typeof(CfgAi))
            {
                // Twenty entries: cc 0 to 3 times aic 1 to 5, keyed cc*5+aic, so keys run "1" to
                // "20" with no "0".
                for (int cc = 0; cc <=3 ; cc++)
                {
                // The cast binds before the addition, so characterClass is cc+1; hpRemain is
                // (aic*2-1)*0.1, about 0.1, 0.3, 0.5, 0.7, 0.9. Example: cc=2, aic=3 gives key
                // "13", class value 3, hpRemain about 0.5. Every entry shares the same
                // skillPriority, from Damage 8 down to StatusRm 1.
                for (int aic = 1; aic <=5 ; aic++) 
                    testData.Add((cc * 5 + aic).ToString(), new CfgAi() { dataId= (cc*5+aic).ToString(), ver=1, characterClass = (CharacterClass)cc +1 , decisive = 0.7f , hpRemain = (aic*2-1)*0.1f , skillPriority = new Dictionary<SkillType, int>{ { SkillType.Damage, 8},{ SkillType.Heal, 7},{ SkillType.BuffAtk, 6},{ SkillType.BuffDf, 5},{ SkillType.Debuff, 4},{ SkillType.Shield, 3},{ SkillType.Status, 2}, { SkillType.StatusRm, 1} } } as T);

                }
            }
            return testData;
        }

        #region Singleton
        /// <summary>
        /// Creates the shared instance on first access; the public constructor still allows
        /// separate ones.
        /// </summary>
        public static StaticTestDataContext Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new StaticTestDataContext();
                }
                return _instance;
            }

        }

     
        #endregion
    }
}
