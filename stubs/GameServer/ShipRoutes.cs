// Stand-in for the game server's ship, crew and item requests: ship/produce, destroy, transform, repair, levelup, starup, equip, equip_modifier, clear_modifier (and the finish or cancel of a production or repair, the deletion of damaged ships), crew/levelup and starup, item/consume, buy, forge_modifier and sell_usr_modifier.
using System.Text.Json.Nodes;
using static GameServer.Routes;

namespace GameServer;

/// <summary>
/// Ships are shipDict[cfgShipId] and crews equipmentDict[cfgCrewId] on the account's game account document, items
/// consumableDict[cfgThingId]. A ship's build cost is its first level's, ValueForBuildingShip(base, level, star) a
/// ship, its time TimeReqForBuilding(time, level, star) a ship; a repair costs half of both. A yard's production is
/// prodStatus Upgrading from prodStartAt (listed in prodInProgress), a repair the ships in repairList for
/// repairTimeNeeded seconds from startRepairTime; once over (or sped up) the ships join the stack and the yard is
/// Idle again. Each answer is a "u" instruction with the changed fields (an "error" when refused); null for a path
/// it does not serve.
/// </summary>
public static class ShipRoutes
{
    const string CfgShipType = "Model.Item.CfgShip", CrewType = "Model.Item.CfgEquipment", ThingType = "Model.Item.CfgThing", ModifierType = "Model.Item.CfgModifier";
    static readonly string[] AnyClass = { "BsAtk", "BsAtkMult", "BsDf", "BsDfMult", "BsHp", "BsHpMult" };
    static int s_Forged;
    static readonly Dictionary<string, string> YardClass = new Dictionary<string, string> { ["CvYard"] = "Tank", ["DsYard"] = "Speeder", ["FgYard"] = "Ranger", ["BsYard"] = "Bs" };

    public static JsonObject Route(State st, Account acc, string path, Dictionary<string, string> p)
    {
        if (acc == null)
        {
            return null;
        }
        switch (path)
        {
            case "ship/produce": return Produce(st, acc, p);
            case "ship/finish_production": return FinishProduction(st, acc, p);
            case "ship/cancel_production": return CancelProduction(st, acc, p.GetValueOrDefault("positionId", ""));
            case "ship/destroy": return Destroy(acc, p.GetValueOrDefault("cfgShipId", ""), (int)Num(p, "count"));
            case "ship/transform": return Transform(st, acc, p.GetValueOrDefault("cfgRecipeId", ""), (int)Num(p, "stack"));
            case "ship/repair": return Repair(st, acc, p);
            case "ship/finish_repair": return FinishRepair(st, acc, p);
            case "ship/cancel_repair": return CancelRepair(st, acc);
            case "ship/delete_damaged": return DeleteDamaged(acc, p.GetValueOrDefault("cfgShipId", ""));
            case "ship/levelup": return LevelUp(st, acc, "shipDict", CfgShipType, p.GetValueOrDefault("cfgThingId", ""));
            case "crew/levelup": return LevelUp(st, acc, "equipmentDict", CrewType, p.GetValueOrDefault("cfgThingId", ""));
            case "ship/starup": return StarUp(st, acc, "shipDict", CfgShipType, p.GetValueOrDefault("cfgThingId", ""));
            case "crew/starup": return StarUp(st, acc, "equipmentDict", CrewType, p.GetValueOrDefault("cfgThingId", ""));
            case "ship/equip": return Equip(acc, p.GetValueOrDefault("cfgShipId", ""), p.GetValueOrDefault("cfgCrewId", ""));
            case "ship/equip_modifier": return EquipModifier(acc, p.GetValueOrDefault("cfgShipId", ""), p.GetValueOrDefault("usrModifierId", ""), p.GetValueOrDefault("slot", ""));
            case "ship/clear_modifier": return ClearModifier(st, acc, p);
            case "item/forge_modifier": return ForgeModifier(st, acc, p);
            case "item/sell_usr_modifier": return SellModifier(st, acc, p.GetValueOrDefault("usrModifierId", ""));
            case "item/consume": return Consume(st, acc, p);
            case "item/buy": return Buy(st, acc, p.GetValueOrDefault("cfgThingId", ""), Math.Max(1, (int)Num(p, "stack")));
        }
        return null;
    }

    /// <summary>The fields' entries of a dictionary of the account, to set some of them.</summary>
    static JsonObject Entries(JsonObject fields, string dict) => (JsonObject)(fields[dict] ??= new JsonObject());

