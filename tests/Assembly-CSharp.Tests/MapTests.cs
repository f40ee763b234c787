using Model;
using Model.Atlas;
using Model.Game;
using Service;
using UnityEngine;
using Xunit;

// The galaxy map and the planet surface: travel to another planet from the galaxy map, land the mothership on the
// current planet's surface and act on it (the capital's and the city's panels, a trade that sends a fleet, its
// recall, and with two commanders a spy and an attack on a city one of them holds); smuggling runs have no opener in
// the code, so only their rules are tested.
[Collection("Fleets out")]
public class MapTests
{
    // Home's map button opens the galaxy; tapping the second planet (Kepler Station) opens its bar, whose first
    // button is Travel (AP x 23: ceil(45 x 0.5)). A mothership landed on the surface must take off first: the notice's
    // Instant Arrive lists the Warp Beacon the account holds, which lifts it off (submap/instant_takeoff). With 10 AP,
    // Travel opens the energy refill instead; its Energy Pack (+50 AP, item/consume) is used, and Travel then leaves
    // (60 - 23 AP). The trip takes 45 x 1.0 / 2 s; atlas/update then lands it there.
    [Fact]
    public void TravelsToAnotherPlanetFromTheGalaxyMap()
    {
        PlayerSession.Server.OnRegister["Voyager"] = a => a.Docs[GameServer.State.GameAccountType][0]["energy"] = 10;
        var r = PlayerSession.Play("Voyager", "click btnMap", "click btnLand", "click btnQuestAid", "click btnQuestAid", "click \"Button(Clone)\"",
            "click btnHome", "click btnMap", "click btnExpand#2", "click \"icon button(Clone)\"", "click \"Button(Clone)#2\"", "screen", "click btnUse", "wait 1",
            "click btnExpand#2", "click \"icon button(Clone)\"", "screen", "click grid/0000000/btnUse", "wait 1",
            "click btnExpand#2", "click \"icon button(Clone)\"", "wait 25", "screen");
        var screens = r.Output.Split("== screen:");
        Assert.Contains("panel use consumable(Clone)/grid/0000000/lblYouHave: label \"you have: 1\"", screens[1]);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /submap/instant_takeoff planetId=p2&cfgConsumableId=34001&byGem=0"));
        Assert.Contains("panel use consumable(Clone)/lblAmount: label \"10/200\"", screens[2]);
        Assert.Contains("panel use consumable(Clone)/grid/0000000/lblTitle: label \"Energy Pack\"", screens[2]);
        var sent = r.Requests.Where(q => q.StartsWith("POST /item/consume ") || q.StartsWith("POST /atlas/travel ")).Select(q => q.Split(' ')[1]);
        Assert.Equal(new[] { "/item/consume", "/atlas/travel" }, sent);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /item/consume cfgThingId=33001&stack=1&byGem=0"));
        Assert.Contains(r.Requests, q => q.StartsWith("POST /atlas/travel targetPlanetId=p2"));
        Assert.Contains(r.Requests, q => q.StartsWith("POST /atlas/update "));
        Assert.DoesNotContain("Server error", r.Output);
        Assert.Contains("panel main top(Clone)/anAp: label \"37\"", r.LastScreen);
        Assert.Contains("ui galaxy map(Clone)/lblPlanetName: label \"Kepler Station\"", r.LastScreen);
    }

