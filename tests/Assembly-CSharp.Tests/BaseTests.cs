using Model;
using Model.Farm;
using Model.Game;
using Model.Item;
using Xunit;

// The base: the Home top bar, the base view and its building menus, building, production, speed-ups,
// research, HQ crew posts and the base fire. The areas of the base are all "area(Clone)" and the menu buttons all
// "icon button(Clone)": "#n" picks the n-th (p1 the HQ is the first area, p4 the first empty slot).
public class BaseTests
{
    // The top bar shows the account's resources, each bar at amount/cap, the might, and the badges: the new
    // welcome mail counts until it is read, and the report of Hadir's beaten attack until the defend list is shown; the
    // report deleted there does not come back when the list opens again.
    [Fact]
    public void HomeTopBarShowsResourcesBarsAndBadges()
    {
        var st = PlayerSession.Server;
        var raider = st.Register("Hadir", new Dictionary<string, string>());
        raider.Docs[GameServer.State.GameAccountType][0]["pvpFleetType"] = "Mining1";
        st.OnRegister["Alnair"] = a => GameServer.PvpRoutes.Fought(st, raider, a, false, new Dictionary<string, string>(), new System.Text.Json.Nodes.JsonArray());
        var r = PlayerSession.Play("Alnair", "screen", "click btnMail", "click btnDefend", "wait 1", "screen", "click attackEvents0/btnDelete",
            "click \"panel attack events(Clone)/btnMail\"", "click mailViews0/btnDetail", "click btnDelete", "wait 1",
            "click \"panel attack events(Clone)/btnClose\"", "click btnMail", "click btnDefend", "wait 1", "screen");
        string s = r.Output.Substring(0, r.Output.IndexOf("> click btnMail", StringComparison.Ordinal));
        Assert.Contains("panel main top(Clone)/sptMoney: sprite \"\" fill 0.5", s);      // 5000 / MoneyCap 10000
        Assert.Contains("panel main top(Clone)/sptRes1: sprite \"\" fill 0.4", s);       // 2000 / 5000
        Assert.Contains("panel main top(Clone)/sptRes2: sprite \"\" fill 0.33", s);      // 1000 / 3000
        Assert.Contains("panel main top(Clone)/spriteExp: sprite \"\" fill 0", s);
        Assert.Contains("panel main top(Clone)/anResource1: label \"2000\"", s);
        Assert.Contains("panel main top(Clone)/anMight: label \"140\"", s);                // hq 100 + floor 20 + plant 20
        Assert.Contains("panel main top(Clone)/unreadMail/lblCount: label \"2\"", s);
        string shown = r.Output.Split("== screen:")[2];
        Assert.Contains("grid/attackEvents0/lblName: label \"Hadir → Mining Fleet I\"", shown);
        Assert.Contains("panel main top(Clone)/unreadMail/lblCount: label \"1\"", shown);
        Assert.Contains("panel main top(Clone)/unreadMail/lblCount: label \"0\"", r.LastScreen);
        Assert.DoesNotContain("attackEvents0/lblName", r.LastScreen);
        Assert.DoesNotContain("btnStopFire", s);                                         // a new account is not on fire
        Assert.Contains(r.Requests, q => q.StartsWith("POST /quest/get/adventure"));      // the HUD's recommended quest
    }

    // Zoomed in, the base shows its areas; a tap on the HQ opens its button bar.
    [Fact]
    public void BaseViewOpensTheHeadquartersButtonBar()
    {
        var r = PlayerSession.Play("Mirzam", "click btnZoom", "click btnOpen#1", "screen", "click \"icon button(Clone)#1\"", "click btnMore", "screen");
        string s = r.Output.Substring(0, r.Output.IndexOf("> click \"icon button(Clone)#1\"", StringComparison.Ordinal));
        Assert.Contains("panel button bar(Clone)/lblTitle: label \"Headquarters\"", s);
        foreach (var b in new[] { "Info", "Upgrade", "Crew", "Defense", "Mining", "Scouting" })
            Assert.Contains("icon button(Clone)/text: label \"" + b + "\"", s);
        Assert.Contains("shipInterior/area(Clone)/lblLevel: label \"0\"", s);             // the empty slots
        // Info → More: the HQ's help table, a row for each level whose caps change
        s = r.LastScreen;
        Assert.Contains("panel info bldg detail(Clone)/lblTitle: label \"Headquarters\"", s);
        Assert.Contains("table(Clone)/labelGrid/00000: label \"Level\"", s);
        Assert.Contains("table(Clone)/labelGrid/00006: label \"10,000\"", s);          // level 1's MoneyCap
        Assert.Contains("table(Clone)/labelGrid/00011: label \"20,000\"", s);          // level 2's
    }

