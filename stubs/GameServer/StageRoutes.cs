// Stand-in for the game server's answer to stage/update for the mining and scouting fleets (their start and stop).
using System.Globalization;
using System.Text.Json.Nodes;

namespace GameServer;

/// <summary>
/// A Mining or Explore fleet's stage/update sets its formation (count, cfgShipId{i}, usrShipId{i}, x/y/z{i}, stack{i})
/// in the account's stageDict and starts it for `minutes` (startTime now, finishTime now + minutes), taking
/// CfgGame.energyPerMiningHour AP an hour; minutes 0 stops it. Its incidents and its haul are the game server's and are
/// not made here. The answer is a "u" instruction with the stage (and energy); null for any other path or fleet.
/// </summary>
public static class StageRoutes
{
    const string TimeFormat = "yyyy-MM-ddTHH:mm:ssZ";

    public static JsonObject Route(State st, Account acc, string path, Dictionary<string, string> p)
    {
        string fleetType = p.GetValueOrDefault("fleetType", "");
        if (acc == null || path != "stage/update" || !(fleetType.StartsWith("Mining") || fleetType.StartsWith("Explore")))
        {
            return null;
        }
        var game = acc.Docs[State.GameAccountType][0];
        int minutes = Int(p, "minutes");
        var now = DateTime.UtcNow;
        var set = new JsonObject { ["id"] = (string)game["id"] };
        if (minutes > 0)
        {
            int cost = (int)Math.Ceiling(Num(st.Data.FirstConfig("Model.Game.CfgGame")?["energyPerMiningHour"]) * minutes / 60.0);
            int energy = (int)Num(game["energy"]);
            if (energy < cost)
            {
                return new JsonObject { ["instructions"] = new JsonArray(), ["error"] = "Not enough AP." };
            }
            game["energy"] = energy - cost;
            set["energy"] = energy - cost;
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
        stage["started"] = minutes > 0;
        if (minutes > 0)
        {
            stage["startTime"] = now.ToString(TimeFormat);
            stage["finishTime"] = now.AddMinutes(minutes).ToString(TimeFormat);
            stage["nextIncidentTime"] = now.AddMinutes(minutes).ToString(TimeFormat);
            stage["incidents"] = new JsonArray();
            stage["thingStack"] = new JsonObject();
        }
        set["stageDict"] = new JsonObject { [fleetType] = stage.DeepClone() };
        return new JsonObject { ["instructions"] = new JsonArray(new JsonObject { ["action"] = "u", [State.GameAccountType] = set }) };
    }

    static double Num(JsonNode n) => n == null ? 0 : double.Parse(n.ToJsonString(), CultureInfo.InvariantCulture);

    static double Num(Dictionary<string, string> p, string key) =>
        double.TryParse(p.GetValueOrDefault(key, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0;

    static int Int(Dictionary<string, string> p, string key) => (int)Num(p, key);
}
