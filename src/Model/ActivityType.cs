namespace Model {
	/// <summary>
	/// No game code names a member; only the generated ZeroFormatter formatter uses this type.
	/// </summary>
	public enum ActivityType {
	}
}
