namespace Model {
	/// <summary>
	/// Kind of a battle action; each has its own CfgXxxAction and GXxxAction class.
	/// </summary>
	public enum GameActionType {
		Damage,
		Heal,
		Shield,
		AddBuff,
		RmBuff,
	}
}
