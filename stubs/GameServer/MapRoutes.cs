// Stand-in for the game server's galaxy map (atlas/get, travel, update, abort) and planet surface (submap/get, land, deploy, recall, stop_mine, speedup, instant_arrive, instant_takeoff, spy) requests.
using System.Text.Json.Nodes;
using static GameServer.Routes;

namespace GameServer;

/// <summary>
/// The mothership's travel between planets and its landing on a planet's surface, on the account's documents.
/// Each answer is "u" instructions with the changed fields of the documents (an "error" when refused); null for a
/// path it does not serve.
/// </summary>
public static class MapRoutes
{
    const string SubMapType = "Model.SubMap.UsrSubMap";
    const string EntityType = "Model.SubMap.UsrEntity";
    const string FleetPosType = "Model.SubMap.UsrFleetPos";

    static int s_Spies;

    public static JsonObject Route(State st, Account acc, string path, Dictionary<string, string> p)
    {
        if (acc == null)
        {
            return null;
        }
        switch (path)
        {
            case "atlas/get/planets": return Planets(st, acc, null);
            case "atlas/get": return Planets(st, acc, p.GetValueOrDefault("planetId", ""));
            case "atlas/travel": return Travel(st, acc, p.GetValueOrDefault("targetPlanetId", ""));
            case "atlas/update": return Update(st, acc);
            case "atlas/abort": return Abort(acc);
            case "submap/get": return GetSubMap(st, acc, p.GetValueOrDefault("planetId", ""));
            case "submap/land": return Land(st, acc, p);
            case "submap/deploy": return Deploy(st, acc, p);
            case "submap/recall": return Recall(acc, p.GetValueOrDefault("fleetType", ""));
            case "submap/stop_mine":
                return Recall(acc, (string)Docs(acc, FleetPosType).FirstOrDefault(d => (string)d["id"] == p.GetValueOrDefault("usrFleetPosId", ""))?["fleetType"] ?? "");
            case "submap/speedup":
            case "submap/instant_arrive": return Arrive(acc, p);
            case "submap/instant_takeoff": return TakeOff(st, acc, p);
            case "submap/spy": return Spy(st, acc, p);
        }
        return null;
    }

    static JsonObject Cfg(State st) => st.Data.FirstConfig("Model.Game.CfgGame");

    /// <summary>Shortest distance between two planets over the paths (both ways); null when none joins them.</summary>
    static double? Distance(State st, string from, string to)
    {
        var dist = new Dictionary<string, double> { [from] = 0 };
        var done = new HashSet<string>();
        var paths = st.Data.ConfigDocs("Model.Atlas.CfgPath").Select(e => e.doc).ToList();
        while (true)
        {
            var open = dist.Where(kv => !done.Contains(kv.Key)).OrderBy(kv => kv.Value).ToList();
            if (open.Count == 0) return null;
            var (node, d) = (open[0].Key, open[0].Value);
            if (node == to) return d;
            done.Add(node);
            foreach (var path in paths)
            {
                string a = (string)path["from"], b = (string)path["to"];
                string next = a == node ? b : b == node ? a : null;
                if (next != null && (!dist.ContainsKey(next) || dist[next] > d + (double)path["dist"]))
                    dist[next] = d + (double)path["dist"];
            }
        }
    }

    /// <summary>The planets' state on the account's server (one UsrPlanet a CfgPlanet): no weather, no alliance holds one.</summary>
    static JsonObject Planets(State st, Account acc, string planetId)
    {
        string serverId = (string)Game(acc)["serverId"];
        var list = new JsonArray();
        foreach (var (_, cfg) in st.Data.ConfigDocs("Model.Atlas.CfgPlanet"))
        {
            string id = (string)cfg["dataId"];
            if (planetId != null && id != planetId)
                continue;
            list.Add(new JsonObject
            {
                ["action"] = "u",
                ["Model.Atlas.UsrPlanet"] = new JsonObject
                {
                    ["id"] = serverId + "_" + id, ["serverId"] = serverId, ["planetId"] = id, ["status"] = "Normal",
                    ["statusStartAt"] = Now(), ["statusEndAt"] = DateTime.UtcNow.AddDays(1).ToString(TimeFormat), ["nextStatus"] = "Normal",
                    ["vals"] = new JsonObject(), ["currentPeriod"] = 0, ["usrScheduleId"] = "", ["ranks"] = new JsonArray(),
                    ["allianceId"] = "", ["allianceName"] = "", ["allianceTag"] = "", ["logoCrest"] = "", ["logoBase"] = "",
                    ["battleStarted"] = false,
                },
            });
        }
        return new JsonObject { ["instructions"] = list };
    }

