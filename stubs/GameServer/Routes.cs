// Stand-in for the game server: what its routes share in reading the accounts' and config documents and answering.
using System.Globalization;
using System.Text.Json.Nodes;

namespace GameServer;

static class Routes
{
    public const string TimeFormat = "yyyy-MM-ddTHH:mm:ssZ";

    public static JsonObject Game(Account acc) => acc.Docs[State.GameAccountType][0];

    public static string Now() => DateTime.UtcNow.ToString(TimeFormat);

    public static DateTime Time(JsonNode n) => DateTime.Parse((string)n, null, DateTimeStyles.AdjustToUniversal);

    public static double Num(JsonNode n, double otherwise = 0) => n == null ? otherwise : double.Parse(n.ToJsonString(), CultureInfo.InvariantCulture);

    public static double Num(Dictionary<string, string> p, string key) =>
        double.TryParse(p.GetValueOrDefault(key, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0;

    /// <summary>The config document of a type with that dataId, or null.</summary>
    public static JsonObject Config(State st, string type, string id) =>
        id == null ? null : st.Data.ConfigDocs(type).Select(e => e.doc).FirstOrDefault(d => (string)d["dataId"] == id);

    /// <summary>
    /// Keeps the account's vals.Cargo2Used, the elements it holds (what its element store, Cargo2, has in use), and
    /// gives its vals to answer with where the elements held change.
    /// </summary>
    public static JsonObject Cargo2Used(State st, JsonObject game)
    {
        var held = ((JsonObject)game["consumableDict"] ?? new JsonObject()).Where(kv => (string)Config(st, "Model.Item.CfgThing", kv.Key)?["thingType"] == "Element");
        game["vals"]["Cargo2Used"] = (long)held.Sum(kv => Num(kv.Value));
        return (JsonObject)game["vals"].DeepClone();
    }

    public static readonly string[] Resources = { "money", "resource1", "resource2", "resource3" };

    public static long Long(JsonNode n) => (long)Math.Round(Num(n));

    public static string Format(DateTime t) => t.ToString(TimeFormat);

    /// <summary>The thing's config level at index (its thingLevelIds), or null.</summary>
    public static JsonObject Level(State st, JsonObject cfgThing, int index)
    {
        var ids = cfgThing?["thingLevelIds"] as JsonArray;
        return ids != null && index >= 0 && index < ids.Count ? Config(st, "Model.Item.CfgThingLevel", (string)ids[index]) : null;
    }

    /// <summary>Gem price of a speed-up: ceil(min·(1−0.50633·atan(0.03·min+0.05))·5), nothing for no time.</summary>
    public static long SpeedUpGems(double minutes) =>
        minutes <= 0 ? 0 : (long)Math.Ceiling(minutes * (1 - 0.5063291077162285 * Math.Atan(minutes * 0.03 + 0.05)) * 5);

    public static JsonObject Error(string error) => new JsonObject { ["instructions"] = new JsonArray(), ["error"] = error };
}
