// Stand-in for the game server's answer to stage/update, stage/update_incident and stage/stop for the mining and scouting fleets (start, stop, incidents, haul) and the defenders, to a battle's battle/stage and battle/submit, and to crew/assign_to_fleet.
using System.Text.Json.Nodes;
using static GameServer.Routes;

namespace GameServer;

/// <summary>
/// A Mining or Explore fleet's stage/update sets its formation (count, cfgShipId{i}, usrShipId{i}, x/y/z{i}, stack{i})
/// in the account's stageDict and starts it for `minutes` (startTime now, finishTime now + minutes), taking
/// CfgGame.energyPerMiningHour AP an hour; minutes 0 stops it. Its stage/update_incident rolls the incidents of the
/// time gone by, one every CfgGame.miningTime seconds of the run (Incidents), and once the run is over (or byGem pays
/// SpeedUpGemCost for the time left) brings the haul home (Finish). A surface fleet's (Offense) and the defense fleet's
/// (Defense) only set their formation: submap/deploy starts a surface fleet; the mothership's defenders (Mothership)
/// start at once, with no AP, until stage/stop stops them. The answer is a "u" instruction with the stage (and the
/// account's changed fields). battle/stage and battle/submit: SelectStage and Submit; crew/assign_to_fleet:
/// AssignToFleet. Null for any other path or fleet.
/// </summary>
public static class StageRoutes
{
    public static JsonObject Route(State st, Account acc, string path, Dictionary<string, string> p)
    {
        string fleetType = p.GetValueOrDefault("fleetType", "");
        if (acc != null && (path == "battle/stage" || path == "battle/submit"))
        {
            return path == "battle/stage" ? SelectStage(st, Game(acc), p.GetValueOrDefault("stageId", "")) : Submit(st, acc, p);
        }
        if (acc != null && path == "crew/assign_to_fleet")
        {
            return AssignToFleet(acc, p.GetValueOrDefault("cfgCrewId", ""), p.GetValueOrDefault("slot", ""), fleetType);
        }
        if (acc != null && path == "stage/stop")
        {
            return Game(acc)["stageDict"]?[fleetType] is JsonObject defenders && defenders["started"]?.GetValue<bool>() == true
                ? Change(Game(acc), new JsonObject { ["stageDict"] = new JsonObject { [fleetType] = new JsonObject { ["id"] = (string)defenders["id"], ["started"] = false } } })
                : Error("The fleet is not out.");
        }
        if (acc == null || (path != "stage/update" && path != "stage/update_incident") || !(fleetType.StartsWith("Mining") || fleetType.StartsWith("Explore") || fleetType.StartsWith("Offense") || fleetType.StartsWith("Defense") || fleetType == "Mothership"))
        {
            return null;
        }
        var game = Game(acc);
        if (path == "stage/update_incident")
        {
            return Incidents(st, game, fleetType, p.GetValueOrDefault("byGem", "0") == "1");
        }
        int minutes = fleetType.StartsWith("Offense") || fleetType.StartsWith("Defense") || fleetType == "Mothership" ? 0 : Int(p, "minutes");
        var now = DateTime.UtcNow;
        var fields = new JsonObject();
        if (minutes > 0)
        {
            int cost = (int)Math.Ceiling(Num(st.Data.FirstConfig("Model.Game.CfgGame")?["energyPerMiningHour"]) * minutes / 60.0);
            int energy = (int)Num(game["energy"]);
            if (energy < cost)
            {
                return Error("Not enough AP.");
            }
            fields["energy"] = energy - cost;
        }
        var stages = game["stageDict"] as JsonObject;
        if (stages == null)
        {
            game["stageDict"] = stages = new JsonObject();
        }
        if (stages[fleetType] is not JsonObject stage)
        {
            stages[fleetType] = stage = new JsonObject
            {
                ["id"] = (string)game["id"] + "_" + fleetType, ["stageType"] = fleetType, ["usrGameAccountId"] = (string)game["id"],
                ["playerName"] = (string)game["name"], ["incidents"] = new JsonArray(), ["thingStack"] = new JsonObject(),
            };
        }
        int count = Int(p, "count");
        var cfgShips = new JsonArray();
        var usrShips = new JsonArray();
        var pos = new JsonArray();
        var stacks = new JsonArray();
        for (int i = 0; i < count; i++)
        {
            cfgShips.Add(p.GetValueOrDefault("cfgShipId" + i, ""));
            usrShips.Add(p.GetValueOrDefault("usrShipId" + i, ""));
            pos.Add(new JsonObject { ["x"] = Num(p, "x" + i), ["y"] = Num(p, "y" + i), ["z"] = Num(p, "z" + i) });
            stacks.Add(Int(p, "stack" + i));
        }
        stage["cfgShipList"] = cfgShips;
        stage["usrShipList"] = usrShips;
        stage["usrShipPos"] = pos;
        stage["stack"] = stacks;
        stage["troopCount"] = stacks.DeepClone();
        stage["desiredStack"] = stacks.DeepClone();
        stage["refillFleet"] = p.GetValueOrDefault("refillFleet", "1") == "1";
        stage["started"] = minutes > 0 || fleetType == "Mothership";
        if (minutes > 0)
        {
            stage["startTime"] = now.ToString(TimeFormat);
            stage["finishTime"] = now.AddMinutes(minutes).ToString(TimeFormat);
            stage["nextIncidentTime"] = Min(now.AddSeconds(IncidentSeconds(st)), now.AddMinutes(minutes)).ToString(TimeFormat);
            stage["incidents"] = new JsonArray();
            stage["thingStack"] = new JsonObject();
            stage["rewardBundleId"] = "";
            foreach (var field in Resources)
                stage[field] = 0;
        }
        fields["stageDict"] = new JsonObject { [fleetType] = stage.DeepClone() };
        return Change(game, fields);
    }