    // Upgrade on the HQ shows the next level's cost and time, and Upgrade sends farm/build for p1: the cost is
    // paid and the upgrade's timer runs on the top bar. In an alliance, its help request shows the alliance help
    // button; gems finish the upgrade ("upgraded" notice, the might up by Lv2's 150), and the ended upgrade's request
    // leaves the alliance's list; so does a demolition's, once gems finish it, and the might is down by the power
    // plant's 20; rebuilt at once on its slot, Lv1's 20 are back.
    [Fact]
    public void UpgradingTheHeadquartersSendsFarmBuild()
    {
        var r = PlayerSession.Play("Vela", "click btnAlliance", "click btnCreate", "type inputName Velorum", "type inputTag VEL", "click \"panel create alliance(Clone)/btnCreate\"",
            "click btnZoom", "click btnOpen#1", "click \"icon button(Clone)#2\"", "screen", "click btnBuild", "screen", "click btnHelp", "wait 1", "screen",
            "click btnSpeedUp", "click btnFinishBuilding", "wait 1", "screen", "click btnOpen#3", "click \"icon button(Clone)#1\"", "click btnDemolish",
            "click btnFree", "click btnHelp", "wait 1", "screen", "click btnSpeedUp", "click btnFinishBuilding", "wait 1", "screen",
            "click btnOpen#3", "click btnBuildInstant", "click btnOk", "wait 1", "screen");
        Assert.Contains("panel create bldg(Clone)/lblTime: label \"00:05:00\"", r.Output);  // hq_2: 300 s
        Assert.Contains("panel create bldg(Clone)/lblGem: label \"20\"", r.Output);
        Assert.Contains("gridReq/0/lblContent: label \"2,000\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /farm/build positionId=p1&thingType=HeadQuarter&cfgThingId=hq&instant=0"));
        int built = r.Output.IndexOf("> click btnBuild", StringComparison.Ordinal);
        string s = r.Output.Substring(built, r.Output.IndexOf("> click btnSpeedUp", built, StringComparison.Ordinal) - built);
        Assert.Contains("panel main top(Clone)/anMoney: label \"3000\"", s);                      // 5000 - 2000
        Assert.Contains("progressRoot/panel progress(Clone)/lblTitle: label \"Upgrading...\"", s);
        Assert.Contains("progressRoot/panel progress(Clone)/lblTime: label \"00:0", s);
        Assert.DoesNotContain("panel create bldg(Clone)", s);                                       // closed on success
        Assert.Contains(r.Requests, q => q.StartsWith("POST /alliance/request_help positionId=p1&cfgThingId=hq&"));
        int helped = r.Output.IndexOf("> click btnHelp", StringComparison.Ordinal);
        Assert.Contains("panel main top(Clone)/btnAllianceHelp: button", r.Output.Substring(helped, r.Output.IndexOf("> click btnSpeedUp", helped, StringComparison.Ordinal) - helped));
        var screens = r.Output.Split("== screen:");
        s = screens[4];
        Assert.Contains("/lblNotice: label \"Headquarters upgraded to Lv2.\"", s);
        Assert.Contains("panel main top(Clone)/anMight: label \"290\"", s);
        Assert.DoesNotContain("progressRoot/panel progress(Clone)", s);
        Assert.DoesNotContain("btnAllianceHelp", s);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /alliance/request_help positionId=p3&cfgThingId=power_plant&"));
        Assert.Contains("panel main top(Clone)/btnAllianceHelp: button", screens[5]);
        s = screens[6];
        Assert.Contains("/lblNotice: label \"Lv1 Power Plant demolished.\"", s);
        Assert.DoesNotContain("btnAllianceHelp", s);
        Assert.Contains("panel main top(Clone)/anMight: label \"270\"", s);                      // 290 - power plant Lv1's 20
        Assert.Contains(r.Requests, q => q.StartsWith("POST /farm/build positionId=p3&thingType=PowerMultiplier&cfgThingId=power_plant&instant=1"));
        Assert.Contains("/lblNotice: label \"Power Plant upgraded to Lv1.\"", r.LastScreen);
        Assert.Contains("panel main top(Clone)/anMight: label \"290\"", r.LastScreen);
    }

    // With too little money the upgrade is refused and the error shows; a demolished starting building's slot is
    // empty, and the building is rebuilt there; an idle building is demolished for free over time.
    [Fact]
    public void TooFewResourcesAreRefusedAndDemolishingStartsItsTimer()
    {
        PlayerSession.Server.OnRegister["Pyxis"] = a =>
        {
            var game = a.Docs[GameServer.State.GameAccountType][0];
            game["money"] = 1500;
            game["buildingDict"]["p2"]["status"] = "Demolished";
        };
        var r = PlayerSession.Play("Pyxis", "click btnZoom", "click btnOpen#1", "click \"icon button(Clone)#2\"", "click btnBuild", "screen",
            "click btnClose", "click btnClose", "click btnOpen#7", "screen", "click btnBuildInstant", "click btnOk", "wait 1", "screen",
            "click btnOpen#2", "click \"icon button(Clone)#1\"", "click btnDemolish", "click btnFree", "screen");
        Assert.Contains("gridReq/0/sptTick: sprite \"v8_icon_cross1\"", r.Output);   // 1500 of 2000
        Assert.Contains("lblMessage: label \"Not enough resources.\"", r.Output);
        Assert.Contains("panel create bldg(Clone)/lblTitle: label \"Trading Floor\"", r.Output);  // the empty slot p2 (the 7th area)
        Assert.Contains(r.Requests, q => q.StartsWith("POST /farm/build positionId=p2&thingType=TradingFloor&cfgThingId=trading_floor&instant=1"));
        Assert.Contains(r.Requests, q => q.StartsWith("POST /farm/demolish thingType=PowerMultiplier&positionId=p3&cfgThingId=power_plant&byGem=0&cfgConsumableId="));
        string s = r.LastScreen;
        Assert.Contains("panel main top(Clone)/anMoney: label \"1000\"", s);                   // 1500 - 500 for the floor
        Assert.Contains("panel main top(Clone)/lblGemAmount: label \"195\"", s);
        Assert.Contains("progressRoot/panel progress(Clone)/lblTitle: label \"Demolishing...\"", s);
        Assert.Contains("progressRoot/panel progress(Clone)/lblTime: label \"00:0", s);           // at least 5 min
    }

    // A vault is built on an empty slot at once for gems and its Vault button shows its protected amounts;
    // production an hour old is collected once (farm/update) up to the buildings' caps, and the money tip shows the
    // cap and the hourly production.
    [Fact]
    public void VaultProductionAndTheMoneyTip()
    {
        PlayerSession.Server.OnRegister["Cetus"] = a =>
        {
            var b = a.Docs[GameServer.State.GameAccountType][0]["buildingDict"];
            foreach (var p in new[] { "p2", "p3" }) b[p]["prodStartAt"] = DateTime.UtcNow.AddHours(-1).ToString("yyyy-MM-ddTHH:mm:ssZ");
        };
        var r = PlayerSession.Play("Cetus", "click btnZoom", "click btnOpen#6", "click btnAction#1", "click btnBuildInstant", "click btnOk",
            "click btnOpen#6", "click \"icon button(Clone)#3\"", "screen", "click btnClose", "click btnMoney", "screen");
        Assert.Contains(r.Requests, q => q.StartsWith("POST /farm/build positionId=p6&thingType=Vault&cfgThingId=vault&instant=1"));
        Assert.Contains("panel vault(Clone)/lblMoney: label \"2k\"", r.Output);
        Assert.Contains("panel vault(Clone)/lblRes3: label \"200\"", r.Output);
        // Collected at once, not again each frame (a second ask when the first reply crosses another request's at login).
        Assert.InRange(r.Requests.Count(q => q.StartsWith("POST /farm/update positionIds=p2,p3")), 1, 2);
        string s = r.LastScreen;
        // 5000 + 600 made - 800 for the vault, and 2000 + 300 (a slow run makes a little more meanwhile)
        Assert.Matches("panel main top\\(Clone\\)/anMoney: label \"480[0-9]\"", s);
        Assert.Matches("panel main top\\(Clone\\)/anResource1: label \"230[0-9]\"", s);
        Assert.Contains("panel main top(Clone)/lblGemAmount: label \"192\"", s);
        Assert.Contains("moneyTipView/lblStorage: label \"10,000\"", s);
        Assert.Contains("moneyTipView/lblHourlyProduction: label \"600\"", s);
    }

    // Nothing is made while the base burns: a fire fought for the last hour is put out at login (stop_fire), and
    // the hour's production is not collected after it, so the money stays.
    [Fact]
    public void NothingIsMadeWhileTheBaseBurns()
    {
        PlayerSession.Server.OnRegister["Fornax"] = a =>
        {
            var game = a.Docs[GameServer.State.GameAccountType][0];
            foreach (var p in new[] { "p2", "p3" }) game["buildingDict"][p]["prodStartAt"] = DateTime.UtcNow.AddHours(-1).ToString("yyyy-MM-ddTHH:mm:ssZ");
            game["status"] = "FightingFire";
            game["statusEndAt"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
        };
        var r = PlayerSession.Play("Fornax", "wait 3", "screen");
        Assert.Contains(r.Requests, q => q.StartsWith("POST /farm/stop_fire"));
        Assert.DoesNotContain(r.Requests, q => q.StartsWith("POST /farm/update"));
        Assert.Contains("panel main top(Clone)/anMoney: label \"5000\"", r.LastScreen);
    }

    // The speed-up panel of a new building prices the time left after the free minute in gems, and a 5-minute
    // item finishes the 2-minute build: the lab is level 1 with the "upgraded" notice, the item spent (4 left in the
    // inventory); the lab then settles, so Info → Demolish opens the demolish panel. The demolition crew bought with
    // gems demolishes the lab at once, and the might (170 with the lab) is down by its Lv1's 30.
    [Fact]
    public void SpeedingUpABuildWithAnItemFinishesIt()
    {
        var r = PlayerSession.Play("Tucana", "click btnZoom", "click btnOpen#4", "click btnBuild", "click btnSpeedUp", "screen", "click btnUse", "wait 1", "screen",
            "click btnInventory", "screen", "click \"inventory(Clone)/btnClose\"", "click btnOpen#4", "click \"icon button(Clone)#1\"", "click btnDemolish", "screen",
            "click btnFinishDemolitionByGem", "click \"panel confirm gem bldg(Clone)/btnOk\"", "wait 1", "screen");
        Assert.Contains("panel accelerate(Clone)/lblProgressDesc: label \"Constructing Research Lab\"", r.Output);
        Assert.Contains("panel accelerate(Clone)/lblGemCount: label \"5\"", r.Output);           // SpeedUpGemCost(2 - 1 free)
        Assert.Contains("accelerate row(Clone)/lblYouHave: label \"you have: 5\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /farm/finish_progress thingType=ResearchLab&positionId=p4&cfgThingId=research_lab&cfgConsumableId=speedup_5m&stack=1&byGem=0"));
        int used = r.Output.IndexOf("> click btnUse", StringComparison.Ordinal);
        string s = r.Output.Substring(used, r.Output.IndexOf("> click btnInventory", used, StringComparison.Ordinal) - used);
        Assert.DoesNotContain("progressRoot/panel progress(Clone)", s);
        Assert.DoesNotContain("panel accelerate(Clone)", s);
        Assert.Contains("area(Clone)/sptIdle: sprite \"v8_farm_icon_research1\"", s);
        Assert.Contains("noticeRoot/000001/lblNotice: label \"Research Lab upgraded to Lv1.\"", s);
        Assert.Contains("panel inventory(Clone)/Scroll View/grid/accelerateRowViewList0/lblYouHave: label \"you have: 4\"", r.Output);
        s = r.Output.Split("== screen:")[4];
        Assert.Contains("panel demolish bldg(Clone)/btnFree: button", s);
        Assert.Contains("panel main top(Clone)/anMight: label \"170\"", s);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /farm/demolish thingType=ResearchLab&positionId=p4&cfgThingId=research_lab&byGem=1&cfgConsumableId=finish_demolition&"));
        Assert.DoesNotContain("panel demolish bldg(Clone)", r.LastScreen);
        Assert.Contains("panel main top(Clone)/anMight: label \"140\"", r.LastScreen);
    }

    // In a built lab, Research opens the tech trees; the Construction tree lists its techs and a research
    // starts with its cost paid and its timer on the top bar.
    [Fact]
    public void ResearchStartsInTheLab()
    {
        var r = PlayerSession.Play("Eridanus", "click btnZoom", "click btnOpen#4", "click btnBuildInstant", "click btnOk", "click btnOpen#4",
            "click \"icon button(Clone)#3\"", "click btnTech1", "screen", "click btnUpgrade#1", "click btnResearch", "screen", "click btnBuild", "screen");
        Assert.Contains("panel tech tree(Clone)/lblTitle: label \"Construction\"", r.Output);
        Assert.Contains("tech node(Clone)/lblName: label \"Cash Collecting\"", r.Output);
        Assert.Contains("panel create tech(Clone)/lblTime: label \"00:03:00\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /farm/build positionId=&thingType=ConstructionI&cfgThingId=tech_construction&instant=0"));
        string s = r.LastScreen;
        Assert.Contains("panel main top(Clone)/anMoney: label \"3000\"", s);       // lab 1000 + tech 1000
        Assert.Contains("progressRoot/panel progress(Clone)/lblTitle: label \"Researching...\"", s);
    }

    // Crew on the HQ lists its posts, those above the HQ level locked; the first post's crew picker puts
    // Commander Lin there.
    [Fact]
    public void HeadquartersCrewShowsThePosts()
    {
        var r = PlayerSession.Play("Carina", "click btnZoom", "click btnOpen#1", "click \"icon button(Clone)#3\"", "screen",
            "click btnHqCrew#1", "click btnCrewViews1/btnChoose", "screen");
        Assert.Contains("panel hq(Clone)/grid/01/btnHqCrew: button", r.Output);
        Assert.Contains("panel hq(Clone)/grid/02/lblText: label \"Unlock at Bridge Lv2\"", r.Output);
        Assert.Contains("panel hq(Clone)/grid/03/lblText: label \"Unlock at Bridge Lv3\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /crew/assign_to_hq cfgCrewId=crew_lin&slot=Crew1&positionId=p1"));
        string s = r.LastScreen;
        Assert.Contains("panel hq(Clone)/grid/01/sptIcon: sprite \"crew_lin\"", s);
        Assert.Contains("panel hq(Clone)/lblCrewStatNames: label \"Commander Lin", s);
        Assert.DoesNotContain("panel crews(Clone)", s);                                            // closed on success
    }

    // The gem cost of a speed-up, ceil(min·(1−0.50633·atan(0.03·min+0.05))·5).
    [Fact]
    public void SpeedUpGemCostFallsPerMinuteAsTheTimeGrows()
    {
        Assert.Equal(0, CfgThing.SpeedUpGemCost(0));
        Assert.Equal(5, CfgThing.SpeedUpGemCost(1));
        Assert.Equal(42, CfgThing.SpeedUpGemCost(10));
        Assert.Equal(137, CfgThing.SpeedUpGemCost(60));
        Assert.Equal(1558, CfgThing.SpeedUpGemCost(1440));
        // what is left after the free acceleration (seconds) is what costs: 10 min with 5 min free costs as 5 min
        Assert.Equal(CfgThing.SpeedUpGemCost(5), CfgThing.SpeedUpGemCost(10 - 300 / 60f));
    }
}

