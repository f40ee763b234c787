// Stand-in for the game server's PvP opponent search (battle/findPvp), its release (battle/unlock_pvp) and the fight's outcome for both sides.
using System.Text.Json.Nodes;
using static GameServer.Routes;

namespace GameServer;

/// <summary>
/// battle/findPvp takes as the opponent the fleet out last (a started stage other than the mothership) of another
/// account on the player's server, and locks it for the player: the account's pvpOpponentId, pvpUsrStageId and
/// pvpFleetType (and no current stage), that stage with its ships and the opponent's UsrInfo, and the battle's reward
/// bundle (UsrRewardBundle_v1_0) naming the stage. The ships are sent under their document ids (dataId = id), so they do
/// not replace the player's own ships of the same kind. The search takes the current planet's exploreCost AP (refused
/// when the account has less; the fight's AP is taken when it is settled). With no fleet out, an error.
/// battle/unlock_pvp clears the three fields. accountupdate/events gives the account's attack events (Fought), as an
/// attacker and as a defender. Null for any other path.
/// </summary>
public static class PvpRoutes
{
    const string StageType = "Model.Battle.UsrStage";
    const string UsrShipType = "Model.Item.UsrShip";
    const string EventType = "Model.Game.UsrAttackEvent";

    public static JsonObject Route(State st, Account acc, string path, Dictionary<string, string> p)
    {
        if (acc == null || (path != "battle/findPvp" && path != "battle/unlock_pvp" && path != "accountupdate/events"))
        {
            return null;
        }
        if (path == "accountupdate/events")
        {
            return Instructions(acc.Docs.GetValueOrDefault(EventType, new List<JsonObject>()).Select(e => (EventType, e)));
        }
        var game = Game(acc);
        if (path == "battle/unlock_pvp")
        {
            return Answer(Lock(game, "", "", ""));
        }
        int cost = (int)Num(Config(st, "Model.Atlas.CfgPlanet", (string)game["currentPlanetId"])?["exploreCost"]), energy = (int)Num(game["energy"]);
        if (energy < cost)
        {
            return Error("Not enough AP.");
        }
        var found = st.Accounts.Values.Where(a => a != acc && a.ServerId == acc.ServerId)
            .SelectMany(a => (Game(a)["stageDict"] as JsonObject ?? new JsonObject())
                .Select(kv => (a, stage: kv.Value as JsonObject)))
            .Where(x => x.stage != null && (bool?)x.stage["started"] == true && (string)x.stage["stageType"] != "Mothership")
            .OrderBy(x => (string)x.stage["startTime"], StringComparer.Ordinal).LastOrDefault();
        if (found.stage == null)
        {
            return Error("No opponent found.");
        }
        var opp = Game(found.a);
        var stage = (JsonObject)found.stage.DeepClone();
        var list = new JsonArray();
        var ids = new JsonArray();
        double power = 0;
        var usrShips = (JsonArray)stage["usrShipList"];
        for (int i = 0; i < usrShips.Count; i++)
        {
            var ship = (JsonObject)opp["shipDict"][(string)usrShips[i]].DeepClone();
            ship["dataId"] = (string)ship["id"];
            ids.Add((string)ship["id"]);
            var cfg = Config(st, "Model.Item.CfgShip", (string)ship["cfgThingId"]);
            power += Num(ship["character"]["stat"]["totalPower"]) * Num(stage["stack"][i]) / Math.Max(1, Num(cfg?["troopCount"]));
            list.Add(new JsonObject { ["action"] = "u", [UsrShipType] = ship });
        }
        stage["usrShipList"] = ids;
        stage["power"] = (int)power;
        stage["might"] = (int)Num(opp["vals"]?["Might"]);
        list.Add(new JsonObject { ["action"] = "u", [StageType] = stage });
        list.Add(new JsonObject { ["action"] = "u", [InfoType] = SocialRoutes.Info(found.a) });
        list.Add(new JsonObject
        {
            ["action"] = "u", [RewardType] = new JsonObject
            {
                ["id"] = "UsrRewardBundle_v1_0", ["usrGameAccountId"] = acc.GameAccountId, ["cfgStageId"] = "", ["usrStageId"] = (string)stage["id"],
                ["equipmentList"] = new JsonArray(), ["consumableList"] = new JsonArray(), ["itemList"] = new JsonArray(), ["modifierList"] = new JsonArray(),
                ["name"] = (string)opp["name"], ["planetId"] = (string)game["currentPlanetId"],
            },
        });
        list.Add(Upsert(State.GameAccountType, game, new JsonObject { ["energy"] = energy - cost }));
        list.Add(Lock(game, (string)opp["id"], (string)stage["id"], (string)stage["stageType"]));
        return new JsonObject { ["instructions"] = list };
    }

