namespace Model {
	/// <summary>
	/// Each member's value is 0 or 1 and marks whether that statistic counts for ground battle.
	/// Many members share a value, so they compare equal to each other.
	/// </summary>
	public enum IsForLandBattle {

		/// <summary>
		/// Because values repeat, converting a number back to this enum gives one arbitrary name
		/// among equals. Look these values up by member name, not by reverse lookup.
		/// </summary>
		Might = 0,
		ConstructSpdMult = 0,//建造装置加速内政建设速度（倍率）
		MoneyProdMult = 0,//铜币生产倍率
		Res1ProdMult = 0,//铀矿生产倍率
		Res2ProdMult = 0,//冰晶生产倍率
		Res3ProdMult = 0,//钛晶生产倍率

		MoneyCap = 0,//铜币储存上限x100（～0以上，－100以下）
		Res1Cap = 0,//铀矿储存上限x100（同上）
		Res2Cap = 0,//冰晶储存上限x100（同上）
		Res3Cap = 0,//钛晶储存上限x100（同上）

		MoneyProdCap = 0,//铜币生产上限x100（同上）
		Res1ProdCap = 0,//铀矿生产上限x100（同上）
		Res2ProdCap = 0,//冰晶生产上限x100（同上）
		Res3ProdCap = 0,//钛晶生产上限x100（同上）

		MoneyCapMult = 0,//铜币储存量倍率
		Res1CapMult = 0,//铀矿储存量倍率
		Res2CapMult = 0,//冰晶储存量倍率
		Res3CapMult = 0,//钛晶储存量倍率

		VaultMoneyCap = 0,//铜币保险库保护量
		VaultRes1Cap = 0,//铀矿保险库保护量
		VaultRes2Cap = 0,//冰晶保险库保护量
		VaultRes3Cap = 0,//钛晶保险库保护量

		CargoCap = 0,//拉货量
		CargoCapMult = 0,//拉货量倍率

		SmugglingRewardMult = 0,//走私/内政积极赏金倍率（MG赏金倍率倍率？）

		TroopProdSpdMult = 0,//士兵生产倍率全兵种倍率
		BsProdSpdMult = 0,//战舰生产倍率全兵种倍率

		TroopCvProdSpdMult = 0,//鼠宝生产速度*100
		TroopDsProdSpdMult = 0,//喵宝生产速度*100
		TroopFgProdSpdMult = 0,//狗宝生产速度*100

		TravelSpdMult = 0,//移动速度倍率（SpeedChange，这是一个倍数，舰队本体以及任何舰队速度还包括相关的速度。）
		RepairSpdMult = 0,//修理速度倍率

		CvCap = 0,//上鼠总量x100
		DsCap = 0,//上喵总量x100
		FgCap = 0,//上狗总量x100
		BsCap = 0,//上舰总量x100

		CvProdCap = 0,//鼠宝生产总量上限x100
		DsProdCap = 0,//喵宝生产总量上限x100
		FgProdCap = 0,//狗宝生产总量上限x100
		BsProdCap = 0,//舰船生产总量上限x100

		BsProdCostMult = 0,//舰船生产成本倍率
		TroopCv1ProdCostMult = 0,//X代鼠宝生产成本倍率

		TroopDs1ProdCostMult = 0,
		TroopFg1ProdCostMult = 0,

		TroopCv2ProdCostMult = 0,
		TroopDs2ProdCostMult = 0,
		TroopFg2ProdCostMult = 0,

		TroopCv3ProdCostMult = 0,
		TroopDs3ProdCostMult = 0,
		TroopFg3ProdCostMult = 0,

		TroopCv4ProdCostMult = 0,
		TroopDs4ProdCostMult = 0,
		TroopFg4ProdCostMult = 0,

		TroopProdCap = 0,//士兵生产上限X代生产提升倍率
		TroopRepairCap = 0,//上舰修理速度X代上舰修理速度提升
		BsRepairCap = 0,//上舰修理速度X代上舰修理速度提升
		HqHeadCount = 0,//造科技中心上限

		TrainingSpdMult = 0,//训练速度倍率

		/// <summary>
		/// Attack, defence and armour multipliers for the per-type troops are the entries marked 1
		/// here.
		/// </summary>
		TroopCvAtkMult = 1,//鼠宝X代攻击倍率
		TroopDsAtkMult = 1,
		TroopFgAtkMult = 1,

