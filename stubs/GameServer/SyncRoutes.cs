// Stand-in for the game server's answer to the client's background energy refresh (account/energy).
using System.Collections.Concurrent;
using System.Text.Json.Nodes;
using static GameServer.Routes;

namespace GameServer;

/// <summary>
/// Energy comes back one point each CfgGame.energyCdr seconds, up to the cap (200, plus 4 a level above level 1, plus
/// energyMaxInc). The answer sets energy and energyUpdatedAt (now) on the account; the part of a point under way is
/// kept here, so a client asking each minute loses none. Null for a path it does not serve.
/// </summary>
public static class SyncRoutes
{
    // Per game account, the time the next point is counted from.
    static readonly ConcurrentDictionary<string, DateTime> s_RegenFrom = new ConcurrentDictionary<string, DateTime>();

    public static JsonObject Route(State st, Account acc, string path, Dictionary<string, string> p)
    {
        if (acc == null || path != "account/energy")
        {
            return null;
        }
        var game = Game(acc);
        var now = DateTime.UtcNow;
        double cdr = Math.Max(1, Num(st.Data.FirstConfig("Model.Game.CfgGame")?["energyCdr"], 360));
        int level = (int)Num(game["level"], 1), energy = (int)Num(game["energy"], 0);
        int cap = 200 + (level > 1 ? level * 4 : 0) + (int)Num(game["energyMaxInc"], 0);
        var from = s_RegenFrom.GetOrAdd(acc.GameAccountId,
            _ => Time(game["energyUpdatedAt"]));
        if (energy >= cap)
        {
            from = now;
        }
        else
        {
            int gained = (int)((now - from).TotalSeconds / cdr);
            energy = Math.Min(cap, energy + gained);
            from = energy >= cap ? now : from.AddSeconds(gained * cdr);
        }
        s_RegenFrom[acc.GameAccountId] = from;
        return Change(game, new JsonObject { ["energy"] = energy, ["energyUpdatedAt"] = now.ToString(TimeFormat) });
    }
}
