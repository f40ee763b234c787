/*
 * Sort keys such as rarity, level, cost, power or time obtained.
 */
namespace Model {
	public enum SortType {
		Default,
		Rare,
		Level,
		Cost,
		TotalPower,
		ObtainedTime,
	}
}