		TroopCvDfMult = 1,//鼠宝X代防御倍率
		TroopDsDfMult = 1,
		TroopFgDfMult = 1,

		TroopCvHpMult = 1,//鼠宝X代装甲倍率
		TroopDsHpMult = 1,
		TroopFgHpMult = 1,

		TroopAtkMult = 1,//士兵攻击倍率
		TroopDfMult = 1,//士兵防御倍率
		TroopHpMult = 1,//士兵装甲倍

		BsCvAtkMult = 1,//鼠舰X代攻击倍率
		BsDsAtkMult = 1,//喵舰X代攻击倍率
		BsFgAtkMult = 1,//狗舰X代攻击倍率

		BsCvDfMult = 1,//鼠舰X代防御倍率
		BsDsDfMult = 1,//喵舰X代防御倍率
		BsFgDfMult = 1,//狗舰X代防御倍率

		BsCvHpMult = 1,//鼠舰X代装甲倍率
		BsDsHpMult = 1,//喵舰X代装甲倍率
		BsFgHpMult = 1,//狗舰X代装甲倍率

		BsAtkMult = 1,//舰船攻击倍率
		BsDfMult = 1,//舰船防御倍率
		BsHpMult = 1,//舰船装甲倍

		ResearchSpdMult = 0,//研究速度倍率
		/// <summary>
		/// These space-battle caps are also marked 1, alongside the combat multipliers.
		/// </summary>
		TroopToBattleCap = 1,//宇宙战可上兵倍率
		BsToBattleCap = 1,//宇宙战可上舰倍率

		ProductionCdr = 0,//生产装置（减少）
		MoneyProd = 0,//铜币生产装置（加成）
		Res1Prod = 0,//铀矿生产（加成）
		Res2Prod = 0,//冰晶生产装置（加成）
		Res3Prod = 0,//钛晶生产装置（加成）

		BsTechCap = 0,//造舰科技上限
		SpeedUp = 0,//建造策划设施加速设施
		FinishDemolition = 0,//拆除设施
		Exp = 0,//经验值
		EnergyRecover = 0,//燃料回复量
		Money = 0,//铜币奖励
		Gem = 0,//高级货币奖励
		Resource1 = 0,//铀矿奖励
		Resource2 = 0,//冰晶奖励
		Resource3 = 0,//钛晶奖励
		Resource4 = 0,
		ClanPt = 0,
		VipPt = 0,
		VaultCapMult = 0,
		CrewAtkMult = 0,
		CrewDfMult = 0,
		CrewHpMult = 0,
		BsCvProdCostMult = 0,
		BsDsProdCostMult = 0,
		BsFgProdCostMult = 0,

		//20200609 new
		LevelMult = 0,//经验获取倍率
		TechSpeedUp = 0,//降低研究科技时间（小时）
		TroopRepairQuota = 0,//修理相关的士兵增加数量
		BsRepairQuota = 0,//修理相关的战舰增加数量

		MiningQuota = 0,
		ExploreQuota = 0,

		MiningRewardChance = 0,//开矿成功率倍率
		SmugglingRewardChance = 0,//探索成功率倍率

		Victory = 0,
		Lose = 0,
		
		AtkWin = 0,
		AtkLose = 0,

		DefenseWin = 0,
		DefenseLose = 0,

		WinRate = 0,

		TroopsDestroyed = 0,
		TroopsLost = 0,

		BattleshipsDestroyed = 0,
		BattleshipsLost = 0,

		Top1Obtained = 0,
		Top2Obtained = 0,
		Top3Obtained = 0,

		MightTroops = 0,
		MightBattleships = 0,
		
		MightBuilding = 0,
		MightResearch = 0,
		MightCrew = 0,

		MightPlayerLevel = 0,

		CurrentExp = 0,
		ExpToNext = 0,
		Level = 0,

		//20200825 new
		MapSpeedUp = 0,
		Shield = 0,
		/// <summary>
		/// The mothership multipliers are marked 1 like the other combat multipliers.
		/// </summary>
		MsAtkMult = 1,//母舰Atk倍率
		MsDfMult = 1,//母舰Df倍率
		MsHpMult = 1,//母舰Hp倍率
		MiningRewardMult = 0,//开矿奖励倍率
		Cargo2Size = 0,//为地表行动单位额外追加的运输舱容量