    // The base's Control Tower (built at once for gems, the 8th area) offers Safeguard: a battleship set to
    // defend the mothership (Update Defense, Stop) is stopped again (stage/stop), and Defend is offered once more. The
    // galaxy's Ground button opens the current planet's surface (scene SubMap); the quest aid picks the public port,
    // then the ground cell east of it, and the confirmation lands the mothership at the port, which shows its button;
    // it flies on to that cell (102 / (mothershipSpd 1 x 10) = 10.2 min). The game quit there and started again,
    // Continue resumes the surface (submap/get alone brings the planet); at Home the flight's progress bar, sped up with
    // the Warp Beacon the account holds (submap/instant_arrive), is gone: the mothership is there.
    [Fact]
    public void LandsTheMothershipOnThePlanetSurface()
    {
        var r = PlayerSession.Play("Lyra", "click btnZoom", "click btnOpen#8", "click btnBuildInstant", "click btnOk", "click btnOpen#8",
            "click \"icon button(Clone)#3\"", "click \"btnShipDeployViewList0/slider/btnAdd\"", "click btnDefense", "click \"Button(Clone)\"",
            "click btnOpen#8", "click \"icon button(Clone)#3\"", "screen", "click btnStop", "wait 1", "screen",
            "click \"panel deploy fleet(Clone)/btnClose\"", "click btnMap", "click btnLand", "click btnQuestAid", "click btnQuestAid",
            "click \"Button(Clone)\"", "screen");
        var screens = r.Output.Split("== screen:");
        Assert.Contains("panel deploy fleet(Clone)/objDefense/lblDefense: label \"Update Defense\"", screens[1]);
        Assert.Matches("panel deploy fleet\\(Clone\\)/btnStop: button\r?\n", screens[1]);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /stage/stop fleetType=Mothership"));
        Assert.Contains("panel deploy fleet(Clone)/objDefense/lblDefense: label \"Defend\"", screens[2]);
        Assert.Contains("panel deploy fleet(Clone)/btnStop: button (disabled)", screens[2]);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /submap/get planetId=p1"));
        Assert.Contains(r.Requests, q => q.StartsWith("POST /submap/land planetId=p1&portX=3&portY=7&x=4&y=7"));
        Assert.Contains("== screen: scene \"SubMap\"", r.LastScreen);
        Assert.Contains("ui submap/btnMothership: button", r.LastScreen);
        var again = PlayerSession.Restart("Lyra", "screen", "click btnHome", "click btnSpeedUp", "screen", "click btnUse", "wait 1", "screen");
        screens = again.Output.Split("== screen:");
        Assert.Contains(" scene \"SubMap\"", screens[1]);
        Assert.Contains("ui submap/btnMothership: button", screens[1]);
        Assert.Contains("panel accelerate(Clone)/lblProgressDesc: label \"Moving Ground Defense I\"", screens[2]);
        Assert.Contains("panel accelerate(Clone)/grid/accelerate row(Clone)/lblTitle: label \"Warp Beacon\"", screens[2]);
        Assert.Contains(again.Requests, q => q.StartsWith("POST /submap/instant_arrive fleetType=Mothership&cfgConsumableId=34001&byGem=0"));
        Assert.DoesNotContain("progressRoot/panel progress(Clone)", again.LastScreen);
        Assert.DoesNotContain("Exception", again.Output);
    }

    // Landed on Terra Nova's surface: the mothership, flying on from the port, arrives at once with the Warp Beacon the
    // account holds (Home's progress bar), and Ground brings the surface back.
    static readonly string[] Landed = { "click btnMap", "click btnLand", "click btnQuestAid", "click btnQuestAid", "click \"Button(Clone)\"",
        "click btnHome", "click btnSpeedUp", "click btnUse", "click btnLand" };

