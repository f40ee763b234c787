/*
 * Role or fleet kind at a position, with None as zero.
 */
namespace Model {
	public enum PosType {
		None,
		Mothership,
		MiningFleet,
		SpyingFleet,
		AntiBomb,
		OffenseFleet,
	};
}
