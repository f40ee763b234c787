namespace Model {
	/// <summary>
	/// State of a building, research, ship or its production. Idle = 0 is the state of a new one.
	/// </summary>
	public enum BuildingStatus {
		Idle,
		Upgrading,
		Demolishing,
		Demolished,
		Ready,
		Locked,
		Inactive,
	}
}
