// Stand-in for the game server's base requests: farm/build, finish_progress, cancel_progress, demolish, update, the fire and the HQ posts (crew/assign_to_hq).
using System.Globalization;
using System.Text.Json.Nodes;
using static GameServer.Routes;

namespace GameServer;

/// <summary>
/// Building, research, resource collection and the base fire, on the account's game account document. A building is
/// buildingDict[positionId], a tech thingDict[cfgThingId]; a timed job is Upgrading or Demolishing from statusStartAt
/// and listed in buildingInProgress or researchInProgress. Each answer is a "u" instruction with the changed fields
/// (an "error" when refused); null for a path it does not serve.
/// </summary>
public static class FarmRoutes
{
    // Level values the client reads from the level itself; the others add up on the account.
    static readonly HashSet<string> LevelOnly = new HashSet<string>
    {
        "MoneyProd", "Res1Prod", "Res2Prod", "Res3Prod", "ProductionCdr", "MoneyProdCap", "Res1ProdCap", "Res2ProdCap", "Res3ProdCap",
    };

    public static JsonObject Route(State st, Account acc, string path, Dictionary<string, string> p)
    {
        if (acc == null)
        {
            return null;
        }
        switch (path)
        {
            case "farm/build": return Build(st, acc, p);
            case "farm/finish_progress": return Finish(st, acc, p);
            case "farm/cancel_progress": return Cancel(st, acc, p);
            case "farm/demolish": return Demolish(st, acc, p);
            case "farm/update": return Collect(st, acc, p.GetValueOrDefault("positionIds", ""));
            case "farm/fight_fire": return FightFire(st, acc);
            case "farm/speedup_fight_fire": return SpeedUpFire(st, acc, p);
            case "farm/stop_fire": return StopFire(acc);
            case "crew/assign_to_hq": return AssignToHq(acc, p.GetValueOrDefault("cfgCrewId", ""), p.GetValueOrDefault("slot", ""));
        }
        return null;
    }

    /// <summary>A number as the data files hold it, so that any reader's cast (int, long, double) takes it.</summary>
    static JsonNode N(double v) => JsonNode.Parse(v.ToString("R", CultureInfo.InvariantCulture));

    /// <summary>The thing and the dictionary it is kept in: the building at positionId, else the tech.</summary>
    static (JsonObject thing, string dict) Find(JsonObject game, string positionId, string cfgThingId)
    {
        if (game["buildingDict"]?[positionId] is JsonObject b) return (b, "buildingDict");
        if (game["thingDict"]?[cfgThingId] is JsonObject t) return (t, "thingDict");
        return (null, null);
    }

    /// <summary>
    /// The running job (Upgrading or Demolishing) at positionId, else the tech cfgThingId: the stored thing, a copy to
    /// change, its dictionary and key; no thing when none.
    /// </summary>
    static (JsonObject found, JsonObject thing, string dict, string key) Running(JsonObject game, Dictionary<string, string> p)
    {
        var (found, dict) = Find(game, p.GetValueOrDefault("positionId", ""), p.GetValueOrDefault("cfgThingId", ""));
        if (found == null || ((string)found["status"] != "Upgrading" && (string)found["status"] != "Demolishing"))
        {
            return (null, null, null, null);
        }
        return (found, (JsonObject)found.DeepClone(), dict, dict == "buildingDict" ? (string)found["positionId"] : (string)found["cfgThingId"]);
    }

    /// <summary>Buildings use ConstructSpdMult, techs ResearchSpdMult; times scale by CfgGame.timeFactor.</summary>
    static double SpeedMult(JsonObject game, string dict) => Num(game["vals"]?[dict == "buildingDict" ? "ConstructSpdMult" : "ResearchSpdMult"]);

    static double TimeFactor(State st) => st.Data.FirstConfig("Model.Game.CfgGame") is JsonObject g && g["timeFactor"] != null ? Num(g["timeFactor"]) : 1;

