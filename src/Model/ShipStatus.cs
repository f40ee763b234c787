/*
 * Fire state of a ship; Normal, at zero, is the default.
 */
namespace Model {
	public enum ShipStatus
	{
		Normal,
		OnFire,
		FightingFire
	}
}
