using Model.Battle;
using Service;

namespace Model.Character
{
    /// <summary>
    /// The battle AI of one character. Each Evaluate lets AIService pick the target and a usable
    /// skill; the skill is started only when the character is not already running one, with a fresh
    /// seed as the player's own ultimate gets.
    /// </summary>
    public class AIController
    {
        private readonly GBattle gBattle;
        private readonly GCharacter character;

        public AIController(GBattle gBattle, GCharacter character)
        {
            this.gBattle = gBattle;
            this.character = character;
        }

        public void Evaluate()
        {
            if (!character.isActive)
                return;

            GSkill skill = AIService.Evaluate(character, gBattle);
            if (skill != null && character.currentSkill == null)
            {
                character.UseSkill(skill, RandomService.RandomSeed());
            }
        }
    }
}