    /// <summary>Seconds an upgrade (the next level's time) or a demolition (half the current level's, at least 5 min) takes.</summary>
    static double TotalSeconds(State st, JsonObject game, JsonObject thing, string dict)
    {
        var cfgThing = Config(st, "Model.Item.CfgThing", (string)thing["cfgThingId"]);
        int level = (int)Long(thing["level"]);
        double mult = 1 + SpeedMult(game, dict);
        if ((string)thing["status"] == "Demolishing")
        {
            return Math.Max(Num(Level(st, cfgThing, Math.Max(0, level - 1))?["time"]) / mult / 2, 300) * TimeFactor(st);
        }
        return Num(Level(st, cfgThing, level)?["time"]) / mult * TimeFactor(st);
    }

    static double SecondsLeft(State st, JsonObject game, JsonObject thing, string dict) =>
        TotalSeconds(st, game, thing, dict) - (DateTime.UtcNow - Time(thing["statusStartAt"])).TotalSeconds;

    static string ProgressList(string dict) => dict == "buildingDict" ? "buildingInProgress" : "researchInProgress";

    static JsonArray WithoutId(JsonObject game, string list, string id) =>
        new JsonArray(((game[list] as JsonArray) ?? new JsonArray()).Select(x => (string)x).Where(x => x != id).Select(x => (JsonNode)JsonValue.Create(x)).ToArray());

    /// <summary>
    /// The level's values added to the account's (less the level before's; no level is none), but those read from the
    /// level; its might goes to the account's Might the same way.
    /// </summary>
    static JsonObject AddLevelVals(JsonObject game, JsonObject from, JsonObject to)
    {
        var vals = (JsonObject)(game["vals"]?.DeepClone() ?? new JsonObject());
        vals["Might"] = N(Num(vals["Might"]) + Num(to?["might"]) - Num(from?["might"]));
        var keys = new[] { to, from }.SelectMany(l => (l?["vals"] as JsonObject) ?? new JsonObject()).Select(kv => kv.Key).Distinct().ToList();
        foreach (string key in keys)
        {
            if (LevelOnly.Contains(key)) continue;
            vals[key] = N(Num(vals[key]) + Num(to?["vals"]?[key]) - Num(from?["vals"]?[key]));
        }
        return vals;
    }

    /// <summary>The building is Demolished; the account gives back its level's values.</summary>
    static void Demolished(State st, JsonObject game, JsonObject thing, JsonObject fields)
    {
        var cfgThing = Config(st, "Model.Item.CfgThing", (string)thing["cfgThingId"]);
        fields["vals"] = AddLevelVals(game, Level(st, cfgThing, (int)Long(thing["level"]) - 1), null);
        thing["status"] = "Demolished";
    }

    /// <summary>The thing's level goes up one and it is Ready; the account takes the level's values.</summary>
    static void Complete(State st, JsonObject game, JsonObject thing, JsonObject fields)
    {
        var cfgThing = Config(st, "Model.Item.CfgThing", (string)thing["cfgThingId"]);
        int level = (int)Long(thing["level"]);
        fields["vals"] = AddLevelVals(game, Level(st, cfgThing, level - 1), Level(st, cfgThing, level));
        thing["level"] = N(level + 1);
        thing["status"] = "Ready";
        thing["statusStartAt"] = Format(DateTime.UtcNow);
    }

    /// <summary>
    /// Finished work is Ready on the reply that finishes it, and settled (Idle) after: the stored thing is Idle, and the
    /// account's client, told over its socket that its game account changed ("accountupdate"), fetches it again.
    /// </summary>
    static void Settle(State st, Account acc, string dict, string key)
    {
        Game(acc)[dict][key]["status"] = "Idle";
        foreach (var c in st.Sockets.Values.Where(c => c.Account == acc))
        {
            Task.Delay(500).ContinueWith(_ => c.Send("accountupdate", acc.GameAccountId));
        }
    }