    /// <summary>
    /// The incidents due by now (or the run's end), each from the current planet's miningIncidentGroups in turn: the
    /// k-th is the group's reward incident when k x rewardChance passes a whole number, else its normal one when
    /// k x normalChance does; a reward incident's CfgRewardBundle adds to the stage's haul. A run that is over (or
    /// ended by gems) comes home.
    /// </summary>
    static JsonObject Incidents(State st, JsonObject game, string fleetType, bool byGem)
    {
        if (game["stageDict"]?[fleetType] is not JsonObject stage || stage["started"]?.GetValue<bool>() != true)
        {
            return Error("The fleet is not out.");
        }
        var now = DateTime.UtcNow;
        var finish = Time(stage["finishTime"]);
        var fields = new JsonObject();
        if (byGem && finish > now)
        {
            long price = SpeedUpGems((finish - now).TotalMinutes);
            if (Num(game["gemCount"]) < price)
            {
                return Error("Not enough gems.");
            }
            fields["gemCount"] = (long)Num(game["gemCount"]) - price;
            stage["finishTime"] = now.ToString(TimeFormat);
            finish = now;
        }
        var planet = Config(st, "Model.Atlas.CfgPlanet", (string)game["currentPlanetId"]);
        var groups = (planet?["miningIncidentGroups"] as JsonArray ?? new JsonArray())
            .Select(g => Config(st, "Model.Atlas.CfgIncidentGroup", (string)g)).Where(g => g != null).ToList();
        var incidents = (JsonArray)stage["incidents"];
        var things = (JsonObject)stage["thingStack"];
        var t = Time(stage["nextIncidentTime"]);
        for (; t <= now && t < finish; t = t.AddSeconds(IncidentSeconds(st)))
        {
            int k = (int)Math.Round((t - Time(stage["startTime"])).TotalSeconds / IncidentSeconds(st));
            var group = groups.Count == 0 ? null : groups[k % groups.Count];
            var ids = group?[Crosses(k, group["rewardChance"]) ? "rewardIncidents" : Crosses(k, group["normalChance"]) ? "normalIncidents" : "none"] as JsonArray;
            if (ids == null || ids.Count == 0)
            {
                continue;
            }
            string id = (string)ids[k % ids.Count];
            incidents.Add(new JsonObject { ["id"] = stage["id"] + "_i" + k, ["cfgIncidentId"] = id, ["time"] = t.ToString(TimeFormat), ["win"] = true, ["usrAttackEventId"] = "" });
            var bundle = Config(st, "Model.Game.CfgRewardBundle", (string)Config(st, "Model.Atlas.CfgIncident", id)?["rewardBundleId"]);
            foreach (var field in Resources)
                stage[field] = Num(stage[field]) + Num(bundle?[field]);
            foreach (var thing in bundle?["consumableList"] as JsonArray ?? new JsonArray())
                things[(string)thing] = Num(things[(string)thing]) + 1;
        }
        stage["nextIncidentTime"] = Min(t, finish).ToString(TimeFormat);
        JsonObject reward = null;
        if (now >= finish)
        {
            reward = Finish(game, fleetType, stage, fields);
            fields["vals"] = Cargo2Used(st, game);
        }
        fields["stageDict"] = new JsonObject { [fleetType] = stage.DeepClone() };
        return Answer(reward, Upsert(State.GameAccountType, game, fields));
    }

