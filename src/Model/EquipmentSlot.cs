namespace Model {
	/// <summary>
	/// Equipment slots of a ship or of the headquarters. Crew slots come first and CrewN is N, since
	/// PanelHqVM numbers the headquarters slots from 1 by casting. Requests send the member name.
	/// </summary>
	public enum EquipmentSlot {
		None = 0,

		Crew1 = 1,
		Crew2 = 2,
		Crew3 = 3,
		Crew4 = 4,
		Crew5 = 5,
		Crew6 = 6,
		Crew7 = 7,
		Crew8 = 8,
		Crew9 = 9,
		Crew10 = 10,
		Crew11 = 11,
		Crew12 = 12,
		Crew15 = 15,

		Weapon1 = 16,
		Weapon2,
		Weapon3,
		Weapon4,
		Weapon5,
		Weapon6,

		Support1 = 22,
		Support2,
		Support3,
		Support4,
		Support5,
		Support6,

		Pet1 = 28,
		Pet2,
		Pet3,
		Pet4,

		Skill1 = 32,
		Skill2,
		Skill3,
		Skill4,
		Skill5,
	}
}
