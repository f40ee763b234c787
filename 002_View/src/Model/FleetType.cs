namespace Model {
	/// <summary>
	/// The fleets an account can send out; the member name is also the stage key (UsrStage,
	/// PlayerPrefs). The numbers matter: OffenseN is N, because IsFleetLocked and FleetEntryVM take
	/// value - 1 as the ground fleet count needed; Mining1 comes right after Defense6 and the mining
	/// fleets count up one by one (AutoPlayVM steps to the next with ++); StoryBattle and every
	/// type after it leave team B fixed (FleetMapVM).
	/// </summary>
	public enum FleetType {
		None = 0,

		Offense1 = 1,
		Offense2 = 2,
		Offense3 = 3,
		Offense4 = 4,
		Offense5 = 5,
		Offense6 = 6,

		Defense1 = 7,
		Defense6 = 12,

		Mining1 = 13,
		Mining2 = 14,
		Mining3 = 15,
		Mining4 = 16,
		Mining5 = 17,
		Mining6 = 18,

		Explore1 = 19,
		Explore2 = 20,
		Explore3 = 21,
		Explore4 = 22,
		Explore5 = 23,
		Explore6 = 24,

		Mothership = 25,

		StoryBattle = 26,
		Npc = 27,
	}
}
