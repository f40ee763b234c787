/*
 * Builds a battle unit for a ship group and handles its damage. The constructor selects the basic
 * and advent skills by the ship's star rating and adds tactic buffs. It sorts the star-unlocked
 * skills into passive buffs and a type-keyed skill dictionary, and takes an ultimate skill from
 * the first equipped item. CalculateStat must run after all buffs are in buffList, because it sums
 * their hp bonuses into the group's total hp. It then scales that hp by ships present over
 * troopMax and sets hpPerShip. CalculateDamage scales and caps outgoing damage per ship.
 * ApplyDamage drains the shield first, then updates hp and ship count, and handles spirit steal,
 * shield expiry and death.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Model.Battle;
using Model.Item;

namespace Model.Character
{
    public class GShip : GCharacter
    {
        /// <summary>
        /// Ship counts default to 1, and the constructor replaces both with the count argument.
        /// </summary>
        private int             _countMax       = 1;
        private int             _countCurrent   = 1;
        private UsrShip         _usrShip;
        
        private string          _atkEfect;
        private string          _atkHit;
        private int             _troopMax;
        private int             _hpPerShip;
        
        /// <summary>
        /// These values are passed to usrShip.CalculateWithEquipment when stats are recomputed.
        /// </summary>
        private Dictionary<VarType, double>  vals;

        public GShip(UsrShip ship, Team team, int characterPos, Battle.GBattle gBattle, Vector3 physicalPos, int count, int kTroopMax, Dictionary<VarType, double> kVals, Tactic tactic) : base(ship.character, team, characterPos, gBattle, physicalPos)
        {
            usrShip         = ship;
            classType       = usrShip.classType;
            formation       = usrShip.formation;
            countMax        = count;
            countCurrent    = countMax;
            troopMax        = kTroopMax;
            vals            = kVals;
            
            // This converts a skill id into a GSkill at the character's level. An empty id yields
            // null, so lists built with it can contain null entries.
            Func<string, GSkill> f = (i) => {
                GSkill result = i == string.Empty ? null : new GSkill(i, this, character.level);
                return result;
            };

            // Both tables are indexed by star, so star must be between 0 and 5. For example, star
            // 5 uses basic skill index 5 and advent index 6, star 3 or 4 uses advent index 3, and
            // star 0 to 2 has no advent skill (-1).
            var starToBasicSkillIndex = new [] {1, 1, 1, 1, 1, 5};
            var starToAdventSkillIndex = new [] {-1, -1, -1, 3, 3, 6};

            var basicSkillIndex = starToBasicSkillIndex[(int)usrShip.star];
            // The star table is used only when the character has exactly 7 skill ids. Otherwise,
            // index 1 is used, so the list needs at least two entries.
            basicSkill = f(character.gameSkillList[character.gameSkillList.Count == 7 ? basicSkillIndex : 1]);
            var adventSkillIndex = starToAdventSkillIndex[(int)usrShip.star];

            if (adventSkillIndex > -1 && character.gameSkillList.Count == 7)
            {
                var ad = f(character.gameSkillList[adventSkillIndex]);
                // A passive advent skill is not set as advSkill. Passive effects are handled
                // through buffList instead.
                if (!ad.skill.isPassive)
                {
                    advSkill = ad;
                }
            }

            // The battle range always comes from the basic skill's action configuration.
            battleRange = this.basicSkill.gAction.cfgBattleAction.range;
            
            // First throws InvalidOperationException when no configured tactic matches the given
            // tactic.
            CfgTactic ct = RepositoryDao<CfgTactic>.GetAll().Values.First(e => e.tactic == tactic);

            foreach (string bid in ct.buffIds)
            {
                CfgBuff cfgBuff = Service.BattleService.GetBuffFromId(bid);
                GBuff buff      = new GBuff(cfgBuff, 1, 1, 1);

                buffList.Add(buff);

                // Every tactic buff is added to buffList. Only buffs whose status is neither Nil
                // nor Continuous also get a GStatus, using the config's round and duration.
                if (cfgBuff.status != StatusEffect.Nil && cfgBuff.status != StatusEffect.Continuous)
                {
                    GStatus stat = new GStatus(cfgBuff.status, cfgBuff.round, cfgBuff.duration, 1);
                    statusList.Add(stat);
                }
            }

            // skillList has one entry per id in gameSkillList, in the same order, with null for
            // empty ids.
            skillList = new ObservableCollection<GSkill>(character.gameSkillList.Select(f));

            if (skillList.Count > 0)
            {
                // Only indices up to the star value are unlocked. For example, star 2 processes
                // entries 0, 1 and 2, giving three skills at most.
                for (int i = 0; i < skillList.Count && i <= usrShip.star; ++i)
                {
                    GSkill skill = skillList[i];
                    
                    if (skill == null)
                        continue;
                    
                    if (skill.skill.isPassive)
                    {
                        CfgBuff cfgBuff = Service.BattleService.GetBuffFromId(skill.skill.buffId);
                        
                        // Atk and Def passives are skipped here because CalculateStat adds them
                        // directly into the character's stats and then removes them from
                        // skillList.
                        if (cfgBuff.status == StatusEffect.AtkBuff || cfgBuff.status == StatusEffect.DefBuff) 
                        {
                            continue;
                        }

                        GBuff buff = new GBuff(cfgBuff, skill.skill.skillPower, skill.level, 1);

                        buffList.Add(buff);

                        // For an on-death buff, the first trigger action name replaces the unit's
                        // explosion.
                        if (buff.trigger == BattleTrigger.OnDeath)
                        {
                            if (buff.triggerAction != null && 0 < buff.triggerAction.sName.Count)
                            {
                                explosionOverride = buff.triggerAction.sName[0];
                            }
                        }
                    }
                    else
                    {
                        // 스킬 타입 별로 분류
                        if (!skillDict.ContainsKey(skill.skill.skillType))
                        {
                            // Active skills are grouped by skillType. The first skill of a type
                            // creates that type's list, and later skills of the same type are
                            // appended.
                            List<GSkill> dictSkillList  = new List<GSkill>();
                            dictSkillList.Add(skill);
                            skillDict[skill.skill.skillType]   = dictSkillList;
                        }
                        else
                        {
                            skillDict[skill.skill.skillType].Add(skill);
                        }
                    }
                }
            }
            
            // 얼티밋 스킬
            if (usrShip.equipIdDict.Count() > 0)
            {
                // Both dictionaries must be non-empty. The equipment used is whichever entry
                // equipDict enumerates first.
                if (usrShip.equipDict.Count() > 0)
                {
                    UsrEquipment equipment = usrShip.equipDict.First().Value;
                    // 에픽 장비는 1성, 에픽+ 장비는 3성, ... 으로 설정된 형태가 원래의도였으나 1성에픽 장비(신화의 정령 투구)가 나옴에 따라 2로 나누어 떨어지는 지점에서 스킬 칸이 증가하도록 변경함
                    // 1 슬롯 이후 2성, 등급 당 1 슬롯 추가
                    int index = Mathf.Max(0, equipment.star - 1) / 2;
                    
                    // The slot index works out as star 1 or 2 → 0, star 3 or 4 → 1, and star 5 →
                    // 2. This check skips the ultimate when the equipment has too few skills for
                    // that index.
                    if (equipment.character.gameSkillList.Count() > index)
                    {
                        ultimateSkill       = f(equipment.character.gameSkillList[index]);
                        ultimateCharIcon    = equipment.cfgEquipment.icon;
                    }
                }
            }

            if (ultimateSkill != null)
            {
                // The unit's maximum action points are set to the ultimate skill's cost. Without
                // an ultimate, they stay at their default.
                SetMaxAp(ultimateSkill.skill.ap);
            }
            
            // This runs after every tactic and passive buff is in buffList, because their hp
            // bonuses are summed into maxHp.
            CalculateStat();
            
            // The handler is attached only after CalculateStat has finished removing skills from
            // skillList. Those removals therefore do not trigger OnSkillListChanged.
            this.skillList.CollectionChanged    += OnSkillListChanged;
        }

        public UsrShip          usrShip { get { return _usrShip; } set { SetProperty(ref _usrShip, value); } }

        public string           atkEfect        { get { return _atkEfect; }     private set { SetProperty(ref _atkEfect, value); } }
        public string           atkHit          { get { return _atkHit; }       private set { SetProperty(ref _atkHit, value); } }
        
        public int              countMax        { get { return _countMax; }     set { SetProperty(ref _countMax, value); } }
        public int              countCurrent    { get { return _countCurrent; } set { SetProperty(ref _countCurrent, value); } }
        public int              troopMax        { get { return _troopMax; }     protected set { SetProperty(ref _troopMax, value); } }
        public int              hpPerShip       { get { return _hpPerShip; }    protected set { SetProperty(ref _hpPerShip, value); } }

        /// <summary>
        /// This recomputes the character from equipment, adds buff hp and passive attack and
        /// defense, and resets hp to full. The ship count is fixed before this runs.
        /// </summary>
        private void CalculateStat()
        {
            Item.CfgShip cfgShip = usrShip.cfgShip;

            // The character is replaced with the equipment-adjusted result. Any stat changes
            // applied earlier to the old character object are not carried over.
            character = usrShip.CalculateWithEquipment(vals, true);

            var baseHpMult = character.stat.hpMult;
            var baseHp     = character.stat.hp;

            // This sums hp and hpMult across all buffs. ShortRange and LongRange set the range
            // multiplier, and the last such buff in the list wins.
            foreach (GBuff buff in buffList)
            {
                CfgBuff cfgBuff = buff.cfgBuff;
                baseHpMult      += cfgBuff.stat.hpMult;
                baseHp          += cfgBuff.stat.hp;
                
                // 스테이터스 변경 버프
                if (buff.status == StatusEffect.ShortRange)
                {
                    rangeMult = 0.7f;
                }
                else if (buff.status == StatusEffect.LongRange)
                {
                    rangeMult = 1.3f;
                }
            }

            GSkill[] skills = skillList.ToArray();

            // The loop walks an array snapshot because the body removes items from skillList. It
            // also uses the same star limit as the constructor, so it sees the same unlocked
            // skills.
            for (int i = 0; i < skills.Length && i <= usrShip.star; ++i)
            {
                GSkill skill = skills[i];

                if (skill == null)
                    continue;

                if (skill.skill.isPassive)
                {
                    CfgBuff cfgBuff = Service.BattleService.GetBuffFromId(skill.skill.buffId);
                        
                    if (cfgBuff.status == StatusEffect.AtkBuff || cfgBuff.status == StatusEffect.DefBuff) 
                    {
                        // The buff's flat and multiplier attack and defense values are added to
                        // the base stats. Its elemental values are added to the entry for its
                        // element type.
                        character.stat.atk          += cfgBuff.stat.atk;
                        character.stat.atkMult      += cfgBuff.stat.atkMult;
                        character.stat.df           += cfgBuff.stat.df;
                        character.stat.dfMult       += cfgBuff.stat.dfMult;

                        // A missing element entry is created empty before the four additions
                        // below.
                        if (!character.elemStatDict.ContainsKey(cfgBuff.elemStat.elemType))
                        {
                            character.elemStatDict[cfgBuff.elemStat.elemType]       = new CharElemStat();
                        }
                        
                        character.elemStatDict[cfgBuff.elemStat.elemType].atk       += cfgBuff.elemStat.atk;
                        character.elemStatDict[cfgBuff.elemStat.elemType].atkMult   += cfgBuff.elemStat.atkMult;
                        character.elemStatDict[cfgBuff.elemStat.elemType].df        += cfgBuff.elemStat.df;
                        character.elemStatDict[cfgBuff.elemStat.elemType].dfMult    += cfgBuff.elemStat.dfMult;
                    
                        skillList.Remove(skill);
                    }
                }
            }
            
            // For example, baseHp 1000, baseHpMult 0.2, countCurrent 3 and troopMax 5 give 1000 ×
            // 1.2 × 3 ÷ 5 = 720. A partial group gets a proportional share of the full troop's hp.
            character.stat.hp   = (int)(baseHp * (1.0 + baseHpMult) * (float)countCurrent / (float)troopMax );
            maxHp               = character.stat.hp;
            currentHp           = maxHp;
            // Rounding up keeps the per-ship hp times the count at or above maxHp. For example,
            // 720 hp over 3 ships gives 240 per ship, and 721 hp would give 241.
            hpPerShip           = Mathf.CeilToInt((float)maxHp / countCurrent);
            
            // Player units use the first attack effect and hit entries. Every other team uses the
            // second, so each array needs two entries.
            atkEfect = team == Team.Player ? cfgShip.atkEffects[0] : cfgShip.atkEffects[1];
            atkHit = team == Team.Player ? cfgShip.atkHits[0] : cfgShip.atkHits[1];			
        }

        protected override int CalculateDamage(GCharacter actionTarget, GDmgAction act, out bool crit)
        {
            GShip actionTargetShip = actionTarget as GShip;

            // The crit chance is the action's chance plus the character's, and each buff with a
            // nonzero chance adds its share. The total is capped at 1 after every step.
            double critC = Mathf.Min(1f, (float)(act.critC + character.stat.critC));

            foreach (GBuff buff in buffList)
            {
                if (0 != buff.stat.critC)
                {
                    critC = Mathf.Min(1f, (float)(critC + buff.stat.critC));
                }
            }

            int amount = 0;
            var crand = Service.RandomService.NextDouble(objectId);
            // A crit happens when the capped chance is at least the random roll for this object.
            crit = critC >= crand;
            
            int dmg = Service.BattleService.CalculateDamage(this, actionTarget, act, currentActionPower, crit);
            int elemDmg = Service.BattleService.CalculateElemDamage(this, actionTarget, act, currentActionPower, crit);
            
            // Elemental damage is calculated separately and added to the base damage.
            amount = dmg + elemDmg;

            int maxDamage = amount;
            // Non-battleship units that are not motherships scale damage by surviving ships, using
            // integer math. For example, 900 damage with 2 of 3 ships gives 900 × 2 ÷ 3 = 600. If
            // the target has 250 hp per ship, the cap is 250 × 2 = 500, so 500 is dealt.
            if ((classType & CharacterClass.Battleship) == 0 && classType != CharacterClass.Mothership)
            {
                amount = amount * (int)countCurrent / (int)troopMax;
                maxDamage = actionTargetShip.hpPerShip * (int)countCurrent;
                amount = Mathf.Min(maxDamage, amount);
            }
            else if (classType != CharacterClass.Mothership)
            {
                // Battleships can destroy at most one target ship per hit. If the target's front
                // ship is already damaged, the hit is capped at that ship's remaining hp. For
                // example, target hp 730 with 250 per ship leaves a remainder of 230, so a 400 hit
                // deals 230. Motherships skip both caps. Both capped branches read the target as a
                // GShip.
                maxDamage = actionTargetShip.hpPerShip;
                if (troopMax > 1)
                {
                    int remain = actionTargetShip.currentHp % actionTargetShip.hpPerShip;
                    if (remain > 0 && amount >= remain)
                        maxDamage = remain;
                }
                amount = Mathf.Min(maxDamage, amount);
            }

            return amount;
        }

        // actionTarget에 amount 만큼 데미지가 가해졌을 때 반영. 타겟의 hp나 카운트 등 상태값 변경.
        public override void ApplyDamage(GCharacter sourceChar, int _currentHp, int amount, int  updatedShieldHp, bool crit)
        {
            // The attacker is recorded in the aggro list and as the last attacker before any hp
            // changes, so this happens even when the hit deals nothing.
            AddToAgroList(sourceChar);
            gBattle.SetLastAttack(sourceChar);

            // The shield value passed in replaces the current one before it absorbs damage.
            shieldHp = updatedShieldHp;

            int remainedHp = _currentHp + shieldHp;

            // The shield absorbs damage first. For example, shield 100, amount 250 and hp 500 end
            // with shield 0, the remaining 150 taken from hp, and hp 350.
            int removeShieldAmount = Math.Min(shieldHp, amount);
            shieldHp -= removeShieldAmount;
            amount -= removeShieldAmount;

            int updatedHp = Math.Max(0, _currentHp - amount);

            // Hurted runs only if hp plus shield actually dropped, so a zero-damage hit does not
            // play it.
            if (remainedHp > updatedHp + shieldHp)
            {
				Hurted(crit);
            }
            
            currentHp           = updatedHp;
			// The count rounds up, so a partly damaged ship still counts. For example, 350 hp with
			// 240 per ship gives 2 ships.
			countCurrent        = Mathf.CeilToInt((float)currentHp / (float)hpPerShip);
            
            // 스피릿 스틸
            if (null != sourceChar &&
                sourceChar.team != team)
            {
                double spiritStealProbability   = Service.BattleService.CalculateSpiritStealProbability(sourceChar, this);//만분율
                double crand                    = Service.RandomService.NextDouble(objectId);
                
                // Spirit is stolen only when the attacker is on another team, the roll succeeds
                // and this unit has at least spiritValue. The remaining spirit is clamped to
                // between 0 and 1, and the attacker is recorded as the stealer.
                if (spiritStealProbability > crand &&
                    currentSpirit >= spiritValue)
                {
                    currentSpirit   = Mathf.Clamp(currentSpirit - spiritValue, 0f, 1f);
                    spiritStealer   = sourceChar;
                }
            }
            
            // 쉴드가 자연 소멸하는 경우(카운트 단위)
            if (shieldHp <= 0)
            {
                // Once the shield is empty, each Shield status not already queued is added to
                // statusRemoveList, which avoids duplicate entries.
                IEnumerable<GStatus> shields = statusList.Where(st => st.status == StatusEffect.Shield && false == statusRemoveList.Contains(st));
                
                foreach (GStatus shield in shields)
                {
                    statusRemoveList.Add(shield);
                }
            }

            // On death, the unit is marked Dead and reported to the battle, its buffs are cleared,
            // and a KO status is added. The attacker, read as a GShip, is then told its target
            // died.
            if (currentHp <= 0)
            {
                GStatus stat = new GStatus(StatusEffect.KO, 0, 0, 1);
                
                state           = CharState.Dead;
                gBattle.CharacterKilled(this);   
                ClearBuffs(false);
                
                statusList.Add(stat);
                ((GShip) sourceChar).TargetDead();
            }
        }
    }
}