// Rules the base rests on, through the game's models with their config in RepositoryDao.
[Collection("Unity engine")]
public class BaseRuleTests
{
    static BaseRuleTests()
    {
        UnityEngine.Internal.Host.PersistentDataPath = Directory.CreateTempSubdirectory("baserules").FullName;
    }

    static void Level(string id, ThingType type, int level, int gemCount, Dictionary<VarType, double> vals)
    {
        var l = new CfgThingLevel { id = id, dataId = id, thingType = type, level = level, gemCount = gemCount, reqDict = new Dictionary<string, int>(), vals = vals };
        RepositoryDao<CfgThingLevel>.AddToRepository(l.repoId, l);
    }

    static void Thing(string id, ThingType type, params string[] levels)
    {
        var t = new CfgThing { id = id, dataId = id, thingType = type, name = id, levelMax = new[] { levels.Length }, thingLevelIds = levels };
        RepositoryDao<CfgThing>.AddToRepository(t.repoId, t);
    }

    static UsrBuilding Building(string pos, string cfgThingId, ThingType type, int level, BuildingStatus status = BuildingStatus.Idle)
    {
        return new UsrBuilding { id = "b13_" + pos, positionId = pos, cfgThingId = cfgThingId, thingType = type, level = level, status = status };
    }

    // Hourly production sums the producing buildings (level 0 and demolished skipped) times (1+mult)·3600/cdr;
    // caps are Val·(1+CapMult).
    [Fact]
    public void ProductionAndStorageCaps()
    {
        Level("b13_floor_1", ThingType.TradingFloor, 1, 5, new Dictionary<VarType, double> { { VarType.MoneyProd, 10 }, { VarType.ProductionCdr, 60 } });
        Level("b13_floor_2", ThingType.TradingFloor, 2, 15, new Dictionary<VarType, double> { { VarType.MoneyProd, 20 }, { VarType.ProductionCdr, 60 } });
        Thing("b13_floor", ThingType.TradingFloor, "b13_floor_1", "b13_floor_2");
        var acc = new UsrGameAccount
        {
            id = "b13_acc",
            vals = new Dictionary<VarType, double>
            {
                { VarType.MoneyProdMult, 0.2 }, { VarType.MoneyCap, 1000 }, { VarType.MoneyCapMult, 0.5 },
                { VarType.CargoCap, 400 }, { VarType.CargoCapMult, 0.25 }, { VarType.VaultMoneyCap, 300 }, { VarType.VaultCapMult, 1 },
            },
            buildingDict = new Dictionary<string, UsrBuilding>
            {
                { "p1", Building("p1", "b13_floor", ThingType.TradingFloor, 1) },
                { "p2", Building("p2", "b13_floor", ThingType.TradingFloor, 2) },
                { "p3", Building("p3", "b13_floor", ThingType.TradingFloor, 0) },
                { "p4", Building("p4", "b13_floor", ThingType.TradingFloor, 2, BuildingStatus.Demolished) },
            },
        };
        Assert.Equal(2160, acc.MoneyHourlyProd());    // (10+20)·1.2·3600/60
        Assert.Equal(0, acc.Res1HourlyProd());
        Assert.Equal(1500, acc.MoneyCap());
        Assert.Equal(500, acc.CargoCap());
        Assert.Equal(600, acc.VaultMoneyCap());
        Assert.Equal(0, acc.Res3Cap());              // no cap set reads 0
    }

