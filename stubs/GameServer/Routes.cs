// Stand-in for the game server: what its routes share in reading the accounts' and config documents and answering.
using System.Globalization;
using System.Text.Json.Nodes;

namespace GameServer;

static class Routes
{
    public const string TimeFormat = "yyyy-MM-ddTHH:mm:ssZ";
    public const string MailType = "Model.Game.UsrMail";
    public const string RewardType = "Model.Game.UsrRewardBundle";
    public const string InfoType = "Model.Multiplayer.UsrInfo";
    public const string AllianceType = "Model.Multiplayer.UsrAlliance";

    static int s_Mails;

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

    /// <summary>
    /// Sets the fields on the stored document and gives them as one "u" instruction, keyed by the document's id. A
    /// dictionary's entries (and a document entry's fields) are set into the stored ones, as the client merges them, so
    /// the instruction holds only what changed.
    /// </summary>
    public static JsonObject Upsert(string type, JsonObject doc, JsonObject fields)
    {
        var set = new JsonObject { ["id"] = (string)doc["id"] };
        foreach (var kv in fields)
        {
            if (kv.Value is JsonObject entries && doc[kv.Key] is JsonObject stored)
            {
                foreach (var e in entries)
                {
                    if (e.Value is JsonObject entry && stored[e.Key] is JsonObject old)
                    {
                        foreach (var f in entry) old[f.Key] = f.Value?.DeepClone();
                    }
                    else
                    {
                        stored[e.Key] = e.Value?.DeepClone();
                    }
                }
            }
            else
            {
                doc[kv.Key] = kv.Value?.DeepClone();
            }
            set[kv.Key] = kv.Value?.DeepClone();
        }
        return new JsonObject { ["action"] = "u", [type] = set };
    }

    /// <summary>
    /// Removes the entries named null in the fields from the stored document (an entry holding fields, with its id,
    /// has those removed in turn) and gives them as one "d" instruction, as the client's MFDataContext deletes them.
    /// </summary>
    public static JsonObject Delete(string type, JsonObject doc, JsonObject fields)
    {
        Remove(doc, fields);
        var set = (JsonObject)fields.DeepClone();
        set["id"] = (string)doc["id"];
        return new JsonObject { ["action"] = "d", [type] = set };
    }

    static void Remove(JsonObject stored, JsonObject fields)
    {
        foreach (var kv in fields)
        {
            if (kv.Value == null) stored.Remove(kv.Key);
            else if (kv.Value is JsonObject entries && stored[kv.Key] is JsonObject entry) Remove(entry, entries);
        }
    }

    /// <summary>The answer: these instructions in turn (null ones left out).</summary>
    public static JsonObject Answer(params JsonObject[] instructions) =>
        new JsonObject { ["instructions"] = new JsonArray(instructions.Where(i => i != null).ToArray()) };

    /// <summary>Sets the fields on the stored game account and answers with them (Upsert), then the other instructions.</summary>
    public static JsonObject Change(JsonObject game, JsonObject fields, params JsonObject[] more) =>
        Answer(more.Prepend(Upsert(State.GameAccountType, game, fields)).ToArray());

    /// <summary>One "u" (upsert) instruction a document, keyed by the document's type FullName.</summary>
    public static JsonObject Instructions(IEnumerable<(string type, JsonObject doc)> docs) =>
        Answer(docs.Select(d => new JsonObject { ["action"] = "u", [d.type] = d.doc.DeepClone() }).ToArray());

    /// <summary>The account's mail box (made when it has none).</summary>
    public static List<JsonObject> MailBox(Account acc)
    {
        lock (acc.Docs)
        {
            if (!acc.Docs.TryGetValue(MailType, out var list))
                acc.Docs[MailType] = list = new List<JsonObject>();
            return list;
        }
    }

    /// <summary>
    /// A mail of mailType, whole, put unread in the recipient's box and on its unread ids; kept for days. A player's
    /// mail (sender not null) is one more of the recipient's new mails, and the recipient's client is told over its
    /// socket ("sysmail") to count it; the system's (the Command's) is not.
    /// </summary>
    public static JsonObject Mail(State st, Account sender, Account recipient, string mailType, string subject, string body,
        string stringParam = "", string id = null, int days = 30)
    {
        var game = sender == null ? null : Game(sender);
        var mail = new JsonObject
        {
            ["id"] = id ?? "mail" + Interlocked.Increment(ref s_Mails),
            ["createdAt"] = Now(),
            ["updatedAt"] = Now(),
            ["senderGameAccountId"] = sender?.GameAccountId ?? "",
            ["recipientGameAccountId"] = recipient.GameAccountId,
            ["subject"] = subject,
            ["body"] = body,
            ["mailType"] = mailType,
            ["mailStatus"] = "Unread",
            ["sendTime"] = Now(),
            ["expiredTime"] = DateTime.UtcNow.AddDays(days).ToString(TimeFormat),
            ["senderInfo"] = sender == null ? new JsonObject { ["id"] = "system", ["name"] = "Command", ["icon"] = "icon1", ["level"] = 1 }
                : new JsonObject { ["id"] = sender.GameAccountId, ["name"] = (string)game["name"], ["icon"] = game["icon"]?.DeepClone(), ["level"] = game["level"]?.DeepClone() },
            ["stringParam"] = stringParam,
            ["integerParam"] = "",
            ["timeParam"] = Now(),
            ["cfgRewardBundleId"] = "",
            ["thingStack"] = new JsonObject(),
        };
        var box = MailBox(recipient);
        lock (box)
            box.Add(mail);
        var rg = Game(recipient);
        lock (rg)
        {
            if (rg["unreadMailIds"] is not JsonArray unread)
                rg["unreadMailIds"] = unread = new JsonArray();
            unread.Add((string)mail["id"]);
            if (sender != null)
                rg["newMails"] = (int)Num(rg["newMails"]) + 1;
        }
        if (sender != null)
            foreach (var c in st.Sockets.Values.Where(c => c.Account == recipient))
                _ = c.Send("sysmail", (string)mail["id"]);
        return mail;
    }
}