    /// <summary>
    /// An upgrade or demolition that ends (finished or cancelled) takes its help request, keyed
    /// "account.position.thing.level", off its alliance's list (kept with the leader's documents); the instruction that
    /// deletes it on the client, or null. The alliance's other members get that instruction over their sockets
    /// ("object"), so the request leaves their help lists while they play.
    /// </summary>
    static JsonObject EndHelpRequest(State st, Account acc, JsonObject thing)
    {
        if ((string)thing["status"] != "Upgrading" && (string)thing["status"] != "Demolishing") return null;
        string field = thing["positionId"] != null ? "buildingHelps" : "researchHelps";
        string hash = $"{acc.GameAccountId}.{(string)thing["positionId"]}.{(string)thing["cfgThingId"]}.{Long(thing["level"]) + 1}";
        var alliance = st.Accounts.Values.SelectMany(a => a.Docs.GetValueOrDefault(AllianceType) ?? new List<JsonObject>())
            .FirstOrDefault(d => (string)d["id"] == (string)Game(acc)["allianceId"]);
        if (alliance?[field] is not JsonObject helps || !helps.Remove(hash)) return null;
        var delete = new JsonObject { ["action"] = "d", [AllianceType] = new JsonObject { ["id"] = (string)alliance["id"], [field] = new JsonObject { [hash] = null } } };
        string message = Answer((JsonObject)delete.DeepClone()).ToJsonString();
        var members = ((alliance["memberList"] as JsonArray) ?? new JsonArray()).Select(m => (string)m).ToList();
        foreach (var c in st.Sockets.Values.Where(c => c.Account != null && c.Account != acc && members.Contains(c.Account.GameAccountId)))
        {
            _ = c.Send("object", message);
        }
        return delete;
    }