    /// <summary>base·max(1,(5−2.5·atan(n))^n), n = level−1+10(star−1), truncated.</summary>
    static long ValueForBuildingShip(double v, long level, long star)
    {
        long n = level - 1 + (star - 1) * 10;
        return (long)(v * Math.Max(1, Math.Pow(5 - Math.Atan(n) * 2.5, n)));
    }

    /// <summary>base·2^max(0, star−1), truncated.</summary>
    static long TimeReqForBuilding(double v, long star) => (long)(v * Math.Pow(2, Math.Max(0, star - 1)));

    static string Pay(JsonObject game, JsonObject fields, long[] cost)
    {
        for (int i = 0; i < Resources.Length; i++)
        {
            if (Long(game[Resources[i]]) < cost[i]) return "Not enough resources.";
        }
        for (int i = 0; i < Resources.Length; i++)
        {
            if (cost[i] != 0) fields[Resources[i]] = Long(game[Resources[i]]) - cost[i];
        }
        return null;
    }

    static string PayGems(JsonObject game, JsonObject fields, long gems)
    {
        if (Long(game["gemCount"]) < gems) return "Not enough gems.";
        fields["gemCount"] = Long(game["gemCount"]) - gems;
        return null;
    }

    /// <summary>Adds count of an item (takes it when negative), refused when too few are held.</summary>
    static string AddItem(JsonObject game, JsonObject fields, string id, long count)
    {
        var items = Entries(fields, "consumableDict");
        long have = Long(items[id] ?? game["consumableDict"]?[id]);
        if (have + count < 0) return "Not enough items.";
        items[id] = have + count;
        return null;
    }

    /// <summary>The account's ship or crew of that config (a copy to change), else a new one with none of it.</summary>
    static JsonObject Owned(Account acc, string dict, JsonObject cfg, long star)
    {
        string id = (string)cfg["dataId"];
        if (Game(acc)[dict]?[id] is JsonObject owned) return (JsonObject)owned.DeepClone();
        return new JsonObject
        {
            ["id"] = acc.GameAccountId + "_" + id, ["dataId"] = id, ["usrGameAccountId"] = acc.GameAccountId, ["cfgThingId"] = id,
            ["icon"] = (string)cfg["icon"], ["thingType"] = (string)cfg["thingType"], ["classType"] = (string)cfg["classType"],
            ["level"] = 1, ["star"] = star, ["character"] = cfg["character"]?.DeepClone(), ["stack"] = 0, ["count"] = 0, ["damaged"] = 0,
            ["repairing"] = 0, ["status"] = "Idle", ["size"] = cfg["size"]?.DeepClone(), ["cargo"] = cfg["cargo"]?.DeepClone(),
            ["mass"] = cfg["mass"]?.DeepClone(), ["modifierDict"] = new JsonObject(), ["equipIdDict"] = new JsonObject(), ["vals"] = new JsonObject(),
        };
    }

    static void AddShips(JsonObject ship, long n)
    {
        ship["stack"] = Long(ship["stack"]) + n;
        ship["count"] = Long(ship["count"]) + n;
    }

    static bool IsClass(JsonObject ship, string cls) =>
        cls == "Bs" ? ((string)ship["classType"]).StartsWith("B") : (string)ship["classType"] == cls;