    // A requirement is met by a building of that config at the level or above, or by a tech of it;
    // the instant gem cost scales with the star.
    [Fact]
    public void RequirementsAndInstantCost()
    {
        Level("b13_hq_1", ThingType.HeadQuarter, 1, 0, new Dictionary<VarType, double>());
        Level("b13_hq_2", ThingType.HeadQuarter, 2, 20, new Dictionary<VarType, double>());
        Thing("b13_hq", ThingType.HeadQuarter, "b13_hq_1", "b13_hq_2");
        var acc = new UsrGameAccount
        {
            id = "b13_acc2",
            buildingDict = new Dictionary<string, UsrBuilding> { { "p1", Building("p1", "b13_hq", ThingType.HeadQuarter, 1) } },
            thingDict = new Dictionary<string, UsrThing> { { "b13_tech", new UsrThing { id = "b13_tech", cfgThingId = "b13_tech", level = 2 } } },
        };
        Assert.True(CfgThingLevel.IsRequirementFullfilled("b13_hq", 1, acc));
        Assert.False(CfgThingLevel.IsRequirementFullfilled("b13_hq", 2, acc));
        Assert.True(CfgThingLevel.IsRequirementFullfilled("b13_tech", 2, acc));
        Assert.False(CfgThingLevel.IsRequirementFullfilled("b13_tech", 3, acc));
        Assert.False(CfgThingLevel.IsRequirementFullfilled("b13_hq", 1, null));
        Assert.Equal(60, RepositoryDao<CfgThingLevel>.Get("b13_hq_2").GemCountForInstantUpgrade(3));
    }

