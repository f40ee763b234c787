// Stand-in for the game server's storage: the data folder's documents and the accounts, in memory.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

namespace GameServer;

/// <summary>
/// The data folder: config/&lt;Type.FullName&gt;.json (an array of config documents) and
/// account/&lt;Type.FullName&gt;.json (a new account's user documents, an object or an array, with
/// the tokens {uid} {gaId} {playerId} {name} {serverId} {udid} {language} {fbid} {glid} {gcid}
/// {now} {nextDay}).
/// </summary>
public sealed class GameData
{
    public const string ConfigDataVersionType = "Model.ConfigDataVersion";

    readonly Dictionary<string, JsonArray> configs = new Dictionary<string, JsonArray>();
    readonly Dictionary<string, DateTime> stamps = new Dictionary<string, DateTime>();
    readonly List<(string type, JsonNode template)> accountTemplates = new List<(string, JsonNode)>();

    public GameData(string dir)
    {
        foreach (var file in Files(Path.Combine(dir, "config")))
        {
            string type = Path.GetFileNameWithoutExtension(file);
            var docs = (JsonArray)JsonNode.Parse(File.ReadAllText(file));
            foreach (var doc in docs.OfType<JsonObject>())
            {
                // Config documents are keyed by dataId; id is sent too.
                if (doc["id"] == null && doc["dataId"] != null)
                {
                    doc["id"] = (string)doc["dataId"];
                }
            }
            configs[type] = docs;
            var t = File.GetLastWriteTimeUtc(file);
            stamps[type] = new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second, DateTimeKind.Utc);
        }
        foreach (var file in Files(Path.Combine(dir, "account")))
        {
            accountTemplates.Add((Path.GetFileNameWithoutExtension(file), JsonNode.Parse(File.ReadAllText(file))));
        }
    }

    static IEnumerable<string> Files(string dir)
    {
        return Directory.Exists(dir) ? Directory.GetFiles(dir, "*.json").OrderBy(f => f, StringComparer.Ordinal) : Enumerable.Empty<string>();
    }

    public IEnumerable<string> ConfigTypes => configs.Keys;

    /// <summary>The documents of one config type; ConfigDataVersion lists each type's file time.</summary>
    public IEnumerable<(string type, JsonObject doc)> ConfigDocs(string type)
    {
        if (type == ConfigDataVersionType)
        {
            var ts = new JsonObject();
            foreach (var kv in stamps)
            {
                ts[kv.Key] = kv.Value.ToString(Routes.TimeFormat);
            }
            return new[] { (type, new JsonObject { ["id"] = "1", ["ver"] = 1, ["timeStamps"] = ts }) };
        }
        return configs.TryGetValue(type, out var docs)
            ? docs.OfType<JsonObject>().Select(d => (type, d)).ToList()
            : new List<(string, JsonObject)>();
    }

    public JsonObject FirstConfig(string type)
    {
        return configs.TryGetValue(type, out var docs) ? docs.OfType<JsonObject>().FirstOrDefault() : null;
    }

    /// <summary>A new account's user documents, the tokens replaced.</summary>
    public Dictionary<string, List<JsonObject>> NewAccountDocs(IReadOnlyDictionary<string, string> tokens)
    {
        var result = new Dictionary<string, List<JsonObject>>();
        foreach (var (type, template) in accountTemplates)
        {
            var node = Fill(template, tokens);
            result[type] = node is JsonArray a ? a.OfType<JsonObject>().ToList() : new List<JsonObject> { (JsonObject)node };
        }
        return result;
    }

    static string Fill(string s, IReadOnlyDictionary<string, string> tokens)
    {
        foreach (var kv in tokens)
        {
            s = s.Replace("{" + kv.Key + "}", kv.Value);
        }
        return s;
    }

    static JsonNode Fill(JsonNode node, IReadOnlyDictionary<string, string> tokens)
    {
        switch (node)
        {
            case JsonObject o:
                var no = new JsonObject();
                foreach (var kv in o)
                {
                    no[Fill(kv.Key, tokens)] = kv.Value == null ? null : Fill(kv.Value, tokens);
                }
                return no;
            case JsonArray a:
                var na = new JsonArray();
                foreach (var item in a)
                {
                    na.Add(item == null ? null : Fill(item, tokens));
                }
                return na;
            default:
                var v = node.AsValue();
                return v.TryGetValue(out string s) ? JsonValue.Create(Fill(s, tokens)) : v.DeepClone();
        }
    }
}

