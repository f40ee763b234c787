namespace Model {
	/// <summary>
	/// Normal = 0 is the default. The hazards follow from 1.
	/// </summary>
	public enum PlanetStatus {

		Normal, //普通运转

		SolarFlares,//太阳耀斑
		CoronalMassEjection,//日冕物质抛射
		SpaceDebris,//空间碎片
		Radiation,//辐射
		MeteorStorm,//流星风暴

	}
}
