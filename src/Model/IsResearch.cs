/*
 * Marks, by member name, which ThingType entries count as research: each name here matches a
 * ThingType member and holds 1 for a research entry and 0 otherwise. Because so many members share
 * a value, the flag can only be read from a name, never mapped back; turning 0 or 1 into a name
 * yields just one of many aliases. Casting a ThingType number to this enum does not give the flag
 * either, since ThingType numbers run far past 1. A lookup has to go through the member name, so
 * parsing "CvAtk" gives 1 and "Vault" gives 0.
 */
using ZeroFormatter;

namespace Model {
	public enum IsResearch {
		/// <summary>
		/// None and every entry before ConstructionI are flagged 0, covering buildings, currencies,
		/// rewards, crew, items, shield and buff entries.
		/// </summary>
		None = 0,
		HeadQuarter = 0,
		ResearchLab = 0,
		CvYard = 0,
		DsYard = 0,
		FgYard = 0,
		BsYard = 0,
		Vault = 0,
		Cargo = 0,
		TradingFloor = 0,
		PowerMultiplier = 0,//铜币装置
		OreMultiplier = 0,//铀矿装置
		DarkMatterMultiplier = 0,//暗物质装置
		TrainingCenter = 0,
		Garage = 0,
		BsLab = 0,
		SpeedUp = 0,
		TechSpeedUp = 0,
		FinishDemolition = 0,
		Exp = 0,
		EnergyRecover = 0,
		Money = 0,
		Gem = 0,
		Resource1 = 0,
		Resource2 = 0,
		Resource3 = 0,

		VipPoint = 0,
		AlliancePt = 0,

		Crew = 0,
		CrewMedal = 0,
		Item = 0,
		Equipment = 0,
		ShipShard = 0,
		Ship = 0,
		TreasureBox = 0,

		Shield = 0,
		Buff = 0,

		//NEW AT 200512
		Tech = 0,

		/// <summary>
		/// ConstructionI opens the run of 1s, which covers collecting, capacity, troop and
		/// battleship stat, repair and production-cost entries through HeadQuarterHeadCount.
		/// </summary>
		ConstructionI = 1,

		CashCollecting = 1,
		EnergyCollecting = 1,
		OreCollecting = 1,
		DMatterCollecting = 1,

		CashCapacity = 1,
		EnergyCapacity = 1,
		OreCapacity = 1,
		DMatterCapacity = 1,

		VaultManagement = 1,

		Training = 1,

		ConstructionII = 1,
		SmugglingReward = 1,

		TroopProductionSpeed = 1,

		CvAtk = 1,
		DsAtk = 1,
		FgAtk = 1,

		Cv2 = 1,
		Ds2 = 1,
		Fg2 = 1,

		CvDf = 1,
		DsDf = 1,
		FgDf = 1,

		Cv3 = 1,
		Ds3 = 1,
		Fg3 = 1,

		CvHp = 1,
		DsHp = 1,
		FgHp = 1,
	
		Cv4 = 1,
		Ds4 = 1,
		Fg4 = 1,

		TroopAtk = 1,
		TroopDf = 1,
		TroopHp = 1,

		BsProductionSpeed = 1,
	
		BsCvAtk = 1,
		BsDsAtk = 1,
		BsFgAtk = 1,

		BsCvDf = 1,
		BsDsDf = 1,
		BsFgDf = 1,

		BsCvHp = 1,
		BsDsHp = 1,
		BsFgHp = 1,

		BsAtk = 1,
		BsDf = 1,
		BsHp = 1,

		RepairSpeed = 1,
		MothershipTech = 1,
		CrewTraining = 1,

		Cv1ProdCost = 1,
		Ds1ProdCost = 1,
		Fg1ProdCost = 1,

		Cv2ProdCost = 1,
		Ds2ProdCost = 1,
		Fg2ProdCost = 1,

		Cv3ProdCost = 1,
		Ds3ProdCost = 1,
		Fg3ProdCost = 1,

		Cv4ProdCost = 1,
		Ds4ProdCost = 1,
		Fg4ProdCost = 1,

		BsCvProdCost1 = 1,
		BsDsProdCost1 = 1,
		BsFgProdCost1 = 1,

		BsCvProdCost2 = 1,
		BsDsProdCost2 = 1,
		BsFgProdCost2 = 1,

		MothershipTech2 = 1,

		//20200609new
		TroopCap = 1,//各兵种+15%
		HeadQuarterHeadCount = 1,//造科技中心+3

		//20200610new
		RefillEnergy = 0,//燃料重填
		ChangeName = 0,//改名

		//20200627 extension 
		RewardBundle = 0,//袋装赏金
		CvBooster = 0,
		DsBooster = 0,
		FgBooster = 0,

		//20200708 extension 
		CvLandBooster = 0,
		DsLandBooster = 0,
		FgLandBooster = 0,
		CvBsBooster = 0,
		DsBsBooster = 0,
		FgBsBooster = 0,
		BsEqFactory = 0,//改装机工厂
		Embassy = 0,
		MapSpeedUp = 0,
		MiningReward = 1,

		Land = 0,
		Sea = 0,
		Mountain = 0,
		Forrest = 0,
		LandingPort = 0,
		Mine = 0,
		Element = 0,//personal element random star upgrade
		Ruby = 0,//personal gem random star upgrade
		Cargo2 = 0,
		ControlTower = 0,//护盾发生塔
		ExtraArmor = 0,//增加士兵防御
		City = 0, //是据点，包括登陆基地，首都，还有体制内建筑
		Capital = 0, //是首都
		LandingPortArea = 0, //从任何登陆口通行的必要地块建筑
		Npc = 0,
		InstantArrive = 0,
		SubMapSpeedMult = 0,
		Modifier = 0,
		ClearModifier = 0,
		ModifierPart = 0,//Replace Modifier.Part, 1 is body as AA. 2 is armor as E1. Others are aux.

		//20200821new
		CvLandYard = 0,
		DsLandYard = 0,
		FgLandYard = 0,

		//20200821new
		LandTroopProductionSpeed = 1, //地上士兵生产速度
		CvLandAtk = 1,
		DsLandAtk = 1,
		FgLandAtk = 1,

		CvLand2 = 1,
		DsLand2 = 1,
		FgLand2 = 1,

		CvLandDf = 1,
		DsLandDf = 1,
		FgLandDf = 1,

		CvLand3 = 1,
		DsLand3 = 1,
		FgLand3 = 1,

		CvLandHp = 1,
		DsLandHp = 1,
		FgLandHp = 1,

		CvLand4 = 1,
		DsLand4 = 1,
		FgLand4 = 1,

		LandTroopAtk = 1,
		LandTroopDf = 1,
		LandTroopHp = 1,

		CvLand1ProdCost = 1,
		CvLand2ProdCost = 1,
		CvLand3ProdCost = 1,
		CvLand4ProdCost = 1,

		DsLand1ProdCost = 1,
		DsLand2ProdCost = 1,
		DsLand3ProdCost = 1,
		DsLand4ProdCost = 1,

		FgLand1ProdCost = 1,
		FgLand2ProdCost = 1,
		FgLand3ProdCost = 1,
		FgLand4ProdCost = 1,
	}
}
