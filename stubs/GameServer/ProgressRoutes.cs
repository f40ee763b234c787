// Stand-in for the game server's quest, tutorial and mail requests (quest/*, account/skip_tutorial, mail/*).
using System.Text.Json.Nodes;
using static GameServer.Routes;

namespace GameServer;

/// <summary>
/// Quests: the next quest of each sequential set (CfgQuestSet) for the adventure list, a set's quests (CfgRegularQuestSet)
/// for the daily and timed lists, and claims (the quest leaves its list, its CfgRewardBundle is added to the account and
/// given as a UsrRewardBundle). A quest's achieved count is the server's: for a building quest, the player's buildings
/// of that thing at its level or above. Skipping the tutorial, and mail between players (write, list unread and saved,
/// read, save, delete). Each answer is "u" instructions (an "error" when refused); null for a path it does not serve.
/// </summary>
public static class ProgressRoutes
{
    const string GameAccountType = State.GameAccountType;
    const string QuestType = "Model.Game.UsrQuest";
    const string RewardType = "Model.Game.UsrRewardBundle";
    const string MailType = "Model.Game.UsrMail";

    static int s_Next;

    public static JsonObject Route(State st, Account acc, string path, Dictionary<string, string> p)
    {
        if (acc == null)
            return null;
        switch (path)
        {
            case "quest/get/adventure": return Adventure(st, acc, p);
            case "quest/get/daily": return SetQuests(st, acc, "dailyQuests", "dailyQuestExpiredAt", p.GetValueOrDefault("questSetId", ""), false);
            case "quest/get/regular": return SetQuests(st, acc, "regularQuests", "regularQuestExpiredAt", p.GetValueOrDefault("questSetId", ""), p.GetValueOrDefault("byGem", "0") == "1");
            case "quest/claim/adventure": return Claim(st, acc, "adventureQuests", p.GetValueOrDefault("usrQuestId", ""));
            case "quest/claim/daily": return Claim(st, acc, "dailyQuests", p.GetValueOrDefault("usrQuestId", ""));
            case "quest/claim/regular": return Claim(st, acc, "regularQuests", p.GetValueOrDefault("usrQuestId", ""));
            case "account/skip_tutorial":
                return Change(Game(acc), new JsonObject { ["tutorialSkipped"] = p.GetValueOrDefault("skip", "0") == "1" ? 1 : 0 });
            case "mail/mail": return Mail(st, acc, p);
            case "mail/getunread": return Mails(acc, "Unread");
            case "mail/getsaved": return Mails(acc, "Read");
            case "mail/read": return Read(acc, p.GetValueOrDefault("usrMailId", ""), p.GetValueOrDefault("delete", "0") == "1");
        }
        return null;
    }

    /// <summary>Sets the fields on the game account and gives them as one "u" instruction.</summary>
    static JsonObject Change(JsonObject game, JsonObject fields, params JsonObject[] more)
    {
        var set = new JsonObject { ["id"] = (string)game["id"] };
        foreach (var kv in fields)
        {
            game[kv.Key] = kv.Value?.DeepClone();
            set[kv.Key] = kv.Value?.DeepClone();
        }
        var list = new JsonArray { new JsonObject { ["action"] = "u", [GameAccountType] = set } };
        foreach (var m in more)
            list.Add(m);
        return new JsonObject { ["instructions"] = list };
    }

    static JsonObject Dict(JsonObject game, string name)
    {
        if (game[name] is not JsonObject d)
            game[name] = d = new JsonObject();
        return d;
    }

