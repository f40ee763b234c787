/*
 * Holds the battle rules and the battle-related server calls in one static service. Lookup helpers
 * fetch config and user records from RepositoryDao, and GetGBattleActionFromCfg turns a config
 * action into its runtime action class. The damage methods combine base stats with the buffs on
 * the user and the target, scaling most buff values by power and stack, and then subtract a
 * quarter of the defense. Icon helpers turn a buff or a status into icon-key counts. The request
 * methods send parameters through Connector.Instance.RequestNeedToken, and each completion handler
 * writes status before it invokes the caller's callback, so status holds the result of the last
 * request to finish.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Battle;
using Model.Item;
using Model.Character;
using Model.Game;
using Model.Atlas;
using Service;
using Stores;

namespace Service
{
    public static class BattleService
    {
        /// <summary>
        /// Stays null until the first request handler runs; nothing else in this class resets it.
        /// </summary>
        private static string _status = null;
        /// <summary>
        /// Only this class's request handlers set it: the localized "OK" text on success, or
        /// Connector.Instance.error on failure. Because it is written before the caller's callback
        /// runs, a callback can read it for its own request.
        /// </summary>
        public static string status
        {
            get
            {
                return _status;
            }
            private set
            {
                _status = value;
            }
        }
        
        public static CfgSkill GetSkillFromId(string id)
        {
            return RepositoryDao<CfgSkill>.Get(id);
        }
        
        public static UsrEquipment GetUsrEquipmentFromId(string id)
        {
            return RepositoryDao<UsrEquipment>.Get(id);
        }

        public static CfgEquipment GetCfgEquipmentFromId(string id)
        {
            return RepositoryDao<CfgEquipment>.Get(id);
        }
        
        /// <summary>
        /// Fetches the config by id and delegates to GetGBattleActionFromCfg, so the level is
        /// passed through unchanged.
        /// </summary>
        public static GBattleAction GetGBattleActionFromId(string cfgBattleActionid, int level)
        {
            var cfg = RepositoryDao<CfgBattleAction>.Get(cfgBattleActionid);
            return GetGBattleActionFromCfg(cfg, level);
        }

        /// <summary>
        /// Picks the runtime class from cfg.actionType and casts cfg to the matching config
        /// subclass. If the config object is not of that subclass, the cast throws
        /// InvalidCastException. Any actionType not listed in the switch leaves action null, so
        /// callers must handle a null result.
        /// </summary>
        public static GBattleAction GetGBattleActionFromCfg(CfgBattleAction cfg, int level)
        {
            GBattleAction action = null;

            switch (cfg.actionType)
            {
                case GameActionType.AddBuff:
                    action = new GAddBuffAction((CfgAddBuffAction)cfg, level);
                    break;
                case GameActionType.RmBuff:
                    action = new GRmBuffAction((CfgRmBuffAction)cfg, level);
                    break;
                case GameActionType.Damage:
                    action = new GDmgAction((CfgDmgAction)cfg, level);
                    break;
                case GameActionType.Heal:
                    action = new GHealAction((CfgHealAction)cfg, level);
                    break;
                case GameActionType.Shield:
                    action = new GShieldAction((CfgShieldAction)cfg, level);
                    break;
            }
            
            return action;
        }

        public static CfgBuff GetBuffFromId(string id)
        {
            return RepositoryDao<CfgBuff>.Get(id);
        }

        /// <summary>
        /// Effective dex is the base dex plus dex * power * stack for each buff. Example: base 10
        /// and one buff with dex 2, power 1.5 and stack 2 adds 6, which gives 16.
        /// </summary>
        private static double CalculateDex(GCharacter user)
        {
            var dex = user.character.stat.dex;

            foreach (var buff in user.buffList)
            {
                if (buff.stat.dex != 0)
                {
                    dex += buff.stat.dex * buff.power * buff.stack;
                }
            }

            return dex;
        }

        public static double CalculateSpiritStealProbability(GCharacter user, GCharacter target)
        {
            //DEX influences SPIRIT_STEAL probability. Its gain and loss strategy is defined below:
            //// If sourceDex <= targetDex, the probability of SPIRIT_STEAL is 0;
            //// else if sourceDex >= 2 x targetDex, the probability of SPIRIT_STEAL is 1 (i.e. 100%);
            //// else the probability grows linearly;

            var sourceDex = CalculateDex(user);
            var targetDex = CalculateDex(target);
            // Example: sourceDex 15 and targetDex 10 give a ratio of 1.5 and a probability of 0.5.
            // At 25 against 10 the ratio is 2.5, and the clamp caps the result at 1.
            var ratio = sourceDex / targetDex;
            var prob = Mathf.Clamp((float)ratio - 1f, 0f, 1f);

            return prob;
        }

        /// <summary>
        /// Physical damage from the user's attack against the target's defense, with an optional
        /// crit multiplier and damage based on the target's HP. The skill power scales the random
        /// part and the attack part, but not act.constant or the HP-based terms.
        /// </summary>
        public static int CalculateDamage(GCharacter user, GCharacter target, GDmgAction act, double skillPower, bool crit)
        {
            double atkFlat = 0;
            double atkPerc = 1 + user.character.stat.atkMult;
            // randC is the width of the random bonus added to act.dmgC. It is floored at 0 here
            // and again after each buff changes it, so it can never go negative.
            var randC = Mathf.Max(0, (float)(act.randC + user.character.stat.randC));

            foreach (var buff in user.buffList)
            {
                // A buff with a nonzero flat atk never reaches its atkMult branch, so one buff
                // feeds either the flat sum or the multiplier, never both.
                if(buff.stat.atk != 0)
                {
                    atkFlat += buff.stat.atk * buff.power * buff.stack;
                }
                else if (buff.stat.atkMult != 0)
                {
                    atkPerc += buff.stat.atkMult * buff.power * buff.stack;
                }
                if(buff.stat.randC != 0)
                {
                    randC = Mathf.Max(0, (float)(randC + buff.stat.randC * buff.power * buff.stack));
                }
            }

            // The 0.1 floor stops heavy multiplier debuffs from driving attack to zero or below.
            atkPerc = Mathf.Max(0.1f, (float)atkPerc);
            // Example: atk 100, atkMult 0 and one buff with atk 10, power 1 and stack 2 give
            // atkFlat 20, atkPerc 1 and totalAtk 120. A result below zero is clamped to 0.
            var totalAtk = Mathf.Max(0, (float)((user.character.stat.atk + atkFlat) * atkPerc));

            double defFlat = 0;
            double defPerc = 1 + target.character.stat.dfMult;

            // Defense mirrors the attack pass: flat df and dfMult are exclusive per buff, and the
            // target's buffs can also widen randC.
            foreach (var buff in target.buffList)
            {
                if (buff.stat.df != 0)
                {
                    defFlat += buff.stat.df * buff.power * buff.stack;
                }
                else if (buff.stat.dfMult != 0)
                {
                    defPerc += buff.stat.dfMult * buff.power * buff.stack;
                }
                if (buff.stat.randC != 0)
                {
                    randC = Mathf.Max(0, (float)(randC + buff.stat.randC));
                }
            }

            // Same 0.1 floor as the attack multiplier, so total defense stays at or above zero.
            defPerc = Mathf.Max(0.1f, (float)defPerc);
            var totalDef = Mathf.Max(0, (float)((target.character.stat.df + defFlat) * defPerc));

            // Example: dmgC 1.0, randC 0.2, a random draw of 0.5, skillPower 1.5 and totalAtk 120
            // give (1.0 + 0.1) * 1.5 * 120 = 198.
            var damage = (act.dmgC + randC * RandomService.NextDouble(user.objectId)) * skillPower * totalAtk;

            double critMult = 1;
            if (crit)
            {
                // The crit bonus adds the action's and the character's critDmgC to 1. Buff
                // critDmgC is scaled by stack only, not by power.
                critMult += act.critDmgC + user.character.stat.critDmgC;
                foreach (var buff in user.buffList)
                {
                    if (buff.stat.critDmgC != 0)
                    {
                        critMult += buff.stat.critDmgC * buff.stack;
                    }
                }
            }
            // act.constant is added after the crit multiplier, so crits do not scale it.
            damage = act.constant + damage * critMult;
            // Only the stat-based part is reduced by a quarter of defense and floored at 0. The
            // max-HP, current-HP and missing-HP terms are added after that, so defense never
            // reduces them. Example: damage 198 and totalDef 80 give 198 - 20 = 178; with
            // dmgPercMax 0.05 and maxHp 1000 that adds 50, and the ceiling yields 228.
            var dmg = Mathf.CeilToInt((float)(
                Mathf.Max(0, (float)(damage - totalDef* 0.25)) +
                act.dmgPercMax * target.maxHp +
                act.dmgPercCurrent * target.currentHp +
                act.dmgPercMissing * (target.maxHp - target.currentHp)));

            return dmg;
        }

        /// <summary>
        /// Elemental damage for the action's element only. It returns 0 at once when the action has
        /// no element, and it uses only element-tagged buffs plus the character's per-element
        /// stats.
        /// </summary>
        public static int CalculateElemDamage(GCharacter user, GCharacter target, GDmgAction act, double skillPower, bool crit)
        {
            int dmg = 0;
            var elem = act.elemAtkType;
            if (elem == ElemType.None)
            {
                return 0;
            }

            double atkFlat = 0;
            double atkPerc = 1;

            foreach (var buff in user.buffList)
            {
                // A buff tagged ElemType.All applies to every element. As in the physical pass,
                // flat atk and atkMult are exclusive within one buff.
                if (buff.elemStat.elemType == elem || buff.elemStat.elemType == ElemType.All)
                {
                    if (buff.elemStat.atk != 0)
                    {
                        atkFlat += buff.elemStat.atk * buff.power * buff.stack;
                    }
                    else if (buff.elemStat.atkMult != 0)
                    {
                        atkPerc += buff.elemStat.atkMult * buff.power * buff.stack;
                    }
                }
            }

            atkPerc = Mathf.Max(0.1f, (float)atkPerc);

            double totalBaseAtk = 0;

            // A user with no entry for this element still gets damage from element buffs, because
            // the base attack is then just atkFlat * atkPerc.
            if (user.character.elemStatDict.ContainsKey(elem))
            {
                var userElemStat = user.character.elemStatDict[elem];
                // Buff multipliers add into atkPerc, while the character's own element atkMult is
                // a separate factor. Example: atk 50, atkFlat 10, atkPerc 1.2 and atkMult 0.5 give
                // 60 * 1.2 * 1.5 = 108.
                totalBaseAtk = (userElemStat.atk + atkFlat) * atkPerc * (1 + userElemStat.atkMult);
            }
            else
            {
                totalBaseAtk = atkFlat * atkPerc;
            }

            // Unlike the physical path, the random width comes only from the action's randElemC,
            // with no character or buff contribution.
            var elemDmg = (act.elemDmgC + act.randElemC * RandomService.NextDouble(user.objectId)) * skillPower * totalBaseAtk;

            double critMult = 1;

            if (crit)
            {
                // The crit multiplier is built the same way as the physical one and uses the
                // non-elemental critDmgC stats.
                critMult += act.critDmgC + user.character.stat.critDmgC;
                foreach (var buff in user.buffList)
                {
                    if (buff.stat.critDmgC != 0)
                    {
                        critMult += buff.stat.critDmgC * buff.stack;
                    }
                }
            }

            elemDmg = act.constant + elemDmg * critMult;

            CharElemStat elemStat = null;
            // The lookup is kept for the defense step below; elemStat stays null when the target
            // has no entry for this element.
            var doesTargetHaveElemDef = target.character.elemStatDict.TryGetValue(elem, out elemStat);
            double totalBaseElemDef = 0;

            var defFlat = 0d;
            var defPerc = 1d;
            
            // Element defense buffs follow the same matching rule as the attack buffs: the same
            // element or ElemType.All.
            foreach (var buff in target.buffList)
            {
                if(buff.elemStat.elemType==elem || buff.elemStat.elemType == ElemType.All)
                {
                    if (buff.elemStat.df != 0)
                    {
                        defFlat += buff.elemStat.df * buff.power * buff.stack;
                    }
                    else if (buff.elemStat.dfMult != 0)
                    {
                        defPerc += buff.elemStat.dfMult * buff.power * buff.stack;
                    }
                }
            }

            defPerc = Mathf.Max(0.1f, (float)defPerc);

            // This check comes after the constant and crit are applied, so a zero or negative
            // total skips the defense calculation and returns 0.
            if (elemDmg <= 0)
            {
                return 0;
            }

            // The buff-only defense is the fallback; it is replaced when the target has its own
            // stat for this element.
            totalBaseElemDef = defFlat * defPerc;

            if (doesTargetHaveElemDef)
            {
                totalBaseElemDef = (elemStat.df + defFlat) * defPerc;
            }

            // Only a quarter of element defense is subtracted, as in the physical path. The result
            // is floored at 0 and rounded up.
            dmg = Mathf.CeilToInt(Mathf.Max(0, (float)(elemDmg - totalBaseElemDef * 0.25)));

            return dmg;
        }

        /// <summary>
        /// True when the action has no requirement, or when at least one of the required status
        /// flags is set on the target; a bitwise AND means any shared flag is enough.
        /// </summary>
        private static bool CheckStatusReq(GBattleAction action, GCharacter target)
        {
            if (action.requiredStatus == StatusEffect.None)
            {
                return true;
            }
            return (action.requiredStatus & target.status) > StatusEffect.None;
        }

        /// <summary>
        /// Adds stack to an existing count or creates the key. Repeated calls for the same key
        /// accumulate, so two sources of "up" give a count of 2.
        /// </summary>
        public static void AddDictHelper(Dictionary<string, int> dict, string key, int stack = 1)
        {
            if (dict.ContainsKey(key))
            {
                dict[key] += stack;
            }
            else
            {
                dict.Add(key, stack);
            }
        }

        /// <summary>
        /// Builds icon-key counts for one buff so the UI can show one icon per key together with
        /// its count.
        /// </summary>
        public static Dictionary<string, int> CalcBuffIcons(GBuff gBuff)
        {
            var dict = new Dictionary<string,int>();

            // A custom icon wins over everything else and carries the buff's stack as its count;
            // the stat-based icons below are then skipped.
            if(gBuff.buffIcon != null && gBuff.buffIcon != String.Empty)
            {
                AddDictHelper(dict, gBuff.buffIcon, gBuff.stack);
            }
            else
            {
                // Flat and multiplier changes share one key, so a buff that raises both atk and
                // atkMult gives a count of 2 on the atk-up icon.
                if (gBuff.stat.atk > 0)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_atk_up");
                }
                if (gBuff.stat.atk < 0)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_atk_down");
                }

                if (gBuff.stat.atkMult > 0)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_atk_up");
                }
                if (gBuff.stat.atkMult < 0)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_atk_down");
                }

                if (gBuff.stat.df > 0)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_def_up");
                }
                if (gBuff.stat.df < 0)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_def_down");
                }

                if (gBuff.stat.dfMult > 0)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_def_up");
                }
                if (gBuff.stat.dfMult < 0)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_def_down");
                }

                // A positive spd maps to the cost-up icon and a negative spd to cost-down.
                if (gBuff.stat.spd > 0)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_cost_up");
                }
                if (gBuff.stat.spd < 0)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_cost_down");
                }

                // Each element type has its own set of shield keys. The Type1 branch uses the fire
                // keys, and the later branches pick theirs by elemType in the same pattern.
                if (gBuff.elemStat.df > 0 && gBuff.elemStat.elemType == ElemType.Type1)
                {
                    // Element dfMult icons use AddDictHelper, so a buff with both df and dfMult
                    // of the same sign and element counts twice on that key.
                    dict.Add("v1_battle_icon_eff_shield_fire_up", 1);
                }
                if (gBuff.elemStat.df < 0 && gBuff.elemStat.elemType == ElemType.Type1)
                {
                    dict.Add("v1_battle_icon_eff_shield_fire_down", 1);
                }

                if (gBuff.elemStat.dfMult > 0 && gBuff.elemStat.elemType == ElemType.Type1)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_shield_fire_up");
                }
                if (gBuff.elemStat.dfMult < 0 && gBuff.elemStat.elemType == ElemType.Type1)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_shield_fire_down");
                }

                if (gBuff.elemStat.df > 0 && gBuff.elemStat.elemType == ElemType.Type2)
                {
                    dict.Add("v1_battle_icon_eff_shield_water_up", 1);
                }
                if (gBuff.elemStat.df < 0 && gBuff.elemStat.elemType == ElemType.Type2)
                {
                    dict.Add("v1_battle_icon_eff_shield_water_down", 1);
                }

                if (gBuff.elemStat.dfMult > 0 && gBuff.elemStat.elemType == ElemType.Type2)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_shield_water_up");
                }
                if (gBuff.elemStat.dfMult < 0 && gBuff.elemStat.elemType == ElemType.Type2)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_shield_water_down");
                }

                if (gBuff.elemStat.df > 0 && gBuff.elemStat.elemType == ElemType.Type3)
                {
                    dict.Add("v1_battle_icon_eff_shield_thun_up", 1);
                }
                if (gBuff.elemStat.df < 0 && gBuff.elemStat.elemType == ElemType.Type3)
                {
                    dict.Add("v1_battle_icon_eff_shield_thun_down", 1);
                }

                if (gBuff.elemStat.dfMult > 0 && gBuff.elemStat.elemType == ElemType.Type3)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_shield_thun_up");
                }
                if (gBuff.elemStat.dfMult < 0 && gBuff.elemStat.elemType == ElemType.Type3)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_shield_thun_down");
                }

                if (gBuff.elemStat.df > 0 && gBuff.elemStat.elemType == ElemType.Type4)
                {
                    dict.Add("v1_battle_icon_eff_shield_poison_up", 1);
                }
                if (gBuff.elemStat.df < 0 && gBuff.elemStat.elemType == ElemType.Type4)
                {
                    dict.Add("v1_battle_icon_eff_shield_poison_down", 1);
                }

                if (gBuff.elemStat.dfMult > 0 && gBuff.elemStat.elemType == ElemType.Type4)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_shield_poison_up");
                }
                if (gBuff.elemStat.dfMult < 0 && gBuff.elemStat.elemType == ElemType.Type4)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_shield_poison_down");
                }

                if (gBuff.elemStat.df > 0 && gBuff.elemStat.elemType == ElemType.Type5)
                {
                    dict.Add("v1_battle_icon_eff_shield_holy_up", 1);
                }
                if (gBuff.elemStat.df < 0 && gBuff.elemStat.elemType == ElemType.Type5)
                {
                    dict.Add("v1_battle_icon_eff_shield_holy_down", 1);
                }

                if (gBuff.elemStat.dfMult > 0 && gBuff.elemStat.elemType == ElemType.Type5)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_shield_holy_up");
                }
                if (gBuff.elemStat.dfMult < 0 && gBuff.elemStat.elemType == ElemType.Type5)
                {
                    AddDictHelper(dict, "v1_battle_icon_eff_shield_holy_down");
                }
            }
            return dict;
        }

        /// <summary>
        /// Each status flag is tested on its own, so a combined status yields one entry per set
        /// flag, each with a count of 1.
        /// </summary>
        public static Dictionary<string,int> CalcStatusIcons(GStatus gStatus)
        {
            var dict = new Dictionary<string, int>();
            
            if ((gStatus.status & StatusEffect.Stunned) > StatusEffect.None)
            {
                dict.Add("v1_battle_icon_eff_stun", 1);
            }
            if((gStatus.status & StatusEffect.Poison) > StatusEffect.None)
            {
                dict.Add("v1_battle_icon_eff_poison", 1);
            }
            if ((gStatus.status & StatusEffect.Confuse) > StatusEffect.None)
            {
                dict.Add("v1_battle_icon_eff_confuse", 1);
            }
            
            return dict;
        }

        // マップステージ選択時に呼び出す
        // （選択したステージに遷移して、バトルしてそのルートを進むことになる）
        public static void SelectStage(string stageDataId, Action<bool> callback)
        {
            // The status is set first, then the caller's callback runs, and the select analytics
            // event is logged only on success, after the callback.
            Action<bool> request_callback = (b) => {
                BattleService.status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null) callback(b);
                if (b)
                {
                    AnalyticsService.LogEventBattleSelect();
                }
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("stageId", stageDataId);
            // RequestNeedToken completes through request_callback, so the caller learns the
            // outcome only through its callback.
            Connector.Instance.RequestNeedToken("battle/stage", parameters, request_callback);
        }

        /// <summary>
        /// Sends the battle outcome, flattening both fleets into indexed keys. shipLost and
        /// oppShipLost are read at the same indexes as their id arrays, so each must be at least as
        /// long as its id array, or the loop throws.
        /// </summary>
        public static void SubmitResult(bool win, int itemCount, string[] cfgShipIds, int[] shipLost, string[] oppCfgShipIds, int[] oppShipLost, Action<bool> callback)
        {
            // Falls back to an empty schedule id when PlayerPrefs holds no "cfgScheduleId".
            var scheduleId = PlayerPrefs.GetString("cfgScheduleId", string.Empty);
            var gameAccount = GameAccountService.GetUsrGameAccount();

            Action<bool> request_callback = (b) => {
                BattleService.status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null) callback(b);
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // A planet saved under "battle planet" takes priority; otherwise the account's current
            // planet is sent.
            var planetId = PlayerPrefs.GetString("battle planet", gameAccount.currentPlanetId);
            parameters.Add("planetId", planetId);
            parameters.Add("scheduleId", scheduleId);
            parameters.Add("win", win.ToString());
            parameters.Add("itemCount", itemCount.ToString());
            parameters.Add("shipCount", cfgShipIds.Length.ToString());
            // Example: two ships produce cfgShipId0, shipLost0, cfgShipId1 and shipLost1, with
            // shipCount "2" telling the receiver how many indexes to read.
            for (int i = 0; i < cfgShipIds.Length; i++)
            {
                parameters.Add("cfgShipId" + i.ToString(), cfgShipIds[i]);
                parameters.Add("shipLost" + i.ToString(), shipLost[i].ToString());
            }
            parameters.Add("oppShipCount", oppCfgShipIds.Length.ToString());
            for (int i = 0; i < oppCfgShipIds.Length; i++)
            {
                parameters.Add("oppCfgShipId" + i.ToString(), oppCfgShipIds[i]);
                parameters.Add("oppShipLost" + i.ToString(), oppShipLost[i].ToString());
            }
            Connector.Instance.RequestNeedToken("battle/submit", parameters, request_callback);
        }

        public static UsrRewardBundle GetUsrRewardBundleForBattle()
        {
            // The id is built from fixed parts, so it always resolves to "UsrRewardBundle_v1_0".
            return RepositoryDao<UsrRewardBundle>.Get(string.Format("UsrRewardBundle_v{0}_0", "1"));
        }

        public static void FindPvp(Action<bool> callback)
        {
            Action<bool> request_callback = (b) => {
                BattleService.status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null) callback(b);
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("x", "1");
            Connector.Instance.RequestNeedToken("battle/findPvp", parameters, request_callback);
        }

        public static void UnlockPvp(Action<bool> callback = null)
        {
            Action<bool> request_callback = (b) => {
                BattleService.status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null) callback(b);
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("x", "1");
            Connector.Instance.RequestNeedToken("battle/unlock_pvp", parameters, request_callback, false, false);
        }

        public static void GetUsrUpdateOnly(Action<bool> callback)
        {
            Action<bool> request_callback = (b) => {
                BattleService.status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null) callback(b);
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("dummy", "x");
            Connector.Instance.RequestNeedToken("accountupdate/update_only", parameters, request_callback, false, false);
        }

        /// <summary>
        /// Sends the last attack and defend event ids so the server can work from those points.
        /// </summary>
        public static void GetEvents(string lastAttackEvent, string lastDefendEvent, Action<bool> callback)
        {
            Action<bool> request_callback = (b) => {
                BattleService.status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null) callback(b);
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("lastAttackEvent", lastAttackEvent);
            parameters.Add("lastDefendEvent", lastDefendEvent);
            Connector.Instance.RequestNeedToken("accountupdate/events", parameters, request_callback, false, false);
        }

        public static void GetUsrUpdate(string lastAttackEvent, string lastDefendEvent, Action<bool> callback)
        {
            Action<bool> request_callback = (b) => {
                BattleService.status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null) callback(b);
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("lastAttackEvent", lastAttackEvent);
            parameters.Add("lastDefendEvent", lastDefendEvent);
            Connector.Instance.RequestNeedToken("accountupdate/get", parameters, request_callback);
        }

        public static void DeleteUsrAttackEvent(string usrAttackEventId,Action<bool> callback)
        {
            Action<bool> request_callback = (b) => {
                BattleService.status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null) callback(b);
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("usrAttackEventId",usrAttackEventId);
            // Removes one attack event by its id; the result arrives only through the callback.
            Connector.Instance.RequestNeedToken("accountupdate/remove", parameters, request_callback);
        }

        public static void CleanUsrUpdate(Action<bool> callback)
        {
            Action<bool> request_callback = (b) => {
                BattleService.status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null) callback(b);
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("x", "1");
            Connector.Instance.RequestNeedToken("accountupdate/clean", parameters, request_callback, false, false);
        }

        public static void UpdatePlantStages(Action<bool> callback)
        {
            Action<bool> request_callback = (b) => {
                BattleService.status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null) callback(b);
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("x", "1");
            Connector.Instance.RequestNeedToken("battle/updatePlanetStages", parameters, request_callback);
        }

        public static UsrStage GetUsrStageById(string id)
        {
            return RepositoryDao<UsrStage>.Get(id);
        }

        public static CfgStage GetCfgStageByStageNo(int stageNo)
        {
            // When no stage has that number, FirstOrDefault yields a default pair, so the result
            // is the default CfgStage value. If several stages match, the first one enumerated
            // wins.
            return RepositoryDao<CfgStage>.GetAll().Where(e=> e.Value.stageNo == stageNo).FirstOrDefault().Value;
        }

        public static CfgStage GetCfgStageById(string id)
        {
            return RepositoryDao<CfgStage>.Get(id);
        }

        public static UsrStage GetUsrStage(string gameAccountId, string fleetType)
        {
             // First throws InvalidOperationException when no stage matches. The stage type is
             // matched by its ToString text against fleetType.
             return RepositoryDao<UsrStage>.GetAll().Where(e => e.Value.usrGameAccountId == gameAccountId && e.Value.stageType.ToString() == fleetType).First().Value;
        }

        /// <summary>
        /// Finds stages whose reward bundle contains the given thing, pairs each with the planets
        /// that list it, and returns the 12 nearest pairs by estimated travel time from the current
        /// planet. Both output lists share the same indexes.
        /// </summary>
        public static void GetCfgStageByReward(string thingId, ref List<CfgStage> cfgStages, ref List<CfgPlanet> cfgPlanets)
        {
            var gameAccount = GameAccountService.GetUsrGameAccount();
            var rewardBundles = RepositoryDao<CfgRewardBundle>.GetAll().Values.Where(e => e.itemList.Contains(thingId)).ToArray();
            var distanceList = new List<double>();
            var stages = new List<CfgStage>();
            var planets = new List<CfgPlanet>();
            foreach(var rewardBundle in rewardBundles)
            {
                // Only the first stage linked to each bundle is used. When no stage links to it,
                // Value is null and the bundle is skipped.
                var stage = RepositoryDao<CfgStage>.GetAll().Where(e => e.Value.rewardBundleId == rewardBundle.repoId).FirstOrDefault().Value;
                if (stage == null) continue;
                var planet = RepositoryDao<CfgPlanet>.GetAll().Values.Where(e => e.stages.Contains(stage.repoId)).ToArray();
                // A stage that appears on several planets yields one entry per planet, so one
                // stage can occupy several of the 12 slots.
                foreach(var plan in planet)
                {
                    stages.Add(stage);
                    planets.Add(plan);
                    var route = MapService.instance.FindRoute(gameAccount.currentPlanetId, plan.repoId);
                    // Distance is the estimated smuggle time in minutes along the route found by
                    // MapService, not a spatial distance.
                    var distance = MapService.instance.EstimatedSmuggleTimeInMin(route);
                    distanceList.Add(distance);
                }
            }

            var distances = distanceList.ToArray();
            var stageArray = stages.ToArray();
            var planetArray = planets.ToArray();
            // An in-place exchange sort in ascending order of distance. Each swap moves the stage
            // and the planet together with the distance, which keeps the three arrays aligned.
            for (int i = 0; i < distances.Length; i++)
            {
                for (int j = i + 1; j < distances.Length; j++)
                {
                    if (distances[i] > distances[j])
                    {
                        var d = distances[i];
                        distances[i] = distances[j];
                        distances[j] = d;
                        var s = stageArray[i];
                        stageArray[i] = stageArray[j];
                        stageArray[j] = s;
                        var p = planetArray[i];
                        planetArray[i] = planetArray[j];
                        planetArray[j] = p;
                    }
                }
            }

            // Take(12) returns fewer entries when fewer matches exist, and the nearest come first.
            cfgStages = stageArray.Take(12).ToList();
            cfgPlanets = planetArray.Take(12).ToList();
       }

        public static void DemoBattleFinished(Action<bool> callback)
        {
            Action<bool> request_callback = (b) => {
                BattleService.status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null) callback(b);
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("x", "1");
            Connector.Instance.RequestNeedToken("battle/demo_battle_finished", parameters, request_callback);
        }


    }
}