    /// <summary>
    /// Builds count ships of a kind the yard makes, up to the yard's capacity (its class's Cap value) and paid in
    /// resources; instant pays the time's gems and gives them at once, else the yard produces them.
    /// </summary>
    static JsonObject Produce(State st, Account acc, Dictionary<string, string> p)
    {
        var game = Game(acc);
        string positionId = p.GetValueOrDefault("positionId", ""), id = p.GetValueOrDefault("cfgShipId", "");
        int count = (int)Num(p, "count");
        var cfg = Config(st, CfgShipType, id);
        if (game["buildingDict"]?[positionId] is not JsonObject found || cfg == null || count <= 0
            || !YardClass.TryGetValue((string)found["thingType"], out string cls) || !IsClass(cfg, cls))
        {
            return Error("This shipyard does not build that ship.");
        }
        if ((string)found["prodStatus"] != "Idle")
        {
            return Error("You have ship building in progress.");
        }
        long built = ((JsonObject)game["shipDict"]).Select(kv => kv.Value).OfType<JsonObject>().Where(s => IsClass(s, cls)).Sum(s => Long(s["stack"]));
        long cap = Long(game["vals"]?[((string)found["thingType"]).Substring(0, 2) + "Cap"]);
        if (built + count > cap)
        {
            return Error(string.Format("This shipyard has a capacity of {0} ships only.", cap));
        }
        var ship = Owned(acc, "shipDict", cfg, 1);
        var level = Level(st, cfg, 0);
        var fields = new JsonObject();
        string error = Pay(game, fields, Resources.Select(r => ValueForBuildingShip(Num(level?[r]), Long(ship["level"]), Long(ship["star"])) * count).ToArray());
        double minutes = TimeReqForBuilding(Num(level?["time"]), Long(ship["star"])) * count / 60.0;
        if (error == null && p.GetValueOrDefault("instant", "0") == "1")
        {
            error = PayGems(game, fields, SpeedUpGems(minutes));
            AddShips(ship, count);
        }
        if (error != null)
        {
            return Error(error);
        }
        Entries(fields, "shipDict")[id] = ship;
        if (p.GetValueOrDefault("instant", "0") != "1")
        {
            var yard = (JsonObject)found.DeepClone();
            yard["prodStatus"] = "Upgrading";
            yard["prodStartAt"] = Format(DateTime.UtcNow);
            yard["prodCfgId"] = id;
            yard["prodChosen"] = count;
            Entries(fields, "buildingDict")[positionId] = yard;
            fields["prodInProgress"] = new JsonArray(((JsonArray)game["prodInProgress"]).Select(x => (string)x).Where(x => x != positionId).Append(positionId).Select(x => (JsonNode)x).ToArray());
        }
        return Change(game, fields);
    }

    /// <summary>
    /// The seconds a speed-up takes off a timer with left seconds, its price set in fields: an item (its SpeedUp
    /// seconds each, bought at its gem price when byGem), gems for all the time left, or nothing once the time is up.
    /// </summary>
    static (double seconds, string error) SpeedUp(State st, JsonObject game, JsonObject fields, Dictionary<string, string> p, double left)
    {
        string item = p.GetValueOrDefault("cfgConsumableId", "");
        bool byGem = p.GetValueOrDefault("byGem", "0") == "1";
        if (item != "")
        {
            long stack = Math.Max(1, (long)Num(p, "stack"));
            var level = Level(st, Config(st, ThingType, item), 0);
            if (level == null) return (0, "No such item.");
            return (Num(level["vals"]?["SpeedUp"]) * stack, byGem ? PayGems(game, fields, Long(level["gemCount"]) * stack) : AddItem(game, fields, item, -stack));
        }
        if (byGem) return (left, PayGems(game, fields, SpeedUpGems(left / 60)));
        // The client asks when its own clock says the time is up; a second either way is the clocks'.
        return (left, left > 1 ? "It is not finished yet." : null);
    }

    /// <summary>Ends (or speeds up) the yards' production: the ships join the stack and the yard is Idle.</summary>
    static JsonObject FinishProduction(State st, Account acc, Dictionary<string, string> p)
    {
        var game = Game(acc);
        var fields = new JsonObject();
        var list = ((JsonArray)game["prodInProgress"]).Select(x => (string)x).ToList();
        foreach (string positionId in p.GetValueOrDefault("positionIds", "").Split(','))
        {
            if (game["buildingDict"]?[positionId] is not JsonObject found || (string)found["prodStatus"] != "Upgrading")
            {
                return Error("Nothing is being built there.");
            }
            var yard = (JsonObject)found.DeepClone();
            var cfg = Config(st, CfgShipType, (string)yard["prodCfgId"]);
            var ship = (JsonObject)(fields["shipDict"]?[(string)yard["prodCfgId"]] ?? game["shipDict"][(string)yard["prodCfgId"]]).DeepClone();
            double total = TimeReqForBuilding(Num(Level(st, cfg, 0)?["time"]), Long(ship["star"])) * Long(yard["prodChosen"]);
            double left = total - (DateTime.UtcNow - Time(yard["prodStartAt"])).TotalSeconds;
            var (seconds, error) = SpeedUp(st, game, fields, p, left);
            if (error != null)
            {
                return Error(error);
            }
            if (left - seconds > 1)
            {
                yard["prodStartAt"] = Format(Time(yard["prodStartAt"]).AddSeconds(-seconds));
            }
            else
            {
                AddShips(ship, Long(yard["prodChosen"]));
                Entries(fields, "shipDict")[(string)yard["prodCfgId"]] = ship;
                yard["prodStatus"] = "Idle";
                list.Remove(positionId);
            }
            Entries(fields, "buildingDict")[positionId] = yard;
        }
        fields["prodInProgress"] = new JsonArray(list.Select(x => (JsonNode)x).ToArray());
        return Change(game, fields);
    }