    // An upgrade's resources are there when the account holds at least its cost; exactly the cost, or nothing
    // of a resource that costs nothing, is enough.
    [Fact]
    public void AnUpgradeCostingExactlyWhatIsHeldIsAffordable()
    {
        var l = new CfgThingLevel { id = "b13_cash_1", dataId = "b13_cash_1", thingType = ThingType.CashCollecting, level = 1, money = 1000, resource1 = 200, reqDict = new Dictionary<string, int>(), vals = new Dictionary<VarType, double>() };
        RepositoryDao<CfgThingLevel>.AddToRepository(l.repoId, l);
        var acc = InProcess.LogIn(new UsrGameAccount { id = "b13_acc5", money = 1000, resource1 = 200 });
        Assert.True(l.IsRequirementMet());
        acc.money = 999;
        Assert.False(l.IsRequirementMet());
    }

    // An upgrade takes the next level's time / (1+ConstructSpdMult) for a building and
    // / (1+ResearchSpdMult) for a tech; a demolition half the current level's, but at least 5 minutes; an idle thing
    // is done.
    [Fact]
    public void TimersUseTheConstructionAndResearchBonus()
    {
        Level("b13_yard_1", ThingType.TradingFloor, 1, 5, new Dictionary<VarType, double>());
        var l2 = new CfgThingLevel { id = "b13_yard_2", dataId = "b13_yard_2", thingType = ThingType.TradingFloor, level = 2, time = 600, reqDict = new Dictionary<string, int>(), vals = new Dictionary<VarType, double>() };
        RepositoryDao<CfgThingLevel>.AddToRepository(l2.repoId, l2);
        Thing("b13_yard", ThingType.TradingFloor, "b13_yard_1", "b13_yard_2");
        var t1 = new CfgThingLevel { id = "b13_tc_1", dataId = "b13_tc_1", thingType = ThingType.ConstructionI, level = 1, time = 180, reqDict = new Dictionary<string, int>(), vals = new Dictionary<VarType, double>() };
        RepositoryDao<CfgThingLevel>.AddToRepository(t1.repoId, t1);
        Thing("b13_tc", ThingType.ConstructionI, "b13_tc_1");
        var cfgGame = RepositoryDao<CfgGame>.GetAll().FirstOrDefault().Value;
        if (cfgGame == null)
        {
            cfgGame = new CfgGame { id = "1", dataId = "1" };
            RepositoryDao<CfgGame>.AddToRepository("1", cfgGame);
        }
        cfgGame.timeFactor = 1;   // as the stand-in's config has it
        var acc = new UsrGameAccount
        {
            id = "b13_acc4",
            vals = new Dictionary<VarType, double> { { VarType.ConstructSpdMult, 0.5 }, { VarType.ResearchSpdMult, 0.25 } },
            buildingDict = new Dictionary<string, UsrBuilding>(),
        };
        InProcess.LogIn(acc);
        var twoMinutesAgo = Service.TimeService.EstimatedServerTime().AddMinutes(-2);

        var b = Building("p9", "b13_yard", ThingType.TradingFloor, 1, BuildingStatus.Upgrading);
        b.statusStartAt = twoMinutesAgo;
        b.UpdateProgress(acc);
        Assert.Equal(600 / 1.5 / 60 - 2, b.minutesToFinishProgress, 1);      // level 2's 600 s at +50%
        Assert.InRange(b.progress, 0.29f, 0.31f);                           // 2 of 6.7 min gone
        b.level = 2;
        b.status = BuildingStatus.Demolishing;
        b.UpdateProgress(acc);
        Assert.Equal(5 - 2, b.minutesToFinishProgress, 1);                   // 600/1.5/120 = 3.3 min, raised to 5
        var tech = new UsrThing { id = "b13_tech2", cfgThingId = "b13_tc", thingType = ThingType.ConstructionI, level = 0, status = BuildingStatus.Upgrading };
        tech.statusStartAt = twoMinutesAgo;
        tech.UpdateProgress(acc);
        Assert.Equal(180 / 1.25 / 60 - 2, tech.minutesToFinishProgress, 1);  // the research bonus, not the construction one
        Assert.Equal("Researching", Service.FarmService.GetProgressVerb(tech));
        b.status = BuildingStatus.Ready;
        b.UpdateProgress(acc);
        Assert.Equal(1f, b.progress);
        Assert.Equal(0, b.minutesToFinishProgress);
    }

