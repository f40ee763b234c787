namespace Model {
	/// <summary>
	/// Ranking phase of a scheduled event, in the order it passes through them.
	/// </summary>
	public enum EventStatus {
		Noticed,
		RankStarted,
		RankEnded,
	}
}