    /// <summary>Stops a yard's production: what it cost comes back (Pay of the cost taken off) and the yard is Idle.</summary>
    static JsonObject CancelProduction(State st, Account acc, string positionId)
    {
        var game = Game(acc);
        if (game["buildingDict"]?[positionId] is not JsonObject found || (string)found["prodStatus"] != "Upgrading")
        {
            return Error("Nothing is being built there.");
        }
        var yard = (JsonObject)found.DeepClone();
        var ship = game["shipDict"][(string)yard["prodCfgId"]];
        var level = Level(st, Config(st, CfgShipType, (string)yard["prodCfgId"]), 0);
        var fields = new JsonObject();
        Pay(game, fields, Resources.Select(r => -ValueForBuildingShip(Num(level?[r]), Long(ship["level"]), Long(ship["star"])) * Long(yard["prodChosen"])).ToArray());
        // prodCfgId stays: the client names the ship cancelled from it.
        yard["prodStatus"] = "Idle";
        fields["buildingDict"] = new JsonObject { [positionId] = yard };
        fields["prodInProgress"] = new JsonArray(((JsonArray)game["prodInProgress"]).Select(x => (string)x).Where(x => x != positionId).Select(x => (JsonNode)x).ToArray());
        return Change(game, fields);
    }

    /// <summary>Scraps count of the idle ships of a kind.</summary>
    static JsonObject Destroy(Account acc, string id, int count)
    {
        var game = Game(acc);
        if (game["shipDict"]?[id] is not JsonObject found || count <= 0 || Long(found["stack"]) < count)
        {
            return Error("Not enough idle ships.");
        }
        var ship = (JsonObject)found.DeepClone();
        AddShips(ship, -count);
        return Change(game, new JsonObject { ["shipDict"] = new JsonObject { [id] = ship } });
    }

    /// <summary>
    /// Runs the recipe stack times: each run takes its first ingredient's ships, its second ingredient's items and its
    /// money/resources, and gives one ship of the recipe's kind.
    /// </summary>
    static JsonObject Transform(State st, Account acc, string recipeId, int stack)
    {
        var game = Game(acc);
        var recipe = Config(st, "Model.Item.CfgRecipe", recipeId);
        var cfg = Config(st, CfgShipType, (string)recipe?["cfgThingId"]);
        if (cfg == null || stack <= 0)
        {
            return Error("No such recipe.");
        }
        var items = (JsonArray)recipe["itemList"];
        string sourceId = (string)items[0]["cfgThingId"];
        if (game["shipDict"]?[sourceId] is not JsonObject found || Long(found["stack"]) < Long(items[0]["count"]) * stack)
        {
            return Error("Not enough idle ships.");
        }
        var fields = new JsonObject();
        string error = Pay(game, fields, Resources.Select(r => Long(recipe[r]) * stack).ToArray())
            ?? AddItem(game, fields, (string)items[1]["cfgThingId"], -Long(items[1]["count"]) * stack);
        if (error != null)
        {
            return Error(error);
        }
        var source = (JsonObject)found.DeepClone();
        AddShips(source, -Long(items[0]["count"]) * stack);
        var ship = Owned(acc, "shipDict", cfg, 1);
        AddShips(ship, stack);
        fields["shipDict"] = new JsonObject { [sourceId] = source, [(string)cfg["dataId"]] = ship };
        return Change(game, fields);
    }

    /// <summary>The money/resources repairing n ships of a kind costs: half their build cost.</summary>
    static long[] RepairCost(State st, JsonObject ship, long n)
    {
        var level = Level(st, Config(st, CfgShipType, (string)ship["cfgThingId"]), 0);
        return Resources.Select(r => (long)(ValueForBuildingShip(Num(level?[r]), Long(ship["level"]), Long(ship["star"])) * 0.5 * n)).ToArray();
    }

