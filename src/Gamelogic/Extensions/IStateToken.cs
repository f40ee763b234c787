/*
 * Covariant, read-only contract that exposes a token's state data of type TStateData.
 */
namespace Gamelogic.Extensions
{
	public interface IStateToken<out TStateData>
	{
		TStateData State { get; }
	}
}
