/*
 * Tactics grouped by role: tank 0 to 2, speeder 4 to 6, ranger 7 to 9; the value 3 has no name.
 */
namespace Model {
	public enum Tactic
	{
		TankNormal,
		TankDefensive,
		TankOffsensive,

		SpeederNormal=4,
		SpeederHidden,
		SpeederDefensive,

		RangerNormal=7,
		RangerLongRange,
		RangerShortRange,

	}
}