		//20200821new
		LandCvAtkMult = 1,
		LandCvDfMult = 1,
		LandCvHpMult = 1,

		//20200823new
		CvLandCap = 0,//地表鼠宝X代3,可上限量
		CvLandProdCap = 0, //地表鼠宝X代3生产队列可上限量

		LandCv1ProdCostMult = 0,//地表鼠宝X代3生产成本倍率
		LandCv2ProdCostMult = 0,//地表鼠宝X代3生产成本倍率
		LandCv3ProdCostMult = 0,//地表鼠宝X代3生产成本倍率
		LandCv4ProdCostMult = 0,//地表鼠宝X代3生产成本倍率

		//20200824new
		LandDsAtkMult = 1,//地表喵宝X代3,攻击倍率
		LandDsDfMult = 1,//地表喵宝X代3,防御倍率
		LandDsHpMult = 1,//地表喵宝X代3,装甲倍率

		DsLandCap = 0,//地表喵宝X代3,可上限量
		DsLandProdCap = 0,//地表喵宝X代3,生产队列可上限量

		LandDs1ProdCostMult = 0,//地表喵宝X代3生产成本倍率
		LandDs2ProdCostMult = 0,//地表喵宝X代3生产成本倍率
		LandDs3ProdCostMult = 0,//地表喵宝X代3生产成本倍率
		LandDs4ProdCostMult = 0,//地表喵宝X代3生产成本倍率

		//20200823new
		LandFgAtkMult = 1,//地表狗宝X代3,攻击倍率
		LandFgDfMult = 1,//地表狗宝X代3,防御倍率
		LandFgHpMult = 1,//地表狗宝X代3,装甲倍率

		FgLandCap = 0,//地表狗宝X代3,可上限量
		FgLandProdCap = 0,//地表狗宝X代3,生产队列可上限量

		LandFg1ProdCostMult = 0,//地表狗宝X代3生产成本倍率
		LandFg2ProdCostMult = 0,
		LandFg3ProdCostMult = 0,
		LandFg4ProdCostMult = 0,

		LandProdSpdMult = 0,//地表建造效率倍率
		LandCvProdSpdMult = 0,//地表鼠宝生产速度* 100
		LandDsProdSpdMult = 0,//地表喵宝生产速度* 100
		LandFgProdSpdMult = 0,//地表狗宝生产速度* 100

		LandAtkMult = 1,
		LandDfMult = 1,
		LandHpMult = 1,

		MaxLandTroopToBatle = 1, //宇宙战可上兵倍率

		/// <summary>
		/// Both sub-map multipliers are marked 1 here, though the matching IsResearch member
		/// SubMapSpeedMult is 0.
		/// </summary>
		SubMapSpeedMult = 1,//地表移动速度倍率
		SubMapMiningRewardMult = 1,//地表开矿奖励倍率

		/// <summary>
		/// These flat ship stats repeat the 1 flags of the Bs*Mult entries.
		/// </summary>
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
		
		//20200831
		ModifierCount = 0,//整队时允许装备的随机修正符或者Buff最大数量，如果发生溢出则添加成功，对方选取队伍时立即战斗。
		CritialChance = 0,
		CritialHit = 0,
		Randomess = 0,
		ModifierWeight = 0,//负载力，增加到Clan.clanHelp，是一个一次性增加的值，因为没有GetClanHelp

		HelpCount = 0,//Clan.help数量

		//runtime only
		GroundFleetCount = 0,

		LandToBattleMult = 1,//Runtime Only 地面作战舰队移动速度 1/n

		//20200910 new
		Cargo2Used = 0,//表示 cargo2已使用量

		//20201021 add for airship
		BsCvProdSpdMult = 0,
		BsDsProdSpdMult = 0,
		BsFgProdSpdMult = 0,

		TroopCvProdCostMult = 0,
		TroopDsProdCostMult = 0,
		TroopFgProdCostMult = 0,

		LandCvProdCostMult = 0,
		LandDsProdCostMult = 0,
		LandFgProdCostMult = 0,

		//20201027new
		LandTroopsDestroyed = 0,
		LandTroopsLost = 0,

		MightLandTroops = 0,//战力

		LandTroopRepairCap = 0,//地面单位维修上限
		LandTroopRepairQuota = 0,//地面单位维修数量


	}
}
