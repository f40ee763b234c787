using Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Model {
	
	/// <summary>
	/// One bit per effect, so effects combine with |, for example Poison|Slow = 3.
	/// </summary>
	[Flags]
	public enum StatusEffect {
		None = 0,
		Poison = 1<<0,
		Slow = 1 << 1,
		Confuse = 1 << 2,
		Stunned = 1 << 3,
		KO = 1 << 4,

		Shield=1<< 5,

		AtkBuff=1<<6,
		DefBuff=1<<7,
		AtkDebuff=1<<8,
		DefDebuff=1<<9,

		ShortRange=1 << 10,
		LongRange=1 << 11,
		Hidden = 1 << 12,

		/// <summary>
		/// Bit 13 is the highest bit used here.
		/// </summary>
		Nil = 1 << 13,

		/// <summary>
		/// Negate marks a status that is spent at once (0 rounds, 0 duration); Continuous marks a
		/// buff that lasts without a status entry; Beneficial holds every effect that helps.
		/// </summary>
		Negate = 1 << 14,
		Continuous = 1 << 15,
		Beneficial = Shield | AtkBuff | DefBuff | ShortRange | LongRange | Hidden,

	}
}