    /// <summary>Leaves for another planet: AP = ceil(distance x energyPerTravelUnit), taken at once.</summary>
    static JsonObject Travel(State st, Account acc, string target)
    {
        var ga = Game(acc);
        string current = (string)ga["currentPlanetId"];
        if ((string)ga["targetPlanetId"] != "")
            return Error("The mothership is already on its way.");
        if (target == current)
            return Error("The mothership is already there.");
        var dist = Distance(st, current, target);
        if (dist == null)
            return Error("No route leads to that planet.");
        int ap = (int)Math.Ceiling(dist.Value * (double)Cfg(st)["energyPerTravelUnit"]);
        int energy = (int)Num(ga["energy"]);
        if (energy < ap)
            return Error("Not enough AP.");
        return Change(ga, new JsonObject
        {
            ["energy"] = energy - ap, ["startPlanetId"] = current, ["targetPlanetId"] = target,
            ["startTarvelTime"] = Now(), ["abortingTravel"] = false,
        });
    }

    /// <summary>
    /// Arrives once the trip's time is over: distance x timeToTravelPerUnit seconds for a smuggling run, half that
    /// for travel; an aborted trip flies back in the time it had flown out, to the planet it left.
    /// </summary>
    static JsonObject Update(State st, Account acc)
    {
        var ga = Game(acc);
        if ((string)ga["targetPlanetId"] == "")
            return new JsonObject();
        DateTime start = Time(ga["startTarvelTime"]);
        DateTime arrival;
        string destination;
        if ((bool?)ga["abortingTravel"] == true)
        {
            DateTime abortAt = Time(ga["startAbortTime"]);
            arrival = abortAt + (abortAt - start);
            destination = (string)ga["startPlanetId"];
        }
        else
        {
            double perUnit = (double)Cfg(st)["timeToTravelPerUnit"] / ((string)ga["cfgSmugglingId"] == "" ? 2 : 1);
            arrival = start.AddSeconds((Distance(st, (string)ga["startPlanetId"], (string)ga["targetPlanetId"]) ?? 0) * perUnit);
            destination = (string)ga["targetPlanetId"];
        }
        if (DateTime.UtcNow < arrival)
            return new JsonObject();
        return Change(ga, new JsonObject
        {
            ["currentPlanetId"] = destination, ["planetToView"] = destination, ["targetPlanetId"] = "",
            ["cfgSmugglingId"] = "", ["abortingTravel"] = false,
        });
    }

    static JsonObject Abort(Account acc)
    {
        var ga = Game(acc);
        if ((string)ga["targetPlanetId"] == "" || (bool?)ga["abortingTravel"] == true)
            return Error("Nothing to abort.");
        return Change(ga, new JsonObject { ["abortingTravel"] = true, ["startAbortTime"] = Now() });
    }

    static List<JsonObject> Docs(Account acc, string type)
    {
        if (!acc.Docs.TryGetValue(type, out var list))
            acc.Docs[type] = list = new List<JsonObject>();
        return list;
    }

    static JsonObject Point(int x, int y) => new JsonObject { ["x"] = x, ["y"] = y };

    /// <summary>A cell's world position, as the client's SubMapService.GridPointToPhyPos lays the cells out.</summary>
    static JsonObject Phy(int x, int y) => new JsonObject { ["x"] = x * 102 + y * 51, ["y"] = y * 94, ["z"] = 0 };

