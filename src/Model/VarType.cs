namespace Model {
    /// <summary>
    /// Members have no explicit values, so each is its position from 0: Might is 0,
    /// ConstructSpdMult 1, MoneyProdMult 2. Inserting or removing a member renumbers every member
    /// after it. New members are added at the end, after LandTroopRepairQuota.
    /// </summary>
    public enum VarType {
        // Stat Performance

        // Base stats
        None = -1, // no attribute; Might stays 0
        Might, // Total Power
        ConstructSpdMult, // Player speed multipler

        // Production
        MoneyProdMult,
        Res1ProdMult,
        Res2ProdMult,
        Res3ProdMult,

        // Resources Cap
        MoneyCap,
        Res1Cap,
        Res2Cap,
        Res3Cap,

        // Production First Cap
        MoneyProdCap,
        Res1ProdCap,
        Res2ProdCap,
        Res3ProdCap,

        // Capacity Multiplier
        MoneyCapMult, // Extends the Cap value to increase the total capacity available
        Res1CapMult,
        Res2CapMult,
        Res3CapMult,

        // Vault resource cap
        VaultMoneyCap,
        VaultRes1Cap,
        VaultRes2Cap,
        VaultRes3Cap,

        // Player Cargo
        CargoCap,
        CargoCapMult,

        // Training 
        SmugglingRewardMult, // Increases the money reward for attenpting a smuggling mission
        TroopProdSpdMult, // Increase the speed at which troops are produced (including BS).
        BsProdSpdMult,
        TroopCvProdSpdMult,
        TroopDsProdSpdMult,
        TroopFgProdSpdMult,
        TravelSpdMult, // Increases the travel speed of mining and smuggling
        RepairSpdMult, // Toggles the speed of of repairs for Ships and Troops (both space and sub map)
        CvCap,
        DsCap,
        FgCap,
        BsCap,
        CvProdCap, // caps during production
        DsProdCap,
        FgProdCap,
        BsProdCap,
        BsProdCostMult, // Increases the resource cost of constructing specific ships
        /// <summary>
        /// Cost multipliers per troop kind and tier, numbered 1 to 4; the untiered per-kind
        /// multipliers sit further down.
        /// </summary>
        TroopCv1ProdCostMult,
        TroopDs1ProdCostMult,
        TroopFg1ProdCostMult,
        TroopCv2ProdCostMult,
        TroopDs2ProdCostMult,
        TroopFg2ProdCostMult,
        TroopCv3ProdCostMult,
        TroopDs3ProdCostMult,
        TroopFg3ProdCostMult,
        TroopCv4ProdCostMult,
        TroopDs4ProdCostMult,
        TroopFg4ProdCostMult,
        TroopProdCap, // Limit the number of troops that can be produced at once
        TroopRepairCap, // Limit the number of troops that can be repaired at once
        BsRepairCap,
        HqHeadCount, // Number of troops produced each minute (including BS)
        TrainingSpdMult, // Increases speed of skill training
        TroopCvAtkMult,
        TroopDsAtkMult,
        TroopFgAtkMult,
        TroopCvDfMult,
        TroopDsDfMult,
        TroopFgDfMult,
        TroopCvHpMult,
        TroopDsHpMult,
        TroopFgHpMult,
        TroopAtkMult,
        TroopDfMult,
        TroopHpMult,
        BsCvAtkMult,
        BsDsAtkMult, // Increases damage dealt
        BsFgAtkMult,
        BsCvDfMult,
        BsDsDfMult,
        BsFgDfMult,
        BsCvHpMult,
        BsDsHpMult,
        BsFgHpMult, // Increases armor
        BsAtkMult,
        BsDfMult,
        BsHpMult,

        ResearchSpdMult, // Increases progress of research

        TroopToBattleCap,
        BsToBattleCap,

        // Instant Effects

        ProductionCdr, // Reduces production time (applies to consturction of buildings too)
        MoneyProd,
        Res1Prod,
        Res2Prod,
        Res3Prod,
        BsTechCap,// Max value of Battlecruiser technology for any category

        // Items

        SpeedUp,
        FinishDemolition,

        Exp,
        EnergyRecover,
        Money,
        Gem,
        Resource1,
        Resource2,
        Resource3,
        Resource4,
        ClanPt,
        VipPt,

        VaultCapMult,

        //////////////////
        CrewAtkMult,
        CrewDfMult,
        CrewHpMult,

        //////////////////

        BsCvProdCostMult, // Increases the production cost of Battleships
        BsDsProdCostMult,
        BsFgProdCostMult,
        LevelMult,


        TechSpeedUp,


        // Totals
        TroopRepairQuota,
        BsRepairQuota,


        MiningQuota, // Number of available mining slots
        ExploreQuota,
        MiningRewardChance, // Increases the chance of mining getting a reward
        SmugglingRewardChance, // Increases the chance of smuggling getting a reward


        // Score tracking
        Victory,
        Lose,
        AtkWin,
        AtkLose,
        DefenseWin,
        DefenseLose,
        WinRate,
        TroopsDestroyed,
        TroopsLost,
        BattleshipsDestroyed,
        BattleshipsLost,
        Top1Obtained,
        Top2Obtained,
        Top3Obtained,

        //////////////////
        MightTroops,
        MightBattleships,
        MightBuilding,
        MightResearch,
        MightCrew,

        MightPlayerLevel,

        CurrentExp,//当前经验值
        ExpToNext,//升级所需的总经验值
        Level,//成员等级
        MapSpeedUp,

        Shield,

        MsAtkMult,
        MsDfMult,
        MsHpMult,


        MiningRewardMult,

        Cargo2Size,

        LandCvAtkMult,
        LandCvDfMult,
        LandCvHpMult,

        CvLandCap,
        CvLandProdCap,
        LandCv1ProdCostMult,
        LandCv2ProdCostMult,
        LandCv3ProdCostMult,
        LandCv4ProdCostMult,


        LandDsAtkMult,
        LandDsDfMult,
        LandDsHpMult,

        DsLandCap,
        DsLandProdCap,
        LandDs1ProdCostMult,
        LandDs2ProdCostMult,
        LandDs3ProdCostMult,
        LandDs4ProdCostMult,

        LandFgAtkMult,
        LandFgDfMult,
        LandFgHpMult,

        FgLandCap,
        FgLandProdCap,
        LandFg1ProdCostMult,
        LandFg2ProdCostMult,
        LandFg3ProdCostMult,
        LandFg4ProdCostMult,

        LandProdSpdMult,

        LandCvProdSpdMult,
        LandDsProdSpdMult,
        LandFgProdSpdMult,


        LandAtkMult,
        LandDfMult,
        LandHpMult,

        MaxLandTroopToBatle,

        SubMapSpeedMult,

        SubMapMiningRewardMult,


        // Computed from model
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
        ModifierCount,

        CritialChance,
        CritialHit,
        Randomess,
        ModifierWeight,
        HelpCount,
        GroundFleetCount,

        LandToBattleMult,

        Cargo2Used,
        //////////////////

        BsCvProdSpdMult,
        BsDsProdSpdMult,
        BsFgProdSpdMult,

        /// <summary>
        /// Per-kind cost multipliers, separate from the tiered TroopCv1ProdCostMult to
        /// TroopFg4ProdCostMult members.
        /// </summary>
        TroopCvProdCostMult,
        TroopDsProdCostMult,
        TroopFgProdCostMult,

        LandCvProdCostMult,
        LandDsProdCostMult,
        LandFgProdCostMult,

        LandTroopsDestroyed,

        LandTroopsLost,

        MightLandTroops,

        LandTroopRepairCap,

        LandTroopRepairQuota,


    }
}
