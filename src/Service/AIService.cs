/*
 * Decides, for each battle tick, whom a character targets and which of its skills it uses.
 * DetectEnemy picks the nearest usable candidate, first from the character's aggro list and then
 * from the opposing team, and requires a 20-unit margin before a new candidate or target wins.
 * Evaluate, EvaluateUltimate and CanUltimateBeUsed then send each skill by its type to a private
 * check that tests range, heal need or status, and that check may retarget the character. Hidden
 * characters depend on shared static state: per-team all-hidden flags from CheckAllHidden and
 * per-team convex hulls from CreateConvexHulls, so those should run before DetectEnemy for current
 * positions to count. GetAICurve caches one AI configuration per character name until the
 * character's hp band changes, and NewGame empties that cache.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Model.Character;
using Model;
using FuzzyLogic;
using Model.Battle;

namespace Service {
	public static class AIService {
        /// <summary>
        /// Scale from configured range values to world distance; every range check in this class
        /// multiplies by it.
        /// </summary>
        public const float rangeMupliplier = 13f;
        public const float aoe1 = 60f;
        public const float aoe2 = 25f;
        /// <summary>
        /// Extra factor on every range check; at 1 it leaves ranges unchanged.
        /// </summary>
        public const float rangeAllowance = 1f;

        /// <summary>
        /// AI configuration cached per character name by GetAICurve; emptied by NewGame.
        /// </summary>
        private static Dictionary<string, CfgAi> characterAiCurve = new Dictionary<string, CfgAi>();

        /// <summary>
        /// Each team's hull in the (x, z) plane, or null when the team has fewer than three
        /// non-collinear living, visible, non-mothership members; set by CreateConvexHulls and read
        /// by HasPassedOpponnets.
        /// </summary>
        private static List<Vertex> convexHullA = null;
        private static List<Vertex> convexHullB = null;
        /// <summary>
        /// Whether each team has no member that is both active and visible; set by CheckAllHidden
        /// and read by DetectEnemy. Both start false.
        /// </summary>
        private static bool allHiddenA = false;
        private static bool allHiddenB = false;

        /// <summary>
        /// Clears only the per-name AI cache, so a new game looks configurations up again; hulls
        /// and hidden flags keep their values until they are recomputed.
        /// </summary>
        public static void NewGame() {
            characterAiCurve.Clear();
        }

		/// <summary>
		/// Sets gCharacter's target for this tick and does nothing during the first 4 seconds of
		/// battle. Candidates must be active and either visible, or hidden with both sides stopping
		/// hidden. A hidden character that has met an enemy, or whose opponents are all hidden,
		/// drops any nearby target and picks none until HasPassedOpponnets lets it start stopping
		/// hidden.
		/// </summary>
		public static void DetectEnemy(GCharacter gCharacter, GBattle gBattle) {
			float nearestDistance = float.MaxValue;
			GCharacter lastTarget = gCharacter.target;
			GCharacter targetHasBeenDecided = null;

			// Holds the opposing team's list, used as the fallback candidate pool when the aggro
			// list yields nothing.
			List<GCharacter> team = gCharacter.team == Team.A ? gBattle.teamBList : gBattle.teamAList;
            // Opponents' all-hidden flag as last computed by CheckAllHidden.
            bool opAllHidden = gCharacter.team == Team.A ? AIService.allHiddenB : AIService.allHiddenA;

            if (gBattle.timeElapsed > 4f) {

                if (gCharacter.isHidden)
                {
                    if (gCharacter.encounteredEnemy || opAllHidden)
                    {
                        if (!gCharacter.stoppingHidden)
                        {
                            // Reach in world units: battleRange scaled by rangeMult and 13. For
                            // example, battleRange 10 with rangeMult 1.5 gives 195.
                            double attackRange = gCharacter.battleRange * gCharacter.rangeMult * rangeMupliplier;
                            if (gCharacter.target != null)
                            {
                                float distanceFromTarget = Vector3.Distance(gCharacter.physicalPos, gCharacter.target.physicalPos);
                                // Within reach plus a 200-unit margin, the hidden character drops
                                // its target instead of engaging while still hidden. A farther
                                // target is kept, and targeting below proceeds.
                                if (distanceFromTarget <= attackRange + 200)
                                {
                                    gCharacter.SetTarget(null);
                                }
                            }
                            else if (HasPassedOpponnets(gCharacter, gBattle, attackRange))
                            {
                                // With no target, and every living non-mothership enemy behind it
                                // and out of reach, the character starts stopping hidden. Once
                                // gCharacter.stoppingHidden is true, the filters below let it
                                // target hidden enemies that are also stopping hidden.
                                gCharacter.StoppingHidden();
                            }
                            else
                            {
                                // Still hidden, without a target and not past the enemy line, so
                                // no target is chosen this tick.
                                return;
                            }
                        }
                    }
                }

                // Nearest-wins scan with hysteresis. The first candidate always qualifies because
                // float.MaxValue - 20 rounds back to float.MaxValue, and each later candidate must
                // be at least 20 closer than the current pick. For example, distances 100, 90, 70
                // pick 100, skip 90 (not <= 80), then pick 70.
                foreach (var target in gCharacter.argoList)
                {
                    if (target.isActive)
                    {
                        if (!target.isHidden || (gCharacter.stoppingHidden && target.stoppingHidden))
                        {
                            float dist_from_character = gCharacter.DistanceFromCharacter(target);
                            if (dist_from_character <= nearestDistance - 20f)
                            {
                                targetHasBeenDecided = target;
                                nearestDistance = dist_from_character;
                            }
                        }
                    }
                }

                // If there is already an enemy, only switch target if distance is much less than the currnt one.
                if (lastTarget != null)
                {
                    // An inactive previous target counts as none, so any candidate found below
                    // replaces it directly.
                    if (!lastTarget.isActive)
                    {
                        lastTarget = null;
                    }
                }


                if (targetHasBeenDecided == null)
                {
                    // The opposing team is scanned only when the aggro list gave no candidate and
                    // either no usable previous target exists or the character has not attacked
                    // yet. A character that is already attacking keeps its current target in that
                    // case. The same filter and 20-unit margin apply.
                    if (lastTarget == null || !gCharacter.attackedEnemy)
                    {
                        foreach (var target in team)
                        {
                            if (target.isActive)
                            {
                                if (!target.isHidden || (gCharacter.stoppingHidden && target.stoppingHidden))
                                {
                                    float dist_from_character = gCharacter.DistanceFromCharacter(target);
                                    if (dist_from_character <= nearestDistance - 20f)
                                    {
                                        targetHasBeenDecided = target;
                                        nearestDistance = dist_from_character;
                                    }
                                }
                            }
                        }
                    }
                }

                // Switching away from a live previous target needs the new one to be more than 20
                // units nearer. For example, an old target at 150 and a new one at 120 switches
                // (150 > 140); a new one at 135 does not.
                if (targetHasBeenDecided != null)
                {
                    if (lastTarget == null)
                    {
                        gCharacter.SetTarget(targetHasBeenDecided);
                    }
                    else
                    {
                        float dist_from_old_targert = gCharacter.DistanceFromCharacter(lastTarget);
                        if (!lastTarget.isActive || dist_from_old_targert > 20f + nearestDistance)
                        {
                            gCharacter.SetTarget(targetHasBeenDecided);
                        }
                    }
                }

                // Targeting a mothership removes the Hidden status at once.
                if (gCharacter.isHidden && gCharacter.target != null)
                {
                    if (gCharacter.target.classType == CharacterClass.Mothership)
                    {
                        gCharacter.RemoveStatus(StatusEffect.Hidden);
                    }
                }
            }
        }

        /// <summary>
        /// Looks for a self-targeted RmBuff skill whose rmBuffId matches one of the character's
        /// current buffs, checking buffs in list order. On a match the character targets itself and
        /// the skill is returned; otherwise the result is null.
        /// </summary>
        private static GSkill EvaluateRmBuff(GCharacter gCharacter, GBattle gBattle)
        {
            foreach(GBuff gb in gCharacter.buffList)
            {
                // Only indices below Mathf.Min(5, skillList.Count - 1) are checked. With 3 skills
                // that means indices 0 and 1; with 0 or 1 skills, none.
                for(int i = 0; i<Mathf.Min(5, gCharacter.skillList.Count - 1); i++)
                {
                    GSkill gSkill = gCharacter.skillList[i];
                    if (gSkill != null)
                    {
                        var gAction = gSkill.gAction;
                        if (gAction != null)
                        {
                            if (gAction.actionType == GameActionType.RmBuff && gAction.position == ActionPos.Self)
                            {
                                GRmBuffAction gRmBuff = gAction as GRmBuffAction;
                                if (gRmBuff.rmBuffId == gb.buffId)
                                {
                                    gCharacter.SetTarget(gCharacter);
                                    return gSkill;
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Decides whether the ultimate fires now and returns it or null; canUse must hold first.
        /// Damage, debuff and status ultimates re-run target detection before their range check
        /// when the target is missing or dead. Heal, buff and status-removal ultimates set their
        /// own target. Any other skill type returns null.
        /// </summary>
        public static GSkill EvaluateUltimate(GCharacter gCharacter, GBattle gBattle)
        {
            if (gCharacter.ultimateSkill != null)
            {
                if (!gCharacter.ultimateSkill.canUse)
                {
                    return null;
                }

                switch (gCharacter.ultimateSkill.skill.skillType)
                {
                    case SkillType.Damage:
                        if (gCharacter.target == null || gCharacter.target.state == CharState.Dead)
                        {
                            // Detection runs again before the range check, so a dead or missing
                            // target does not by itself make the ultimate fail.
                            gCharacter.ClearArgoList();
                            DetectEnemy(gCharacter, gBattle);
                        }
                        if (EvaluateDealDamage(gCharacter, gBattle, gCharacter.ultimateSkill, true))
                        {
                            return gCharacter.ultimateSkill;
                        }
                        break;

                    case SkillType.Debuff:
                    case SkillType.Status:
                        if (gCharacter.target == null || gCharacter.target.state == CharState.Dead)
                        {
                            gCharacter.ClearArgoList();
                            DetectEnemy(gCharacter, gBattle);
                        }
                        if (EvaluateDebuff(gCharacter, gBattle, gCharacter.ultimateSkill, true))
                        {
                            return gCharacter.ultimateSkill;
                        }
                        break;

                    case SkillType.Heal:
                        // healEvenWhenFullHp is false here, so a fully healed party makes the heal
                        // ultimate wait; CanUltimateBeUsed passes true instead.
                        if (EvaluateHeal(gCharacter, gBattle, gCharacter.ultimateSkill, false, true))
                        {
                            return gCharacter.ultimateSkill;
                        }
                        break;

                    case SkillType.BuffAtk:
                    case SkillType.BuffDf:
                    case SkillType.Shield:
                        if (EvaluateBuff(gCharacter, gBattle, gCharacter.ultimateSkill))
                        {
                            return gCharacter.ultimateSkill;
                        }
                        break;

                    case SkillType.StatusRm:
                        if (EvaluateStatusRm(gCharacter, gBattle, gCharacter.ultimateSkill, false, true))
                        {
                            return gCharacter.ultimateSkill;
                        }
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// Picks the regular skill for this tick after refreshing the target. The basic skill wins
        /// whenever it is usable and the target is in basic range, and in front of the character if
        /// it is hidden. Otherwise the advanced skill is tried by its type. The result is null when
        /// neither applies, including advanced skills of a type not listed.
        /// </summary>
        public static GSkill Evaluate(GCharacter gCharacter, GBattle gBattle)
        {
            DetectEnemy(gCharacter, gBattle);

            if (gCharacter.basicSkill.canUse && gCharacter.target != null && EvaluateDealDamage(gCharacter, gBattle, gCharacter.basicSkill, true))
            {
                // Attacking with the basic skill while stopping hidden ends the Hidden status.
                if (gCharacter.isHidden && gCharacter.stoppingHidden)
                {
                    gCharacter.RemoveStatus(StatusEffect.Hidden);
                }
                return gCharacter.basicSkill;
            }

            if (gCharacter.advSkill != null && gCharacter.advSkill.canUse)
            {
                switch (gCharacter.advSkill.skill.skillType)
                {
                    case SkillType.Damage:
                        // Advanced damage and debuff skills are range-checked with the character's
                        // basic battleRange, not the action's own range, because
                        // useBasicSkillRange is true.
                        if (EvaluateDealDamage(gCharacter, gBattle, gCharacter.advSkill, true))
                        {
                            return gCharacter.advSkill;
                        }
                        break;

                    case SkillType.Debuff:
                        if (EvaluateDebuff(gCharacter, gBattle, gCharacter.advSkill, true))
                        {
                            return gCharacter.advSkill;
                        }
                        break;

                    case SkillType.Heal:
                        if (EvaluateHeal(gCharacter, gBattle, gCharacter.advSkill, false, true))
                        {
                            return gCharacter.advSkill;
                        }
                        break;

                    case SkillType.BuffAtk:
                    case SkillType.BuffDf:
                    case SkillType.Shield:
                        if (EvaluateBuff(gCharacter, gBattle, gCharacter.advSkill))
                        {
                            return gCharacter.advSkill;
                        }
                        break;

                    case SkillType.StatusRm:
                        if (EvaluateStatusRm(gCharacter, gBattle, gCharacter.advSkill, false, true))
                        {
                            return gCharacter.advSkill;
                        }
                        break;
                }
            }

            return null;
        }

        /// <summary>
        /// Reports whether the ultimate could be used, without calling DetectEnemy, so it works
        /// with the current target. It gates on ultimateReady, and the per-type checks still
        /// require canUse. It accepts more than EvaluateUltimate: heals may target full-hp
        /// characters, status removal may target allies without a status, and defensive buffs and
        /// shields need only a nearby opponent. Like the other checks, it may change the
        /// character's target.
        /// </summary>
        public static bool CanUltimateBeUsed(GCharacter gCharacter, GBattle gBattle)
        {
            if (gCharacter.ultimateSkill == null){
                return false;
            }

            if(!gCharacter.ultimateReady){
                return false;
            }

            bool returnValue = false;

            switch (gCharacter.ultimateSkill.skill.skillType)
            {
                case SkillType.Damage:
                    returnValue = EvaluateDealDamage(gCharacter, gBattle, gCharacter.ultimateSkill, true);
                    break;

                case SkillType.Debuff:
                case SkillType.Status:
                    returnValue = EvaluateDebuff(gCharacter, gBattle, gCharacter.ultimateSkill, true);
                    break;

                case SkillType.Heal:
                    returnValue = EvaluateHeal(gCharacter, gBattle, gCharacter.ultimateSkill, true, true);
                    break;
                case SkillType.BuffAtk:
                    returnValue = EvaluateBuff(gCharacter, gBattle, gCharacter.ultimateSkill);
                    break;

                case SkillType.BuffDf:
                case SkillType.Shield:
                    returnValue = EvaluateBuffDf(gCharacter, gBattle, gCharacter.ultimateSkill);
                    break;

                case SkillType.StatusRm:
                    returnValue = EvaluateStatusRm(gCharacter, gBattle, gCharacter.ultimateSkill, true, true);
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Debuff and status skills need only a target in range; the target's current state is not
        /// checked.
        /// </summary>
        private static bool EvaluateDebuff(GCharacter gCharacter, GBattle gBattle, GSkill gSkill, bool useBasicSkillRange)
        {
            return CheckBattleRange(gCharacter, gSkill, useBasicSkillRange);
        }

        /// <summary>
        /// True when a target exists, is within range and the skill can be used. Range is
        /// battleRange * rangeMult * 13 * rangeAllowance with the basic range, or the action's
        /// configured range with the same multipliers. For example, range 8 with rangeMult 1 allows
        /// a distance up to 104.
        /// </summary>
        private static bool CheckBattleRange(GCharacter gCharacter, GSkill gSkill, bool useBasicSkillRange)
        {
            if (gCharacter.target == null)
            {
                return false;
            }

            float distance = gCharacter.DistanceFromCharacter(gCharacter.target);
            if (useBasicSkillRange)
            {
                if (gCharacter.battleRange * gCharacter.rangeMult * rangeMupliplier * rangeAllowance >= distance && gSkill.canUse)
                {
                    return true;
                }
            }
            else
            {
                if (gSkill.gAction.cfgBattleAction.range * gCharacter.rangeMult * rangeMupliplier * rangeAllowance >= distance && gSkill.canUse)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds a facing rule for hidden characters: they may strike only a target less than 80
        /// degrees off their forward vector. The angle is measured in 3D from their position to the
        /// target's.
        /// </summary>
        private static bool EvaluateDealDamage(GCharacter gCharacter, GBattle gBattle, GSkill gSkill, bool useBasicSkillRange)
        {
            if (gCharacter.target != null)
            {
                if (!gCharacter.isHidden || Vector3.Angle(gCharacter.forward, gCharacter.target.physicalPos - gCharacter.physicalPos) < 80)
                {
                    return CheckBattleRange(gCharacter, gSkill, useBasicSkillRange);
                }
            }
            return false;
        }

        /// <summary>
        /// Picks an ally to cure and requires canUse. Unless allowTargetWithoutStatus is set,
        /// allies without Slow, Stunned, Confuse or Poison are skipped. Among the rest, the last
        /// one in team order that is in range wins and becomes the target. Range here is
        /// battleRange, or the action range, times 13 and rangeAllowance, without rangeMult.
        /// </summary>
        private static bool EvaluateStatusRm(GCharacter gCharacter, GBattle gBattle, GSkill gSkill, bool allowTargetWithoutStatus, bool useBasicSkillRange)
        {
            if (!gSkill.canUse)
            {
                return false;
            }

            List<GCharacter> team = gCharacter.team == Team.A ? gBattle.teamAList : gBattle.teamBList;

            GCharacter targetHasBeenDecided = null;
            foreach (GCharacter target in team)
            {
                if (!allowTargetWithoutStatus && (target.status & StatusEffect.Slow) == 0 && (target.status & StatusEffect.Stunned) == 0
                    && (target.status & StatusEffect.Confuse) == 0 && (target.status & StatusEffect.Poison) == 0)
                {
                    continue;
                }
                float distanceFromCharacter = gCharacter.DistanceFromCharacter(target);
                if (useBasicSkillRange)
                {
                    if (distanceFromCharacter < gCharacter.battleRange * rangeMupliplier * rangeAllowance)
                    {
                        targetHasBeenDecided = target;
                    }
                }
                else
                {
                    if (distanceFromCharacter < gSkill.gAction.cfgBattleAction.range * rangeMupliplier * rangeAllowance)
                    {
                        targetHasBeenDecided = target;
                    }
                }
            }
            if (targetHasBeenDecided != null)
            {
                gCharacter.SetTarget(targetHasBeenDecided);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Defensive buffs and shields target the character itself only when some opponent is
        /// within that opponent's own battleRange, scaled by this character's rangeMult, 13 and
        /// rangeAllowance. For example, an enemy with battleRange 10 and rangeMult 1 must be within
        /// 130. The skill must also be usable.
        /// </summary>
        private static bool EvaluateBuffDf(GCharacter gCharacter, GBattle gBattle, GSkill gSkill)
        {
            List<GCharacter> opponentTeam =  gCharacter.team == Team.A ? gBattle.teamBList : gBattle.teamAList; ;
            
            bool closeToOpponent = false;
            foreach (GCharacter target in opponentTeam)
            {
                float distanceToOpponent = gCharacter.DistanceFromCharacter(target);
                if (distanceToOpponent < target.battleRange * gCharacter.rangeMult * rangeMupliplier * rangeAllowance)
                {
                    closeToOpponent = true;
                    break;
                }
            }
            if (!closeToOpponent)
            {
                return false;
            }

            if (!gSkill.canUse)
            {
                return false;
            }

            gCharacter.SetTarget(gCharacter);
            return true;
        }

        /// <summary>
        /// Attack buffs require the current target to be within basic range and the skill to be
        /// usable; then the character targets itself.
        /// </summary>
        private static bool EvaluateBuff(GCharacter gCharacter, GBattle gBattle, GSkill gSkill)
        {
            if (!CheckBattleRange(gCharacter, gSkill, true))
            {
                return false;
            }

            if (!gSkill.canUse)
            {
                return false;
            }

            gCharacter.SetTarget(gCharacter);
            return true;
        }

        /// <summary>
        /// Chooses a heal target by the action's position setting. Self heals target the character
        /// when it is below full hp or healEvenWhenFullHp is set. Group and ally positions pick the
        /// active ally in range with the lowest currentHp/maxHp. Because leastHpPercent starts at 1
        /// and the comparison is strict, an ally at full hp is never picked there, whatever
        /// healEvenWhenFullHp says. Other positions give no target and false.
        /// </summary>
        private static bool EvaluateHeal(GCharacter gCharacter, GBattle gBattle, GSkill gSkill, bool healEvenWhenFullHp, bool useBasicSkillRange)
        {
            if (!gSkill.canUse)
            {
                return false;
            }

            float hpPercent = 0;
            GCharacter targetHasBeenDecided = null;
            List<GCharacter> team = gCharacter.team == Team.A ? gBattle.teamAList : gBattle.teamBList;

            float leastHpPercent = 1f;
            switch (gSkill.gAction.cfgBattleAction.position)
            {
                case ActionPos.Self:
                    hpPercent = (float)(gCharacter.currentHp) / (float)gCharacter.maxHp;
                    if (hpPercent < 1f || healEvenWhenFullHp)
                    {
                        targetHasBeenDecided = gCharacter;
                    }
                    break;

                case ActionPos.AllAlly:
                case ActionPos.UsrSelAlly:
                case ActionPos.AllyAllCircle1:
                case ActionPos.AllyAllCircle2:
                    leastHpPercent = 1;
                    foreach (GCharacter target in team)
                    {
                        if (!target.isActive)
                        {
                            continue;
                        }
                        float distanceFromCharacter = gCharacter.DistanceFromCharacter(target);
                        hpPercent = (float)(target.currentHp) / (float)target.maxHp;
                        if (useBasicSkillRange)
                        {
                            // For example, allies in range at 0.8 and 0.5 hp pick the 0.5 one; on
                            // an exact tie, the earlier ally in the list stays.
                            if (distanceFromCharacter < gCharacter.battleRange * rangeMupliplier * rangeAllowance
                                && hpPercent < leastHpPercent)
                            {
                                if (hpPercent < 1f || healEvenWhenFullHp)
                                {
                                    targetHasBeenDecided = target;
                                    leastHpPercent = hpPercent;
                                }
                            }
                        }
                        else
                        {
                            if (distanceFromCharacter < gSkill.gAction.cfgBattleAction.range * rangeMupliplier * rangeAllowance
                                && hpPercent < leastHpPercent)
                            {
                                if (hpPercent < 1f || healEvenWhenFullHp)
                                {
                                    targetHasBeenDecided = target;
                                    leastHpPercent = hpPercent;
                                }
                            }
                        }
                    }
                    break;
            }

            if (targetHasBeenDecided != null)
            {
                gCharacter.SetTarget(targetHasBeenDecided);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the CfgAi entry for the character's class whose hpRemain matches the current hp
        /// fraction under FuzzySingle.MakeFuzzy with 0.11, and caches it per character name. The hp
        /// fraction is clamped to 0..1 first. Characters that share a name share one cache slot,
        /// and the first matching entry in repository order is taken.
        /// </summary>
        public static CfgAi GetAICurve(GCharacter gCharacter, GBattle gBattle) {
            CharacterClass cClass = gCharacter.classType;
            float hpPercent = Mathf.Clamp((float)(gCharacter.currentHp) / (float)gCharacter.maxHp, 0f, 1f);

            CfgAi result = null;

            string key = gCharacter.character.name;

            // First lookup for this name. The result is stored even when null, and a stored null
            // triggers a new lookup on the next call.
            if(!characterAiCurve.ContainsKey(key)){
                result = RepositoryDao<CfgAi>
                    .GetAll()
                    .Where(e => e.Value.characterClass == cClass && FuzzySingle.MakeFuzzy(e.Value.hpRemain, 0.11f) == FuzzySingle.MakeFuzzy(hpPercent, 0.11f))
                    .FirstOrDefault()
                    .Value;

                characterAiCurve[key] = result;

                return result;
            }

            result = characterAiCurve[key];

            // The configuration is looked up again when the cached entry is null or hp has moved
            // into a different fuzzy band than the cached entry.
            if (result == null || FuzzySingle.MakeFuzzy(result.hpRemain, 0.11f) != FuzzySingle.MakeFuzzy(hpPercent, 0.11f)){
                result = RepositoryDao<CfgAi>
                    .GetAll()
                    .Where(e => e.Value.characterClass == cClass && FuzzySingle.MakeFuzzy(e.Value.hpRemain, 0.11f) == FuzzySingle.MakeFuzzy(hpPercent, 0.11f))
                    .FirstOrDefault()
                    .Value;

                characterAiCurve[key] = result;

                return result;
            }

            return result;
        }

        /// <summary>
        /// Rebuilds each team's convex hull in the ground plane (x, z) from members that are alive,
        /// not hidden and not motherships. A team with fewer than three such points, or with all of
        /// them on one line, gets null. A null hull sends HasPassedOpponnets to its plain
        /// behind-and-out-of-reach test. Hulls change only when this method runs.
        /// </summary>
        public static void CreateConvexHulls(GBattle gBattle)
        {
            List<Vertex> pointsA = new List<Vertex>();
            foreach (var a in gBattle.teamAList)
            {
                if (a.state != CharState.Dead && !a.isHidden && a.classType != CharacterClass.Mothership)
                {
                    pointsA.Add(new Vertex(a.physicalPos.x, a.physicalPos.z));
                }
            }
            if (pointsA.Count >= 3 && !IsCollinear(pointsA))
            {
                // 1E-10 is the tolerance passed to MIConvexHull; the hull's points replace any
                // previous hull for the team.
                convexHullA = MIConvexHull.ConvexHull.Create(pointsA, 1E-10).Points.ToList();
            }
            else
            {
                convexHullA = null;
            }

            List<Vertex> pointsB = new List<Vertex>();
            foreach (var a in gBattle.teamBList)
            {
                if (a.state != CharState.Dead && !a.isHidden && a.classType != CharacterClass.Mothership)
                {
                    pointsB.Add(new Vertex(a.physicalPos.x, a.physicalPos.z));
                }
            }
            if (pointsB.Count >= 3 && !IsCollinear(pointsB))
            {
                convexHullB = MIConvexHull.ConvexHull.Create(pointsB, 1E-10).Points.ToList();
            }
            else
            {
                convexHullB = null;
            }
        }

        /// <summary>
        /// Sets each team's all-hidden flag: true when no member is both active and visible, which
        /// includes an empty team. DetectEnemy reads the opponents' flag so hidden characters act
        /// as if they had met an enemy.
        /// </summary>
        public static void CheckAllHidden(GBattle gBattle)
        {
            allHiddenA = true;
            foreach (var a in gBattle.teamAList)
            {
                if (a.isActive && !a.isHidden)
                {
                    allHiddenA = false;
                    break;
                }
            }
            allHiddenB = true;
            foreach (var a in gBattle.teamBList)
            {
                if (a.isActive && !a.isHidden)
                {
                    allHiddenB = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Treats two or fewer points as collinear. Otherwise it tests consecutive triples by the
        /// 2D cross product of (p1 - p2) and (p1 - p3), and returns false at the first triple whose
        /// magnitude exceeds 1e-5.
        /// </summary>
        private static bool IsCollinear(List<Vertex> points)
        {
            if (points.Count <= 2)
            {
                return true;
            }

            for (int i = 0; i < points.Count - 2; i++)
            {

                var point1 = points[i];
                var point2 = points[i + 1];
                var point3 = points[i + 2];

                // For example, (0,0), (1,1), (2,2) give (0-1)*(0-2) - (0-2)*(0-1) = 2 - 2 = 0, so
                // they are collinear. Replacing the third point with (2,3) gives (-1)(-2) -
                // (-3)(-1) = 2 - 3 = -1, so they are not.
                double cp = (point1.Position[1] - point2.Position[1]) * (point1.Position[0] - point3.Position[0]) - (point1.Position[1] - point3.Position[1]) * (point1.Position[0] - point2.Position[0]);
                if (Mathf.Abs((float)cp) > 0.00001f)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Decides whether a hidden character has got past the enemy line. Team A counts as past
        /// when its z exceeds every living non-mothership enemy's z and it is at least attackRange
        /// from each of them; Team B mirrors this with smaller z. When the enemy hull exists, being
        /// inside it is never past, and at least one such enemy must be attackRange or farther
        /// away. With no such enemies, the result is true without a hull and false with one.
        /// </summary>
        public static bool HasPassedOpponnets(GCharacter character, GBattle gBattle, double attackRange)
        {
            List<GCharacter> enemyTeam = character.team == Team.A ? gBattle.teamBList : gBattle.teamAList;

            // Hull of the enemy team, as last built by CreateConvexHulls.
            List<Vertex> convexHull = character.team == Team.A ? convexHullB : convexHullA;
            if (convexHull != null)
            {
                bool isInConvexHull = MIConvexHull.ConvexHull.IsInConvexPolygon(new Vertex(character.physicalPos.x, character.physicalPos.z), convexHull);
                if (isInConvexHull)
                {
                    return false;
                }

                bool isCloseToEnemy = false;
                // Pre-check: isCloseToEnemy becomes true at the first living non-mothership enemy
                // that is at least attackRange away. If none is that far, the character has not
                // passed.
                foreach (var enemy in enemyTeam)
                {
                    if (enemy.state != CharState.Dead && enemy.classType != CharacterClass.Mothership)
                    {
                        if (Vector3.Distance(character.physicalPos, enemy.physicalPos) >= attackRange)
                        {
                            isCloseToEnemy = true;
                            break;
                        }
                        if (character.team == Team.A)
                        {
                            if (character.physicalPos.z > enemy.physicalPos.z && Vector3.Distance(character.physicalPos, enemy.physicalPos) >= attackRange)
                            {
                                isCloseToEnemy = true;
                                break;
                            }
                        }
                        else
                        {
                            if (character.physicalPos.z < enemy.physicalPos.z && Vector3.Distance(character.physicalPos, enemy.physicalPos) >= attackRange)
                            {
                                isCloseToEnemy = true;
                                break;
                            }
                        }
                    }
                }

                if(isCloseToEnemy)
                {
                    // Full test. For example, Team A at z 50 with attackRange 130 passes against
                    // enemies at z 30 and 40 that lie 150 and 140 away. It fails if any enemy has
                    // z above 50 or is nearer than 130.
                    foreach (var enemy in enemyTeam)
                    {
                        if (enemy.state != CharState.Dead && enemy.classType != CharacterClass.Mothership)
                        {
                            float distanceFromEnemy = Vector3.Distance(character.physicalPos, enemy.physicalPos);
                            if (character.team == Team.A)
                            {
                                if (character.physicalPos.z < enemy.physicalPos.z || distanceFromEnemy < attackRange)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                if (character.physicalPos.z > enemy.physicalPos.z || distanceFromEnemy < attackRange)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Without a hull, only the full test runs, with no inside-hull check and no
                // pre-check.
                foreach (var enemy in enemyTeam)
                {
                    if (enemy.state != CharState.Dead && enemy.classType != CharacterClass.Mothership)
                    {
                        if (character.team == Team.A)
                        {
                            if (character.physicalPos.z < enemy.physicalPos.z || Vector3.Distance(character.physicalPos, enemy.physicalPos) < attackRange)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (character.physicalPos.z > enemy.physicalPos.z || Vector3.Distance(character.physicalPos, enemy.physicalPos) < attackRange)
                            {
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
        }

    }
}
