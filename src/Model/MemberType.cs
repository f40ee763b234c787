/*
 * Clan membership ranks, with values rising from None through Leader.
 */
namespace Model {

	public enum MemberType {
		None,
		Member,
		Officer,
		Leader,
	}

}
