/*
 * Quest kinds; None is -1, which leaves Building at 0, so a default-initialized QuestType reads as
 * Building rather than None.
 */
namespace Model {
	public enum QuestType {
		None = -1,
		Building,
		Tech,
		ShipBuilding,
		Time,
		Battle,
		Mining,
		Smuggling,
		Travel,
		ShipStar,
		CrewStar,
		ShipLevel,
		CrewLevel,
		EquipACrew,
		LandBattle,
		Trade,
		ForgeModifier,
		TransformTroop,
		LandDefense,
		PvpSpace,
		PvpLand,
		PveSpace,
		PveLand,
		TradeMin,
		MiningMin,
		SmugglingMin,
		SpaceDefense,
		ExamineLand,
		EquipModifer,
		Package,
		NavCommand,
	}
}