    /// <summary>
    /// The fleet comes home with a full hold, its ships' cargo (UsrShip.cargo x stack) of resource1 from mining or of
    /// money from scouting, with what its incidents brought: all of it goes to the account and is given as the
    /// stage's UsrRewardBundle.
    /// </summary>
    static JsonObject Finish(JsonObject game, string fleetType, JsonObject stage, JsonObject fields)
    {
        var ships = (JsonArray)stage["usrShipList"];
        double cargo = 0;
        for (int i = 0; i < ships.Count; i++)
            cargo += Num(game["shipDict"]?[(string)ships[i]]?["cargo"]) * Num(stage["stack"]?[i]);
        string hold = fleetType.StartsWith("Mining") ? "resource1" : "money";
        stage[hold] = Num(stage[hold]) + cargo;
        var reward = new JsonObject
        {
            ["id"] = stage["id"] + "_r" + DateTime.UtcNow.Ticks, ["usrGameAccountId"] = (string)game["id"], ["name"] = fleetType,
            ["planetId"] = (string)game["currentPlanetId"], ["score"] = 0, ["cfgStageId"] = "", ["usrStageId"] = (string)stage["id"],
            ["consumableList"] = new JsonArray(), ["itemList"] = new JsonArray(), ["equipmentList"] = new JsonArray(), ["modifierList"] = new JsonArray(),
        };
        foreach (var field in Resources)
        {
            reward[field] = Num(stage[field]);
            fields[field] = Num(game[field]) + Num(stage[field]);
        }
        var consumables = (JsonObject)game["consumableDict"];
        foreach (var kv in (JsonObject)stage["thingStack"])
        {
            consumables[kv.Key] = Num(consumables[kv.Key]) + Num(kv.Value);
            for (int i = 0; i < Num(kv.Value); i++)
                ((JsonArray)reward["consumableList"]).Add(kv.Key);
        }
        fields["consumableDict"] = consumables.DeepClone();
        stage["started"] = false;
        stage["rewardBundleId"] = (string)reward["id"];
        return new JsonObject { ["action"] = "u", [RewardType] = reward };
    }

    /// <summary>
    /// battle/stage: refused when the account has less AP than the stage's apCost (taken when the fight is settled); the
    /// stage is the current one, and a PvP opponent held before is released.
    /// </summary>
    static JsonObject SelectStage(State st, JsonObject game, string stageId)
    {
        var stage = Config(st, "Model.Battle.CfgStage", stageId);
        if (stage == null || Num(game["energy"]) < Num(stage["apCost"]))
        {
            return Error(stage == null ? "No such stage." : "Not enough AP.");
        }
        return Change(game, new JsonObject { ["currentStageId"] = stageId, ["pvpOpponentId"] = "", ["pvpUsrStageId"] = "", ["pvpFleetType"] = "" });
    }

    /// <summary>
    /// battle/submit: the ships lost (cfgShipId{i} x shipLost{i}) leave the account's stacks. A PvP fight (the account
    /// holds a pvpOpponentId) costs CfgGame.energyPerBattle AP and is settled on both sides by PvpRoutes.Fought; else the
    /// current stage's fight costs its apCost, and a won one brings its CfgRewardBundle (money, resources, consumables)
    /// and its exp. The battle's reward bundle (UsrRewardBundle_v1_0, which the result panel shows) says what came; the
    /// current stage and the PvP lock are cleared.
    /// </summary>
    static JsonObject Submit(State st, Account acc, Dictionary<string, string> p)
    {
        var game = Game(acc);
        bool win = p.GetValueOrDefault("win", "") == "True";
        var fields = new JsonObject();
        Lose(game, p, "", fields);
        string opp = (string)game["pvpOpponentId"] ?? "";
        var fought = opp == "" ? Config(st, "Model.Battle.CfgStage", (string)game["currentStageId"]) : null;
        var stage = win ? fought : null;
        fields["energy"] = (int)Math.Max(0, Num(game["energy"]) - Num(opp == "" ? fought?["apCost"] : st.Data.FirstConfig("Model.Game.CfgGame")?["energyPerBattle"]));
        var bundle = Config(st, "Model.Game.CfgRewardBundle", (string)stage?["rewardBundleId"]);
        var reward = new JsonObject
        {
            ["id"] = "UsrRewardBundle_v1_0", ["usrGameAccountId"] = acc.GameAccountId, ["cfgStageId"] = (string)stage?["dataId"] ?? "",
            ["usrStageId"] = (string)game["pvpUsrStageId"], ["name"] = (string)stage?["name"] ?? "", ["planetId"] = p.GetValueOrDefault("planetId", ""),
            ["equipmentList"] = new JsonArray(), ["itemList"] = new JsonArray(), ["modifierList"] = new JsonArray(), ["score"] = 0,
            ["consumableList"] = bundle?["consumableList"]?.DeepClone() ?? new JsonArray(),
        };
        foreach (var (field, from) in new[] { ("money", "money"), ("resource1", "resource1"), ("resource2", "resource2"), ("resource3", "resource3"), ("expCurrent", "exp") })
        {
            reward[from] = (long)Num(from == "exp" ? stage?["exp"] : bundle?[from]);
            fields[field] = Num(game[field]) + Num(reward[from]);
        }
        var consumables = (JsonObject)game["consumableDict"];
        foreach (var thing in (JsonArray)reward["consumableList"])
            consumables[(string)thing] = Num(consumables[(string)thing]) + 1;
        fields["consumableDict"] = consumables.DeepClone();
        fields["vals"] = Cargo2Used(st, game);
        var answer = Answer(new JsonObject { ["action"] = "u", [RewardType] = reward }, Upsert(State.GameAccountType, game, fields));
        if (opp != "")
        {
            PvpRoutes.Fought(st, acc, st.Accounts.Values.FirstOrDefault(a => a.GameAccountId == opp), win, p, (JsonArray)answer["instructions"]);
        }
        ((JsonArray)answer["instructions"]).Add(PvpRoutes.Lock(game, "", "", ""));
        return ProgressRoutes.Won(acc, win, answer);
    }