    /// <summary>
    /// Starts the next level of a building (at positionId, a new one on an empty slot) or a tech (cfgThingId): its
    /// requirements met, its cost paid; instant (its gems / (1+speed mult)) finishes at once.
    /// </summary>
    static JsonObject Build(State st, Account acc, Dictionary<string, string> p)
    {
        var game = Game(acc);
        string positionId = p.GetValueOrDefault("positionId", ""), cfgThingId = p.GetValueOrDefault("cfgThingId", "");
        bool instant = p.GetValueOrDefault("instant", "0") == "1";
        var cfgThing = Config(st, "Model.Item.CfgThing", cfgThingId);
        if (cfgThing == null)
        {
            return Error("No such thing.");
        }
        string dict = positionId != "" ? "buildingDict" : "thingDict";
        string key = positionId != "" ? positionId : cfgThingId;
        var (thing, _) = Find(game, dict == "buildingDict" ? positionId : "", cfgThingId);
        if (thing == null || (dict == "buildingDict" && (string)thing["status"] == "Demolished"))
        {
            var now = Format(DateTime.UtcNow);
            thing = new JsonObject
            {
                ["id"] = acc.GameAccountId + "_" + key, ["cfgThingId"] = cfgThingId, ["thingType"] = (string)cfgThing["thingType"],
                ["level"] = N(0), ["stack"] = N(1), ["status"] = "Idle", ["statusStartAt"] = now,
            };
            if (dict == "buildingDict")
            {
                var slot = st.Data.ConfigDocs("Model.Farm.CfgInitialFarm").Select(e => e.doc).SelectMany(f => (f["emptyBldgs"] as JsonArray) ?? new JsonArray())
                    .OfType<JsonObject>().FirstOrDefault(b => (string)b["positionId"] == positionId);
                if (slot == null)
                {
                    return Error("No such building slot.");
                }
                thing["positionId"] = positionId;
                thing["position"] = slot["position"]?.DeepClone();
                thing["prodStartAt"] = now;
                thing["prodCfgId"] = "";
                thing["prodChosen"] = N(0);
                thing["prodStatus"] = "Idle";
            }
        }
        else
        {
            thing = (JsonObject)thing.DeepClone();
        }
        string status = (string)thing["status"];
        if (status == "Upgrading" || status == "Demolishing")
        {
            return Error("It is already in progress.");
        }
        int level = (int)Long(thing["level"]);
        var next = Level(st, cfgThing, level);
        if (next == null)
        {
            return Error("It is at its top level.");
        }
        if (!instant && dict == "buildingDict" && ((game["buildingInProgress"] as JsonArray)?.Count ?? 0) > 0)
        {
            return Error("You have a building constructing/upgrading in progress");
        }
        foreach (var req in (next["reqDict"] as JsonObject) ?? new JsonObject())
        {
            long have = game["thingDict"]?[req.Key] is JsonObject t ? Long(t["level"]) : 0;
            foreach (var b in ((game["buildingDict"] as JsonObject) ?? new JsonObject()).Select(kv => kv.Value).OfType<JsonObject>())
            {
                if ((string)b["cfgThingId"] == req.Key && (string)b["status"] != "Demolished") have = Math.Max(have, Long(b["level"]));
            }
            if (have < Long(req.Value))
            {
                return Error("Requirements not met.");
            }
        }
        var fields = new JsonObject();
        foreach (var r in Resources)
        {
            long cost = Long(next[r]), owned = Long(game[r]);
            if (owned < cost)
            {
                return Error("Not enough resources.");
            }
            fields[r] = N(owned - cost);
        }
        var consumables = (JsonObject)(game["consumableDict"]?.DeepClone() ?? new JsonObject());
        foreach (var c in (next["consumeDict"] as JsonObject) ?? new JsonObject())
        {
            if (Long(consumables[c.Key]) < Long(c.Value))
            {
                return Error("Not enough items.");
            }
            consumables[c.Key] = N(Long(consumables[c.Key]) - Long(c.Value));
        }
        if (((JsonObject)next["consumeDict"] ?? new JsonObject()).Count > 0) fields["consumableDict"] = consumables;
        if (instant)
        {
            long gems = (long)(Num(next["gemCount"]) / (1 + SpeedMult(game, dict)));
            if (Long(game["gemCount"]) < gems)
            {
                return Error("Not enough gems.");
            }
            fields["gemCount"] = N(Long(game["gemCount"]) - gems);
            Complete(st, game, thing, fields);
        }
        else
        {
            thing["status"] = "Upgrading";
            thing["statusStartAt"] = Format(DateTime.UtcNow);
        }
        // The dictionary before the lists: the client's farm refreshes on buildingInProgress and reads the buildings then.
        fields[dict] = new JsonObject { [key] = thing };
        var list = WithoutId(game, ProgressList(dict), key);
        if (!instant) list.Add(key);
        fields[ProgressList(dict)] = list;
        var answer = Change(game, fields);
        if (instant) Settle(st, acc, dict, key);
        return answer;
    }

    /// <summary>
    /// Spends a speed-up on a running job: an item (cfgConsumableId, stack of them, bought with gems when byGem) takes
    /// its seconds off; gems alone pay the time left after the free acceleration; neither is the free acceleration
    /// (the VIP tier's seconds) or the end of the time. A building that a mandatory adventure quest still asks for (the
    /// tutorial's) is finished free, as the client offers it. A job with no time left is done.
    /// </summary>
    static JsonObject Finish(State st, Account acc, Dictionary<string, string> p)
    {
        var game = Game(acc);
        var (found, thing, dict, key) = Running(game, p);
        if (found == null)
        {
            return Error("Nothing is in progress there.");
        }
        var fields = new JsonObject();
        double left = SecondsLeft(st, game, thing, dict);
        bool quest = dict == "buildingDict" && p.GetValueOrDefault("cfgConsumableId", "") == "" && p.GetValueOrDefault("byGem", "0") != "1"
            && ProgressRoutes.AsksFor(game, thing);
        var spent = quest ? (Math.Max(0, left), null) : SpendSpeedUp(st, game, p, left, fields, true);
        if (spent.error != null)
        {
            return Error(spent.error);
        }
        left -= spent.seconds;
        JsonObject help = null;
        if (left > 0)
        {
            thing["statusStartAt"] = Format(Time(thing["statusStartAt"]).AddSeconds(-spent.seconds));
        }
        else
        {
            help = EndHelpRequest(st, acc, found);
            if ((string)thing["status"] == "Demolishing") Demolished(st, game, thing, fields);
            else Complete(st, game, thing, fields);
        }
        fields[dict] = new JsonObject { [key] = thing };
        fields[ProgressList(dict)] = WithoutId(game, ProgressList(dict), left > 0 ? "" : key);
        var answer = Change(game, fields, help);
        if ((string)thing["status"] == "Ready") Settle(st, acc, dict, key);
        return answer;
    }