    /// <summary>
    /// The planet's surface for this account: made on the first request from the planet's CfgSubMap, one city
    /// entity per city cell (area type 500-599, SubMapService's codes; capitals 600-699) in the order of
    /// cityEntityIds (a capital holds its centre and the six cells around it; the ids are the server's, the same for
    /// every account), and the account's mothership, not landed; then its sub-map, the planet (UsrPlanet), entities (the cell a fleet holds
    /// names it and its owner: Holders) and fleet positions, and the other accounts' fleets out on that planet. The
    /// account's fleets home from a recall, or beaten, are deleted ("d") and their stages stopped. A fleet position's
    /// id begins "UsrFleetPos", as the client's progress bars of moving fleets take it (PanelMainTopVM.UpdateFleetPos).
    /// </summary>
    static JsonObject GetSubMap(State st, Account acc, string planetId)
    {
        var cfg = Config(st, "Model.SubMap.CfgSubMap", planetId);
        if (cfg == null)
            return new JsonObject();
        var ga = Game(acc);
        string serverId = (string)ga["serverId"], gaId = (string)ga["id"];
        var subMaps = Docs(acc, SubMapType);
        var subMap = subMaps.FirstOrDefault(d => (string)d["planetId"] == planetId);
        if (subMap == null)
        {
            var areas = new JsonObject();
            var cities = ((JsonArray)cfg["cityEntityIds"]).Select(n => (string)n).ToList();
            var capitals = new JsonArray();
            var rows = (JsonArray)cfg["areaTypes"];
            int city = 0;
            for (int i = 0; i < rows.Count; i++)
            {
                var row = (JsonArray)rows[i];
                for (int j = 0; j < row.Count; j++)
                {
                    int a = (int)row[j];
                    if (a / 100 != 5 && a / 100 != 6 || city >= cities.Count)
                        continue;
                    var cfgEntity = Config(st, "Model.SubMap.CfgEntity", cities[city]);
                    int x = i - (j + 1) / 2, y = j;
                    string key = x + "." + y, entityId = serverId + "_" + planetId + "_" + cities[city++];
                    string name = (string)cfgEntity?["name"] ?? "", icon = (string)cfgEntity?["icon"] ?? "";
                    areas[key] = new JsonObject { ["a"] = a, ["t"] = name, ["u"] = "", ["i"] = icon, ["c"] = "" };
                    if (a / 100 == 6) capitals.Add(entityId);
                    Docs(acc, EntityType).Add(new JsonObject
                    {
                        ["id"] = entityId, ["serverId"] = serverId, ["planetId"] = planetId,
                        ["entityType"] = a / 100 == 6 ? "Capital" : "City", ["name"] = name, ["desc"] = "",
                        ["position"] = Point(x, y),
                        ["cells"] = Cells(entityId, x, y, a / 100 == 6),
                        ["exp"] = (long?)cfgEntity?["exp"] ?? 0, ["level"] = (int?)cfgEntity?["level"] ?? 1, ["might"] = 0,
                        ["cfgEntityId"] = cities[city - 1], ["countMult"] = (double?)cfgEntity?["countMult"] ?? 1,
                        ["battleStartedAt"] = Now(), ["battleEndedAt"] = Now(), ["battleStarted"] = false,
                        ["alliance"] = "", ["allianceTag"] = "", ["allianceId"] = "", ["gracefulUntil"] = Now(),
                        ["mineTimes"] = (int?)cfgEntity?["mineTimes"] ?? 0,
                    });
                }
            }
            subMap = new JsonObject
            {
                ["id"] = gaId + "_" + planetId, ["serverId"] = serverId, ["planetId"] = planetId, ["areas"] = areas,
                ["npcEntities"] = new JsonObject(), ["movingFleets"] = new JsonArray(), ["capitalIds"] = capitals,
            };
            subMaps.Add(subMap);
        }
        var fleets = Docs(acc, FleetPosType);
        if (!fleets.Any(d => (string)d["posType"] == "Mothership"))
        {
            fleets.Add(new JsonObject
            {
                ["id"] = "UsrFleetPos_" + gaId + "_mothership", ["serverId"] = serverId, ["planetId"] = "", ["from"] = Point(-1, -1), ["to"] = Point(-1, -1),
                ["fromPhy"] = Phy(0, 0), ["toPhy"] = Phy(0, 0), ["posType"] = "Mothership", ["startedAt"] = Now(), ["finishedAt"] = Now(),
                ["cellId"] = "", ["forward"] = new JsonObject { ["x"] = 1, ["y"] = 0, ["z"] = 0 },
                ["usrGameAccountId"] = gaId, ["playerId"] = (string)ga["playerId"], ["name"] = (string)ga["name"], ["allianceId"] = "",
                ["alliance"] = "", ["level"] = (int)Num(ga["level"]), ["usrStageIds"] = new JsonArray(), ["fleetType"] = "Mothership",
                ["targetUsrFleetPos"] = "", ["followerUsrFleetPos"] = new JsonArray(), ["targetEntityId"] = "", ["speedMult"] = 1,
                ["allianceTag"] = "", ["icon"] = (string)ga["icon"], ["might"] = 0, ["power"] = 0, ["shieldEndAt"] = Now(),
                ["massSpeedMult"] = 1, ["status"] = "", ["statusEndAt"] = Now(),
            });
        }
        Mothership(acc);
        var list = new JsonArray { new JsonObject { ["action"] = "u", [SubMapType] = subMap.DeepClone() } };
        foreach (var planet in (JsonArray)Planets(st, acc, planetId)["instructions"])
            list.Add(planet.DeepClone());
        var holders = Holders(st, serverId, planetId);
        // a fleet home from a recall, or beaten, is gone: it stops (to (-1, -1), which takes it off the client's moving
        // fleets), its position is deleted and its stage stopped
        foreach (var f in fleets.Where(f => (string)f["posType"] != "Mothership" && ((int)f["from"]["x"] == -1
            || (string)f["targetEntityId"] == "" && (string)f["targetUsrFleetPos"] == "" && Time(f["finishedAt"]) <= DateTime.UtcNow)).ToList())
        {
            fleets.Remove(f);
            list.Add(Upsert(FleetPosType, f, new JsonObject { ["to"] = Point(-1, -1) }));
            list.Add(new JsonObject { ["action"] = "d", [FleetPosType] = new JsonObject { ["id"] = (string)f["id"] } });
            if (ga["stageDict"]?[(string)f["fleetType"]] is JsonObject stage)
                list.Add(Upsert(State.GameAccountType, ga, new JsonObject { ["stageDict"] = new JsonObject { [(string)f["fleetType"]] = new JsonObject { ["id"] = (string)stage["id"], ["started"] = false } } }));
        }
        foreach (var e in Docs(acc, EntityType).Where(d => (string)d["planetId"] == planetId))
        {
            var entity = (JsonObject)e.DeepClone();
            if (holders.TryGetValue((string)e["id"], out var holder) && entity["cells"][Key(holder["to"])] is JsonObject cell)
            {
                cell["usrFleetPosIds"] = new JsonArray((string)holder["id"]);
                cell["usrGameAccountId"] = (string)holder["usrGameAccountId"];
            }
            list.Add(new JsonObject { ["action"] = "u", [EntityType] = entity });
        }
        foreach (var f in fleets)
            list.Add(new JsonObject { ["action"] = "u", [FleetPosType] = f.DeepClone() });
        // the other commanders' fleets out on this planet's surface
        foreach (var other in st.Accounts.Values.Where(a => a != acc))
            foreach (var f in Docs(other, FleetPosType).Where(d => (string)d["planetId"] == planetId && (int)d["from"]["x"] != -1))
                list.Add(new JsonObject { ["action"] = "u", [FleetPosType] = f.DeepClone() });
        return new JsonObject { ["instructions"] = list };
    }

