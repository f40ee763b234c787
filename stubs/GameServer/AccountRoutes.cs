// Stand-in for the game server's account settings: the push notification switches (account/notification) and the
// language (account/language).
using System.Text.Json.Nodes;
using static GameServer.Routes;

namespace GameServer;

/// <summary>
/// A push type switched off is listed in the game account's ignoreNotifications, switched on is taken out of it; the
/// language sent is the game account's language. The answer sets the field on the account. Null for a path it does not
/// serve.
/// </summary>
public static class AccountRoutes
{
    public static JsonObject Route(State st, Account acc, string path, Dictionary<string, string> p)
    {
        if (acc == null)
        {
            return null;
        }
        var game = Game(acc);
        string field;
        JsonNode value;
        switch (path)
        {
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
}