    /// <summary>
    /// Repairs damaged ships (cfgShipId{i}, rCount{i}) at half their build cost and time: instant pays the time's gems
    /// and gives them back at once, else they are repaired over the summed time.
    /// </summary>
    static JsonObject Repair(State st, Account acc, Dictionary<string, string> p)
    {
        var game = Game(acc);
        if (((JsonArray)game["repairList"]).Count > 0)
        {
            return Error("Ships are being repaired.");
        }
        bool instant = p.GetValueOrDefault("instant", "0") == "1";
        var cost = new long[Resources.Length];
        double minutes = 0;
        var ships = new JsonObject();
        for (int i = 0; i < Num(p, "count"); i++)
        {
            string id = p.GetValueOrDefault("cfgShipId" + i, "");
            long n = (long)Num(p, "rCount" + i);
            if (game["shipDict"]?[id] is not JsonObject found || n <= 0 || Long(found["damaged"]) - Long(found["repairing"]) < n)
            {
                return Error("No such damaged ships.");
            }
            var ship = (JsonObject)found.DeepClone();
            cost = cost.Zip(RepairCost(st, ship, n), (a, b) => a + b).ToArray();
            minutes += TimeReqForBuilding(Num(Level(st, Config(st, CfgShipType, id), 0)?["time"]), Long(ship["star"])) * n / 60.0 * 0.5;
            if (instant)
            {
                ship["damaged"] = Long(ship["damaged"]) - n;
                AddShips(ship, n);
            }
            else
            {
                ship["repairing"] = n;
            }
            ships[id] = ship;
        }
        var fields = new JsonObject();
        string error = Pay(game, fields, cost) ?? (instant ? PayGems(game, fields, SpeedUpGems(minutes)) : null);
        if (error != null || ships.Count == 0)
        {
            return Error(error ?? "No ships to repair.");
        }
        fields["shipDict"] = ships;
        if (!instant)
        {
            fields["startRepairTime"] = Format(DateTime.UtcNow);
            fields["repairTimeNeeded"] = (long)(minutes * 60);
            fields["repairList"] = new JsonArray(ships.Select(kv => (JsonNode)kv.Key).ToArray());
        }
        return Change(game, fields);
    }

    /// <summary>Ends (or speeds up) the repair: the repaired ships join the stack and repairList empties.</summary>
    static JsonObject FinishRepair(State st, Account acc, Dictionary<string, string> p)
    {
        var game = Game(acc);
        var list = (JsonArray)game["repairList"];
        if (list.Count == 0)
        {
            return Error("No ships are being repaired.");
        }
        var fields = new JsonObject();
        double left = Long(game["repairTimeNeeded"]) - (DateTime.UtcNow - Time(game["startRepairTime"])).TotalSeconds;
        var (seconds, error) = SpeedUp(st, game, fields, p, left);
        if (error != null)
        {
            return Error(error);
        }
        if (left - seconds > 1)
        {
            fields["startRepairTime"] = Format(Time(game["startRepairTime"]).AddSeconds(-seconds));
            return Change(game, fields);
        }
        foreach (string id in list.Select(x => (string)x))
        {
            var ship = (JsonObject)game["shipDict"][id].DeepClone();
            ship["damaged"] = Long(ship["damaged"]) - Long(ship["repairing"]);
            AddShips(ship, Long(ship["repairing"]));
            ship["repairing"] = 0;
            Entries(fields, "shipDict")[id] = ship;
        }
        fields["repairList"] = new JsonArray();
        return Change(game, fields);
    }

    /// <summary>Stops the repair: what it cost comes back (Pay of the cost taken off) and the ships stay damaged.</summary>
    static JsonObject CancelRepair(State st, Account acc)
    {
        var game = Game(acc);
        var list = (JsonArray)game["repairList"];
        if (list.Count == 0)
        {
            return Error("No ships are being repaired.");
        }
        var fields = new JsonObject();
        var cost = new long[Resources.Length];
        foreach (string id in list.Select(x => (string)x))
        {
            var ship = (JsonObject)game["shipDict"][id].DeepClone();
            cost = cost.Zip(RepairCost(st, ship, Long(ship["repairing"])), (a, b) => a - b).ToArray();
            ship["repairing"] = 0;
            Entries(fields, "shipDict")[id] = ship;
        }
        Pay(game, fields, cost);
        fields["repairList"] = new JsonArray();
        return Change(game, fields);
    }

    /// <summary>Scraps the damaged ships of a kind, none of them under repair.</summary>
    static JsonObject DeleteDamaged(Account acc, string id)
    {
        var game = Game(acc);
        if (game["shipDict"]?[id] is not JsonObject found || Long(found["damaged"]) == 0 || Long(found["repairing"]) > 0)
        {
            return Error("No damaged ships to delete.");
        }
        var ship = (JsonObject)found.DeepClone();
        ship["damaged"] = 0;
        return Change(game, new JsonObject { ["shipDict"] = new JsonObject { [id] = ship } });
    }

