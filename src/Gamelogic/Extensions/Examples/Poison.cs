/*
 * Plain enumeration of six poison kinds, numbered from zero in declared order.
 */
namespace Gamelogic.Extensions.Examples
{
	public enum Poison
	{
		WaterHemlock, DeadlyNightShade, WhiteSnakeRoot, CastorBean, RosaryPea, Oleander
	}
}