    /// <summary>A quest of the player made from CfgQuest, with what the player has achieved of it.</summary>
    static JsonObject NewQuest(State st, Account acc, string cfgQuestId, string setId)
    {
        var q = Config(st, "Model.Game.CfgQuest", cfgQuestId);
        if (q == null)
            return null;
        var game = Game(acc);
        int level = (int?)q["level"] ?? 1;
        int achieved = 0;
        if ((string)q["questType"] == "Building" && game["buildingDict"] is JsonObject buildings)
            achieved = buildings.Select(b => b.Value).Count(b => (string)b["cfgThingId"] == (string)q["cfgThingId"] && ((int?)b["level"] ?? 0) >= level);
        return new JsonObject
        {
            ["id"] = acc.GameAccountId + "_q" + Interlocked.Increment(ref s_Next),
            ["usrGameAccountId"] = acc.GameAccountId,
            ["createdAt"] = Now(),
            ["updatedAt"] = Now(),
            ["setId"] = setId,
            ["questType"] = q["questType"]?.DeepClone(),
            ["title"] = q["title"]?.DeepClone(),
            ["grade"] = q["grade"]?.DeepClone(),
            ["cfgQuestId"] = cfgQuestId,
            ["cfgThingId"] = q["cfgThingId"]?.DeepClone(),
            ["cfgRewardBundleId"] = q["rewardBundleId"]?.DeepClone(),
            ["achieved"] = achieved,
            ["level"] = level,
            ["order"] = q["order"]?.DeepClone(),
            ["req"] = q["req"]?.DeepClone(),
            ["started"] = false,
            ["startAt"] = Now(),
            ["featuresToUnlock"] = q["featuresToUnlock"]?.DeepClone() ?? new JsonArray(),
            ["story"] = q["story"]?.DeepClone() ?? new JsonArray(),
            ["mandatory"] = q["mandatory"]?.DeepClone() ?? false,
        };
    }

    /// <summary>questSetId1..N: each sequential set with room gets its next quest.</summary>
    static JsonObject Adventure(State st, Account acc, Dictionary<string, string> p)
    {
        var game = Game(acc);
        var quests = Dict(game, "adventureQuests");
        var indices = Dict(game, "latestAdvQuestIndices");
        var added = new JsonObject();
        int.TryParse(p.GetValueOrDefault("count", "0"), out int count);
        for (int i = 1; i <= count; i++)
        {
            string setId = p.GetValueOrDefault("questSetId" + i, "");
            var set = Config(st, "Model.Game.CfgQuestSet", setId);
            if (set == null || set["questIds"] is not JsonArray ids)
                continue;
            int held = quests.Count(q => (string)q.Value["setId"] == setId);
            int index = (int?)indices[setId] ?? -1;
            if (held >= ((int?)set["maxQuests"] ?? 1) || index + 1 >= ids.Count)
                continue;
            var quest = NewQuest(st, acc, (string)ids[index + 1], setId);
            indices[setId] = index + 1;
            if (quest == null)
                continue;
            quests[(string)quest["id"]] = quest;
            added[(string)quest["id"]] = quest.DeepClone();
        }
        if (added.Count == 0)
            return new JsonObject();
        return Change(game, new JsonObject { ["latestAdvQuestIndices"] = indices.DeepClone() }, GameUpsert(game, "adventureQuests", added));
    }

    /// <summary>A daily or timed set: its quests when the list is empty or a paid refresh asks, and its new expiry.</summary>
    static JsonObject SetQuests(State st, Account acc, string listName, string expiryName, string setId, bool byGem)
    {
        var set = Config(st, "Model.Game.CfgRegularQuestSet", setId);
        if (set == null || set["questIds"] is not JsonArray ids || ids.Count == 0)
            return Error("No such quest set.");
        var game = Game(acc);
        var quests = Dict(game, listName);
        var fields = new JsonObject();
        var more = new List<JsonObject>();
        if (byGem)
        {
            int cost = (int?)set["gemToReset"] ?? 0;
            long gems = (long?)game["gemCount"] ?? 0;
            if (gems < cost)
                return Error("Not enough gems.");
            fields["gemCount"] = gems - cost;
            var gone = new JsonObject { ["id"] = (string)game["id"] };
            var removed = new JsonObject();
            foreach (var kv in quests.ToList())
                removed[kv.Key] = null;
            gone[listName] = removed;
            quests.Clear();
            more.Add(new JsonObject { ["action"] = "d", [GameAccountType] = gone });
        }
        if (quests.Count > 0 && !byGem)
            return new JsonObject();
        var added = new JsonObject();
        int max = (int?)set["maxQuests"] ?? ids.Count;
        for (int i = 0; i < max; i++)
        {
            var quest = NewQuest(st, acc, (string)ids[i % ids.Count], setId);
            if (quest == null)
                continue;
            quests[(string)quest["id"]] = quest;
            added[(string)quest["id"]] = quest.DeepClone();
        }
        fields[expiryName] = DateTime.UtcNow.AddMinutes((int?)set["period"] ?? 1440).ToString(TimeFormat);
        more.Add(GameUpsert(game, listName, added));
        return Change(game, fields, more.ToArray());
    }

