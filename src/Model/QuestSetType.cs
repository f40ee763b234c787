/*
 * How quests in a set are given: in sequence, at random, or daily.
 */
namespace Model {
	public enum QuestSetType {
		Sequential,
		RandomSet,
		Daily,
	}
}