    // Through the game's services against the stand-in: the tech panel shows a research in progress only while
    // it runs; once it is finished (with gems) the panel shows none.
    [Fact]
    public async System.Threading.Tasks.Task TechPanelShowsNoResearchOnceItIsFinished()
    {
        var app = await GameServer.Server.StartAsync();
        try
        {
            InProcess.UseApp();
            InProcess.Register(app, "Tycho");
            foreach (var load in new Action<Action<bool>>[] { cb => Connector.Instance.GetObjects<CfgGame>("by_ver", "1", cb),
                cb => Connector.Instance.GetObjects<CfgThing>("by_ver", "1", cb), cb => Connector.Instance.GetObjects<CfgThingLevel>("by_ver", "1", cb),
                cb => Connector.Instance.GetObjects<CfgTreeNode>("by_ver", "1", cb) })
            {
                Assert.True(InProcess.Call(load));
            }
            Assert.True(InProcess.Call(cb => Service.FarmService.Build("p4", ThingType.ResearchLab, "research_lab", true, cb)));
            Assert.True(InProcess.Call(cb => Service.FarmService.Build("", ThingType.CashCollecting, "tech_cash", false, cb)));
            var panel = new ViewModel.PanelTechVM();
            Assert.Equal("tech_cash", panel.researchInProgress.cfgThingId);
            Assert.Equal(BuffTreeType.Construction, panel.treeInProgress);
            Assert.True(InProcess.Call(cb => Service.FarmService.FinishProgress(ThingType.CashCollecting, "", "tech_cash", "", 0, true, cb)));
            Assert.Null(panel.researchInProgress);
        }
        finally
        {
            Connector.Instance.CloseSocket();
            await app.StopAsync();
        }
    }

