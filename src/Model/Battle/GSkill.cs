/*
 * Ties a skill config to the character using it and tracks its cooldown against the battle's
 * timeWithoutUltimate clock. canUse computes the remaining cooldown and stores it in coolDown as a
 * side effect. Activate records the use time when the skill is ready. Non-passive skills get their
 * battle action built at the skill's level in the constructor.
 */
using System;

namespace Model.Battle
{
    /// <summary>
    /// Game skill
    /// </summary>
    public class GSkill : GObject
    {
        #region NotifyProperty

        private CfgSkill _skill;
        public CfgSkill skill { get { return _skill; } set { SetProperty(ref _skill, value); } }

        private float _lastUsedTime;
        public float lastUsedTime { get { return _lastUsedTime; } set { SetProperty(ref _lastUsedTime, value); } }

        public bool canUse
        {
            get
            {
                // A stunned owner cannot use the skill, and coolDown keeps its last value.
                if ((skillOwner.status & StatusEffect.Stunned) == StatusEffect.Stunned) { return false; }

                // A lastUsedTime of 0 means never used, so the skill is ready at once.
                if (lastUsedTime == 0)
                {
                    coolDown = 0;
                    return true;
                }

                float speedMultiplier = 1f;
                if ((skillOwner.status & StatusEffect.Slow) == StatusEffect.Slow)
                {
                    speedMultiplier = 0.5f;
                }

                // Slow halves how fast elapsed time counts. Example: cooldown 10, used at 4, clock
                // at 10: normal gives 10-6=4, slowed gives 10-3=7. The result never drops below 0.
                coolDown = Math.Max(0f, skill.cooldown - (skillOwner.gBattle.timeWithoutUltimate - lastUsedTime) * speedMultiplier);
                return (coolDown == 0f);
            }
        }

        private float _coolDown;
        public float coolDown { get { return _coolDown; } set { SetProperty(ref _coolDown, value); } }
        #endregion NotifyProperty

        /// <summary>
        /// Game character owner
        /// </summary>
        private Character.GCharacter _skillOwner;
        public Character.GCharacter skillOwner { get { return _skillOwner; }  }

        private GBattleAction _gAction;
        public GBattleAction gAction { get { return _gAction; } set { SetProperty(ref _gAction, value); } }

        private int _level;
        public int level { get { return _level; } private set { SetProperty(ref _level, value); } }

        /// <summary>
        /// Constructor
        /// </summary>
        public GSkill(string cfgSkillId, Character.GCharacter gCharacter, int kLevel)
        {
            skill = Service.BattleService.GetSkillFromId(cfgSkillId);
            _skillOwner = gCharacter;
            _level = kLevel;

            //For passive buffs will be handled elsewhere. E.g. GCharacter
            if (!skill.isPassive)
            {
                // Passive skills keep gAction null.
                gAction = Service.BattleService.GetGBattleActionFromId(skill.battleActionId, level);
            }
        }


        /// <summary>
        /// Activate skill
        /// </summary>
        public bool Activate()
        {
            // The check is taken before lastUsedTime changes, so the return value reflects
            // readiness at the moment of the call.
            bool ableToUse = canUse;

            if (canUse)
            {
                lastUsedTime = skillOwner.gBattle.timeWithoutUltimate;
            }

            return ableToUse;
        }
    }
}