    static string Key(JsonNode point) => (int)point["x"] + "." + (int)point["y"];

    /// <summary>A fleet's power: its stage's ships' totalPower x stack, added up.</summary>
    static double Power(Account acc, JsonObject fleet)
    {
        var ga = Game(acc);
        if (ga["stageDict"]?[(string)fleet["fleetType"]] is not JsonObject stage || stage["usrShipList"] is not JsonArray ships)
            return 0;
        return ships.Select((id, i) => Num(ga["shipDict"]?[(string)id]?["character"]?["stat"]?["totalPower"]) * Num(stage["stack"]?[i])).Sum();
    }

    /// <summary>
    /// The fleets holding the planet's entities, by entity id: a fleet sent to an entity holds it once there. One that
    /// arrives where another account's fleet holds fights it: the stronger (Power) holds it, the holder on a tie; the
    /// loser's fleet is gone from the surface (back to (-1, -1), its stage stopped).
    /// </summary>
    static Dictionary<string, JsonObject> Holders(State st, string serverId, string planetId)
    {
        var holders = new Dictionary<string, (Account acc, JsonObject fleet)>();
        var arrived = st.Accounts.Values.SelectMany(a => Docs(a, FleetPosType).Select(f => (acc: a, fleet: f)))
            .Where(x => (string)x.fleet["serverId"] == serverId && (string)x.fleet["planetId"] == planetId
                && (string)x.fleet["targetEntityId"] is { Length: > 0 } && Time(x.fleet["finishedAt"]) <= DateTime.UtcNow)
            .OrderBy(x => Time(x.fleet["finishedAt"])).ToList();
        foreach (var x in arrived)
        {
            string id = (string)x.fleet["targetEntityId"];
            if (!holders.TryGetValue(id, out var holder))
                holders[id] = x;
            else if (holder.acc != x.acc)
            {
                var loser = Power(x.acc, x.fleet) > Power(holder.acc, holder.fleet) ? holder : x;
                holders[id] = loser == holder ? x : holder;
                Beaten(loser.acc, (string)loser.fleet["fleetType"]);
            }
        }
        return holders.ToDictionary(kv => kv.Key, kv => kv.Value.fleet);
    }

    /// <summary>A beaten fleet is gone from the surface (back to (-1, -1), deleted once its owner gets the surface) and its stage stopped.</summary>
    public static void Beaten(Account acc, string fleetType)
    {
        foreach (var fleet in Docs(acc, FleetPosType).Where(f => (string)f["fleetType"] == fleetType && (string)f["posType"] != "Mothership"))
        {
            fleet["from"] = Point(-1, -1);
            fleet["to"] = Point(-1, -1);
            fleet["targetEntityId"] = "";
        }
        if (Game(acc)["stageDict"]?[fleetType] is JsonObject stage)
            stage["started"] = false;
    }

