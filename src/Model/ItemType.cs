namespace Model {
	/// <summary>
	/// Numbers are explicit, so order can change safely. Keep each value unique.
	/// </summary>
	public enum ItemType {
		None = 0,

		Body=1,
		Armor=2,
		Support=3,//it's unable to make this weapon, Aux replaced Support.
		Crew = 4,

		Resource = 5,
		Weapon=6,
		Consumable=7,
		Material=8,
		//new 20200607
		Rune=9,

		//new 20200802
		Pet = 10,

		//new 20200804
		PassiveSkill=11,
		ActiveSkill=12,
		ExtraSkill=13,
		Skill = 14,

	}
}