/// <summary>One registered player: the login pair, the session and the user documents by type.</summary>
public sealed class Account
{
    public string Uid { get; init; }
    public string Password { get; init; }
    public string Name { get; init; }
    public string ServerId { get; init; }
    public string GameAccountId { get; init; }
    public string Session { get; set; }
    public Dictionary<string, List<JsonObject>> Docs { get; init; }

    /// <summary>UsrAccount first, then UsrGameAccount, then the other documents.</summary>
    public IEnumerable<(string type, JsonObject doc)> AllDocs()
    {
        return Docs.OrderBy(kv => kv.Key == State.AccountType ? 0 : kv.Key == State.GameAccountType ? 1 : 2)
            .ThenBy(kv => kv.Key, StringComparer.Ordinal)
            .SelectMany(kv => kv.Value.Select(d => (kv.Key, d)));
    }
}

/// <summary>The stand-in's memory: accounts, sessions, websocket connections and chat messages.</summary>
public sealed class State
{
    public const string AccountType = "Model.Selreza.UsrAccount";
    public const string GameAccountType = "Model.Game.UsrGameAccount";

    int playerCount;

    public GameData Data { get; }
    public ConcurrentDictionary<string, Account> Accounts { get; } = new ConcurrentDictionary<string, Account>();
    public ConcurrentDictionary<string, Server.Connection> Sockets { get; } = new ConcurrentDictionary<string, Server.Connection>();
    public List<JsonObject> Chats { get; } = new List<JsonObject>();
    /// <summary>Each request as printed (method, path and parameters), with the name of the account whose session sent it.</summary>
    public ConcurrentQueue<(string account, string line)> Requests { get; } = new ConcurrentQueue<(string, string)>();
    /// <summary>The version the master info and `ver` answer (a newer one than the client's makes it outdated).</summary>
    public string Version { get; set; } = Server.SoftwareVersion;
    /// <summary>The status the master info answers: "1" open, "0" under maintenance.</summary>
    public string Status { get; set; } = "1";
    /// <summary>When maintenance ends, as the status host answers it ("" not known).</summary>
    public string UpTime { get; set; } = "";
    /// <summary>When the stand-in started: the events' cycles count from it.</summary>
    public DateTime Started { get; } = DateTime.UtcNow;
    /// <summary>
    /// Changes to a new account's documents by the account's name, made when it registers: what only the game server
    /// brings about (resources spent elsewhere), set by a test for its own account.
    /// </summary>
    public ConcurrentDictionary<string, Action<Account>> OnRegister { get; } = new ConcurrentDictionary<string, Action<Account>>();

    public State(GameData data)
    {
        Data = data;
    }

    /// <summary>A new account on the asked server (the first listed when none is asked).</summary>
    public Account Register(string name, IReadOnlyDictionary<string, string> p)
    {
        string serverId = p.GetValueOrDefault("serverId", "");
        if (serverId == "")
        {
            serverId = (string)Data.FirstConfig("Model.Game.CfgServer")?["dataId"] ?? "1";
        }
        var tokens = new Dictionary<string, string>
        {
            ["uid"] = Guid.NewGuid().ToString("N"),
            ["gaId"] = Guid.NewGuid().ToString("N"),
            ["playerId"] = (100000 + Interlocked.Increment(ref playerCount)).ToString(),
            ["name"] = name,
            ["serverId"] = serverId,
            ["udid"] = p.GetValueOrDefault("udid", ""),
            ["language"] = p.GetValueOrDefault("language", "EN"),
            ["fbid"] = p.GetValueOrDefault("fbid", ""),
            ["glid"] = p.GetValueOrDefault("glid", ""),
            ["gcid"] = p.GetValueOrDefault("gcid", ""),
            ["now"] = DateTime.UtcNow.ToString(Routes.TimeFormat),
            ["nextDay"] = DateTime.UtcNow.AddDays(1).ToString(Routes.TimeFormat),
        };
        var acc = new Account
        {
            Uid = tokens["uid"],
            Password = tokens["udid"],
            Name = name,
            ServerId = serverId,
            GameAccountId = tokens["gaId"],
            Docs = Data.NewAccountDocs(tokens),
        };
        if (OnRegister.TryGetValue(name, out var change))
        {
            change(acc);
        }
        Accounts[acc.Uid] = acc;
        return acc;
    }

    /// <summary>The account for this id and password, with a new session token; null if none.</summary>
    public Account Login(string uid, string pw)
    {
        if (!Accounts.TryGetValue(uid, out var acc) || acc.Password != pw)
        {
            return null;
        }
        acc.Session = Guid.NewGuid().ToString("N");
        return acc;
    }

    public Account BySession(string session)
    {
        return string.IsNullOrEmpty(session) ? null : Accounts.Values.FirstOrDefault(a => a.Session == session);
    }
}