    /// <summary>An entity's cells by key: a city's own cell; a capital's centre and the six cells around it.</summary>
    static JsonObject Cells(string entityId, int x, int y, bool capital)
    {
        var cells = new JsonObject();
        var offsets = capital ? new[] { (0, 0), (0, 1), (-1, 1), (-1, 0), (0, -1), (1, -1), (1, 0) } : new[] { (0, 0) };
        foreach (var (dx, dy) in offsets)
        {
            string key = (x + dx) + "." + (y + dy);
            cells[key] = new JsonObject
            {
                ["id"] = entityId + "_" + key, ["position"] = Point(x + dx, y + dy), ["thingType"] = capital ? "Capital" : "City",
                ["usrEntityId"] = entityId, ["cfgStageId"] = "", ["might"] = 0, ["allianceId"] = "",
                ["usrGameAccountId"] = "", ["usrFleetPosIds"] = new JsonArray(), ["stageCount"] = 0, ["stageMax"] = 0,
                ["alliance"] = "", ["allianceTag"] = "",
            };
        }
        return cells;
    }

    /// <summary>
    /// Lands the mothership at the public port (portX, portY), from where it flies to the destination cell in
    /// distance / (mothershipSpd x 10) minutes; it must take off before landing again.
    /// </summary>
    static JsonObject Land(State st, Account acc, Dictionary<string, string> p)
    {
        var mothership = Mothership(acc);
        if (mothership == null)
            return Error("The mothership is not on this planet's surface.");
        if ((int)mothership["from"]["x"] != -1 || (int)mothership["from"]["y"] != -1)
            return Error("The mothership has already landed.");
        if (!int.TryParse(p.GetValueOrDefault("x", ""), out int x) || !int.TryParse(p.GetValueOrDefault("y", ""), out int y)
            || !int.TryParse(p.GetValueOrDefault("portX", ""), out int px) || !int.TryParse(p.GetValueOrDefault("portY", ""), out int py))
            return Error("No destination.");
        return Answer(Upsert(FleetPosType, mothership, new JsonObject
        {
            ["planetId"] = p.GetValueOrDefault("planetId", ""), ["from"] = Point(px, py), ["to"] = Point(x, y), ["fromPhy"] = Phy(px, py),
            ["toPhy"] = Phy(x, y), ["startedAt"] = Now(), ["finishedAt"] = DateTime.UtcNow.AddMinutes(Minutes(st, "mothershipSpd", px, py, x, y)).ToString(TimeFormat),
        }), Upsert(State.GameAccountType, Game(acc), new JsonObject { ["landed"] = true }));
    }
    static (double x, double y) PhyOf(JsonNode phy) => (Num(phy["x"]), Num(phy["y"]));

    /// <summary>The minutes a flight between two cells takes at CfgGame's speed named: distance / (speed x 10).</summary>
    static double Minutes(State st, string speed, int fx, int fy, int tx, int ty)
    {
        var (ax, ay) = PhyOf(Phy(fx, fy));
        var (bx, by) = PhyOf(Phy(tx, ty));
        return Math.Sqrt((ax - bx) * (ax - bx) + (ay - by) * (ay - by)) / ((double?)Cfg(st)[speed] ?? 1) / 10;
    }

    /// <summary>The account's mothership; once its flight from the port is over it stands on the cell it flew to.</summary>
    static JsonObject Mothership(Account acc)
    {
        var mothership = Docs(acc, FleetPosType).FirstOrDefault(d => (string)d["posType"] == "Mothership");
        if (mothership != null && (int)mothership["to"]["x"] != -1 && Time(mothership["finishedAt"]) <= DateTime.UtcNow)
        {
            mothership["from"] = mothership["to"].DeepClone();
            mothership["fromPhy"] = mothership["toPhy"].DeepClone();
            mothership["to"] = Point(-1, -1);
        }
        return mothership;
    }

    /// <summary>The cell holding a world position: the reverse of Phy, rounded to the nearest hex.</summary>
    static (int x, int y) Cell((double x, double y) phy)
    {
        double gy = phy.y / 94, gx = (phy.x - gy * 51) / 102, gz = -gx - gy;
        double rx = Math.Round(gx), ry = Math.Round(gy), rz = Math.Round(gz);
        double dx = Math.Abs(rx - gx), dy = Math.Abs(ry - gy), dz = Math.Abs(rz - gz);
        if (dx > dy && dx > dz) rx = -ry - rz;
        else if (dy > dz) ry = -rx - rz;
        return ((int)rx, (int)ry);
    }