    // A tap on the surface reaches the map's trigger at the tapped building: the capital (Nova Prime) opens its
    // panel, the city (Frontier City) its panel, whose Trade opens the deploy panel for the first surface fleet
    // (Offense2); one battleship is sent (stage/update, then submap/deploy at the city). In the fleet list its
    // speed-up (1 gem for the seconds left) brings it there at once (submap/speedup), and Lin is made the mothership's
    // commander (crew/assign_to_fleet). Landed again, the city names the fleet its occupier, and the city's Recall
    // calls it back (submap/stop_mine); once home it is gone from the surface, so Trade sends it out again.
    [Fact]
    public void TradesWithACityAndRecallsTheFleet()
    {
        var r = PlayerSession.Play("Lander", Landed.Concat(new[] { "click \"submap building001\"", "screen", "click bgNBtnClose",
            "click \"submap building002\"", "screen", "click btnTrade", "click \"btnShipDeployViewList0/slider/btnAdd\"", "screen",
            "click btnDeploy", "click btnManageFleet", "click fleetEntryViewList1/btnSpeedUp", "screen", "click btnFinishBuilding", "wait 1",
            "click fleetEntryViewList0/btnSelect", "click crewEntryViewList0/btnDeployCrew", "click btnCrewViews1/btnChoose", "screen",
            "click \"panel fleet manage(Clone)/btnClose\"", "click btnHome", "click btnLand", "click \"submap building002\"", "screen",
            "click btnRecall", "wait 5", "click btnHome", "screen", "click btnLand", "click \"submap building002\"", "click btnTrade", "screen" }).ToArray());
        Assert.Contains("panel capital detail(Clone)/lblTitle: label \"Nova Prime Lv1\"", r.Output);
        Assert.Contains("panel capital detail(Clone)/lblCoordinate: label \"Terra Nova\t X:4\tY:8\"", r.Output);
        Assert.Contains("panel city detail(Clone)/lblTitle: label \"Frontier City Lv1\"", r.Output);
        Assert.Contains("panel deploy fleet(Clone)/lblTitle: label \"Offense Fleet II\"", r.Output);
        Assert.Contains("panel deploy fleet(Clone)/lblBuild: label \"Frontier City Lv1\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /stage/update refillFleet=1&fleetType=Offense2&") && q.Contains("&cfgShipId0=bs1&usrShipId0=bs1&stack0=1&"));
        Assert.Contains(r.Requests, q => q.StartsWith("POST /submap/deploy fleetType=Offense2&targetUsrFleetPosId=&targetEntityId=") && q.Contains("_p1_city1&"));
        Assert.Contains("panel accelerate(Clone)/lblGemCount: label \"1\"", r.Output);
        Assert.Contains("fleetEntryViewList1/objProgress/lblProgress: label \"Stationed\"", r.Output);
        Assert.Contains("panel fleet manage(Clone)/lblCommanders: label \"Commanders 1/3 (Ground Defense I)\"", r.Output);
        Assert.Contains("panel city detail(Clone)/objOccupier/lblOccupier: label \"Occupier: Lander (Offense Fleet II)\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /submap/stop_mine usrFleetPosId=") && q.Contains("_Offense2&fleetType=Offense2&"));
        Assert.Contains("panel main top(Clone)/lblGemAmount: label \"199\"", r.Output);
        Assert.Contains("panel deploy fleet(Clone)/lblTitle: label \"Offense Fleet II\"", r.LastScreen);
        Assert.DoesNotContain("Exception", r.Output);
    }

    // Two commanders on one surface: Holder sends a battleship to trade at Frontier City and holds it once there
    // (11 s at fleetSpd 100). Raider lands after: the city's panel names Holder's fleet as its occupier, so Scout shows
    // and Attack is enabled. The spy (submap/spy at the city's cell, on Holder's fleet) brings a Spy Report mail whose
    // report shows that fleet; the attack sends a battleship and a carrier (power 110 against 100) at the city, and once
    // there Raider's fleet holds it. (Raider then calls it back, which frees the city for the trade test.) Holder,
    // started again, finds its beaten fleet gone from the surface: Trade opens the deploy panel for it. Raider, started
    // again, reads the spy report again: it names Holder's fleet (the owner's summary comes with the report).
    [Fact]
    public void SpiesOnAndTakesACityAnotherCommanderHolds()
    {
        var a = PlayerSession.Play("Holder", Landed.Concat(new[] { "click \"submap building002\"", "click btnTrade",
            "click \"btnShipDeployViewList0/slider/btnAdd\"", "click btnDeploy", "wait 11" }).ToArray());
        Assert.Contains(a.Requests, q => q.StartsWith("POST /submap/deploy fleetType=Offense2&targetUsrFleetPosId=&targetEntityId=") && q.Contains("_p1_city1&"));
        var r = PlayerSession.Play("Raider", Landed.Concat(new[] { "click \"submap building002\"", "screen", "click btnScout", "click \"Button(Clone)\"",
            "click btnAttack", "click \"btnShipDeployViewList0/slider/btnAdd\"", "click btnTroop", "click \"btnShipDeployViewList0/slider/btnAdd\"",
            "click btnDeploy", "click btnHome", "click btnMail", "click \"panel attack events(Clone)/btnMail\"", "click mailViews0/btnDetail",
            "screen", "click \"panel enemy encountered submap(Clone)/btnClose\"", "click \"panel attack events(Clone)/btnClose\"", "wait 11",
            "click btnLand", "click \"submap building002\"", "screen", "click bgNBtnClose", "click btnManageFleet", "click btnRecall" }).ToArray());
        Assert.Contains("panel city detail(Clone)/objOccupier/lblOccupier: label \"Occupier: Holder (Offense Fleet II)\"", r.Output);
        Assert.Contains("panel city detail(Clone)/btnScout: button", r.Output);
        Assert.Matches("panel city detail\\(Clone\\)/btnAttack: button\r?\n", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /submap/spy planetId=p1&x=3&y=6&targetUsrFleetPosId=") && q.Contains("_Offense2&"));
        Assert.Contains(r.Requests, q => q.StartsWith("GET /usrdoc/Model.Game.UsrSpyInfo/"));
        Assert.Contains("panel attack events(Clone)/Scroll View/mailGrid/mailViews0/lblTitle: label \"Spy Report\"", r.Output);
        Assert.Contains("panel enemy encountered submap(Clone)/lblName: label \"Holder (Offense Fleet II)\"", r.Output);
        Assert.Contains("panel enemy encountered submap(Clone)/lblPower: label \"Power 100\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /stage/update refillFleet=1&fleetType=Offense2&")
            && q.Contains("&cfgShipId0=bs1&usrShipId0=bs1&stack0=1&") && q.Contains("&cfgShipId1=10001&usrShipId1=10001&stack1=1&"));
        Assert.Contains(r.Requests, q => q.StartsWith("POST /submap/deploy fleetType=Offense2&targetUsrFleetPosId=&targetEntityId=") && q.Contains("_p1_city1&"));
        Assert.Contains("panel city detail(Clone)/objOccupier/lblOccupier: label \"Occupier: Raider (Offense Fleet II)\"", r.LastScreen);
        Assert.Contains("panel city detail(Clone)/btnAttack: button (disabled)", r.LastScreen);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /submap/recall fleetType=Offense2&"));
        Assert.DoesNotContain("Exception", r.Output);
        var again = PlayerSession.Restart("Holder", "click \"submap building002\"", "click btnTrade", "screen");
        Assert.Contains("panel deploy fleet(Clone)/lblTitle: label \"Offense Fleet II\"", again.LastScreen);
        var report = PlayerSession.Restart("Raider", "click btnHome", "click btnMail", "click \"panel attack events(Clone)/btnMail\"",
            "click mailViews0/btnDetail", "wait 2", "screen");
        Assert.Contains("panel enemy encountered submap(Clone)/lblName: label \"Holder (Offense Fleet II)\"", report.LastScreen);
    }

    // ---- the rules, in-process ----
    [Collection("Unity engine")]
    public class Rules
    {
        // Three planets: a and c are level 1, b needs level 10; a-b and b-c are 10 units long, a-c 50.
        static MapService Map()
        {
            AddPlanet("m16a", 1, 0);
            AddPlanet("m16b", 10, 10);
            AddPlanet("m16c", 1, 20);
            AddPath("m16ab", "m16a", "m16b", 10);
            AddPath("m16bc", "m16b", "m16c", 10);
            AddPath("m16ac", "m16a", "m16c", 50);
            // TravelAP and the times read the first CfgGame there is.
            var game = RepositoryDao<CfgGame>.GetAll().Values.FirstOrDefault();
            if (game == null)
            {
                game = new CfgGame { id = "1", dataId = "1" };
                RepositoryDao<CfgGame>.AddToRepository(game.repoId, game);
            }
            game.energyPerTravelUnit = 0.5;
            game.timeToTravelPerUnit = 30f;
            var map = new MapService();
            map.LoadData();
            return map;
        }

        static void AddPlanet(string id, int levelReq, float x)
        {
            var p = new CfgPlanet { id = id, dataId = id, name = id, systemName = "Sol", levelReq = levelReq, pos = new Vector3MF(x, 0, 0) };
            RepositoryDao<CfgPlanet>.AddToRepository(p.repoId, p);
        }

        static void AddPath(string id, string from, string to, float dist)
        {
            var p = new CfgPath { id = id, dataId = id, from = from, to = to, dist = dist };
            RepositoryDao<CfgPath>.AddToRepository(p.repoId, p);
        }

        // Makes an account of this level the logged-in one, as the login leaves it.
        static UsrGameAccount LogIn(string id, int level, double travelSpdMult = 0)
        {
            return InProcess.LogIn(new UsrGameAccount
            {
                id = id, level = level, currentPlanetId = "m16a", startPlanetId = "m16a", targetPlanetId = string.Empty,
                cfgSmugglingId = string.Empty, vals = new Dictionary<VarType, double> { { VarType.TravelSpdMult, travelSpdMult } },
            });
        }

        // The route search skips planets above the player's level; travel costs ceil(distance x energyPerTravelUnit x
        // (1 - TravelSpdMult)) AP and takes distance x timeToTravelPerUnit / 2 seconds.
        [Fact]
        public void RouteSearchIsLimitedByLevelAndTravelCostsApByDistance()
        {
            var map = Map();
            LogIn("m16low", 5, 0.25);
            var low = map.FindRoute("m16a", "m16c");
            Assert.Equal(new[] { "m16a", "m16c" }, low.planetIds);
            Assert.Equal(50f, low.totalDist);
            Assert.Equal(19, map.TravelAP(low));   // 50 x 0.5 x 0.75 = 18.75

            LogIn("m16high", 20, 0.25);
            var high = map.FindRoute("m16a", "m16c");
            Assert.Equal(new[] { "m16a", "m16b", "m16c" }, high.planetIds);
            Assert.Equal(new[] { 0f, 10f, 10f }, high.dist);
            Assert.Equal(8, map.TravelAP(high));   // 20 x 0.5 x 0.75 = 7.5
            Assert.Equal(5.0, map.EstimatedTravelTimeInMin(high), 3);

            // the cap of FindRouteMaxPlayerLevel lets a level-5 player's route run through b as well
            LogIn("m16low2", 5);
            Assert.Equal(new[] { "m16a", "m16b", "m16c" }, map.FindRouteMaxPlayerLevel("m16a", "m16c").planetIds);
            // the level keeps the search from passing through b, not from ending there (the planet's lock hides Travel)
            Assert.Equal(new[] { "m16a", "m16b" }, map.FindRoute("m16a", "m16b").planetIds);
        }

        // On the way the ship moves along the route's legs at timeToTravelPerUnit / 2 s a unit; at the end it asks the
        // server to update. An abort flies back in the time flown out.
        [Fact]
        public void TheShipMovesAlongItsRouteAndAnAbortFliesBack()
        {
            var map = Map();
            var acc = LogIn("m16pos", 20);
            TimeService.serverTime = DateTime.Now;
            acc.targetPlanetId = "m16c";

            acc.startTarvelTime = DateTime.Now.AddSeconds(-75);   // 5 units at 15 s a unit
            bool update = false;
            var pos = map.GetCurrentPosition(ref update);
            Assert.Equal(5f, pos.x, 1);
            Assert.InRange(acc.travelProgress, 0.249f, 0.251f);
            Assert.InRange(acc.minutesToFinishTravel, 3.74, 3.76);
            Assert.False(update);

            acc.startTarvelTime = DateTime.Now.AddSeconds(-330);   // past the 20 units
            update = false;
            pos = map.GetCurrentPosition(ref update);
            Assert.Equal(20f, pos.x, 1);
            Assert.Equal(1f, acc.travelProgress);
            Assert.True(update);

            // 45 s out (3 units), aborted 30 s ago (2 units back): 1 unit from the start
            acc.startTarvelTime = DateTime.Now.AddSeconds(-75);
            acc.startAbortTime = DateTime.Now.AddSeconds(-30);
            acc.abortingTravel = true;
            update = false;
            pos = map.GetCurrentPosition(ref update);
            Assert.Equal(1f, pos.x, 1);
            Assert.False(update);
            acc.startTarvelTime = DateTime.Now.AddSeconds(-60);   // 20 s out, 40 s back: home
            acc.startAbortTime = DateTime.Now.AddSeconds(-40);
            update = false;
            pos = map.GetCurrentPosition(ref update);
            Assert.Equal(0f, pos.x, 1);
            Assert.True(update);
        }

        // The galaxy map's time left to the planet is the trip's time (timeToTravelPerUnit / 2 s a unit) less
        // the time flown.
        [Fact]
        public void TheTimeLeftToArriveIsTheTripTimeLessTheTimeFlown()
        {
            var map = Map();
            var acc = LogIn("m16eta", 20);
            TimeService.serverTime = DateTime.Now;
            acc.targetPlanetId = "m16c";
            acc.startTarvelTime = DateTime.Now.AddSeconds(-75);   // 20 units at 15 s a unit: 300 s, 225 s left
            Assert.Equal("00:03:45", map.EstimatedArrivalTime());
        }

        // Surface cells are axial points stored at areaTypes[X + ceil(Y/2)][Y], keyed "X.Y"; playable cells lie
        // 6 inside the edges; a cell's centre is X x 102 + Y x 51 across and Y x 94 up, and a point near it rounds back to
        // it; a map point compared with null is not null. Area codes: hundreds give the kind (0 ground, 1 sea, 5 city,
        // 6 capital, which is a city too), a port is the terrain under it plus 900.
        [Fact]
        public void SurfaceCellsMapToTheAreaGridAndAreaCodesGiveTheirKind()
        {
            var p = new Gamelogic.Grids2.GridPoint2(3, 6);
            Assert.Equal("3.6", SubMapService.PointToStr(p));
            Assert.Equal("3.-2", SubMapService.PointToStr(new Gamelogic.Grids2.GridPoint2(3, -2)));
            var xy = SubMapService.GridPointXy(3, 7);
            Assert.Equal((7, 7), (xy.x, xy.y));
            Assert.True(xy != null && !(xy == null));
            Assert.Equal(new Gamelogic.Grids2.GridPoint2(3, 7), SubMapService.XyToGridPoint(7, 7));
            Assert.Equal(new Gamelogic.Grids2.GridPoint2(-4, 9), SubMapService.XyToGridPoint(1, 9));

            // a 15-cell map: with the border only indices 6-8 are playable; without it 0-14
            Assert.True(SubMapService.IsGridPointValid(p, 15, true));                                       // [6][6]
            Assert.False(SubMapService.IsGridPointValid(new Gamelogic.Grids2.GridPoint2(2, 6), 15, true));  // [5][6]
            Assert.True(SubMapService.IsGridPointValid(new Gamelogic.Grids2.GridPoint2(2, 6), 15, false));
            Assert.False(SubMapService.IsGridPointValid(new Gamelogic.Grids2.GridPoint2(-1, -1), 15, false));
            Assert.False(SubMapService.IsGridPointValid(new Gamelogic.Grids2.GridPoint2(8, 14), 15, false)); // [15][14]

            var phy = SubMapService.GridPointToPhyPos(new Gamelogic.Grids2.GridPoint2(1, 2));
            Assert.Equal((204f, 188f), (phy.x, phy.y));
            Assert.Equal(p, SubMapService.PhyPosToGridPoint(SubMapService.GridPointToPhyPos(p) + new Vector3(40, -30, 0)));

            Assert.True(SubMapService.IsGround1(0) && SubMapService.IsSea(150) && SubMapService.IsMountain(203) && SubMapService.IsForrest(301) && SubMapService.IsGround2(499));
            Assert.True(SubMapService.IsCity(500) && SubMapService.IsCity(600) && !SubMapService.IsCity(400));
            Assert.True(SubMapService.IsCapital(600) && !SubMapService.IsCapital(500));
            Assert.True(SubMapService.IsPublicPort(900) && SubMapService.IsPublicPort(1150) && !SubMapService.IsPublicPort(600));
        }

        // The surface's offense fleets are Offense2..6, each unlocked by one more ground fleet (Offense1 is the
        // home formation); the first unlocked one with no position out on the surface is sent, none when all are out.
        [Fact]
        public void TheFirstFreeUnlockedSurfaceFleetIsSent()
        {
            var acc = LogIn("m16fleets", 10);
            Assert.Equal(FleetType.None, GameAccountService.GetAvailableOffenseFleetType());
            acc.vals[VarType.GroundFleetCount] = 2;
            Assert.Equal(FleetType.Offense2, GameAccountService.GetAvailableOffenseFleetType());
            var pos = new Model.SubMap.UsrFleetPos { id = "m16fleets_Offense2", usrGameAccountId = acc.id, fleetType = FleetType.Offense2 };
            RepositoryDao<Model.SubMap.UsrFleetPos>.AddToRepository(pos.repoId, pos);
            Assert.Equal(FleetType.Offense3, GameAccountService.GetAvailableOffenseFleetType());
            var pos3 = new Model.SubMap.UsrFleetPos { id = "m16fleets_Offense3", usrGameAccountId = acc.id, fleetType = FleetType.Offense3 };
            RepositoryDao<Model.SubMap.UsrFleetPos>.AddToRepository(pos3.repoId, pos3);
            Assert.Equal(FleetType.None, GameAccountService.GetAvailableOffenseFleetType());
        }

        // An attack or a landing reaches submapDeployRange cells, counted in hex steps: opposite-sign deltas give the
        // larger one, same signs their sum. A cell is ours when our fleet is the first on it (or our alliance holds it),
        // another's when no stage is left on it and another's fleet holds it; an empty one has no stage, fleet or alliance.
        [Fact]
        public void TheReachIsCountedInHexStepsAndACellIsHeldByItsFirstFleet()
        {
            var home = new Gamelogic.Grids2.GridPoint2(4, 7);
            Assert.Equal(1, DynamicMap.EuclideanDistance(home, new Gamelogic.Grids2.GridPoint2(3, 8)));   // North-west
            Assert.Equal(2, DynamicMap.EuclideanDistance(home, new Gamelogic.Grids2.GridPoint2(3, 6)));
            Assert.Equal(3, DynamicMap.EuclideanDistance(home, new Gamelogic.Grids2.GridPoint2(7, 4)));
            Assert.Equal(4, DynamicMap.EuclideanDistance(home, new Gamelogic.Grids2.GridPoint2(2, 5)));

            foreach (var (id, owner) in new[] { ("m16mine", "m16me"), ("m16theirs", "m16them") })
            {
                var pos = new Model.SubMap.UsrFleetPos { id = id, usrGameAccountId = owner };
                RepositoryDao<Model.SubMap.UsrFleetPos>.AddToRepository(pos.repoId, pos);
            }
            Model.SubMap.UsrCell Cell(string allianceId, int stages, params string[] fleets) =>
                new Model.SubMap.UsrCell { allianceId = allianceId, stageCount = stages, usrFleetPosIds = fleets.ToList() };
            Assert.True(Cell("", 0, "m16mine").IsConqueredByUs("", "m16me"));
            Assert.False(Cell("", 0, "m16theirs", "m16mine").IsConqueredByUs("", "m16me"));
            Assert.True(Cell("", 0, "m16theirs").IsConqueredByOther("", "m16me"));
            Assert.False(Cell("", 1, "m16theirs").IsConqueredByOther("", "m16me"));
            Assert.True(Cell("al16", 0, "m16theirs").IsConqueredByUs("al16", "m16me"));
            Assert.True(Cell("", 0).IsEmptied());
            Assert.False(Cell("al16", 0).IsEmptied());
        }

        // A capital's view model given another capital follows that one alone: a battle the server then starts at the
        // first capital does not show on it.
        [Fact]
        public void ACapitalGivenAnotherEntityNoLongerFollowsTheFirst()
        {
            var cfg = new Model.SubMap.CfgEntity { id = "m16cap", dataId = "m16cap", icon = "capital" };
            RepositoryDao<Model.SubMap.CfgEntity>.AddToRepository(cfg.repoId, cfg);
            Model.SubMap.UsrEntity Capital(string id) => new Model.SubMap.UsrEntity { id = id, cfgEntityId = "m16cap",
                position = new MapPoint2MF(4, 8), cells = new Dictionary<string, Model.SubMap.UsrCell>() };
            var first = Capital("m16cap1");
            RepositoryDao<Model.SubMap.UsrEntity>.AddToRepository(first.repoId, first);
            var vm = new ViewModel.CapitalVM(InProcess.Bundle(new ViewModel.CapitalVM.Parameters { usrEntity = first }));
            vm.UpdateContent(new ViewModel.CapitalVM.Parameters { usrEntity = Capital("m16cap2") });
            DataContext.MFDataContext.Instance.ProcessSingleIntruction(Newtonsoft.Json.Linq.JObject.Parse(
                "{\"action\": \"u\", \"Model.SubMap.UsrEntity\": {\"id\": \"m16cap1\", \"battleStarted\": true}}"));
            Assert.True(first.battleStarted);
            Assert.False(vm.battleStarted);
            vm.Close();
        }

        // A smuggling run costs ceil(distance x energyPerTravelUnit) AP, without the travel bonus, and takes the
        // full timeToTravelPerUnit a unit, twice the travel time.
        [Fact]
        public void SmugglingCostsApWithoutTheTravelBonusAndTakesTwiceTheTravelTime()
        {
            var map = Map();
            var acc = LogIn("m16smuggle", 20, 0.25);
            var route = map.FindRoute("m16a", "m16c");
            Assert.Equal(10, map.SmuggleAP(route));
            Assert.Equal(8, map.TravelAP(route));
            Assert.Equal(10.0, map.EstimatedSmuggleTimeInMin(route), 3);
            Assert.Equal(2 * map.EstimatedTravelTimeInMin(route), map.EstimatedSmuggleTimeInMin(route), 3);

            TimeService.serverTime = DateTime.Now;
            acc.targetPlanetId = "m16c";
            acc.cfgSmugglingId = "m16run";
            acc.startTarvelTime = DateTime.Now.AddSeconds(-75);   // 2.5 units at 30 s a unit
            bool update = false;
            Assert.Equal(2.5f, map.GetCurrentPosition(ref update).x, 1);
            Assert.InRange(acc.travelProgress, 0.124f, 0.126f);
        }
    }
}
