using System;

namespace Model {
	/// <summary>
	/// Where a battle action lands. One bit per shape, because an action's position may combine
	/// several and GCharacter runs every member whose bit is set, in declaration order.
	/// </summary>
	[Flags]
	public enum ActionPos {
		All = 1 << 0,
		Self = 1 << 1,
		AllAlly = 1 << 2,
		AllOpp = 1 << 3,
		UsrSel = 1 << 4,
		UsrSelAlly = 1 << 5,
		UsrSelOpp = 1 << 6,

		AllySameTypeCircle1 = 1 << 7,
		AllySameTypeCircle2 = 1 << 8,
		AllyAllCircle1 = 1 << 9,
		AllyAllCircle2 = 1 << 10,
		AllySameTypeLine = 1 << 11,
		AllyAllLine = 1 << 12,
		AllySameTypeCross = 1 << 13,
		AllyAllCross = 1 << 14,

		OppSameTypeCircle1 = 1 << 15,
		OppSameTypeCircle2 = 1 << 16,
		OppAllCircle1 = 1 << 17,
		OppAllCircle2 = 1 << 18,
		OppSameTypeLine = 1 << 19,
		OppAllLine = 1 << 20,
		OppSameTypeCross = 1 << 21,
		OppAllCross = 1 << 22,

		Stage = 1 << 23,
		Caster = 1 << 24,
	}
}