    /// <summary>
    /// Raises an owned ship or crew a level: the level tier holding the next level (levelMax) sets the price, its
    /// money/resources and its items times ceil(0.2·level).
    /// </summary>
    static JsonObject LevelUp(State st, Account acc, string dict, string cfgType, string id)
    {
        var game = Game(acc);
        var cfg = Config(st, cfgType, id);
        if (game[dict]?[id] is not JsonObject found || cfg == null)
        {
            return Error("You do not have it.");
        }
        var thing = (JsonObject)found.DeepClone();
        long level = Long(thing["level"]);
        var caps = ((JsonArray)cfg["levelMax"]).Select(Long).ToList();
        var next = Level(st, cfg, caps.FindIndex(c => level + 1 <= c));
        if (next == null)
        {
            return Error("It is at its top level.");
        }
        var fields = new JsonObject();
        string error = Pay(game, fields, Resources.Select(r => Long(next[r])).ToArray());
        foreach (var item in (JsonObject)next["consumeDict"] ?? new JsonObject())
        {
            error ??= AddItem(game, fields, item.Key, -Long(item.Value) * (long)Math.Ceiling(level * 0.2));
        }
        if (error != null)
        {
            return Error(error);
        }
        thing["level"] = level + 1;
        if (thing["character"] is JsonObject character) character["level"] = level + 1;
        fields[dict] = new JsonObject { [id] = thing };
        return Change(game, fields);
    }

    /// <summary>
    /// Raises a ship or crew a star (up to 5, a ship up to its config's star) for its shards, 4^star·shardCount of them;
    /// with none owned yet, the first star unlocks one.
    /// </summary>
    static JsonObject StarUp(State st, Account acc, string dict, string cfgType, string id)
    {
        var game = Game(acc);
        var cfg = Config(st, cfgType, id);
        if (cfg == null)
        {
            return Error("No such thing.");
        }
        var thing = Owned(acc, dict, cfg, 0);
        long star = game[dict]?[id] == null ? 0 : Long(thing["star"]);
        if (star >= (cfgType == CfgShipType ? Math.Min(5, Long(cfg["star"])) : 5))
        {
            return Error("It has all its stars.");
        }
        var fields = new JsonObject();
        string error = AddItem(game, fields, (string)cfg["shardId"], -(long)Math.Pow(4, star) * Long(cfg["shardCount"]));
        if (error != null)
        {
            return Error(error);
        }
        thing["star"] = star + 1;
        if (star == 0) AddShips(thing, 1);
        fields[dict] = new JsonObject { [id] = thing };
        return Change(game, fields);
    }

    /// <summary>Puts an owned crew on a battleship (its one crew post), a crew of class Any or the ship's class.</summary>
    static JsonObject Equip(Account acc, string shipId, string crewId)
    {
        var game = Game(acc);
        if (game["shipDict"]?[shipId] is not JsonObject found || game["equipmentDict"]?[crewId] is not JsonObject crew)
        {
            return Error("No such ship or crew.");
        }
        if ((string)crew["classType"] != "Any" && (string)crew["classType"] != (string)found["classType"])
        {
            return Error("The crew does not fit this ship.");
        }
        var ship = (JsonObject)found.DeepClone();
        ship["equipIdDict"] = new JsonObject { ["Crew1"] = crewId };
        return Change(game, new JsonObject { ["shipDict"] = new JsonObject { [shipId] = ship } });
    }

    /// <summary>Binds an extension the account holds to the empty slot of its type on a ship; it leaves the account's list.</summary>
    static JsonObject EquipModifier(Account acc, string shipId, string modifierId, string slot)
    {
        var game = Game(acc);
        if (game["shipDict"]?[shipId] is not JsonObject found || game["modifierDict"]?[modifierId] is not JsonObject modifier
            || (string)modifier["modifierType"] != slot)
        {
            return Error("No such ship or extension.");
        }
        if (found["modifierDict"]?[slot] != null)
        {
            return Error("The slot is taken.");
        }
        var ship = (JsonObject)found.DeepClone();
        ship["modifierDict"][slot] = modifier.DeepClone();
        return Change(game, new JsonObject { ["shipDict"] = new JsonObject { [shipId] = ship } },
            Delete(State.GameAccountType, game, new JsonObject { ["modifierDict"] = new JsonObject { [modifierId] = null } }));
    }

