// Stand-in for the game server's account settings: the push notification switches (account/notification) and the
// language (account/language); and the account's updates, its attack events (accountupdate/update_only, clean, shown,
// remove).
using System.Collections.Concurrent;
using System.Text.Json.Nodes;
using static GameServer.Routes;

namespace GameServer;

/// <summary>
/// A push type switched off is listed in the game account's ignoreNotifications, switched on is taken out of it; the
/// language sent is the game account's language. The answer sets the field on the account. The account's updates
/// (Model.Game.UsrUpdate, kept with its documents) are the attack events its client has not yet cleaned after being
/// told of them. Null for a path it does not serve.
/// </summary>
public static class AccountRoutes
{
    const string UpdateType = "Model.Game.UsrUpdate";
    const string EventType = "Model.Game.UsrAttackEvent";

    // Per game account, the attack events its client was told of and then cleaned.
    static readonly ConcurrentDictionary<string, HashSet<string>> s_Cleaned = new ConcurrentDictionary<string, HashSet<string>>();

    public static JsonObject Route(State st, Account acc, string path, Dictionary<string, string> p)
    {
        if (acc == null)
        {
            return null;
        }
        var game = Game(acc);
        string field;
        JsonNode value;
        var events = acc.Docs.GetValueOrDefault(EventType, new List<JsonObject>());
        var cleaned = s_Cleaned.GetOrAdd(acc.GameAccountId, _ => new HashSet<string>());
        switch (path)
        {
            case "accountupdate/update_only": return Updates(acc, events, cleaned);
            case "accountupdate/clean":
                // What the client was told of is done with.
                var update = Update(acc);
                lock (cleaned)
                {
                    cleaned.UnionWith(new[] { "attackEventIds", "defendEventIds" }.SelectMany(f => ((JsonArray)update[f]).Select(id => (string)id)));
                }
                return Answer(Upsert(UpdateType, update, new JsonObject
                {
                    ["updatedAt"] = Now(), ["attackEventIds"] = new JsonArray(), ["defendEventIds"] = new JsonArray(), ["currentBattles"] = new JsonArray(),
                }));
            case "accountupdate/shown":
                // The attack list (attack=1) or the defend list is shown: all its events.
                bool attack = p.GetValueOrDefault("attack", "") == "1";
                field = attack ? "shownAttackEvents" : "shownDefendEvents";
                value = Ids(events.Where(e => (string)e[attack ? "attackerId" : "defenderId"] == acc.GameAccountId));
                break;
            case "accountupdate/remove":
                var removed = events.FirstOrDefault(e => (string)e["id"] == p.GetValueOrDefault("usrAttackEventId", ""));
                if (removed == null)
                {
                    return Error("No such report.");
                }
                events.Remove(removed);
                return Answer(new JsonObject { ["action"] = "d", [EventType] = new JsonObject { ["id"] = (string)removed["id"] } });
            case "account/notification":
                string type = p.GetValueOrDefault("notificationType", "");
                var ignored = ((JsonArray)game["ignoreNotifications"] ?? new JsonArray()).Select(n => (string)n).Where(t => t != type).ToList();
                if (p.GetValueOrDefault("enable", "") == "0")
                {
                    ignored.Add(type);
                }
                field = "ignoreNotifications";
                value = new JsonArray(ignored.Select(t => (JsonNode)t).ToArray());
                break;
            case "account/language":
                field = "language";
                value = p.GetValueOrDefault("language", "");
                break;
            default:
                return null;
        }
        return Change(game, new JsonObject { [field] = value });
    }

    static JsonArray Ids(IEnumerable<JsonObject> docs) => new JsonArray(docs.Select(d => (JsonNode)(string)d["id"]).ToArray());

    /// <summary>The account's updates, made when it has none.</summary>
    static JsonObject Update(Account acc)
    {
        lock (acc.Docs)
        {
            if (!acc.Docs.TryGetValue(UpdateType, out var list))
            {
                acc.Docs[UpdateType] = list = new List<JsonObject>
                {
                    new JsonObject
                    {
                        ["id"] = acc.GameAccountId + "_update", ["createdAt"] = Now(), ["updatedAt"] = Now(),
                        ["usrGameAccountId"] = acc.GameAccountId, ["attackEventIds"] = new JsonArray(), ["defendEventIds"] = new JsonArray(),
                        ["currentBattles"] = new JsonArray(),
                    },
                };
            }
            return list[0];
        }
    }

    /// <summary>
    /// The account's attack events (the mail badge counts those not shown), then its updates: the events not cleaned, by
    /// side, and each defence's outcome (currentBattles: Victory when the attacker lost, else Defeat), which the client
    /// gives notice of.
    /// </summary>
    static JsonObject Updates(Account acc, List<JsonObject> events, HashSet<string> cleaned)
    {
        var update = Update(acc);
        List<JsonObject> since;
        lock (cleaned)
        {
            since = events.Where(e => !cleaned.Contains((string)e["id"])).ToList();
        }
        var defended = since.Where(e => (string)e["defenderId"] == acc.GameAccountId).ToList();
        update["attackEventIds"] = Ids(since.Where(e => (string)e["attackerId"] == acc.GameAccountId));
        update["defendEventIds"] = Ids(defended);
        update["currentBattles"] = new JsonArray(defended.Select(e => (JsonNode)new JsonObject
        {
            ["id"] = (string)e["id"], ["attackerId"] = (string)e["attackerId"], ["attackerName"] = (string)e["attackerName"],
            ["fleetUnderAttack"] = (string)e["defenderFleetType"], ["gameState"] = (bool?)e["attackerWin"] == true ? "Defeat" : "Victory",
            ["updatedAt"] = (string)e["attackTime"],
        }).ToArray());
        return Instructions(events.Select(e => (EventType, e)).Append((UpdateType, update)).ToList());
    }
}