    /// <summary>
    /// Sends a fleet (its stage set up before with stage/update) from the landed mothership to its target, an entity
    /// (a city to trade with, a capital) or another fleet where it stands: an OffenseFleet position on its way, taking
    /// distance / (fleetSpd x 10) minutes (10: the speed of grade-1 troops and star-1 battleships, what a new account
    /// has); its stage (account's stageDict) is started. Its arrival (a battle, the mining at a city) is the game
    /// server's and is not played here.
    /// </summary>
    static JsonObject Deploy(State st, Account acc, Dictionary<string, string> p)
    {
        var fleets = Docs(acc, FleetPosType);
        var mothership = Mothership(acc);
        if (mothership == null || (int)mothership["from"]["x"] == -1)
            return Error("You have not landed on this planet yet.");
        string fleetType = p.GetValueOrDefault("fleetType", "");
        if (fleets.Any(d => (string)d["fleetType"] == fleetType && (int)d["from"]["x"] != -1))
            return Error("This fleet is in operation now.");
        string planetId = (string)mothership["planetId"], entityId = p.GetValueOrDefault("targetEntityId", ""),
            targetFleetId = p.GetValueOrDefault("targetUsrFleetPosId", "");
        JsonNode to;
        if (entityId != "")
            to = Docs(acc, EntityType).FirstOrDefault(d => (string)d["id"] == entityId)?["position"];
        else
            to = st.Accounts.Values.SelectMany(a => Docs(a, FleetPosType)).FirstOrDefault(d => (string)d["id"] == targetFleetId)?["from"];
        if (to == null || (int)to["x"] == -1)
            return Error("The target is gone.");
        int fx = (int)mothership["from"]["x"], fy = (int)mothership["from"]["y"], tx = (int)to["x"], ty = (int)to["y"];
        double minutes = Minutes(st, "fleetSpd", fx, fy, tx, ty);
        var ga = Game(acc);
        var fleet = fleets.FirstOrDefault(d => (string)d["fleetType"] == fleetType);
        if (fleet == null)
        {
            fleet = new JsonObject { ["id"] = "UsrFleetPos_" + (string)ga["id"] + "_" + fleetType };
            fleets.Add(fleet);
        }
        // the fleet's stage is started (kept in the account's stageDict; made here when none was stored)
        var stages = ga["stageDict"] as JsonObject;
        if (stages == null)
            ga["stageDict"] = stages = new JsonObject();
        if (stages[fleetType] is not JsonObject stage)
        {
            stages[fleetType] = stage = new JsonObject
            {
                ["id"] = (string)ga["id"] + "_" + fleetType, ["stageType"] = fleetType, ["usrGameAccountId"] = (string)ga["id"],
                ["playerName"] = (string)ga["name"], ["planet"] = planetId, ["cfgShipList"] = new JsonArray(), ["usrShipList"] = new JsonArray(),
                ["usrShipPos"] = new JsonArray(), ["troopCount"] = new JsonArray(), ["stack"] = new JsonArray(), ["desiredStack"] = new JsonArray(),
                ["cargo"] = 0, ["cargoLeft"] = 0, ["refillFleet"] = true,
            };
        }
        stage["started"] = true;
        stage["startTime"] = Now();
        stage["usrEntityId"] = entityId;
        return Answer(Upsert(FleetPosType, fleet, new JsonObject
        {
            ["serverId"] = (string)ga["serverId"], ["planetId"] = planetId, ["from"] = Point(fx, fy), ["to"] = Point(tx, ty),
            ["fromPhy"] = Phy(fx, fy), ["toPhy"] = Phy(tx, ty), ["posType"] = "OffenseFleet", ["startedAt"] = Now(),
            ["finishedAt"] = DateTime.UtcNow.AddMinutes(minutes).ToString(TimeFormat), ["cellId"] = "",
            ["forward"] = new JsonObject { ["x"] = 1, ["y"] = 0, ["z"] = 0 }, ["usrGameAccountId"] = (string)ga["id"],
            ["playerId"] = (string)ga["playerId"], ["name"] = (string)ga["name"], ["allianceId"] = "", ["alliance"] = "",
            ["level"] = (int)Num(ga["level"]), ["usrStageIds"] = new JsonArray((string)ga["id"] + "_" + fleetType), ["fleetType"] = fleetType,
            ["targetUsrFleetPos"] = targetFleetId, ["followerUsrFleetPos"] = new JsonArray(), ["targetEntityId"] = entityId,
            ["speedMult"] = 1, ["allianceTag"] = "", ["icon"] = (string)ga["icon"], ["might"] = 0, ["power"] = 0,
            ["shieldEndAt"] = Now(), ["massSpeedMult"] = 1, ["status"] = "", ["statusEndAt"] = Now(),
        }), Upsert(State.GameAccountType, ga, new JsonObject { ["stageDict"] = new JsonObject { [fleetType] = stage.DeepClone() } }));
    }