    static JsonObject GameUpsert(JsonObject game, string listName, JsonObject entries) =>
        new JsonObject { ["action"] = "u", [GameAccountType] = new JsonObject { ["id"] = (string)game["id"], [listName] = entries } };

    /// <summary>A finished quest leaves its list; its reward bundle goes to the account and is given as a UsrRewardBundle.</summary>
    static JsonObject Claim(State st, Account acc, string listName, string usrQuestId)
    {
        var game = Game(acc);
        var quests = Dict(game, listName);
        if (quests[usrQuestId] is not JsonObject quest)
            return Error("No such quest.");
        if (((int?)quest["achieved"] ?? 0) < ((int?)quest["req"] ?? 1))
            return Error("The quest is not finished yet.");
        quests.Remove(usrQuestId);
        var fields = new JsonObject();
        var bundle = Config(st, "Model.Game.CfgRewardBundle", (string)quest["cfgRewardBundleId"]) ?? new JsonObject();
        foreach (var (field, from) in new[] { ("money", "money"), ("resource1", "resource1"), ("resource2", "resource2"), ("resource3", "resource3"), ("gemCount", "gemCount"), ("expCurrent", "exp") })
        {
            long add = (long?)bundle[from] ?? 0;
            if (add != 0)
                fields[field] = ((long?)game[field] ?? 0) + add;
        }
        var reward = new JsonObject
        {
            ["id"] = acc.GameAccountId + "_r" + Interlocked.Increment(ref s_Next),
            ["usrGameAccountId"] = acc.GameAccountId,
            ["name"] = quest["title"]?.DeepClone(),
            ["money"] = (long?)bundle["money"] ?? 0,
            ["resource1"] = (long?)bundle["resource1"] ?? 0,
            ["resource2"] = (long?)bundle["resource2"] ?? 0,
            ["resource3"] = (long?)bundle["resource3"] ?? 0,
            ["gemCount"] = (long?)bundle["gemCount"] ?? 0,
            ["exp"] = (int?)bundle["exp"] ?? 0,
            ["consumableList"] = bundle["consumableList"]?.DeepClone() ?? new JsonArray(),
            ["itemList"] = bundle["itemList"]?.DeepClone() ?? new JsonArray(),
            ["equipmentList"] = new JsonArray(),
            ["modifierList"] = new JsonArray(),
        };
        var gone = new JsonObject { ["action"] = "d", [GameAccountType] = new JsonObject { ["id"] = (string)game["id"], [listName] = new JsonObject { [usrQuestId] = null } } };
        return Change(game, fields, gone, new JsonObject { ["action"] = "u", [RewardType] = reward });
    }

    static List<JsonObject> MailsOf(Account acc)
    {
        lock (acc.Docs)
        {
            if (!acc.Docs.TryGetValue(MailType, out var list))
                acc.Docs[MailType] = list = new List<JsonObject>();
            return list;
        }
    }

    static JsonObject Docs(IEnumerable<JsonObject> docs, string type)
    {
        var list = new JsonArray();
        foreach (var d in docs)
            list.Add(new JsonObject { ["action"] = "u", [type] = d.DeepClone() });
        return new JsonObject { ["instructions"] = list };
    }