    /// <summary>
    /// The seconds a speed-up takes off, its price set in fields: an item (its SpeedUp seconds each, bought at its gem
    /// price when byGem), gems for all the time left, or the free acceleration, which only ends a job it covers.
    /// </summary>
    static (double seconds, string error) SpendSpeedUp(State st, JsonObject game, Dictionary<string, string> p, double left, JsonObject fields, bool free)
    {
        string itemId = p.GetValueOrDefault("cfgConsumableId", "");
        bool byGem = p.GetValueOrDefault("byGem", "0") == "1";
        long gems = Long(game["gemCount"]);
        if (itemId != "")
        {
            int stack = Math.Max(1, int.TryParse(p.GetValueOrDefault("stack", "1"), out int n) ? n : 1);
            var cfgItem = Config(st, "Model.Item.CfgThing", itemId);
            var level = cfgItem == null ? null : Level(st, cfgItem, 0);
            if (level == null)
            {
                return (0, "No such item.");
            }
            if (byGem)
            {
                long price = Long(level["gemCount"]) * stack;
                if (gems < price) return (0, "Not enough gems.");
                fields["gemCount"] = N(gems - price);
            }
            else
            {
                var consumables = (JsonObject)(game["consumableDict"]?.DeepClone() ?? new JsonObject());
                if (Long(consumables[itemId]) < stack) return (0, "Not enough items.");
                consumables[itemId] = N(Long(consumables[itemId]) - stack);
                fields["consumableDict"] = consumables;
            }
            var vals = level["vals"] as JsonObject;
            return ((Num(vals?["SpeedUp"]) + Num(vals?["TechSpeedUp"]) + Num(vals?["MapSpeedUp"])) * stack, null);
        }
        double freeSeconds = free ? Num(Config(st, "Model.Game.CfgVip", "vip" + Long(game["vipTier"]))?["freeAcceleration"]) : 0;
        if (byGem)
        {
            long price = SpeedUpGems((left - freeSeconds) / 60);
            if (gems < price) return (0, "Not enough gems.");
            fields["gemCount"] = N(gems - price);
            return (Math.Max(0, left), null);
        }
        // The client asks when its own clock says the time is up; a second either way is the clocks'.
        if (left > freeSeconds + 1)
        {
            return (0, "It is not finished yet.");
        }
        return (Math.Max(0, left), null);
    }

    /// <summary>Stops a running job: an upgrade gives its cost back; a building not yet built leaves its slot empty.</summary>
    static JsonObject Cancel(State st, Account acc, Dictionary<string, string> p)
    {
        var game = Game(acc);
        var (found, thing, dict, key) = Running(game, p);
        if (found == null)
        {
            return Error("Nothing is in progress there.");
        }
        var fields = new JsonObject();
        if ((string)thing["status"] == "Upgrading")
        {
            var next = Level(st, Config(st, "Model.Item.CfgThing", (string)thing["cfgThingId"]), (int)Long(thing["level"]));
            foreach (var r in Resources) fields[r] = N(Long(game[r]) + Long(next?[r]));
        }
        thing["status"] = dict == "buildingDict" && Long(thing["level"]) == 0 ? "Demolished" : "Idle";
        fields[dict] = new JsonObject { [key] = thing };
        fields[ProgressList(dict)] = WithoutId(game, ProgressList(dict), key);
        // The help request goes before the stored thing is Idle.
        return Change(game, fields, EndHelpRequest(st, acc, found));
    }