    /// <summary>
    /// Turns a fleet that is out back to the mothership, from where it is now (on its way, the point between its ends
    /// the time flown gives), in the time it has flown out (submap/stop_mine names it by its position's id).
    /// </summary>
    static JsonObject Recall(Account acc, string fleetType)
    {
        var fleets = Docs(acc, FleetPosType);
        var fleet = fleets.FirstOrDefault(d => (string)d["fleetType"] == fleetType && (int)d["from"]["x"] != -1);
        var mothership = Mothership(acc);
        if (fleet == null || fleetType == "Mothership" || mothership == null)
            return Error("This fleet is not out.");
        DateTime start = Time(fleet["startedAt"]), end = Time(fleet["finishedAt"]), now = DateTime.UtcNow;
        double t = end <= start || now >= end ? 1 : (now - start).TotalSeconds / (end - start).TotalSeconds;
        var (ax, ay) = PhyOf(fleet["fromPhy"]);
        var (bx, by) = PhyOf((int)fleet["to"]["x"] == -1 ? fleet["fromPhy"] : fleet["toPhy"]);
        var here = (ax + (bx - ax) * t, ay + (by - ay) * t);
        var (cx, cy) = Cell(here);
        int mx = (int)mothership["from"]["x"], my = (int)mothership["from"]["y"];
        return Answer(Upsert(FleetPosType, fleet, new JsonObject
        {
            ["from"] = Point(cx, cy), ["fromPhy"] = new JsonObject { ["x"] = here.Item1, ["y"] = here.Item2, ["z"] = 0 },
            ["to"] = Point(mx, my), ["toPhy"] = Phy(mx, my), ["startedAt"] = Now(),
            ["finishedAt"] = now.Add((now < end ? now : end) - start).ToString(TimeFormat), ["targetUsrFleetPos"] = "", ["targetEntityId"] = "",
        }));
    }

    /// <summary>
    /// What a speed-up or an instant take-off costs: gems (byGem; refused when short), else one of the consumable
    /// cfgConsumableId (refused when none is held). The account's changed fields, or the refusal.
    /// </summary>
    static (JsonObject fields, JsonObject error) Pay(JsonObject ga, Dictionary<string, string> p, long gems)
    {
        string item = p.GetValueOrDefault("cfgConsumableId", "");
        if (p.GetValueOrDefault("byGem", "0") == "1")
            return Num(ga["gemCount"]) < gems ? (null, Error("Not enough gems.")) : (new JsonObject { ["gemCount"] = (long)Num(ga["gemCount"]) - gems }, null);
        int held = (int)Num(ga["consumableDict"]?[item]);
        return held < 1 ? (null, Error("You have none of that item.")) : (new JsonObject { ["consumableDict"] = new JsonObject { [item] = held - 1 } }, null);
    }

    /// <summary>
    /// submap/speedup and submap/instant_arrive: a fleet of the account on its way (fleetType) arrives now (the mothership
    /// then stands on the cell it flew to); by gems it costs SpeedUpGems of the minutes left, as the client's accelerate
    /// panel prices it.
    /// </summary>
    static JsonObject Arrive(Account acc, Dictionary<string, string> p)
    {
        var fleet = Docs(acc, FleetPosType).FirstOrDefault(d => (string)d["fleetType"] == p.GetValueOrDefault("fleetType", "") && (int)d["from"]["x"] != -1);
        if (fleet == null || Time(fleet["finishedAt"]) <= DateTime.UtcNow)
            return Error("This fleet is not on its way.");
        var ga = Game(acc);
        var (fields, error) = Pay(ga, p, SpeedUpGems((Time(fleet["finishedAt"]) - DateTime.UtcNow).TotalMinutes));
        if (error != null)
            return error;
        fleet["finishedAt"] = Now();
        Mothership(acc);
        return Answer(Upsert(FleetPosType, fleet, new JsonObject { ["finishedAt"] = Now(), ["from"] = fleet["from"].DeepClone(),
            ["fromPhy"] = fleet["fromPhy"].DeepClone(), ["to"] = fleet["to"].DeepClone() }),
            Upsert(State.GameAccountType, ga, fields));
    }