    /// <summary>
    /// A player's mail to another game account: it waits unread in the recipient's box, one more of its new mails, and
    /// the recipient's client is told over its socket ("sysmail") to count it.
    /// </summary>
    static JsonObject Mail(State st, Account acc, Dictionary<string, string> p)
    {
        string to = p.GetValueOrDefault("usrGameAccountId", "");
        var recipient = st.Accounts.Values.FirstOrDefault(a => a.GameAccountId == to);
        if (recipient == null)
            return Error("No such player.");
        var game = Game(acc);
        var mail = new JsonObject
        {
            ["id"] = "mail" + Interlocked.Increment(ref s_Next),
            ["createdAt"] = Now(),
            ["updatedAt"] = Now(),
            ["senderGameAccountId"] = acc.GameAccountId,
            ["recipientGameAccountId"] = to,
            ["subject"] = p.GetValueOrDefault("title", ""),
            ["body"] = p.GetValueOrDefault("message", ""),
            ["mailType"] = "PlayerMessage",
            ["mailStatus"] = "Unread",
            ["sendTime"] = Now(),
            ["expiredTime"] = DateTime.UtcNow.AddDays(30).ToString(TimeFormat),
            ["senderInfo"] = new JsonObject { ["id"] = acc.GameAccountId, ["name"] = acc.Name, ["icon"] = game["icon"]?.DeepClone(), ["level"] = game["level"]?.DeepClone() },
            ["stringParam"] = "",
            ["integerParam"] = "",
            ["timeParam"] = Now(),
            ["cfgRewardBundleId"] = "",
            ["thingStack"] = new JsonObject(),
        };
        var box = MailsOf(recipient);
        lock (box)
            box.Add(mail);
        var rg = Game(recipient);
        lock (rg)
        {
            if (rg["unreadMailIds"] is not JsonArray unread)
                rg["unreadMailIds"] = unread = new JsonArray();
            unread.Add((string)mail["id"]);
            rg["newMails"] = ((int?)rg["newMails"] ?? 0) + 1;
        }
        foreach (var c in st.Sockets.Values.Where(c => c.Account == recipient))
            _ = c.Send("sysmail", (string)mail["id"]);
        return new JsonObject();
    }

    static JsonObject Mails(Account acc, string status)
    {
        var box = MailsOf(acc);
        lock (box)
            return Docs(box.Where(m => (string)m["mailStatus"] == status).ToList(), MailType);
    }

    /// <summary>
    /// Reading keeps (saves) a mail as read; delete marks it deleted. Either way it leaves the account's unread ids, and
    /// an unread one is a new mail less.
    /// </summary>
    static JsonObject Read(Account acc, string usrMailId, bool delete)
    {
        var box = MailsOf(acc);
        JsonObject mail;
        lock (box)
            mail = box.FirstOrDefault(m => (string)m["id"] == usrMailId);
        if (mail == null)
            return Error("No such mail.");
        mail["mailStatus"] = delete ? "Deleted" : "Read";
        var game = Game(acc);
        var unread = new JsonArray();
        int newMails;
        lock (game)
        {
            foreach (var id in game["unreadMailIds"] as JsonArray ?? new JsonArray())
                if ((string)id != usrMailId)
                    unread.Add((string)id);
            int was = (game["unreadMailIds"] as JsonArray)?.Count ?? 0;
            newMails = Math.Max(0, ((int?)game["newMails"] ?? 0) - (was - unread.Count));
        }
        // The mail's status goes first, so the lists the client redraws on the unread ids' change already see it.
        var reply = Change(game, new JsonObject { ["unreadMailIds"] = unread, ["newMails"] = newMails });
        ((JsonArray)reply["instructions"]).Insert(0, new JsonObject { ["action"] = "u", [MailType] = new JsonObject { ["id"] = usrMailId, ["mailStatus"] = mail["mailStatus"]?.DeepClone() } });
        return reply;
    }
}
