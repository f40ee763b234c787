/*
 * Combinable flags: each value is a distinct power of two, so states OR together.
 */
using System;

namespace Gamelogic.Extensions.Examples
{
	[Flags]
	public enum MonsterState
	{
		IsHungry = 1,
		IsThirsty = 2,

		IsAngry = 4,
		IsTired = 8
	}
}