    /// <summary>
    /// crew/assign_to_fleet: the crew the account holds (cfgCrewId; empty clears the slot) commands the fleet's stage in
    /// slot, named by its document key (UsrEquipment's dataId, else id); it leaves any other slot of that fleet.
    /// </summary>
    static JsonObject AssignToFleet(Account acc, string cfgCrewId, string slot, string fleetType)
    {
        var ga = Game(acc);
        var crew = ga["equipmentDict"]?[cfgCrewId];
        if (ga["stageDict"]?[fleetType] is not JsonObject stage || cfgCrewId != "" && crew == null)
            return Error(crew == null && cfgCrewId != "" ? "No such crew." : "No such fleet.");
        string key = crew == null ? "" : (string)crew["dataId"] is { Length: > 0 } dataId ? dataId : (string)crew["id"];
        var commanders = stage["commanders"]?.DeepClone() as JsonObject ?? new JsonObject();
        foreach (var other in commanders.Where(kv => key != "" && (string)kv.Value == key).Select(kv => kv.Key).ToList())
            commanders[other] = "";
        commanders[slot] = key;
        return Change(ga, new JsonObject { ["stageDict"] = new JsonObject { [fleetType] = new JsonObject { ["id"] = (string)stage["id"], ["commanders"] = commanders } } });
    }

    /// <summary>Takes the ships a side lost ({prefix}cfgShipId{i} x {prefix}shipLost{i}, prefix "" or "opp") from its stacks.</summary>
    public static void Lose(JsonObject game, Dictionary<string, string> p, string prefix, JsonObject fields)
    {
        var ships = (JsonObject)game["shipDict"];
        foreach (var (id, lost) in Losses(p, prefix))
            if (ships[id] is JsonObject ship)
                ship["stack"] = Math.Max(0, (int)Num(ship["stack"]) - lost);
        fields["shipDict"] = ships.DeepClone();
    }

    /// <summary>The ships a side lost, as battle/submit names them: ({prefix}cfgShipId{i}, {prefix}shipLost{i}).</summary>
    public static IEnumerable<(string id, int lost)> Losses(Dictionary<string, string> p, string prefix)
    {
        string count = prefix == "" ? "shipCount" : "oppShipCount", id = prefix == "" ? "cfgShipId" : "oppCfgShipId", lost = prefix == "" ? "shipLost" : "oppShipLost";
        for (int i = 0; i < Int(p, count); i++)
            yield return (p.GetValueOrDefault(id + i, ""), Int(p, lost + i));
    }

    /// <summary>Whether the k-th incident's share of a chance passes a whole number: 0.5 gives every other one.</summary>
    static bool Crosses(int k, JsonNode chance) => Math.Floor(k * Num(chance)) > Math.Floor((k - 1) * Num(chance));

    static double IncidentSeconds(State st) => Math.Max(1, Num(st.Data.FirstConfig("Model.Game.CfgGame")?["miningTime"]));

    static DateTime Min(DateTime a, DateTime b) => a < b ? a : b;

    static int Int(Dictionary<string, string> p, string key) => (int)Num(p, key);
}