    /// <summary>
    /// Destroys the extension bound to a ship's slot for an extension remover (cfgConsumableId) held, or bought
    /// with its gems when byGem.
    /// </summary>
    static JsonObject ClearModifier(State st, Account acc, Dictionary<string, string> p)
    {
        var game = Game(acc);
        string shipId = p.GetValueOrDefault("cfgShipId", ""), slot = p.GetValueOrDefault("slot", ""), id = p.GetValueOrDefault("cfgConsumableId", "");
        var cfg = Config(st, ThingType, id);
        if (game["shipDict"]?[shipId] is not JsonObject found || found["modifierDict"]?[slot] == null)
        {
            return Error("No such ship or extension.");
        }
        if ((string)cfg?["thingType"] != "ClearModifier")
        {
            return Error("No such item.");
        }
        var fields = new JsonObject();
        string error = p.GetValueOrDefault("byGem", "0") == "1" ? PayGems(game, fields, Long(Level(st, cfg, 0)?["gemCount"])) : AddItem(game, fields, id, -1);
        if (error != null)
        {
            return Error(error);
        }
        // The client keeps a ship under its dataId.
        var slots = new JsonObject { ["id"] = (string)found["id"], ["dataId"] = shipId, ["modifierDict"] = new JsonObject { [slot] = null } };
        return Change(game, fields, Delete(State.GameAccountType, game, new JsonObject { ["shipDict"] = new JsonObject { [shipId] = slots } }));
    }

    /// <summary>
    /// Forges an extension from three parts held (cfgModiferId1..3: a main part, then two supporting ones) for their
    /// money/resources summed: the main part's kind, their weights summed, each value rolled within the parts' summed
    /// range (a battleship value of any class counted for the class the main part names). Refused over the room of
    /// the extension store (ModifierCount) or the weight the account forges (ModifierWeight).
    /// </summary>
    static JsonObject ForgeModifier(State st, Account acc, Dictionary<string, string> p)
    {
        var game = Game(acc);
        var parts = Enumerable.Range(1, 3).Select(i => Config(st, ModifierType, p.GetValueOrDefault("cfgModiferId" + i, ""))).ToList();
        if (parts.Contains(null) || parts.Select((m, i) => (string)m["modifierType"] == "Support" != (i > 0)).Any(wrong => wrong))
        {
            return Error("You need three parts forge a battleship equipment.");
        }
        if (((JsonObject)game["modifierDict"]).Count >= Long(game["vals"]["ModifierCount"]))
        {
            return Error("Your Battleship Equipment Store is full.");
        }
        long weight = parts.Sum(m => Long(m["weight"]));
        if (weight > Long(game["vals"]["ModifierWeight"]))
        {
            return Error(string.Format("You can forge equipment of weight {0} or below only.", Long(game["vals"]["ModifierWeight"])));
        }
        var fields = new JsonObject();
        string error = Pay(game, fields, Resources.Select(r => parts.Sum(m => Long(m[r]))).ToArray());
        foreach (var m in parts)
        {
            error ??= AddItem(game, fields, (string)m["dataId"], -1);
        }
        if (error != null)
        {
            return Error(error);
        }
        string cls = ((JsonObject)parts[0]["valsFrom"]).Select(v => v.Key).FirstOrDefault(k => k.StartsWith("BsCv") || k.StartsWith("BsDs") || k.StartsWith("BsFg"))?.Substring(2, 2);
        var vals = new JsonObject();
        foreach (var m in parts)
        {
            foreach (var v in (JsonObject)m["valsFrom"])
            {
                string key = cls != null && AnyClass.Contains(v.Key) ? "Bs" + cls + v.Key.Substring(2) : v.Key;
                vals[key] = Math.Round(Num(vals[key]) + Num(v.Value) + Random.Shared.NextDouble() * (Num(m["valsTo"]?[v.Key]) - Num(v.Value)), 4);
            }
        }
        string id = acc.GameAccountId + "_forged" + Interlocked.Increment(ref s_Forged);
        fields["modifierDict"] = new JsonObject
        {
            [id] = new JsonObject { ["id"] = id, ["cfgModifierId"] = (string)parts[0]["dataId"], ["modifierType"] = (string)parts[0]["modifierType"], ["vals"] = vals, ["weight"] = weight },
        };
        return Change(game, fields, Bundle(acc, (string)parts[0]["name"], new string[0], id));
    }

