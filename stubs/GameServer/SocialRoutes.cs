// Stand-in for the game server's profile (account/name, account/icon), alliance (with help requests), rank, player info and event schedule requests.
using System.Text.Json.Nodes;
using static GameServer.Routes;

namespace GameServer;

/// <summary>
/// Renaming and the icon, alliances (create, join or ask to, another's info, members, settings, ranks and the search
/// by name, tag or language, join requests, mail to all, leave, disband), the player and planet rankings, other
/// players' info, and the server's event schedules made from CfgSchedule. An alliance is kept with its leader's
/// documents (Model.Multiplayer.UsrAlliance). Each answer is "u" instructions (an "error" when refused); null for a path
/// it does not serve.
/// </summary>
public static class SocialRoutes
{
    const string AllianceRankType = "Model.Multiplayer.AllianceRank";
    const string RankType = "Model.Multiplayer.UsrRank";
    const string ScheduleType = "Model.Atlas.UsrSchedule";

    public static JsonObject Route(State st, Account acc, string path, Dictionary<string, string> p)
    {
        string[] seg = path.Split('/');
        if (seg.Length == 4 && seg[0] == "dynamic" && seg[1] == ScheduleType && seg[2] == "by_server_id")
            return Schedules(st, seg[3]);
        if (acc == null)
            return null;
        switch (path)
        {
            case "account/name":
                string name = p.GetValueOrDefault("name", "").Trim();
                if (name == "") return Error("Name must not be empty.");
                return Rename(st, acc, name, p.GetValueOrDefault("cfgConsumableId", ""), p.GetValueOrDefault("buyNuse", "0") == "1");
            case "account/icon":
                return Change(Game(acc), new JsonObject { ["icon"] = p.GetValueOrDefault("icon", "") });
            case "alliance": return Create(st, acc, p);
            case "alliance/join": return Join(st, acc, p.GetValueOrDefault("allianceId", ""));
            case "alliance/alliance_rank_by_might": return AllianceRanks(st, acc.ServerId);
            case "alliance/publicmessage": return Set(st, acc, new JsonObject { ["publicMessage"] = p.GetValueOrDefault("publicmessage", "") });
            case "alliance/internalmessage": return Set(st, acc, new JsonObject { ["internalMessage"] = p.GetValueOrDefault("internalmessage", "") });
            case "alliance/name": return Set(st, acc, new JsonObject { ["name"] = p.GetValueOrDefault("name", "") });
            case "alliance/tag": return Set(st, acc, new JsonObject { ["tag"] = p.GetValueOrDefault("tag", "") });
            case "alliance/language": return Set(st, acc, new JsonObject { ["language"] = p.GetValueOrDefault("language", "") });
            case "alliance/recruit": return Set(st, acc, new JsonObject { ["autoApprove"] = p.GetValueOrDefault("autoapprove", "") == "1" });
            case "alliance/logo":
                return Set(st, acc, new JsonObject { ["logoCrest"] = p.GetValueOrDefault("logoCrest", ""), ["logoBase"] = p.GetValueOrDefault("logoBase", "") });
            case "alliance/promote":
            case "alliance/demote":
            case "alliance/promote_leader":
            case "alliance/kickout":
                return Manage(st, acc, seg[1], p.GetValueOrDefault("memberId", ""));
            case "alliance/leave": return Leave(st, acc);
            case "alliance/disband": return Disband(st, acc);
            case "alliance/accept":
            case "alliance/reject":
                return AnswerRequest(st, acc, p.GetValueOrDefault("mailId", ""), seg[1] == "accept");
            case "alliance/getapplication": return Applications(st, acc);
            case "alliance/mailall": return MailAll(st, acc, p);
            case "alliance/request_help": return RequestHelp(st, acc, p.GetValueOrDefault("positionId", ""), p.GetValueOrDefault("cfgThingId", ""));
            case "alliance/members_need_help": return MembersNeedHelp(st, acc);
            case "alliance/help_a_member":
                return Help(st, acc, $"{p.GetValueOrDefault("receiverId", "")}.{p.GetValueOrDefault("positionId", "")}.{p.GetValueOrDefault("cfgThingId", "")}.{p.GetValueOrDefault("level", "")}");
            case "alliance/help_all": return Help(st, acc, null);
            case "rank/ServerMight": return PlayerRanks(st, acc.ServerId, "ServerMight", "", 0);
        }
        if (seg.Length == 3 && seg[0] == "alliance" && seg[1] == "members")
        {
            var (_, alliance) = FindAlliance(st, seg[2]);
            if (alliance == null) return Error("No such alliance.");
            var ids = Strings(alliance["memberList"]);
            return Instructions(st.Accounts.Values.Where(a => ids.Contains(a.GameAccountId)).Select(a => (InfoType, Info(a))));
        }
        if (seg.Length == 3 && seg[0] == "alliance" && seg[1] == "get")
        {
            var (leader, alliance) = FindAlliance(st, seg[2]);
            if (alliance == null) return Error("No such alliance.");
            return Instructions(new[] { (AllianceType, alliance), (InfoType, Info(leader)) });
        }
        if (seg[0] == "alliance" && (seg.Length == 3 && seg[1] is "alliance_rank_by_name" or "alliance_rank_by_lang" || seg.Length == 4 && seg[1] == "alliance_rank_by_name_lang"))
        {
            // A name or tag prefix, a language (DefaultLang's name), or both.
            string prefix = seg[1] == "alliance_rank_by_lang" ? "" : seg[2], lang = seg[1] == "alliance_rank_by_name" ? null : seg[^1];
            var ranks = AllianceRanks(st, acc.ServerId);
            var list = (JsonArray)ranks["instructions"];
            foreach (var i in list.ToList())
                if (!new[] { "name", "tag" }.Any(f => ((string)i[AllianceRankType][f]).StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    || (lang != null && (string)i[AllianceRankType]["language"] != lang))
                    list.Remove(i);
            return ranks;
        }
        if (seg.Length == 3 && seg[0] == "friend" && seg[1] == "user_info")
        {
            var ids = seg[2].Split(',');
            return Instructions(st.Accounts.Values.Where(a => ids.Contains(a.GameAccountId)).Select(a => (InfoType, Info(a))));
        }
        if (seg.Length == 3 && seg[0] == "rank" && seg[1] == "get")
            return PlayerRanks(st, acc.ServerId, "PlanetAll", seg[2], 0);
        return null;
    }

    static List<string> Strings(JsonNode n) => n is JsonArray a ? a.Select(e => (string)e).ToList() : new List<string>();

    static int Might(Account a) => (int?)(Game(a)["vals"]?["Might"]) ?? 0;

    /// <summary>A player's public summary (UsrInfo), keyed by the game account's id.</summary>
    public static JsonObject Info(Account a)
    {
        var ga = Game(a);
        return new JsonObject
        {
            ["id"] = a.GameAccountId, ["usrGameAccountId"] = a.GameAccountId, ["playerId"] = (string)ga["playerId"],
            ["name"] = (string)ga["name"], ["icon"] = (string)ga["icon"], ["allianceId"] = (string)ga["allianceId"],
            ["alliance"] = (string)ga["alliance"], ["allianceTag"] = (string)ga["allianceTag"], ["might"] = Might(a),
            ["level"] = (int)Num(ga["level"]), ["activeAt"] = (string)ga["activeAt"], ["vals"] = ga["vals"]?.DeepClone() ?? new JsonObject(),
        };
    }

    static (Account leader, JsonObject alliance) FindAlliance(State st, string id)
    {
        foreach (var a in st.Accounts.Values)
            if (a.Docs.TryGetValue(AllianceType, out var list))
                foreach (var doc in list)
                    if ((string)doc["id"] == id)
                    {
                        doc["might"] = AllianceMight(st, Strings(doc["memberList"]));
                        return (a, doc);
                    }
        return (null, null);
    }

    static IEnumerable<JsonObject> Alliances(State st, string serverId)
    {
        return st.Accounts.Values.Where(a => a.Docs.ContainsKey(AllianceType)).SelectMany(a => a.Docs[AllianceType])
            .Where(d => (string)d["serverId"] == serverId);
    }

    /// <summary>An alliance's might is its members' might added up (kept so each time the alliance is found).</summary>
    static long AllianceMight(State st, List<string> ids) => st.Accounts.Values.Where(a => ids.Contains(a.GameAccountId)).Sum(a => (long)Might(a));

    /// <summary>Creates an alliance led by the player, who must be in none; name 3 to 15 characters.</summary>
    static JsonObject Create(State st, Account acc, Dictionary<string, string> p)
    {
        var ga = Game(acc);
        string name = p.GetValueOrDefault("name", "").Trim();
        if ((string)ga["allianceId"] != "") return Error("You are already in an alliance.");
        if (name.Length < 3 || name.Length > 15) return Error("An alliance's name must be 3 to 15 characters only");
        string id = Guid.NewGuid().ToString("N");
        var alliance = new JsonObject
        {
            ["id"] = id, ["createdAt"] = Now(), ["updatedAt"] = Now(), ["name"] = name, ["tag"] = p.GetValueOrDefault("tag", ""),
            ["logoCrest"] = p.GetValueOrDefault("logoCrest", "01"), ["logoBase"] = p.GetValueOrDefault("logoBase", "01"),
            ["leader"] = acc.GameAccountId, ["officerList"] = new JsonArray(), ["memberList"] = new JsonArray(acc.GameAccountId),
            ["buffList"] = new JsonArray(), ["might"] = Might(acc), ["publicMessage"] = "", ["internalMessage"] = "",
            ["gemCount"] = 0, ["money"] = 0, ["resource1"] = 0, ["resource2"] = 0, ["resource3"] = 0, ["alliancePoints"] = 0,
            ["open"] = true, ["language"] = p.GetValueOrDefault("language", "EN"), ["autoApprove"] = true,
            ["serverId"] = acc.ServerId, ["joinRequests"] = new JsonArray(), ["planetVals"] = new JsonObject(), ["exp"] = 0,
            ["level"] = 1, ["usrEntityIds"] = new JsonArray(), ["buildingHelps"] = new JsonObject(),
            ["researchHelps"] = new JsonObject(), ["reputations"] = new JsonObject(),
        };
        acc.Docs[AllianceType] = new List<JsonObject> { alliance };
        return Answer(new JsonObject { ["action"] = "u", [AllianceType] = alliance.DeepClone() },
            Upsert(State.GameAccountType, ga, Joined(id, name, (string)alliance["tag"])), new JsonObject { ["action"] = "u", [InfoType] = Info(acc) });
    }

    /// <summary>Joins an alliance that approves on its own, while it has room (CfgGame allianceCount).</summary>
    static JsonObject Join(State st, Account acc, string allianceId)
    {
        var ga = Game(acc);
        var (_, alliance) = FindAlliance(st, allianceId);
        if (alliance == null) return Error("No such alliance.");
        if ((string)ga["allianceId"] != "") return Error("You are already in an alliance.");
        var members = Strings(alliance["memberList"]);
        if (members.Count >= (int)st.Data.FirstConfig("Model.Game.CfgGame")["allianceCount"]) return Error("The alliance is full.");
        if ((bool?)alliance["autoApprove"] != true)
        {
            // A join request: on the alliance's list, and a mail in its leader's box.
            ((JsonArray)alliance["joinRequests"]).Add(acc.GameAccountId);
            var (leader, _) = FindAlliance(st, allianceId);
            Mail(st, acc, leader, "RequestToJoinAlliance", "Request to join", (string)ga["name"], allianceId);
            return new JsonObject();
        }
        members.Add(acc.GameAccountId);
        var answer = Answer(Upsert(AllianceType, alliance, new JsonObject { ["memberList"] = Array(members), ["might"] = AllianceMight(st, members) }),
            Upsert(State.GameAccountType, ga, Joined(allianceId, (string)alliance["name"], (string)alliance["tag"])));
        var list = (JsonArray)answer["instructions"];
        list.Insert(0, new JsonObject { ["action"] = "u", [AllianceType] = alliance.DeepClone() });
        // The members' summaries, so the member's panel shows the leader's name.
        foreach (var (type, doc) in AllianceDocs(st, acc).Skip(1))
            list.Add(new JsonObject { ["action"] = "u", [type] = doc });
        return answer;
    }

    /// <summary>
    /// Puts the player's upgrade under way (a building at positionId, or a tech when positionId is empty) on the
    /// alliance's help list, keyed by its hash "account.position.thing.level" (the level it goes to), and the hash on
    /// the player's helpHashes; once per upgrade.
    /// </summary>
    static JsonObject RequestHelp(State st, Account acc, string positionId, string cfgThingId)
    {
        var ga = Game(acc);
        var (_, alliance) = FindAlliance(st, (string)ga["allianceId"] ?? "");
        if (alliance == null) return Error("You are not in an alliance.");
        var thing = positionId != "" ? ga["buildingDict"]?[positionId] : ga["thingDict"]?[cfgThingId];
        if (thing == null) return Error("Nothing under way to help with.");
        int level = (int)thing["level"] + 1;
        string hash = $"{acc.GameAccountId}.{positionId}.{cfgThingId}.{level}";
        var hashes = ga["helpHashes"] as JsonArray ?? new JsonArray();
        if (Strings(hashes).Contains(hash)) return Error("You have already asked for help.");
        string field = positionId != "" ? "buildingHelps" : "researchHelps";
        var helps = (JsonObject)(alliance[field]?.DeepClone() ?? new JsonObject());
        helps[hash] = new JsonObject
        {
            ["usrGameAccountId"] = acc.GameAccountId, ["positionId"] = positionId, ["cfgThingId"] = cfgThingId, ["level"] = level,
            ["createdAt"] = Now(), ["helpMax"] = 5, ["helpReceived"] = 0, ["helpedAccIds"] = new JsonArray(),
        };
        var newHashes = (JsonArray)hashes.DeepClone();
        newHashes.Add(hash);
        return Answer(Upsert(AllianceType, alliance, new JsonObject { [field] = helps }),
            Upsert(State.GameAccountType, ga, new JsonObject { ["helpHashes"] = newHashes }));
    }

    /// <summary>
    /// Helps the request keyed hash, or with hash null every request of the alliance the player may help: not the
    /// player's own, not helped by the player yet, not full. Each help is counted on the request and on the player's
    /// helpSent, and takes CfgGame memberHelpTimeinSecond off the asker's upgrade (its statusStartAt moves back).
    /// </summary>
    static JsonObject Help(State st, Account acc, string hash)
    {
        var ga = Game(acc);
        var (_, alliance) = FindAlliance(st, (string)ga["allianceId"] ?? "");
        if (alliance == null) return Error("You are not in an alliance.");
        int seconds = (int)st.Data.FirstConfig("Model.Game.CfgGame")["memberHelpTimeinSecond"];
        var fields = new JsonObject();
        int sent = 0;
        foreach (string field in new[] { "buildingHelps", "researchHelps" })
        {
            var helps = (JsonObject)(alliance[field]?.DeepClone() ?? new JsonObject());
            foreach (var (key, help) in helps.ToList())
            {
                if ((hash != null && key != hash) || (string)help["usrGameAccountId"] == acc.GameAccountId
                    || Strings(help["helpedAccIds"]).Contains(acc.GameAccountId) || (int)help["helpReceived"] >= (int)help["helpMax"])
                    continue;
                help["helpReceived"] = (int)help["helpReceived"] + 1;
                ((JsonArray)help["helpedAccIds"]).Add(acc.GameAccountId);
                var asker = st.Accounts.Values.FirstOrDefault(a => a.GameAccountId == (string)help["usrGameAccountId"]);
                var thing = asker == null ? null : (string)help["positionId"] != ""
                    ? Game(asker)["buildingDict"]?[(string)help["positionId"]] : Game(asker)["thingDict"]?[(string)help["cfgThingId"]];
                if (thing != null && (string)thing["status"] == "Upgrading")
                    thing["statusStartAt"] = Time(thing["statusStartAt"]).AddSeconds(-seconds).ToString(TimeFormat);
                fields[field] = helps;
                sent++;
            }
        }
        if (sent == 0) return Error(hash == null ? "No one needs your help." : "You cannot help with this.");
        var helpSent = new JsonObject { ["helpSent"] = (int)Num(ga["helpSent"]) + sent };
        return Answer(Upsert(AllianceType, alliance, fields), Upsert(State.GameAccountType, ga, helpSent));
    }

    /// <summary>The player's alliance with its help lists, and the public summaries of those who asked.</summary>
    static JsonObject MembersNeedHelp(State st, Account acc)
    {
        var (_, alliance) = FindAlliance(st, (string)Game(acc)["allianceId"] ?? "");
        if (alliance == null) return Error("You are not in an alliance.");
        var askers = new[] { "buildingHelps", "researchHelps" }.SelectMany(f => (alliance[f] as JsonObject ?? new JsonObject())
            .Select(kv => (string)kv.Value["usrGameAccountId"])).Distinct().ToList();
        var docs = new List<(string, JsonObject)> { (AllianceType, alliance) };
        docs.AddRange(st.Accounts.Values.Where(a => askers.Contains(a.GameAccountId)).Select(a => (InfoType, Info(a))));
        return Instructions(docs);
    }

    /// <summary>Changes fields of the player's alliance; its leader or an officer only.</summary>
    static JsonObject Set(State st, Account acc, JsonObject fields)
    {
        var (alliance, error) = Ranked(st, acc, false);
        return error ?? Answer(Upsert(AllianceType, alliance, fields));
    }

    /// <summary>The player's alliance, or an error when the player is in none or lacks the rank (the leader's, or an officer's too).</summary>
    static (JsonObject alliance, JsonObject error) Ranked(State st, Account acc, bool leaderOnly)
    {
        var (_, alliance) = FindAlliance(st, (string)Game(acc)["allianceId"] ?? "");
        if (alliance == null) return (null, Error("You are not in an alliance."));
        if ((string)alliance["leader"] != acc.GameAccountId && (leaderOnly || !Strings(alliance["officerList"]).Contains(acc.GameAccountId)))
            return (null, Error(leaderOnly ? "Only the leader can do that." : "Only the leader and officers can do that."));
        return (alliance, null);
    }

    static JsonArray Array(IEnumerable<string> ids) => new JsonArray(ids.Select(m => (JsonNode)m).ToArray());

    static JsonObject Joined(string id, string name, string tag) => new JsonObject { ["allianceId"] = id, ["alliance"] = name, ["allianceTag"] = tag };

    /// <summary>The player's alliance and its members' summaries, for the login answer (none when the player is in none).</summary>
    public static IEnumerable<(string type, JsonObject doc)> AllianceDocs(State st, Account acc)
    {
        var (_, alliance) = FindAlliance(st, (string)Game(acc)["allianceId"] ?? "");
        if (alliance == null) return new List<(string, JsonObject)>();
        var ids = Strings(alliance["memberList"]);
        return new[] { (AllianceType, alliance) }.Concat(st.Accounts.Values.Where(a => ids.Contains(a.GameAccountId)).Select(a => (InfoType, Info(a))));
    }

    /// <summary>
    /// The leader promotes a member to officer, demotes an officer, hands the lead to a member (the alliance moves to
    /// the new leader's documents) or kicks a member out (who leaves the alliance).
    /// </summary>
    static JsonObject Manage(State st, Account acc, string action, string memberId)
    {
        var (alliance, error) = Ranked(st, acc, true);
        if (error != null) return error;
        var members = Strings(alliance["memberList"]);
        var officers = Strings(alliance["officerList"]);
        var member = st.Accounts.Values.FirstOrDefault(a => a.GameAccountId == memberId);
        if (member == null || !members.Contains(memberId) || memberId == acc.GameAccountId) return Error("No such member.");
        var fields = new JsonObject();
        if (action == "promote" && officers.Contains(memberId)) return Error("The member is already an officer.");
        if (action == "demote" && !officers.Contains(memberId)) return Error("The member is not an officer.");
        if (action == "promote") officers.Add(memberId);
        else officers.Remove(memberId);
        fields["officerList"] = Array(officers);
        if (action == "promote_leader")
        {
            fields["leader"] = memberId;
            acc.Docs[AllianceType].Remove(alliance);
            member.Docs[AllianceType] = new List<JsonObject> { alliance };
        }
        if (action != "kickout")
            return Answer(Upsert(AllianceType, alliance, fields));
        members.Remove(memberId);
        fields["memberList"] = Array(members);
        fields["might"] = AllianceMight(st, members);
        var answer = Answer(Upsert(AllianceType, alliance, fields), Upsert(State.GameAccountType, Game(member), Joined("", "", "")));
        ((JsonArray)answer["instructions"]).Insert(0, new JsonObject { ["action"] = "u", [InfoType] = Info(member) });
        return answer;
    }

    /// <summary>A member leaves the alliance; the leader hands the lead over or disbands it instead.</summary>
    static JsonObject Leave(State st, Account acc)
    {
        var (_, alliance) = FindAlliance(st, (string)Game(acc)["allianceId"] ?? "");
        if (alliance == null) return Error("You are not in an alliance.");
        if ((string)alliance["leader"] == acc.GameAccountId) return Error("The leader cannot leave the alliance.");
        var members = Strings(alliance["memberList"]).Where(m => m != acc.GameAccountId).ToList();
        var answer = Answer(Upsert(AllianceType, alliance, new JsonObject
        {
            ["memberList"] = Array(members), ["might"] = AllianceMight(st, members),
            ["officerList"] = Array(Strings(alliance["officerList"]).Where(m => m != acc.GameAccountId)),
        }), Upsert(State.GameAccountType, Game(acc), Joined("", "", "")));
        ((JsonArray)answer["instructions"]).Insert(0, new JsonObject { ["action"] = "u", [InfoType] = Info(acc) });
        return answer;
    }

    /// <summary>The leader disbands the alliance: every member leaves it, and it is deleted.</summary>
    static JsonObject Disband(State st, Account acc)
    {
        var (alliance, error) = Ranked(st, acc, true);
        if (error != null) return error;
        var ids = Strings(alliance["memberList"]);
        foreach (var m in st.Accounts.Values.Where(a => ids.Contains(a.GameAccountId)))
            foreach (var kv in Joined("", "", "")) Game(m)[kv.Key] = kv.Value.DeepClone();
        acc.Docs.Remove(AllianceType);
        return Answer(new JsonObject { ["action"] = "d", [AllianceType] = new JsonObject { ["id"] = (string)alliance["id"] } },
            Upsert(State.GameAccountType, Game(acc), Joined("", "", "")));
    }

    /// <summary>The player's alliance's join requests (mails of the leader, RequestToJoinAlliance, unread).</summary>
    static JsonObject Applications(State st, Account acc)
    {
        var (alliance, error) = Ranked(st, acc, false);
        if (error != null) return error;
        var (leader, _) = FindAlliance(st, (string)alliance["id"]);
        return Instructions(Requests(leader, (string)alliance["id"]).Select(m => (MailType, m)));
    }

    static List<JsonObject> Requests(Account leader, string allianceId) =>
        leader.Docs.GetValueOrDefault(MailType, new List<JsonObject>()).Where(m => (string)m["mailType"] == "RequestToJoinAlliance"
            && (string)m["mailStatus"] == "Unread" && (string)m["stringParam"] == allianceId).ToList();

    /// <summary>The leader or an officer accepts a join request (its sender joins while the alliance has room) or rejects it; either way it is read.</summary>
    static JsonObject AnswerRequest(State st, Account acc, string mailId, bool accept)
    {
        var (alliance, error) = Ranked(st, acc, false);
        if (error != null) return error;
        var (leader, _) = FindAlliance(st, (string)alliance["id"]);
        var mail = Requests(leader, (string)alliance["id"]).FirstOrDefault(m => (string)m["id"] == mailId);
        if (mail == null) return Error("No such application.");
        string applicantId = (string)mail["senderGameAccountId"];
        var applicant = st.Accounts.Values.FirstOrDefault(a => a.GameAccountId == applicantId);
        var fields = new JsonObject { ["joinRequests"] = Array(Strings(alliance["joinRequests"]).Where(m => m != applicantId)) };
        var members = Strings(alliance["memberList"]);
        if (accept && applicant != null && (string)Game(applicant)["allianceId"] != "") return Error("The player is already in an alliance.");
        if (accept && members.Count >= (int)st.Data.FirstConfig("Model.Game.CfgGame")["allianceCount"]) return Error("The alliance is full.");
        if (!accept || applicant == null)
            return Answer(Upsert(AllianceType, alliance, fields), Upsert(MailType, mail, new JsonObject { ["mailStatus"] = "Read" }));
        members.Add(applicantId);
        fields["memberList"] = Array(members);
        fields["might"] = AllianceMight(st, members);
        foreach (var kv in Joined((string)alliance["id"], (string)alliance["name"], (string)alliance["tag"])) Game(applicant)[kv.Key] = kv.Value.DeepClone();
        var answer = Answer(Upsert(AllianceType, alliance, fields), Upsert(MailType, mail, new JsonObject { ["mailStatus"] = "Read" }));
        ((JsonArray)answer["instructions"]).Insert(0, new JsonObject { ["action"] = "u", [InfoType] = Info(applicant) });
        return answer;
    }

    /// <summary>Mails each member of the alliance allianceId names, the sender's own when none is given (an AllianceMessage in each one's box).</summary>
    static JsonObject MailAll(State st, Account acc, Dictionary<string, string> p)
    {
        string allianceId = p.GetValueOrDefault("allianceId", "");
        var (_, alliance) = FindAlliance(st, allianceId != "" ? allianceId : (string)Game(acc)["allianceId"] ?? "");
        if (alliance == null) return Error(allianceId != "" ? "No such alliance." : "You are not in an alliance.");
        foreach (string id in Strings(alliance["memberList"]))
            Mail(st, acc, st.Accounts.Values.First(a => a.GameAccountId == id), "AllianceMessage", p.GetValueOrDefault("title", ""), p.GetValueOrDefault("message", ""));
        return new JsonObject();
    }

    /// <summary>Renaming takes a held name changer, or buys one with gems (its first level's gemCount) when buyNuse is set.</summary>
    static JsonObject Rename(State st, Account acc, string name, string cfgConsumableId, bool buyNuse)
    {
        var ga = Game(acc);
        var fields = new JsonObject { ["name"] = name };
        if (buyNuse)
        {
            var level = Level(st, Config(st, "Model.Item.CfgThing", cfgConsumableId), 0);
            if (level == null) return Error("No such item.");
            long gems = (long)Num(ga["gemCount"]), cost = (long)Num(level["gemCount"]);
            if (gems < cost) return Error("Not enough gems.");
            fields["gemCount"] = gems - cost;
        }
        else
        {
            var held = (JsonObject)(ga["consumableDict"]?.DeepClone() ?? new JsonObject());
            if (((int?)held[cfgConsumableId] ?? 0) < 1) return Error("Not enough items.");
            held[cfgConsumableId] = (int)held[cfgConsumableId] - 1;
            fields["consumableDict"] = held;
        }
        return Change(ga, fields);
    }

    /// <summary>The server's alliances (AllianceRank), strongest first.</summary>
    static JsonObject AllianceRanks(State st, string serverId)
    {
        var ranked = Alliances(st, serverId).Select(d => (doc: d, might: AllianceMight(st, Strings(d["memberList"])))).OrderByDescending(e => e.might).ToList();
        return Instructions(ranked.Select((e, i) => (AllianceRankType, new JsonObject
        {
            ["id"] = (string)e.doc["id"], ["allianceId"] = (string)e.doc["id"], ["logoCrest"] = (string)e.doc["logoCrest"],
            ["logoBase"] = (string)e.doc["logoBase"], ["name"] = (string)e.doc["name"], ["tag"] = (string)e.doc["tag"],
            ["member"] = Strings(e.doc["memberList"]).Count, ["serverId"] = serverId, ["might"] = e.might, ["rank"] = i + 1,
            ["language"] = (string)e.doc["language"], ["autoApprove"] = (bool?)e.doc["autoApprove"] ?? false,
        })));
    }

    /// <summary>The server's players of one ranking (UsrRank), by might, the strongest first.</summary>
    static JsonObject PlayerRanks(State st, string serverId, string rankType, string planetId, int period)
    {
        var ranked = st.Accounts.Values.Where(a => a.ServerId == serverId).OrderByDescending(Might).ToList();
        return Instructions(ranked.Select((a, i) =>
        {
            var doc = Info(a);
            doc["id"] = a.GameAccountId + "_" + rankType + "_" + planetId + "_" + period;
            doc["rankType"] = rankType;
            doc["planetId"] = planetId;
            doc["period"] = period;
            doc["score"] = Might(a);
            // Player ranks are counted from 0, as the client reads them (alliance ranks from 1).
            doc["rank"] = i;
            return (RankType, doc);
        }));
    }

    /// <summary>
    /// One UsrSchedule a enabled CfgSchedule: its cycles (cycle minutes each) start at the stand-in's start plus
    /// initialDelay; within a cycle it is noticed from noticeAt, ranked from rankStartAt until rankEndAt, then ended.
    /// </summary>
    static JsonObject Schedules(State st, string serverId)
    {
        var now = DateTime.UtcNow;
        var list = new List<(string, JsonObject)>();
        foreach (var (_, cfg) in st.Data.ConfigDocs("Model.Atlas.CfgSchedule"))
        {
            if ((bool?)cfg["enabled"] == false) continue;
            double cycle = (double)cfg["cycle"];
            var first = st.Started.AddMinutes((double)cfg["initialDelay"]);
            double passed = Math.Max(0, (now - first).TotalMinutes);
            var start = first.AddMinutes(Math.Floor(passed / cycle) * cycle);
            double at = (now - start).TotalMinutes;
            string status = at < (double)cfg["rankStartAt"] ? "Noticed" : at < (double)cfg["rankEndAt"] ? "RankStarted" : "RankEnded";
            string T(string minutes) => start.AddMinutes((double)cfg[minutes]).ToString(TimeFormat);
            list.Add((ScheduleType, new JsonObject
            {
                ["id"] = serverId + "_" + (string)cfg["dataId"], ["createdAt"] = T("noticeAt"), ["updatedAt"] = now.ToString(TimeFormat),
                ["serverId"] = serverId, ["planetIds"] = cfg["planetIds"]?.DeepClone(), ["cycleStartAt"] = start.ToString(TimeFormat),
                ["cycleEndAt"] = start.AddMinutes(cycle).ToString(TimeFormat), ["noticeAt"] = T("noticeAt"), ["rankStatus"] = status,
                ["rankStartAt"] = T("rankStartAt"), ["rankEndAt"] = T("rankEndAt"), ["buffExpiredAt"] = T("buffExpiredAt"),
                ["cfgScheduleId"] = (string)cfg["dataId"],
            }));
        }
        return Instructions(list);
    }
}