    // While fighting, the time left comes from statusEndAt and the bar from fireFightingInSec; on fire but not
    // yet fought, the full time and no progress; otherwise done.
    [Fact]
    public void FireTimeLeftFollowsTheStatus()
    {
        RepositoryDao<CfgGame>.AddToRepository("1", new CfgGame { id = "1", dataId = "1" });   // kept when another test's came first
        int seconds = RepositoryDao<CfgGame>.Get("1").fireFightingInSec = 600;
        var acc = new UsrGameAccount { id = "b13_acc3", status = ShipStatus.OnFire.ToString() };
        acc.UpdateTimeLeftForFire();
        Assert.Equal(seconds / 60.0, acc.minutesToFinishFire, 3);
        Assert.Equal(0f, acc.fireProgress);
        acc.status = ShipStatus.FightingFire.ToString();
        var now = DateTime.Now;
        acc.statusEndAt = now - (Service.TimeService.ToLocalTime(now) - now) + TimeSpan.FromSeconds(seconds / 2.0);  // half the time left
        acc.UpdateTimeLeftForFire();
        Assert.InRange(acc.fireProgress, 0.45f, 0.55f);
        Assert.NotEqual(string.Empty, acc.timeLeftForFire);
        acc.status = string.Empty;
        acc.UpdateTimeLeftForFire();
        Assert.Equal(1f, acc.fireProgress);
        Assert.Equal(0, acc.minutesToFinishFire);
    }
}