    /// <summary>
    /// submap/instant_takeoff: the landed mothership lifts off now (off the surface, not landed); by gems it costs the
    /// consumable's level-0 gemCount, the price the client checks. (planetId is the planet the player would travel to,
    /// whose bar offered the take-off.)
    /// </summary>
    static JsonObject TakeOff(State st, Account acc, Dictionary<string, string> p)
    {
        var mothership = Mothership(acc);
        if (mothership == null || (int)mothership["from"]["x"] == -1)
            return Error("The mothership has not landed.");
        var ga = Game(acc);
        var (fields, error) = Pay(ga, p, (long)Num(Level(st, Config(st, "Model.Item.CfgThing", p.GetValueOrDefault("cfgConsumableId", "")), 0)?["gemCount"]));
        if (error != null)
            return error;
        fields["landed"] = false;
        return Answer(Upsert(FleetPosType, mothership, new JsonObject { ["from"] = Point(-1, -1), ["to"] = Point(-1, -1), ["finishedAt"] = Now() }),
            Upsert(State.GameAccountType, ga, fields));
    }

    /// <summary>
    /// A spy from the landed mothership on the fleet named, else on the entity at the cell. Its report (UsrSpyInfo)
    /// comes at once in a SpyInfo mail: on a fleet (spyId), a copy of its stage and ships, with the ships' ids made
    /// their owner's own so they don't mix with the spy's, and the owner's summary (UsrInfo) the report shows; on an
    /// entity, its CfgEntity. The answer marks the mail unread; the box and the report are fetched when read.
    /// </summary>
    static JsonObject Spy(State st, Account acc, Dictionary<string, string> p)
    {
        var mothership = Mothership(acc);
        if (mothership == null || (int)mothership["from"]["x"] == -1)
            return Error("You have not landed on this planet yet.");
        string targetId = p.GetValueOrDefault("targetUsrFleetPosId", ""), key = p.GetValueOrDefault("x", "") + "." + p.GetValueOrDefault("y", "");
        var target = st.Accounts.Values.SelectMany(a => Docs(a, FleetPosType).Select(f => (acc: a, fleet: f)))
            .FirstOrDefault(x => targetId != "" && (string)x.fleet["id"] == targetId && (int)x.fleet["from"]["x"] != -1);
        var entity = Docs(acc, EntityType).FirstOrDefault(d => (string)d["planetId"] == p.GetValueOrDefault("planetId", "") && d["cells"]?[key] != null);
        if (target.fleet == null && entity == null)
            return Error("There is nothing to spy on there.");
        var ga = Game(acc);
        string id = (string)ga["id"] + "_spy" + Interlocked.Increment(ref s_Spies), expires = DateTime.UtcNow.AddDays(7).ToString(TimeFormat);
        var info = new JsonObject
        {
            ["id"] = id, ["usrGameAccountId"] = (string)ga["id"], ["sendTime"] = Now(), ["expiredTime"] = expires, ["usrStageId"] = "",
            ["cfgEntityId"] = target.fleet == null ? (string)entity["cfgEntityId"] : "", ["name"] = "", ["icon"] = "", ["allianceId"] = "",
            ["alliance"] = "", ["spyId"] = target.fleet != null ? targetId : "", ["spyName"] = (string)ga["name"], ["usrStages"] = new JsonObject(), ["usrShips"] = new JsonObject(),
        };
        JsonObject owner = null;
        if (target.fleet != null)
        {
            var tg = Game(target.acc);
            info["name"] = (string)tg["name"];
            info["icon"] = (string)tg["icon"];
            if (tg["stageDict"]?[(string)target.fleet["fleetType"]] is JsonObject stage)
            {
                var copy = (JsonObject)stage.DeepClone();
                copy["usrShipList"] = new JsonArray(((stage["usrShipList"] as JsonArray) ?? new JsonArray()).Select(s =>
                {
                    var ship = (JsonObject)tg["shipDict"][(string)s].DeepClone();
                    ship["dataId"] = (string)ship["id"];
                    info["usrShips"][(string)ship["id"]] = ship;
                    return (JsonNode)(string)ship["id"];
                }).ToArray());
                copy["power"] = Power(target.acc, target.fleet);
                info["usrStageId"] = (string)stage["id"];
                info["usrStages"][(string)stage["id"]] = copy;
            }
            owner = SocialRoutes.Info(target.acc);
        }
        Docs(acc, "Model.Game.UsrSpyInfo").Add(info);
        Mail(st, null, acc, "SpyInfo", "Spy Report", "", id, id + "_mail", 7);
        return Change(ga, new JsonObject { ["unreadMailIds"] = ga["unreadMailIds"].DeepClone() },
            owner == null ? null : new JsonObject { ["action"] = "u", [InfoType] = owner });
    }
}