    /// <summary>
    /// Demolishes a building: by gem (the finish-demolition item's gem price) or with that item at once, else over
    /// half its level's time (at least 5 min).
    /// </summary>
    static JsonObject Demolish(State st, Account acc, Dictionary<string, string> p)
    {
        var game = Game(acc);
        string positionId = p.GetValueOrDefault("positionId", "");
        if (game["buildingDict"]?[positionId] is not JsonObject found || ((string)found["status"] != "Idle" && (string)found["status"] != "Ready"))
        {
            return Error("It cannot be demolished now.");
        }
        if (((game["buildingInProgress"] as JsonArray)?.Count ?? 0) > 0)
        {
            return Error("You have a building constructing/upgrading in progress");
        }
        var thing = (JsonObject)found.DeepClone();
        var fields = new JsonObject();
        if (p.GetValueOrDefault("cfgConsumableId", "") != "")
        {
            var spent = SpendSpeedUp(st, game, new Dictionary<string, string>(p) { ["stack"] = "1" }, 0, fields, false);
            if (spent.error != null)
            {
                return Error(spent.error);
            }
            Demolished(st, game, thing, fields);
        }
        else
        {
            thing["status"] = "Demolishing";
        }
        thing["statusStartAt"] = Format(DateTime.UtcNow);
        fields["buildingDict"] = new JsonObject { [positionId] = thing };
        var list = WithoutId(game, "buildingInProgress", positionId);
        if ((string)thing["status"] == "Demolishing") list.Add(positionId);
        fields["buildingInProgress"] = list;
        return Change(game, fields);
    }

    /// <summary>
    /// Collects what each resource building made since prodStartAt: prod·(1+mult)·seconds/cdr, at most its ProdCap,
    /// added to the account up to its cap (Cap·(1+CapMult)); prodStartAt starts again. While the base burns (OnFire or
    /// FightingFire) nothing is made.
    /// </summary>
    static JsonObject Collect(State st, Account acc, string positionIds)
    {
        var game = Game(acc);
        var vals = game["vals"] as JsonObject ?? new JsonObject();
        var fields = new JsonObject();
        var buildings = new JsonObject();
        foreach (string positionId in positionIds.Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            if (game["buildingDict"]?[positionId] is not JsonObject b) continue;
            var (field, prefix) = Produces(b);
            if (field == null) continue;
            var level = CurrentLevel(st, b);
            var lv = level?["vals"] as JsonObject ?? new JsonObject();
            double seconds = (string)game["status"] is "OnFire" or "FightingFire" ? 0 : (DateTime.UtcNow - Time(b["prodStartAt"])).TotalSeconds;
            double made = Num(lv[prefix + "Prod"]) * (1 + Num(vals[prefix + "ProdMult"])) * seconds / Math.Max(1, Num(lv["ProductionCdr"]));
            long amount = (long)Math.Clamp(made, 0, Num(lv[prefix + "ProdCap"]));
            long cap = (long)(Num(vals[prefix + "Cap"]) * (1 + Num(vals[prefix + "CapMult"])));
            long owned = fields[field] != null ? Long(fields[field]) : Long(game[field]);
            fields[field] = N(owned >= cap ? owned : Math.Min(cap, owned + amount));
            buildings[positionId] = new JsonObject { ["id"] = (string)b["id"], ["prodStartAt"] = Format(DateTime.UtcNow) };
        }
        if (buildings.Count > 0) fields["buildingDict"] = buildings;
        return Change(game, fields);
    }

