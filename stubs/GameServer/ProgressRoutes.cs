// Stand-in for the game server's quest, story, tutorial and mail requests (quest/*, account/skip_tutorial, account/hint, mail/*).
using System.Text.Json.Nodes;
using static GameServer.Routes;

namespace GameServer;

/// <summary>
/// Quests: the next quest of each sequential set (CfgQuestSet) for the adventure list, a set's quests (CfgRegularQuestSet)
/// for the daily and timed lists, and claims (the quest leaves its list, its CfgRewardBundle is added to the account and
/// given as a UsrRewardBundle, its features are unlocked). A quest's achieved count is the server's, counted again from
/// the account when it is read or claimed (Achieved), a won battle counted for a Battle quest (Won); a timed quest is
/// started and finished. A story played is finished on the account, a hint
/// ended is kept in its hintDict. Skipping the tutorial, and mail between players (write, list unread and saved,
/// read, save, delete). Each answer is "u" instructions (an "error" when refused); null for a path it does not serve.
/// </summary>
public static class ProgressRoutes
{
    const string QuestType = "Model.Game.UsrQuest";

    static int s_Next;

    public static JsonObject Route(State st, Account acc, string path, Dictionary<string, string> p)
    {
        if (acc == null)
            return null;
        var recounted = path.StartsWith("quest/get/") || path.StartsWith("quest/claim/") ? Recount(acc) : null;
        switch (path)
        {
            case "quest/get/adventure": return Recounted(acc, recounted, Adventure(st, acc, p));
            case "quest/get/daily": return Recounted(acc, recounted, SetQuests(st, acc, "dailyQuests", "dailyQuestExpiredAt", p.GetValueOrDefault("questSetId", ""), false));
            case "quest/get/regular": return Recounted(acc, recounted, SetQuests(st, acc, "regularQuests", "regularQuestExpiredAt", p.GetValueOrDefault("questSetId", ""), p.GetValueOrDefault("byGem", "0") == "1"));
            case "quest/claim/adventure": return Claim(st, acc, "adventureQuests", p.GetValueOrDefault("usrQuestId", ""));
            case "quest/claim/daily": return Claim(st, acc, "dailyQuests", p.GetValueOrDefault("usrQuestId", ""));
            case "quest/claim/regular": return Claim(st, acc, "regularQuests", p.GetValueOrDefault("usrQuestId", ""));
            case "quest/start/regular": return StartTimed(acc, p.GetValueOrDefault("usrQuestId", ""));
            case "quest/update/regular": return FinishTimed(st, acc, p.GetValueOrDefault("usrQuestId", ""), p.GetValueOrDefault("byGem", "0") == "1");
            case "quest/updateStory": return Story(st, acc, p.GetValueOrDefault("storyTriggerId", ""));
            case "account/hint":
                // Kept on the account (the client merges the dictionary key by key).
                return Change(Game(acc), new JsonObject { ["hintDict"] = new JsonObject { [p.GetValueOrDefault("hint", "")] = 1 } });
            case "account/skip_tutorial":
                return Change(Game(acc), new JsonObject { ["tutorialSkipped"] = p.GetValueOrDefault("skip", "0") == "1" ? 1 : 0 });
            case "mail/mail": return Mail(st, acc, p);
            case "mail/getunread": return Mails(acc, "Unread");
            case "mail/getsaved": return Mails(acc, "Read");
            case "mail/read": return Read(acc, p.GetValueOrDefault("usrMailId", ""), p.GetValueOrDefault("delete", "0") == "1");
        }
        return null;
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
        int level = (int?)q["level"] ?? 1;
        var quest = new JsonObject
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
            ["achieved"] = 0,
            ["level"] = level,
            ["order"] = q["order"]?.DeepClone(),
            ["req"] = q["req"]?.DeepClone(),
            ["started"] = false,
            ["startAt"] = Now(),
            ["featuresToUnlock"] = q["featuresToUnlock"]?.DeepClone() ?? new JsonArray(),
            ["story"] = q["story"]?.DeepClone() ?? new JsonArray(),
            ["mandatory"] = q["mandatory"]?.DeepClone() ?? false,
        };
        quest["achieved"] = Achieved(Game(acc), quest);
        return quest;
    }

    /// <summary>
    /// What the player has achieved of a quest, from the account as its type implies: for a building quest, the player's
    /// buildings of that thing at the quest's level or above; for a tech, 1 once the tech is at that level; for a timed
    /// quest, its requirement once started and its seconds have passed; for any other, the count kept on the quest.
    /// </summary>
    static int Achieved(JsonObject game, JsonObject quest)
    {
        int level = (int?)quest["level"] ?? 1;
        bool Reached(JsonNode t) => (string)t["cfgThingId"] == (string)quest["cfgThingId"] && ((int?)t["level"] ?? 0) >= level;
        switch ((string)quest["questType"])
        {
            case "Building": return (game["buildingDict"] as JsonObject ?? new JsonObject()).Count(b => Reached(b.Value));
            case "Tech": return (game["thingDict"] as JsonObject ?? new JsonObject()).Any(t => Reached(t.Value)) ? 1 : 0;
            case "Time":
                return (bool?)quest["started"] == true && Time(quest["startAt"]).AddSeconds((int?)quest["req"] ?? 0) <= DateTime.UtcNow
                    ? (int?)quest["req"] ?? 0 : 0;
            default: return (int?)quest["achieved"] ?? 0;
        }
    }

    /// <summary>
    /// Whether a mandatory adventure quest not yet achieved asks for this building above its level: the client offers its
    /// speed-up free then.
    /// </summary>
    public static bool AsksFor(JsonObject game, JsonObject building) => Dict(game, "adventureQuests").Select(kv => (JsonObject)kv.Value)
        .Any(q => (bool?)q["mandatory"] == true && (string)q["cfgThingId"] == (string)building["cfgThingId"]
            && ((int?)q["level"] ?? 1) > (int)Num(building["level"]) && Achieved(game, q) < ((int?)q["req"] ?? 1));

    static readonly string[] s_Lists = { "adventureQuests", "dailyQuests", "regularQuests" };

    /// <summary>Recounts each held quest's achieved count (the login's documents and the quest requests read them so); the changed ones by list.</summary>
    public static JsonObject Recount(Account acc)
    {
        var game = Game(acc);
        var changed = new JsonObject();
        foreach (string list in s_Lists)
            foreach (var (id, quest) in Dict(game, list))
            {
                int achieved = Achieved(game, (JsonObject)quest);
                if (achieved == ((int?)quest["achieved"] ?? 0)) continue;
                quest["achieved"] = achieved;
                if (changed[list] is not JsonObject c) changed[list] = c = new JsonObject();
                c[id] = new JsonObject { ["id"] = id, ["achieved"] = achieved };
            }
        return changed;
    }

    /// <summary>A won battle counts for each held Battle quest, up to its requirement: the answer, with those quests first.</summary>
    public static JsonObject Won(Account acc, bool win, JsonObject answer)
    {
        var changed = new JsonObject();
        foreach (string list in s_Lists)
            foreach (var (id, quest) in Dict(Game(acc), list).Where(q => win && (string)q.Value["questType"] == "Battle"))
            {
                quest["achieved"] = Math.Min((int?)quest["req"] ?? 1, ((int?)quest["achieved"] ?? 0) + 1);
                if (changed[list] is not JsonObject c) changed[list] = c = new JsonObject();
                c[id] = new JsonObject { ["id"] = id, ["achieved"] = (int)quest["achieved"] };
            }
        return Recounted(acc, changed, answer);
    }

    /// <summary>The answer, with the recounted quests first.</summary>
    static JsonObject Recounted(Account acc, JsonObject changed, JsonObject answer)
    {
        if (changed.Count > 0)
        {
            changed["id"] = (string)Game(acc)["id"];
            if (answer["instructions"] is not JsonArray list)
                answer["instructions"] = list = new JsonArray();
            list.Insert(0, new JsonObject { ["action"] = "u", [State.GameAccountType] = changed });
        }
        return answer;
    }

    /// <summary>A timed quest's Go: it starts now, and its id joins the account's work in progress (which the client times).</summary>
    static JsonObject StartTimed(Account acc, string usrQuestId)
    {
        var game = Game(acc);
        if (Dict(game, "regularQuests")[usrQuestId] is not JsonObject quest || (string)quest["questType"] != "Time")
            return Error("No such quest.");
        if ((bool?)quest["started"] == true)
            return Error("The quest has already started.");
        quest["started"] = true;
        quest["startAt"] = Now();
        var busy = (JsonArray)(game["researchInProgress"]?.DeepClone() ?? new JsonArray());
        busy.Add(usrQuestId);
        return Change(game, new JsonObject { ["researchInProgress"] = busy },
            Upsert(State.GameAccountType, game, new JsonObject { ["regularQuests"] = new JsonObject { [usrQuestId] = new JsonObject { ["id"] = usrQuestId, ["started"] = true, ["startAt"] = quest["startAt"]?.DeepClone() } } }));
    }

    /// <summary>
    /// Finishes a started timed quest whose time is up, or whose time left the VIP tier's free acceleration covers, or
    /// for gems (the client's speed-up price of the minutes left); it leaves the work in progress.
    /// </summary>
    static JsonObject FinishTimed(State st, Account acc, string usrQuestId, bool byGem)
    {
        var game = Game(acc);
        if (Dict(game, "regularQuests")[usrQuestId] is not JsonObject quest || (bool?)quest["started"] != true)
            return Error("The quest has not started.");
        double left = (Time(quest["startAt"]).AddSeconds((int?)quest["req"] ?? 0) - DateTime.UtcNow).TotalSeconds;
        var vip = st.Data.ConfigDocs("Model.Game.CfgVip").Select(e => e.doc).FirstOrDefault(v => (int?)v["vipTier"] == (int)Num(game["vipTier"]));
        var fields = new JsonObject();
        if (left > ((int?)vip?["freeAcceleration"] ?? 0))
        {
            long cost = SpeedUpGems(left / 60);
            long gems = (long)Num(game["gemCount"]);
            if (!byGem)
                return Error("The quest is not finished yet.");
            if (gems < cost)
                return Error("Not enough gems.");
            fields["gemCount"] = gems - cost;
        }
        int req = (int?)quest["req"] ?? 0;
        // A second or two further back, so the client's estimate of the server's clock finds the time up too.
        quest["startAt"] = DateTime.UtcNow.AddSeconds(-req - 2).ToString(TimeFormat);
        quest["achieved"] = req;
        fields["researchInProgress"] = new JsonArray((game["researchInProgress"] as JsonArray ?? new JsonArray())
            .Select(n => (string)n).Where(n => n != usrQuestId).Select(n => (JsonNode)n).ToArray());
        return Change(game, fields, Upsert(State.GameAccountType, game, new JsonObject
        {
            ["regularQuests"] = new JsonObject { [usrQuestId] = new JsonObject { ["id"] = usrQuestId, ["startAt"] = quest["startAt"]?.DeepClone(), ["achieved"] = req } },
        }));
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
        return Change(game, new JsonObject { ["latestAdvQuestIndices"] = indices.DeepClone() }, Upsert(State.GameAccountType, game, new JsonObject { ["adventureQuests"] = added }));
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
            long gems = (long)Num(game["gemCount"]);
            if (gems < cost)
                return Error("Not enough gems.");
            fields["gemCount"] = gems - cost;
            var gone = new JsonObject { ["id"] = (string)game["id"] };
            var removed = new JsonObject();
            foreach (var kv in quests.ToList())
                removed[kv.Key] = null;
            gone[listName] = removed;
            quests.Clear();
            more.Add(new JsonObject { ["action"] = "d", [State.GameAccountType] = gone });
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
        more.Add(Upsert(State.GameAccountType, game, new JsonObject { [listName] = added }));
        return Change(game, fields, more.ToArray());
    }

    /// <summary>A story trigger played to its end is finished on the account, so it does not play again.</summary>
    static JsonObject Story(State st, Account acc, string storyTriggerId)
    {
        if (Config(st, "Model.Game.CfgStoryTrigger", storyTriggerId) == null)
            return Error("No such story.");
        var game = Game(acc);
        var finished = (JsonArray)(game["storyFinished"]?.DeepClone() ?? new JsonArray());
        if (!finished.Any(f => (string)f == storyTriggerId))
            finished.Add(storyTriggerId);
        return Change(game, new JsonObject { ["storyFinished"] = finished });
    }

    /// <summary>
    /// A finished quest leaves its list; its reward bundle goes to the account and is given as a UsrRewardBundle, and the
    /// features it unlocks join the account's featureUnlocked.
    /// </summary>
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
                fields[field] = Long(game[field]) + add;
        }
        var unlocked = new JsonObject();
        foreach (var feature in quest["featuresToUnlock"] as JsonArray ?? new JsonArray())
            unlocked[(string)feature] = 1;
        if (unlocked.Count > 0)
            fields["featureUnlocked"] = unlocked;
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
        var gone = new JsonObject { ["action"] = "d", [State.GameAccountType] = new JsonObject { ["id"] = (string)game["id"], [listName] = new JsonObject { [usrQuestId] = null } } };
        return Change(game, fields, gone, new JsonObject { ["action"] = "u", [RewardType] = reward });
    }

    /// <summary>A player's mail to another game account (Routes.Mail).</summary>
    static JsonObject Mail(State st, Account acc, Dictionary<string, string> p)
    {
        string to = p.GetValueOrDefault("usrGameAccountId", "");
        var recipient = st.Accounts.Values.FirstOrDefault(a => a.GameAccountId == to);
        if (recipient == null)
            return Error("No such player.");
        Routes.Mail(st, acc, recipient, "PlayerMessage", p.GetValueOrDefault("title", ""), p.GetValueOrDefault("message", ""));
        return new JsonObject();
    }

    static JsonObject Mails(Account acc, string status)
    {
        var box = MailBox(acc);
        lock (box)
            return Instructions(box.Where(m => (string)m["mailStatus"] == status).Select(m => (MailType, m)).ToList());
    }

    /// <summary>
    /// Reading keeps (saves) a mail as read; delete marks it deleted. Either way it leaves the account's unread ids, and
    /// an unread one is a new mail less.
    /// </summary>
    static JsonObject Read(Account acc, string usrMailId, bool delete)
    {
        var box = MailBox(acc);
        JsonObject mail;
        lock (box)
            mail = box.FirstOrDefault(m => (string)m["id"] == usrMailId);
        if (mail == null)
            return Error("No such mail.");
        var game = Game(acc);
        var unread = new JsonArray();
        int newMails;
        lock (game)
        {
            foreach (var id in game["unreadMailIds"] as JsonArray ?? new JsonArray())
                if ((string)id != usrMailId)
                    unread.Add((string)id);
            int was = (game["unreadMailIds"] as JsonArray)?.Count ?? 0;
            newMails = Math.Max(0, (int)Num(game["newMails"]) - (was - unread.Count));
        }
        // The mail's status goes first, so the lists the client redraws on the unread ids' change already see it.
        return Answer(Upsert(MailType, mail, new JsonObject { ["mailStatus"] = delete ? "Deleted" : "Read" }),
            Upsert(State.GameAccountType, game, new JsonObject { ["unreadMailIds"] = unread, ["newMails"] = newMails }));
    }
}
