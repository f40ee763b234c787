namespace Model {
	/// <summary>
	/// State of a friend link: asked by the initiator, then approved by the target.
	/// </summary>
	public enum FriendStatus {
		Applying,
		Approved,
	}
}
