namespace Model {
	/// <summary>
	/// A player's rank in an alliance; the numbers are those of MemberType.
	/// </summary>
	public enum AlliancePosition {
		Member = MemberType.Member,
		Officer = MemberType.Officer,
		Leader = MemberType.Leader,
	}
}