    /// <summary>The account's field a resource building makes and its values' prefix; none for another building.</summary>
    static (string field, string prefix) Produces(JsonObject building) => (string)building["thingType"] switch
    {
        "TradingFloor" => ("money", "Money"),
        "PowerMultiplier" => ("resource1", "Res1"),
        "OreMultiplier" => ("resource2", "Res2"),
        "DarkMatterMultiplier" => ("resource3", "Res3"),
        _ => (null, null),
    };

    static JsonObject CurrentLevel(State st, JsonObject building)
    {
        var cfgThing = Config(st, "Model.Item.CfgThing", (string)building["cfgThingId"]);
        return cfgThing == null ? null : Level(st, cfgThing, Math.Max(0, (int)Long(building["level"]) - 1));
    }

    /// <summary>The fire is fought for CfgGame.fireFightingInSec: the status FightingFire until statusEndAt.</summary>
    static JsonObject FightFire(State st, Account acc)
    {
        var game = Game(acc);
        if ((string)game["status"] != "OnFire")
        {
            return Error("The base is not on fire.");
        }
        double seconds = Num(st.Data.FirstConfig("Model.Game.CfgGame")?["fireFightingInSec"]);
        return Change(game, new JsonObject
        {
            ["status"] = "FightingFire", ["statusStartAt"] = Format(DateTime.UtcNow), ["statusEndAt"] = Format(DateTime.UtcNow.AddSeconds(seconds)),
        });
    }

    /// <summary>A speed-up (item or gems, no free acceleration) brings statusEndAt nearer.</summary>
    static JsonObject SpeedUpFire(State st, Account acc, Dictionary<string, string> p)
    {
        var game = Game(acc);
        if ((string)game["status"] != "FightingFire")
        {
            return Error("No fire is being fought.");
        }
        var fields = new JsonObject();
        var end = Time(game["statusEndAt"]);
        var spent = SpendSpeedUp(st, game, p, (end - DateTime.UtcNow).TotalSeconds, fields, false);
        if (spent.error != null)
        {
            return Error(spent.error);
        }
        fields["statusEndAt"] = Format(end.AddSeconds(-spent.seconds));
        return Change(game, fields);
    }

    /// <summary>Once the fight's time is over the fire is out: no status, and the resource buildings make again from now.</summary>
    static JsonObject StopFire(Account acc)
    {
        var game = Game(acc);
        if ((string)game["status"] != "FightingFire" || Time(game["statusEndAt"]) > DateTime.UtcNow.AddSeconds(1))
        {
            return Error("The fire is still burning.");
        }
        var buildings = new JsonObject();
        foreach (var (positionId, b) in (game["buildingDict"] as JsonObject) ?? new JsonObject())
        {
            if (Produces((JsonObject)b).field != null) buildings[positionId] = new JsonObject { ["id"] = (string)b["id"], ["prodStartAt"] = Format(DateTime.UtcNow) };
        }
        return Change(game, new JsonObject { ["status"] = "", ["buildingDict"] = buildings });
    }

    /// <summary>
    /// Puts an owned crew (none for an empty id) on an HQ post, CrewN, open up to the account's HqHeadCount; a crew
    /// holds one post, so its old one is emptied.
    /// </summary>
    static JsonObject AssignToHq(Account acc, string crew, string slot)
    {
        var game = Game(acc);
        if (crew != "" && game["equipmentDict"]?[crew] == null)
        {
            return Error("No such crew.");
        }
        if (!slot.StartsWith("Crew") || !int.TryParse(slot.Substring(4), out int post) || post > Num(game["vals"]?["HqHeadCount"]))
        {
            return Error("That post is locked.");
        }
        var posts = new JsonObject();
        foreach (var kv in (game["equipIdDict"] as JsonObject) ?? new JsonObject())
        {
            if (crew != "" && (string)kv.Value == crew && kv.Key != slot) posts[kv.Key] = "";
        }
        posts[slot] = crew;
        return Change(game, new JsonObject { ["equipIdDict"] = posts });
    }
}
