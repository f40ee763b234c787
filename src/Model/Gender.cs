namespace Model {
	/// <summary>
	/// Gender picked for a new hero.
	/// </summary>
	public enum Gender {
		Male,
		Female,
	}
}
