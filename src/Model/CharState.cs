namespace Model {
	/// <summary>
	/// What a battle character is doing. Idle = 0 is the state of a new character.
	/// </summary>
	public enum CharState {
		Idle,
		SendingCommand,
		Action,
		AnimateUltimate,
		Victory,
		Leaving,
		Dead,
	}
}
