namespace Model {
	/// <summary>
	/// The fleets an account can send out; the member name is also the stage key (UsrStage,
	/// PlayerPrefs). The numbers matter: OffenseN is N, because IsFleetLocked and FleetEntryVM take
	/// value - 1 as the ground fleet count needed; Mining1 comes right after Defense6 and the mining
	/// fleets count up one by one (AutoPlayVM steps to the next with ++); StoryBattle and every
	/// type after it have no team B on the fleet map (FleetMapVM): only Offense fleets face an enemy there.
	/// </summary>
	public enum FleetType {
		None = 0,

		Offense1 = 1,
		Offense2 = 2,
		Offense3 = 3,
		Offense4 = 4,
		Offense5 = 5,
		Offense6 = 6,

		StoryBattle = 7,

		Defense1 = 8,
		Defense6 = 13,

		Mining1 = 14,
		Mining2 = 15,
		Mining3 = 16,
		Mining4 = 17,
		Mining5 = 18,
		Mining6 = 19,

		Explore1 = 20,
		Explore2 = 21,
		Explore3 = 22,
		Explore4 = 23,
		Explore5 = 24,
		Explore6 = 25,

		Mothership = 26,
		Npc = 27,
	}
}