    /// <summary>
    /// A PvP fight submitted (battle/submit): the opponent's ships lost leave its stacks and its beaten fleet's (a fleet
    /// left with no ship is gone: MapRoutes.Beaten), and the fight is an attack event (UsrAttackEvent) in both accounts'
    /// documents, the attacker's given with the answer; nothing is taken past the vault (the protected amounts are 0).
    /// The opponent's client is told on the websocket ("usrupdate") to fetch its updates. An opponent that lost it has
    /// its base on fire (status OnFire), and its client, told on the websocket ("accountupdate", which every client gets
    /// and only the owner can fetch), shows it.
    /// </summary>
    public static void Fought(State st, Account acc, Account opp, bool win, Dictionary<string, string> p, JsonArray instructions)
    {
        if (opp == null)
        {
            return;
        }
        JsonObject game = Game(acc), other = Game(opp);
        StageRoutes.Lose(other, p, "opp", new JsonObject());
        if (other["stageDict"]?[(string)game["pvpFleetType"]] is JsonObject beaten)
        {
            var ships = ((JsonArray)beaten["cfgShipList"]).Select(s => (string)s).ToList();
            var stack = (JsonArray)beaten["stack"];
            foreach (var (id, lost) in StageRoutes.Losses(p, "opp"))
            {
                int k = ships.IndexOf(id);
                if (k >= 0)
                    stack[k] = Math.Max(0, (int)Num(stack[k]) - lost);
            }
            if (stack.All(s => Num(s) == 0))
                MapRoutes.Beaten(opp, (string)game["pvpFleetType"]);
        }
        var ev = new JsonObject
        {
            ["id"] = "UsrAttackEvent_v1_" + DateTime.UtcNow.Ticks, ["attackTime"] = Now(), ["attackerWin"] = win, ["draw"] = false, ["underProtection"] = false,
            ["defenderFleetType"] = (string)game["pvpFleetType"], ["attackerPower"] = 0, ["defenderPower"] = 0, ["attackerScore"] = 0, ["defenderScore"] = 0, ["thingStack"] = new JsonObject(),
            ["attackerShipLost"] = new JsonObject(), ["attackerCrews"] = new JsonObject(), ["defenderShipLost"] = new JsonObject(), ["defenderCrews"] = new JsonObject(),
            ["attackerLost"] = new JsonArray(), ["defenderLost"] = new JsonArray(),
        };
        foreach (var (side, g) in new[] { ("attacker", game), ("defender", other) })
            foreach (var (field, from) in new[] { ("Id", "id"), ("Name", "name"), ("Icon", "icon"), ("AllianceId", "allianceId"), ("AllianceName", "alliance"), ("AllianceTag", "allianceTag"), ("Level", "level") })
                ev[side + field] = g[from]?.DeepClone();
        foreach (var field in new[] { "money", "resource1", "resource2", "resource3", "moneyProtected", "resource1Protected", "resource2Protected", "resource3Protected" })
            ev[field] = 0;
        foreach (var a in new[] { acc, opp })
            (a.Docs.TryGetValue(EventType, out var list) ? list : a.Docs[EventType] = new List<JsonObject>()).Add((JsonObject)ev.DeepClone());
        instructions.Add(new JsonObject { ["action"] = "u", [EventType] = ev });
        // the defender's client fetches its updates (accountupdate/update_only), which raise its mail badge
        foreach (var c in st.Sockets.Values.Where(c => c.Account == opp))
            _ = c.Send("usrupdate", "");
        if (win)
        {
            other["status"] = "OnFire";
            other["statusStartAt"] = Now();
            foreach (var c in st.Sockets.Values)
                _ = c.Send("accountupdate", opp.GameAccountId);
        }
    }

    /// <summary>Sets the account's PvP lock (and no current stage) on the stored document and gives it as a "u" instruction.</summary>
    public static JsonObject Lock(JsonObject game, string opponentId, string stageId, string fleetType) => Upsert(State.GameAccountType, game,
        new JsonObject { ["pvpOpponentId"] = opponentId, ["pvpUsrStageId"] = stageId, ["pvpFleetType"] = fleetType, ["currentStageId"] = "" });
}
