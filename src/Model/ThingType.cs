/*
 * Numbers every kind of game thing, from buildings and currencies to research entries, land tiles
 * and land troop upgrades. Values 0 through 38 are set explicitly; each member after ConstructionI
 * takes the previous value plus one, so CashCollecting is 39 and EnergyCollecting is 40. The
 * JsonConverter attribute makes Newtonsoft.Json read and write members by name, so JSON data
 * depends on the names while any numeric storage or cast depends on each member's position.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Model {
	/// <summary>
	/// Because values are written as names, renaming a member breaks reading JSON text that still
	/// holds the old name.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	public enum ThingType {
		None = 0,

		HeadQuarter=1,
		ResearchLab=2,
		CvYard=3,
		DsYard=4,
		FgYard=5,
		BsYard=6,
		Vault=7,
		Cargo=8,
		TradingFloor=9,
		PowerMultiplier=10,//铜币装置
		OreMultiplier=11,//铀矿装置
		DarkMatterMultiplier=12,//暗物质装置
		TrainingCenter=13,
		Garage=14,
		BsLab=15,
		SpeedUp=16,
		TechSpeedUp=17,
		FinishDemolition=18,
		Exp=19,
		EnergyRecover=20,
		Money=21,
		Gem=22,
		Resource1=23,
		Resource2=24,
		Resource3=25,

		VipPoint=26,
		AlliancePt=27,

		Crew=28,
		CrewMedal=29,
		Item=30,
		Equipment=31,
		ShipShard=32,
		Ship=33,
		TreasureBox=34,

		Shield=35,

		Buff=36,

		Tech=37,

		/// <summary>
		/// This is the last explicit value; inserting or removing a member below it shifts the
		/// number of every member that follows, so new members belong at the end.
		/// </summary>
		ConstructionI=38,

		CashCollecting,
		EnergyCollecting,
		OreCollecting,
		DMatterCollecting,

		CashCapacity,
		EnergyCapacity,
		OreCapacity,
		DMatterCapacity,

		VaultManagement,

		Training,

		ConstructionII,
		SmugglingReward,

		TroopProductionSpeed,

		CvAtk,
		DsAtk,
		FgAtk,

		Cv2,
		Ds2,
		Fg2,

		CvDf,
		DsDf,
		FgDf,

		Cv3,
		Ds3,
		Fg3,

		CvHp,
		DsHp,
		FgHp,
	
		Cv4,
		Ds4,
		Fg4,

		TroopAtk,
		TroopDf,
		TroopHp,

		BsProductionSpeed,
	
		BsCvAtk,
		BsDsAtk,
		BsFgAtk,

		BsCvDf,
		BsDsDf,
		BsFgDf,

		BsCvHp,
		BsDsHp,
		BsFgHp,

		BsAtk,
		BsDf,
		BsHp,

		RepairSpeed,
		MothershipTech,
		CrewTraining,

		Cv1ProdCost,
		Ds1ProdCost,
		Fg1ProdCost,

		Cv2ProdCost,
		Ds2ProdCost,
		Fg2ProdCost,

		Cv3ProdCost,
		Ds3ProdCost,
		Fg3ProdCost,

		Cv4ProdCost,
		Ds4ProdCost,
		Fg4ProdCost,

		BsCvProdCost1,
		BsDsProdCost1,
		BsFgProdCost1,

		BsCvProdCost2,
		BsDsProdCost2,
		BsFgProdCost2,

		MothershipTech2,

		//20200609new
		TroopCap,
		HeadQuarterHeadCount,

		//20200610new
		RefillEnergy,
		ChangeName,

		//20200627 extension
		RewardBundle,
		CvBooster,
		DsBooster,
		FgBooster,

		//20200708 extension 
		CvLandBooster,
		DsLandBooster,
		FgLandBooster,
		CvBsBooster,
		DsBsBooster,
		FgBsBooster,
		BsEqFactory,
		Embassy,
		MapSpeedUp,
		MiningReward,

		/// <summary>
		/// Forrest keeps this spelling; since values are serialized by name, correcting it would
		/// break reading existing JSON.
		/// </summary>
		Land,
		Sea,
		Mountain,
		Forrest,
		LandingPort,
		Mine,
		Element,//personal element random star upgrade
		Ruby,//personal gem random star upgrade
		Cargo2,
		ControlTower,//护盾发生塔
		ExtraArmor,//增加士兵防御
		City, //是据点，包括登陆基地，首都，还有体制内建筑
		Capital, //是首都
		LandingPortArea, //从任何登陆口通行的必要地块建筑
		Npc,
		InstantArrive,
		SubMapSpeedMult,
		Modifier,
		ClearModifier,
		ModifierPart,

		//20200821new
		CvLandYard,
		DsLandYard,
		FgLandYard,

		//20200821new
		LandTroopProductionSpeed, //地上士兵生产速度
		CvLandAtk,
		DsLandAtk,
		FgLandAtk,

		CvLand2,
		DsLand2,
		FgLand2,

		CvLandDf,
		DsLandDf,
		FgLandDf,

		CvLand3,
		DsLand3,
		FgLand3,

		CvLandHp,
		DsLandHp,
		FgLandHp,

		CvLand4,
		DsLand4,
		FgLand4,

		LandTroopAtk,
		LandTroopDf,
		LandTroopHp,

		CvLand1ProdCost,
		CvLand2ProdCost,
		CvLand3ProdCost,
		CvLand4ProdCost,

		DsLand1ProdCost,
		DsLand2ProdCost,
		DsLand3ProdCost,
		DsLand4ProdCost,

		FgLand1ProdCost,
		FgLand2ProdCost,
		FgLand3ProdCost,
		FgLand4ProdCost,
	}
}
