namespace Model {
	/// <summary>
	/// The research trees, in the order TechService lists them.
	/// </summary>
	public enum BuffTreeType {
		Construction,
		Bs,
		Troop,
		Advanced,
		Land,
	}
}
