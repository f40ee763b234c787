// Stand-in for the game server: the HTTP paths and the websocket the client's Connector talks to.
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using static GameServer.Routes;

namespace GameServer;

/// <summary>
/// Builds and starts the stand-in. Every request is printed; every path gets a JSON object with
/// an "instructions" array (an "error" string when it fails), so the client's reply handling runs.
/// </summary>
public static class Server
{
    public const string DefaultUrl = "http://127.0.0.1:5080";
    public const string SoftwareVersion = "2.1.7";
    const string SocketPrefix = "iris-websocket-message";

    /// <summary>The app, not yet started. Address from --urls / ASPNETCORE_URLS, else DefaultUrl.</summary>
    public static WebApplication Create(string[] args, string dataDir = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ContentRootPath = AppContext.BaseDirectory,
        });
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
        {
            builder.WebHost.UseUrls(DefaultUrl);
        }
        builder.Logging.SetMinimumLevel(LogLevel.Warning);

        var state = new State(new GameData(dataDir ?? Path.Combine(AppContext.BaseDirectory, "data")));
        builder.Services.AddSingleton(state);

        var app = builder.Build();
        app.UseWebSockets();
        app.Map("/socket", ctx => Socket(ctx, state));
        app.Map("/{**path}", ctx => Handle(ctx, state));
        return app;
    }

    /// <summary>Starts a stand-in on a free loopback port (for tests). RootUrl gives its address.</summary>
    public static async Task<WebApplication> StartAsync(string dataDir = null)
    {
        var app = Create(new[] { "--urls", "http://127.0.0.1:0" }, dataDir);
        await app.StartAsync();
        return app;
    }

    /// <summary>The root URL the client's staging.txt should hold, e.g. "http://127.0.0.1:5080".</summary>
    public static string RootUrl(WebApplication app) => app.Urls.First().TrimEnd('/');

    /// <summary>The accounts registered so far, with their documents.</summary>
    public static State StateOf(WebApplication app) => app.Services.GetRequiredService<State>();

    static async Task Handle(HttpContext ctx, State st)
    {
        string path = (ctx.Request.Path.Value ?? "/").Trim('/');
        var p = await ReadParams(ctx.Request);
        string line = string.Format("{0} /{1} {2}", ctx.Request.Method, path,
            string.Join("&", p.Select(kv => kv.Key + "=" + kv.Value)));
        Console.WriteLine(line);
        st.Requests.Enqueue((st.BySession(ctx.Request.Cookies["session"])?.Name, line));

        JsonObject reply;
        try
        {
            reply = Route(ctx, st, path, p);
        }
        catch (Exception e)
        {
            reply = Error("Server error: " + e.Message);
        }
        if (reply["instructions"] == null)
        {
            reply["instructions"] = new JsonArray();
        }
        if (reply["error"] != null)
        {
            Console.WriteLine("  -> error: {0}", reply["error"]);
        }
        ctx.Response.ContentType = "application/json";
        await ctx.Response.WriteAsync(reply.ToJsonString());
    }

    static async Task<Dictionary<string, string>> ReadParams(HttpRequest req)
    {
        var p = new Dictionary<string, string>();
        foreach (var kv in req.Query)
        {
            p[kv.Key] = kv.Value.ToString();
        }
        if (req.HasFormContentType)
        {
            var form = await req.ReadFormAsync();
            foreach (var kv in form)
            {
                p[kv.Key] = kv.Value.ToString();
            }
        }
        return p;
    }

    static JsonObject Route(HttpContext ctx, State st, string path, Dictionary<string, string> p)
    {
        string[] seg = path.Split('/');
        switch (path)
        {
            case "":
                return MasterInfo(ctx.Request, st);
            case "ver":
                return Extras(new JsonObject { ["ver"] = st.Version });
            case "account":
                return Register(st, p);
            case "session":
            case "session/relogin":
                return Login(ctx, st, p);
        }
        if (path == ctx.Request.Host.Host)
        {
            // The status host, asked for this host's status: when maintenance ends.
            return new JsonObject { ["uptime"] = st.UpTime };
        }
        if (seg[0] == "dynamic" && seg.Length >= 3)
        {
            if (seg[2] == "by_ver" || seg[2] == "by_updated_at")
            {
                return Instructions(st.Data.ConfigDocs(seg[1]));
            }
            if (seg[2] == "by_record_id" && seg.Length >= 4 && seg[1] == State.GameAccountType)
            {
                var ids = seg[3].Split(',');
                return Instructions(st.Accounts.Values.Where(a => ids.Contains(a.GameAccountId) && a.Docs.ContainsKey(seg[1]))
                    .SelectMany(a => a.Docs[seg[1]].Select(d => (seg[1], d))));
            }
        }
        string session = ctx.Request.Cookies["session"];
        var acc = st.BySession(session);
        if (!string.IsNullOrEmpty(session) && acc == null)
        {
            // A session no current login holds (another device's login took it over) is refused.
            return Error("Session expired.");
        }
        if (seg[0] == "usrdoc" && seg.Length == 3)
        {
            // The game account fetched after finished work has its quests counted again, as the login's has.
            if (acc != null && seg[1] == State.GameAccountType) ProgressRoutes.Recount(acc);
            var docs = acc != null && acc.Docs.TryGetValue(seg[1], out var list) ? list : new List<JsonObject>();
            var found = docs.Where(d => (string)d["id"] == seg[2]).Select(d => (seg[1], d)).ToList();
            // A spy report shows its fleet's owner: the owner's summary comes with it, as it does with the spy's answer.
            if (seg[1] == "Model.Game.UsrSpyInfo")
                found.AddRange(found.SelectMany(f => ((JsonObject)f.d["usrStages"]).Select(kv => st.Accounts.Values.FirstOrDefault(a => a.GameAccountId == (string)kv.Value["usrGameAccountId"])))
                    .Where(a => a != null).Select(a => (InfoType, SocialRoutes.Info(a))).ToList());
            return Instructions(found);
        }
        if (seg[0] == "iap" && path.Contains("verify", StringComparison.OrdinalIgnoreCase))
        {
            // The billing stand-in: no purchase is ever paid.
            return Error("Purchase not paid.");
        }
        if (seg[0] == "atlas" || seg[0] == "submap")
        {
            var map = MapRoutes.Route(st, acc, path, p);
            if (map != null)
            {
                return map;
            }
        }
        var social = SocialRoutes.Route(st, acc, path, p);
        if (social != null)
        {
            return social;
        }
        var progress = ProgressRoutes.Route(st, acc, path, p);
        if (progress != null)
        {
            return progress;
        }
        var farm = FarmRoutes.Route(st, acc, path, p);
        if (farm != null)
        {
            return farm;
        }
        var shop = ShopRoutes.Route(st, acc, path, p);
        if (shop != null)
        {
            return shop;
        }
        var sync = SyncRoutes.Route(st, acc, path, p);
        if (sync != null)
        {
            return sync;
        }
        var stage = StageRoutes.Route(st, acc, path, p);
        if (stage != null)
        {
            return stage;
        }
        var account = AccountRoutes.Route(st, acc, path, p);
        if (account != null)
        {
            return account;
        }
        var pvp = PvpRoutes.Route(st, acc, path, p);
        if (pvp != null)
        {
            return pvp;
        }
        var ship = ShipRoutes.Route(st, acc, path, p);
        if (ship != null)
        {
            return ship;
        }
        return new JsonObject();
    }

    /// <summary>extras by index: 0 ver, 1 main url, 2 socket url, 3 time, 6 status, 7 notice url.</summary>
    static JsonObject MasterInfo(HttpRequest req, State st)
    {
        string host = req.Host.Value;
        return Extras(
            new JsonObject { ["ver"] = st.Version },
            new JsonObject { ["main url"] = "http://" + host + "/" },
            new JsonObject { ["socket url"] = "ws://" + host + "/" },
            new JsonObject { ["time"] = Now() },
            new JsonObject(),
            new JsonObject(),
            new JsonObject { ["status"] = st.Status },
            new JsonObject { ["notice url"] = "" });
    }

    static JsonObject Register(State st, Dictionary<string, string> p)
    {
        string name = p.GetValueOrDefault("name", "").Trim();
        if (name == "")
        {
            return Error("Name must not be empty.");
        }
        var acc = st.Register(name, p);
        Console.WriteLine("  -> account {0} ({1}), game account {2}", acc.Uid, acc.Name, acc.GameAccountId);
        return Extras(new JsonObject { ["uid"] = acc.Uid }, new JsonObject { ["name"] = acc.Name });
    }

    static JsonObject Login(HttpContext ctx, State st, Dictionary<string, string> p)
    {
        var acc = st.Login(p.GetValueOrDefault("id", ""), p.GetValueOrDefault("pw", ""));
        if (acc == null)
        {
            return Error("Wrong account or password.");
        }
        Console.WriteLine("  -> {0} logged in, session {1}", acc.Name, acc.Session);
        // One Set-Cookie only, "session=<token>" first: the client keeps the first segment naming
        // "session", and the token holds no '='.
        ctx.Response.Headers.Append("Set-Cookie", "session=" + acc.Session + "; Path=/");
        ProgressRoutes.Recount(acc);
        // The account's alliance and its members' summaries come too: a member's alliance is kept with its leader.
        return Instructions(acc.AllDocs().Concat(SocialRoutes.AllianceDocs(st, acc)));
    }

    static JsonObject Extras(params JsonObject[] extras)
    {
        return new JsonObject { ["instructions"] = new JsonArray(), ["extras"] = new JsonArray(extras) };
    }

    static async Task Socket(HttpContext ctx, State st)
    {
        if (!ctx.WebSockets.IsWebSocketRequest)
        {
            ctx.Response.StatusCode = 400;
            return;
        }
        using var ws = await ctx.WebSockets.AcceptWebSocketAsync();
        var acc = st.BySession(ctx.Request.Cookies["session"]);
        var conn = new Connection(Guid.NewGuid().ToString("N"), ws) { Account = acc };
        st.Sockets[conn.Id] = conn;
        Console.WriteLine("WS /socket open {0} account={1}", conn.Id, acc?.Name ?? "-");
        // The account's older sockets are told, each with its own id, that it logged in again elsewhere.
        if (acc != null)
            foreach (var old in st.Sockets.Values.Where(c => c != conn && c.Account == acc))
                _ = old.Send("duplicate connection", old.Id);
        try
        {
            // A pause first: websocket-sharp on .NET stops taking messages for good when one arrives while its
            // OnOpen runs (it hands that one on through BeginInvoke, which .NET lacks).
            await Task.Delay(500);
            await conn.Send("connection ID", conn.Id);
            var buffer = new byte[8192];
            var text = new StringBuilder();
            while (ws.State == WebSocketState.Open)
            {
                var r = await ws.ReceiveAsync(buffer, CancellationToken.None);
                if (r.MessageType == WebSocketMessageType.Close)
                {
                    break;
                }
                text.Append(Encoding.UTF8.GetString(buffer, 0, r.Count));
                if (r.EndOfMessage)
                {
                    await OnSocketMessage(st, conn, text.ToString());
                    text.Clear();
                }
            }
            if (ws.State == WebSocketState.CloseReceived)
            {
                await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
            }
        }
        catch (WebSocketException)
        {
        }
        finally
        {
            st.Sockets.TryRemove(conn.Id, out _);
            Console.WriteLine("WS /socket closed {0}", conn.Id);
        }
    }

    /// <summary>Frames are "prefix:method;x;message".</summary>
    static async Task OnSocketMessage(State st, Connection conn, string frame)
    {
        Console.WriteLine("WS {0} {1}", conn.Id, frame);
        int colon = frame.IndexOf(':');
        int semi1 = frame.IndexOf(';');
        if (colon <= 0 || semi1 <= colon + 1)
        {
            return;
        }
        int semi2 = frame.IndexOf(';', semi1 + 1);
        string method = frame.Substring(colon + 1, semi1 - colon - 1);
        string message = semi2 < 0 ? "" : frame.Substring(semi2 + 1);

        if (method == "chat_msg")
        {
            var chat = JsonNode.Parse(message) as JsonObject;
            if (chat == null)
            {
                return;
            }
            // Nanoseconds since the epoch, the unit the client reads.
            chat["timestamp"] = (DateTime.UtcNow - DateTime.UnixEpoch).Ticks * 100;
            // The stored message's id, which the client keys its chat lists by.
            chat["id"] = Guid.NewGuid().ToString("N");
            string json = chat.ToJsonString();
            lock (st.Chats)
            {
                st.Chats.Add(chat);
            }
            // An alliance's line reaches its members only.
            string target = (string)chat["targetId"] ?? "";
            foreach (var c in st.Sockets.Values.Where(c => !target.StartsWith("alliance_")
                || (c.Account != null && "alliance_" + (string)Routes.Game(c.Account)["allianceId"] == target)))
            {
                await c.Send("chat_msg", json);
            }
        }
        else if (method == "chat_get")
        {
            // "<channel>;<lastTimestamp>": the channel's messages after that time.
            string[] parts = message.Split(';');
            long.TryParse(parts.Length > 1 ? parts[1] : "0", out long after);
            List<JsonObject> found;
            lock (st.Chats)
            {
                found = st.Chats.Where(c => (string)c["targetId"] == parts[0] && (long)c["timestamp"] > after).ToList();
            }
            foreach (var c in found)
            {
                await conn.Send("chat_msg", c.ToJsonString());
            }
        }
    }

    public sealed class Connection
    {
        readonly SemaphoreSlim sending = new SemaphoreSlim(1, 1);
        public string Id { get; }
        public WebSocket Socket { get; }
        /// <summary>The account whose session opened the socket (null without one).</summary>
        public Account Account { get; init; }

        public Connection(string id, WebSocket socket)
        {
            Id = id;
            Socket = socket;
        }

        public async Task Send(string method, string message)
        {
            var bytes = Encoding.UTF8.GetBytes(SocketPrefix + ":" + method + ";0;" + message);
            await sending.WaitAsync();
            try
            {
                if (Socket.State == WebSocketState.Open)
                {
                    await Socket.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None);
                }
            }
            catch (WebSocketException)
            {
            }
            finally
            {
                sending.Release();
            }
        }
    }
}