    /// <summary>Salvages an extension the account holds: it leaves the account's list for its salvage items, shown as a reward bundle.</summary>
    static JsonObject SellModifier(State st, Account acc, string modifierId)
    {
        var game = Game(acc);
        var cfg = Config(st, ModifierType, (string)game["modifierDict"]?[modifierId]?["cfgModifierId"]);
        if (cfg == null)
        {
            return Error("No such extension.");
        }
        var fields = new JsonObject();
        AddItem(game, fields, (string)cfg["salvageThingId"], Long(cfg["salvageAmount"]));
        return Change(game, fields, Delete(State.GameAccountType, game, new JsonObject { ["modifierDict"] = new JsonObject { [modifierId] = null } }),
            Bundle(acc, "Salvage", Enumerable.Repeat((string)cfg["salvageThingId"], (int)Long(cfg["salvageAmount"])).ToArray()));
    }

    /// <summary>
    /// The reward bundle of a forge or salvage the client shows (one an account, renewed each time, as the forge's
    /// result panel leaves it in place): consumableList one id a thing, modifierList the extensions' ids.
    /// </summary>
    static JsonObject Bundle(Account acc, string name, string[] consumables, params string[] modifiers) => new JsonObject
    {
        ["action"] = "u", [RewardType] = new JsonObject
        {
            ["id"] = acc.GameAccountId + "_forge", ["usrGameAccountId"] = acc.GameAccountId, ["cfgStageId"] = "", ["usrStageId"] = "", ["name"] = name,
            ["consumableList"] = new JsonArray(consumables.Select(c => (JsonNode)c).ToArray()), ["itemList"] = new JsonArray(),
            ["equipmentList"] = new JsonArray(), ["modifierList"] = new JsonArray(modifiers.Select(m => (JsonNode)m).ToArray()),
        },
    };

    /// <summary>
    /// Uses stack of an item held (or bought with its gems when byGem): its first level's values add money,
    /// resources and energy, or a shield of that many seconds from now or from the end of the one on, or VIP points
    /// (VipPt), the account's tier then the highest CfgVip tier its points reach.
    /// </summary>
    static JsonObject Consume(State st, Account acc, Dictionary<string, string> p)
    {
        var game = Game(acc);
        string id = p.GetValueOrDefault("cfgThingId", "");
        long stack = Math.Max(1, (long)Num(p, "stack"));
        var level = Level(st, Config(st, ThingType, id), 0);
        if (level == null)
        {
            return Error("No such item.");
        }
        var fields = new JsonObject();
        string error = p.GetValueOrDefault("byGem", "0") == "1" ? PayGems(game, fields, Long(level["gemCount"]) * stack) : AddItem(game, fields, id, -stack);
        if (error != null)
        {
            return Error(error);
        }
        foreach (var v in (JsonObject)level["vals"] ?? new JsonObject())
        {
            string field = v.Key switch { "Money" => "money", "Resource1" => "resource1", "Resource2" => "resource2", "Resource3" => "resource3", "EnergyRecover" => "energy", _ => null };
            if (field != null)
            {
                fields[field] = Long(game[field]) + Long(v.Value) * stack;
            }
            else if (v.Key == "Shield")
            {
                var from = game["shieldEndAt"] != null && Time(game["shieldEndAt"]) > DateTime.UtcNow ? Time(game["shieldEndAt"]) : DateTime.UtcNow;
                fields["shieldEndAt"] = Format(from.AddSeconds(Num(v.Value) * stack));
            }
            else if (v.Key == "VipPt")
            {
                long points = Long(game["vipPoint"]) + Long(v.Value) * stack;
                fields["vipPoint"] = points;
                fields["vipTier"] = st.Data.ConfigDocs("Model.Game.CfgVip").Select(e => e.doc).Where(c => Long(c["vipPts"]) <= points).Max(c => Long(c["vipTier"]));
            }
        }
        return Change(game, fields);
    }

    /// <summary>Buys stack of an item at its first level's gem price.</summary>
    static JsonObject Buy(State st, Account acc, string id, int stack)
    {
        var game = Game(acc);
        var level = Level(st, Config(st, ThingType, id), 0);
        if (level == null)
        {
            return Error("No such item.");
        }
        var fields = new JsonObject();
        string error = PayGems(game, fields, Long(level["gemCount"]) * stack) ?? AddItem(game, fields, id, stack);
        return error != null ? Error(error) : Change(game, fields);
    }
}
