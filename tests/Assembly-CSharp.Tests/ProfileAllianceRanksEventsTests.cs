using Model;
using Model.Atlas;
using Model.Multiplayer;
using Xunit;

// The profile (rename, icon), alliances (join or create, manage), leaderboards and events. Each Play test
// is a class of its own so that they run side by side.

// The profile's rename. With the input empty the Use button is disabled (names need 3 to 15 characters);
// a typed name is sent, paid with gems (no name changer held: 100 of the 150), and the profile shows it; a second
// rename finds 50 gems, too few, and is refused.
public class ProfileRenameTests
{
    [Fact]
    public void RenameRefusesAnEmptyNameAndSendsTheTypedOne()
    {
        PlayerSession.Server.OnRegister["Capella"] = a => a.Docs[GameServer.State.GameAccountType][0]["gemCount"] = 150;
        var r = PlayerSession.Play("Capella", "click btnProfile", "click btnEditName", "screen", "type input Rigel", "click btnUse", "wait 1", "screen",
            "click btnEditName", "type input Spica", "click btnUse", "wait 1", "screen");
        Assert.Contains("panel change name(Clone)/lblItemName: label \"Name Changer\"", r.Output);
        Assert.Contains("panel change name(Clone)/lblGem: label \"100\"", r.Output);
        Assert.Contains("panel change name(Clone)/btnUse: button (disabled)", r.Output.Substring(0, r.Output.IndexOf("> type input", StringComparison.Ordinal)));
        Assert.Contains(r.Requests, q => q.StartsWith("POST /account/name name=Rigel&cfgConsumableId=name_changer&buyNuse=1"));
        string renamed = r.Output.Substring(0, r.Output.IndexOf("> type input Spica", StringComparison.Ordinal));
        Assert.Contains("panel player(Clone)/lblName: label \"Rigel\"", renamed);
        Assert.Contains("panel main top(Clone)/lblGemAmount: label \"50\"", renamed);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /account/name name=Spica&cfgConsumableId=name_changer&buyNuse=1"));
        Assert.Contains("panel message(Clone)/lblMessage: label \"Not enough gems.\"", r.LastScreen);
        Assert.Contains("panel player(Clone)/lblName: label \"Rigel\"", r.LastScreen);
    }
}

// The profile's icon. The icons are listed by the VIP tier that opens them: two open at VIP 0, and, scrolled to, a
// locked one showing its tier; the second is picked, Change sends it, and the profile and the top bar show it.
public class ProfileIconTests
{
    [Fact]
    public void OpenIconIsPickedAndShown()
    {
        var r = PlayerSession.Play("Mirach", "click btnProfile", "click \"panel player(Clone)/btnProfile\"", "screen",
            "scroll btnPlayerIconViewList0 150", "screen", "click btnPlayerIconViewList1/btnPlayerIcon", "click btnChange", "wait 1", "screen");
        string s = r.LastScreen;
        Assert.Contains("btnPlayerIconViewList0/btnPlayerIcon: button sprite \"icon1\"", r.Output);
        Assert.Contains("btnPlayerIconViewList1/btnPlayerIcon: button sprite \"icon2\"", r.Output);
        Assert.DoesNotContain("btnPlayerIconViewList1/lblVip", r.Output);                  // icon2 is VIP 0: open
        Assert.Contains("panel change icon(Clone)/Scroll View/grid/2/btnPlayerIcon: button sprite \"icon3\"", r.Output);
        Assert.Contains("panel change icon(Clone)/Scroll View/grid/2/lblVip: label \"VIP 1\"", r.Output);   // locked below VIP 1
        Assert.Contains(r.Requests, q => q.StartsWith("POST /account/icon icon=icon2"));
        Assert.Contains("panel player(Clone)/spriteFace: sprite \"icon2\"", s);
        Assert.Contains("panel main top(Clone)/spriteIcon: sprite \"icon2\"", s);
    }
}

// Without an alliance, Alliance opens join-or-create. Join's search for "Ari" in English finds
// Hamal's Aries and not Sheratan's Ariel (German); Aries' info opens: its leader, its two members and their might added
// up; its Message reaches both members' boxes. Create refuses the untouched tag; Design Logo lists the logos, each
// button keeping the logo its row gave it. Create then sends the typed name, the tag, the logo and the language. The
// member's Alliance then opens the alliance panel (name, leader, might, members of the cap); Members asks for the
// member list.
public class AllianceCreateAndManageTests
{
    [Fact]
    public void CreatesAnAllianceSeesItAndAsksForItsMembers()
    {
        var st = PlayerSession.Server;
        foreach (var (leader, name, lang) in new[] { ("Hamal", "Aries", "EN"), ("Sheratan", "Ariel", "DE") })
            GameServer.SocialRoutes.Route(st, st.Register(leader, new Dictionary<string, string>()), "alliance", new Dictionary<string, string> { ["name"] = name, ["language"] = lang });
        string aries = (string)st.Accounts.Values.Single(a => a.Name == "Hamal").Docs[GameServer.State.GameAccountType][0]["allianceId"];
        GameServer.SocialRoutes.Route(st, st.Register("Mesarthim", new Dictionary<string, string>()), "alliance/join", new Dictionary<string, string> { ["allianceId"] = aries });
        var r = PlayerSession.Play("Mintaka", "click btnAlliance", "screen", "click btnJoin", "click btnChangeLanguage", "click selectDefaultLanguageEntryViewList0/btnChoose",
            "type \"panel join alliance(Clone)/input\" Ari", "click \"panel join alliance(Clone)/btnSearch\"", "click allianceEntryViewList0/btnSearch", "wait 1", "screen",
            "click btn4Message", "type inputTitle Envoy", "type inputMessage Hail_Aries", "click btnSemd", "wait 1", "click \"panel other alliance(Clone)/btnClose\"", "click \"panel join alliance(Clone)/btnClose\"", "click btnCreate", "type inputName Vanguard",
            "click \"panel create alliance(Clone)/btnCreate\"", "screen", "click \"Button(Clone)\"",
            "click btnDesignLogo", "wait 1", "screen", "click \"select alliance logo(Clone)/btnClose\"", "type inputTag VGD",
            "click \"panel create alliance(Clone)/btnCreate\"", "click btnAlliance", "screen", "click btnMembers");
        Assert.Contains("panel join or create alliance(Clone)/btnJoin: button", r.Output);
        Assert.Contains("panel join or create alliance(Clone)/btnCreate: button", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("GET /alliance/alliance_rank_by_name_lang/Ari/EN"));
        string found = r.Output.Split("== screen:")[2];
        Assert.Contains("allianceEntryViewList0/lblName: label \"Aries\"", found);
        Assert.DoesNotContain("allianceEntryViewList1", found);
        Assert.Contains(r.Requests, q => q.StartsWith("GET /alliance/get/" + aries));
        Assert.Contains("panel other alliance(Clone)/lblAllianceLeader: label \"Alliance Leader: Hamal\"", found);
        Assert.Contains("panel other alliance(Clone)/lblMight: label \"Might: 280\"", found);
        Assert.Contains("panel other alliance(Clone)/lblMembers: label \"2\"", found);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /alliance/mailall allianceId=" + aries + "&title=Envoy&message=Hail_Aries&"));
        foreach (var member in new[] { "Hamal", "Mesarthim" })
            Assert.Contains(st.Accounts.Values.Single(a => a.Name == member).Docs["Model.Game.UsrMail"], m => (string)m["subject"] == "Envoy");
        Assert.Contains("panel message(Clone)/lblMessage: label \"Alliance description cannot be empty.\"", r.Output.Split("== screen:")[3]);
        Assert.Contains("baseViewList1/logoEntries0/btnSelect: button sprite \"flag_bg07\"", r.Output.Split("== screen:")[4]);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /alliance name=Vanguard&tag=VGD&logoBase=01&logoCrest=01&language=EN"));
        Assert.Contains("panel alliance(Clone)/lblName: label \"Vanguard\"", r.Output);
        Assert.Contains("panel alliance(Clone)/lblAllianceLeader: label \"Alliance Leader: Mintaka\"", r.Output);
        Assert.Contains("panel alliance(Clone)/lblMembers: label \"1/30 members\"", r.Output);
        Assert.Contains("panel alliance(Clone)/btnManageAlliance: button", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("GET /alliance/members/"));
    }
}

// Alliance managed by the leader: Deneb leads Cygnus, which Sadr (weaker, so listed second) has joined. Members lists
// both; Sadr's Change Grade promotes him (officer), Remove (confirmed) kicks him out, and the list keeps Deneb only.
// The settings' name, tag, slogan and message panels open holding the alliance's current ones, which Change sends back
// unedited.
public class AllianceLeaderManagesAMemberTests
{
    [Fact]
    public void LeaderPromotesAndKicksOutAMember()
    {
        var st = PlayerSession.Server;
        var sadr = st.Register("Sadr", new Dictionary<string, string>());
        var sadrGame = sadr.Docs[GameServer.State.GameAccountType][0];
        sadrGame["vals"]["Might"] = 10;
        st.OnRegister["Deneb"] = a =>
        {
            GameServer.SocialRoutes.Route(st, a, "alliance", new Dictionary<string, string> { ["name"] = "Cygnus", ["tag"] = "CYG" });
            var alliance = a.Docs["Model.Multiplayer.UsrAlliance"][0];
            alliance["memberList"].AsArray().Add(sadr.GameAccountId);
            sadrGame["allianceId"] = (string)alliance["id"];
            sadrGame["alliance"] = "Cygnus";
            sadrGame["allianceTag"] = "CYG";
            alliance["publicMessage"] = "Swans_welcome";
            alliance["internalMessage"] = "Muster_at_dawn";
        };
        var r = PlayerSession.Play("Deneb", "click btnAlliance", "click btnMembers", "screen", "click memberRowViewList1/btnManage",
            "click btnChangeGrade", "wait 1", "screen", "click btnRemove", "click \"Button(Clone)\"", "wait 1", "screen",
            "click btnManageAlliance", "click btnName", "click \"panel change alliance name(Clone)/btnChange\"", "wait 1",
            "click btnTag", "click \"panel change alliance tag(Clone)/btnChange\"", "wait 1",
            "click btnPublicMessage", "click \"panel change alliance slogan(Clone)/btnChange\"", "wait 1",
            "click btnInternalMessage", "click \"panel change alliance message(Clone)/btnChange\"", "wait 1");
        string o = r.Output;
        Assert.Contains("memberRowViewList0/lblName: label \"[CYG] Deneb\"", o);
        Assert.Contains("memberRowViewList1/lblName: label \"[CYG] Sadr\"", o);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /alliance/promote memberId=" + sadr.GameAccountId + "&"));
        Assert.Contains("panel manage member(Clone)/lblGrade: label \"Officer\"", o);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /alliance/kickout memberId=" + sadr.GameAccountId + "&"));
        Assert.Contains("memberRowViewList0/lblName: label \"[CYG] Deneb\"", r.LastScreen);
        Assert.DoesNotContain("Sadr", r.LastScreen);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /alliance/name name=Cygnus&"));
        Assert.Contains(r.Requests, q => q.StartsWith("POST /alliance/tag tag=CYG&"));
        Assert.Contains(r.Requests, q => q.StartsWith("POST /alliance/publicmessage publicmessage=Swans_welcome&"));
        Assert.Contains(r.Requests, q => q.StartsWith("POST /alliance/internalmessage internalmessage=Muster_at_dawn&"));
    }
}

// An alliance with a member logging in: Albireo is a member of Gienah's Swan. Its login brings the alliance
// and its members, so Home has its top bar and chat, and the alliance panel names the leader; the alliance's settings
// are the leader's and officers' (off for a member). Its mail to all members reaches each one's box, its own too. Its
// line to the alliance chat reaches it, and not Sadalsuud, a player outside the alliance who is on Home meanwhile. A
// member may neither promote nor remove a member; it leaves the alliance (Leave Alliance, confirmed), and Alliance
// then opens join-or-create.
public class AllianceMemberLogsInTests
{
    [Fact]
    public void MemberSeesItsAllianceMailsItAndItsChatStaysInside()
    {
        var st = PlayerSession.Server;
        var leader = st.Register("Gienah", new Dictionary<string, string>());
        GameServer.SocialRoutes.Route(st, leader, "alliance", new Dictionary<string, string> { ["name"] = "Swan", ["tag"] = "SWN" });
        string allianceId = (string)leader.Docs[GameServer.State.GameAccountType][0]["allianceId"];
        st.OnRegister["Albireo"] = a => GameServer.SocialRoutes.Route(st, a, "alliance/join", new Dictionary<string, string> { ["allianceId"] = allianceId });
        var outsider = Task.Run(() => PlayerSession.Play("Sadalsuud", "wait 40", "screen"));
        for (int i = 0; i < 240 && !st.Requests.Any(q => q.account == "Sadalsuud" && q.line.StartsWith("POST /quest/get/adventure")); i++)
            Thread.Sleep(500);
        var r = PlayerSession.Play("Albireo", "click btnAlliance", "click btnManageAlliance", "screen", "click \"panel alliance settings(Clone)/btnClose\"",
            "click btnMessage", "type inputTitle Muster", "type inputMessage Gather_at_Swan", "click btnSemd", "wait 1", "click \"panel alliance(Clone)/btnClose\"",
            "click btnLog", "click btnClan", "type input Swan_rally_at_dawn", "click btnSend", "wait 2", "screen",
            "click btnMail", "click \"panel attack events(Clone)/btnMail\"", "wait 1", "screen", "click \"panel attack events(Clone)/btnClose\"",
            "click btnAlliance", "click btnMembers", "click memberRowViewList0/btnManage", "screen", "click \"panel manage member(Clone)/btnClose\"",
            "click btnManageAlliance", "click btnDisband", "click \"Button(Clone)\"", "wait 1", "click btnAlliance", "screen");
        var screens = r.Output.Split("== screen:");
        Assert.Contains("panel main top(Clone)/lblGemAmount: label \"200\"", screens[1]);
        Assert.Contains("panel alliance(Clone)/lblAllianceLeader: label \"Alliance Leader: Gienah\"", screens[1]);
        Assert.Contains("panel alliance(Clone)/lblMembers: label \"2/30 members\"", screens[1]);
        Assert.Contains("panel alliance settings(Clone)/btnRecruitment: button (disabled)", screens[1]);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /alliance/mailall allianceId=" + allianceId + "&title=Muster&message=Gather_at_Swan&"));
        Assert.Contains(leader.Docs["Model.Game.UsrMail"], m => (string)m["subject"] == "Muster" && (string)m["mailType"] == "AllianceMessage");
        Assert.Contains("chatMessagesAlliance0/lblMessage: label \"Swan_rally_at_dawn\"", screens[2]);
        lock (st.Chats)
        {
            Assert.Contains(st.Chats, c => (string)c["targetId"] == "alliance_" + allianceId && (string)c["message"] == "Swan_rally_at_dawn");
        }
        Assert.Contains("mailViews0/lblTitle: label \"Muster\"", screens[3]);
        Assert.DoesNotContain("Swan_rally_at_dawn", outsider.Result.Output);
        Assert.Contains("panel manage member(Clone)/btnChangeGrade: button (disabled)", screens[4]);
        Assert.Contains("panel manage member(Clone)/btnRemove: button (disabled)", screens[4]);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /alliance/leave"));
        Assert.Contains("panel join or create alliance(Clone)/btnJoin: button", r.LastScreen);
    }
}

// Chat, alliance help, player info and boards with two players. Altair writes a line to the world chat, creates an
// alliance and asks it for help with an upgrade (its own request is not one to answer: count 0, Help and Help All off).
// Vega finds the alliance by name and joins it (it approves on its own), helps Altair's request (1 of 5, Help off,
// nothing left to answer), which takes CfgGame memberHelpTimeinSecond (60 s) off Altair's upgrade. Altair, back
// meanwhile, finishes the upgrade with gems, and its request leaves Vega's help list and the alliance help button while
// Vega plays on (no relogin). Vega opens Altair's info from the chat line; and sees the alliance first on the might
// board (two members, Altair's might above what the other tests build), and itself on the player board. The world chat
// holds Altair's line only: the tests that write there run one at a time ("World chat"), and this one clears it.
[Collection("World chat")]
public class TwoPlayersChatHelpInfoBoardsTests
{
    [Fact]
    public void MemberHelpsAnotherOpensItsInfoFromChatAndSeesTheAllianceBoard()
    {
        lock (PlayerSession.Server.Chats) PlayerSession.Server.Chats.RemoveAll(c => (string)c["targetId"] == "server_1");
        PlayerSession.Server.OnRegister["Altair"] = x => x.Docs[GameServer.State.GameAccountType][0]["vals"]["Might"] = 1000;
        var a = PlayerSession.Play("Altair", "type input Hi_all_from_Altair", "click btnSend", "screen",
            "click btnAlliance", "click btnCreate", "type inputName Lyrae", "type inputTag LYR", "click \"panel create alliance(Clone)/btnCreate\"",
            "click btnZoom", "click btnOpen#1", "click \"icon button(Clone)#2\"", "click btnBuild", "screen", "click btnHelp",
            "click btnAllianceHelp", "screen");
        lock (PlayerSession.Server.Chats)
        {
            Assert.Contains(PlayerSession.Server.Chats, c => (string)c["senderName"] == "Altair"
                && (string)c["targetId"] == "server_1" && (string)c["message"] == "Hi_all_from_Altair");
        }
        Assert.Contains("panel chat main(Clone)/lblLastMessage: label \"Hi_all_from_Altair\"", a.Output);
        Assert.Contains("progressRoot/panel progress(Clone)/btnHelp: button", a.Output);
        Assert.Contains(a.Requests, q => q.StartsWith("POST /alliance/request_help positionId=p1&cfgThingId=hq&"));
        Assert.Contains(a.Requests, q => q.StartsWith("GET /alliance/members_need_help"));
        string s = a.LastScreen;
        Assert.Contains("panel main top(Clone)/memberHelp/lblCount: label \"0\"", s);
        Assert.Contains("memberHelpRowViewList0/lblName: label \"[LYR] Altair\"", s);
        Assert.Contains("memberHelpRowViewList0/lblDesc: label \"Build: Lv 2 Headquarters\"", s);
        Assert.Contains("memberHelpRowViewList0/lblHelpCount: label \"0/5\"", s);
        Assert.Contains("memberHelpRowViewList0/btnHelp: button (disabled)", s);
        Assert.Contains("panel member helps(Clone)/btnHelpAll: button (disabled)", s);

        var altair = PlayerSession.Server.Accounts.Values.Single(x => x.Name == "Altair");
        var game = altair.Docs[GameServer.State.GameAccountType][0];
        string allianceId = (string)game["allianceId"];
        var vega = Task.Run(() => PlayerSession.Play("Vega", "click btnAlliance", "click btnJoin", "type \"panel join alliance(Clone)/input\" Lyrae",
            "click \"panel join alliance(Clone)/btnSearch\"", "click allianceEntryViewList0/btnApply", "click btnAllianceHelp",
            "screen", "click memberHelpRowViewList0/btnHelp", "wait 1", "screen", "wait 40", "screen", "click btnLog", "click chatMessagesWorld0/btnPlayer",
            "wait 1", "screen", "click btnAllianceLeaderboard", "screen", "click btnPlayerMight", "wait 1", "screen"));
        for (int i = 0; i < 240 && !PlayerSession.Server.Requests.Any(q => q.account == "Vega" && q.line.StartsWith("POST /alliance/help_a_member")); i++)
            Thread.Sleep(500);
        Thread.Sleep(2000);
        var back = PlayerSession.Restart("Altair", "click btnSpeedUp", "click btnFinishBuilding", "wait 1", "screen");
        Assert.Contains("/lblNotice: label \"Headquarters upgraded to Lv2.\"", back.LastScreen);
        var b = vega.Result;
        Assert.Contains(b.Requests, q => q.StartsWith("GET /alliance/alliance_rank_by_name/Lyrae"));
        Assert.Contains(b.Requests, q => q.StartsWith("POST /alliance/join allianceId=" + allianceId + "&"));
        int helped = b.Output.IndexOf("> click memberHelpRowViewList0/btnHelp", StringComparison.Ordinal), waited = b.Output.IndexOf("> wait 40", StringComparison.Ordinal);
        string help = b.Output.Substring(helped, waited - helped);
        Assert.Contains("panel member helps(Clone)/btnHelpAll: button\n", b.Output.Substring(0, helped));
        Assert.Contains(b.Requests, q => q.StartsWith("POST /alliance/help_a_member receiverId=" + altair.GameAccountId + "&positionId=p1&cfgThingId=hq&level=2&"));
        Assert.Contains("memberHelpRowViewList0/lblName: label \"[LYR] Altair\"", help);
        Assert.Contains("memberHelpRowViewList0/lblHelpCount: label \"1/5\"", help);
        Assert.Contains("memberHelpRowViewList0/btnHelp: button (disabled)", help);
        Assert.Contains("panel member helps(Clone)/lblHelpReward: label \"Rewards for help 1/10\"", help);
        Assert.Contains("panel main top(Clone)/memberHelp/lblCount: label \"0\"", help);
        Assert.Contains("panel main top(Clone)/btnAllianceHelp: button", help);
        string ended = b.Output.Substring(waited, b.Output.IndexOf("> click btnLog", StringComparison.Ordinal) - waited);
        Assert.Contains("panel member helps(Clone)/lblHelpReward: label \"Rewards for help 1/10\"", ended);
        Assert.DoesNotContain("memberHelpRowViewList0/lblName", ended);
        Assert.DoesNotContain("btnAllianceHelp", ended);
        Assert.DoesNotContain(b.Requests, q => q.StartsWith("POST /session"));                  // no relogin

        Assert.Contains(b.Requests, q => q.StartsWith("GET /friend/user_info/" + altair.GameAccountId + " "));
        Assert.Contains("panel usr info from chat(Clone)/lblName: label \"[LYR] Altair\"", b.Output);
        Assert.Contains(b.Requests, q => q.StartsWith("GET /alliance/alliance_rank_by_might"));
        Assert.Contains("panel alliance leaderboard(Clone)/Scroll View/grid/allianceEntryViewList0/lblName: label \"[LYR] Lyrae\"", b.Output);
        Assert.Contains("panel alliance leaderboard(Clone)/Scroll View/grid/allianceEntryViewList0/lblPlayerCount: label \"2/30\"", b.Output);
        Assert.Contains("panel alliance leaderboard(Clone)/Scroll View/grid/allianceEntryViewList0/lblBtnText: label \"Joined\"", b.Output);
        Assert.Contains(b.Requests, q => q.StartsWith("GET /rank/ServerMight"));
        s = b.LastScreen;
        Assert.Contains("panel alliance leaderboard(Clone)/Scroll View/gridPlayers/playerRankViewList0/lblScoreName: label \"Might\"", s);
        Assert.Contains("panel alliance leaderboard(Clone)/Scroll View/gridPlayers/playerRankViewList0/lblRank: label \"1\"", s);    // ranks from 0, shown from 1
        Assert.Contains("panel alliance leaderboard(Clone)/myRank/lblName: label \"[LYR] Vega\"", s);
        Assert.Contains("panel alliance leaderboard(Clone)/myRank/lblScore: label \"140\"", s);
    }
}

// The server's running event (Pirate Week on Terra Nova) opens from Event; Rank there shows the planet's
// leaderboard with the player's own row.
public class EventTests
{
    [Fact]
    public void EventDetailAndItsPlanetRanking()
    {
        var r = PlayerSession.Play("Hadar", "wait 5", "click btnEvent", "screen", "click btnRank", "screen");
        Assert.Contains(r.Requests, q => q.StartsWith("GET /dynamic/Model.Atlas.UsrSchedule/by_server_id/1"));
        Assert.Contains("panel event detail(Clone)/lblTitle: label \"Pirate Week\"", r.Output);
        Assert.Contains("panel event detail(Clone)/lblSubTitle: label \"Defeat the pirates\"", r.Output);
        Assert.Contains("panel event detail(Clone)/lblPeriod: label \"Event Duration : ", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("GET /rank/get/p1"));
        string s = r.LastScreen;
        Assert.Contains("panel leaderboard(Clone)/lblTitle: label \"Terra Nova Leaderboard\"", s);
        Assert.Contains("panel leaderboard(Clone)/myPlayerRankEntryView/lblName: label \"Hadar\"", s);
    }
}

// Rules the jobs rest on, through the game's services and models with their documents in RepositoryDao.
[Collection("Unity engine")]
public class ProfileAllianceRanksEventsRuleTests
{
    static ProfileAllianceRanksEventsRuleTests()
    {
        UnityEngine.Internal.Host.PersistentDataPath = Directory.CreateTempSubdirectory("socialrules").FullName;
    }

    static void Rank(string id, string name, string tag, long might, DefaultLang lang)
    {
        var a = new AllianceRank { id = id, allianceId = id, name = name, tag = tag, might = might, language = lang };
        RepositoryDao<AllianceRank>.AddToRepository(a.repoId, a);
    }

    // The alliance search matches a case-insensitive prefix of the name or the tag, with or without
    // a language, strongest first.
    [Fact]
    public void AllianceSearchMatchesNameOrTagPrefixStrongestFirst()
    {
        Rank("r17_a", "Zqxalpha", "ZQA", 100, DefaultLang.EN);
        Rank("r17_b", "Bravo", "zqxb", 300, DefaultLang.DE);
        Rank("r17_c", "ZQXcharlie", "CHA", 200, DefaultLang.EN);
        Rank("r17_d", "Delta", "DEL", 400, DefaultLang.EN);

        Assert.Equal(new[] { "r17_b", "r17_c", "r17_a" }, Service.AllianceService.GetAllianceRankLike("zQx").Select(e => e.id));
        Assert.Equal(new[] { "r17_c", "r17_a" }, Service.AllianceService.GetAllianceRankLike("zqx", "EN").Select(e => e.id));
        Assert.Empty(Service.AllianceService.GetAllianceRankLike("qx"));                    // a prefix, not a part
        var byMight = Service.RankService.GetAllianceRankByMight().Where(e => e.id.StartsWith("r17_")).Select(e => e.id);
        Assert.Equal(new[] { "r17_d", "r17_b", "r17_c", "r17_a" }, byMight);
    }

    // The leader and the officers are told apart from the members; an alliance not held locally gives None.
    [Fact]
    public void MemberTypesAndTheirIcons()
    {
        var alli = new UsrAlliance { id = "m17_alli", leader = "m17_lead", officerList = new List<string> { "m17_off" }, memberList = new List<string> { "m17_lead", "m17_off", "m17_mem" } };
        RepositoryDao<UsrAlliance>.AddToRepository(alli.repoId, alli);
        Assert.Equal(MemberType.Leader, Service.AllianceService.GetMemberType("m17_lead", "m17_alli"));
        Assert.Equal(MemberType.Officer, Service.AllianceService.GetMemberType("m17_off", "m17_alli"));
        Assert.Equal(MemberType.Member, Service.AllianceService.GetMemberType("m17_mem", "m17_alli"));
        Assert.Equal(MemberType.None, Service.AllianceService.GetMemberType("m17_lead", "m17_nowhere"));
    }

    // A help row offers Help for another member's request that this account has not helped yet and that is not
    // full; its count is the helps received over the most it takes.
    [Fact]
    public void HelpRowOffersHelpOnlyForAnothersOpenRequest()
    {
        var me = InProcess.LogIn(new Model.Game.UsrGameAccount { id = "h17_me", playerId = "p_h17", allianceId = "h17_alli", helpHashes = new List<string>() });
        var alli = new UsrAlliance { id = "h17_alli", leader = "h17_other", officerList = new List<string>(), memberList = new List<string> { "h17_other", me.id },
            buildingHelps = new Dictionary<string, AllianceHelp>(), researchHelps = new Dictionary<string, AllianceHelp>() };
        RepositoryDao<UsrAlliance>.AddToRepository(alli.repoId, alli);
        RepositoryDao<Model.Item.CfgThing>.AddToRepository("h17_lab", new Model.Item.CfgThing { dataId = "h17_lab", name = "Lab" });
        var other = new UsrInfo { id = "h17_other", usrGameAccountId = "h17_other", allianceId = "h17_alli", name = "Other", icon = "icon1" };

        bool Offered(string asker, int received, params string[] helped)
        {
            var help = new AllianceHelp { usrGameAccountId = asker, positionId = "", cfgThingId = "h17_lab", level = 3, helpMax = 5, helpReceived = received, helpedAccIds = helped };
            var row = new ViewModel.MemberHelpRowVM();
            row.UpdateContent(new ViewModel.MemberHelpRowVM.Parameters { usrInfo = other, allianceHelp = help });
            Assert.Equal(received + "/5", row.helpCount);
            Assert.Matches("^Research: [Ll]v 3 Lab$", row.desc);    // "lv" is localized once the language loads
            return row.helpEnabled;
        }
        Assert.True(Offered("h17_other", 4));
        Assert.False(Offered("h17_other", 5));                 // full
        Assert.False(Offered("h17_other", 1, me.id));          // helped already
        Assert.False(Offered(me.id, 0));                       // one's own
    }

    // A planet's board holds the all-planet ranks of that planet and period, ranks 0 to 49, in rank order;
    // the player's own row is found the same way.
    [Fact]
    public void PlanetLeaderboardKeepsTopFiftyOfThePeriod()
    {
        void Add(string id, string acc, string planet, int period, int rank, RankType type)
        {
            var u = new UsrRank { id = id, usrGameAccountId = acc, planetId = planet, period = period, rank = rank, rankType = type };
            RepositoryDao<UsrRank>.AddToRepository(u.repoId, u);
        }
        Add("k17_1", "k17_a", "k17_p", 0, 3, RankType.PlanetAll);
        Add("k17_2", "k17_b", "k17_p", 0, 1, RankType.PlanetAll);
        Add("k17_3", "k17_c", "k17_p", 0, 50, RankType.PlanetAll);     // past the top 50
        Add("k17_4", "k17_d", "k17_p", 1, 2, RankType.PlanetAll);      // another period
        Add("k17_5", "k17_e", "k17_p", 0, 2, RankType.PlanetBattle);   // another ranking
        Add("k17_6", "k17_f", "k17_q", 0, 1, RankType.PlanetAll);      // another planet
        Assert.Equal(new[] { "k17_2", "k17_1" }, Service.MapService.GetUsrRankForLeaderBoard("k17_p", 0).Select(e => e.id));
        Assert.Equal("k17_4", Service.MapService.GetUsrRank("k17_d", "k17_p", 1).id);
        Assert.Null(Service.MapService.GetUsrRank("k17_e", "k17_p", 0));
    }

    // The running schedule is the one whose ranking started; its time left counts to the ranking's end, a
    // noticed one's to its start, an ended one shows "-".
    [Fact]
    public void ScheduleStatusAndTimeLeft()
    {
        var now = DateTime.Now;
        DateTime Server(double hours) => now - (Service.TimeService.ToLocalTime(now) - now) + TimeSpan.FromHours(hours);
        var noticed = new UsrSchedule { id = "e17_n", rankStatus = EventStatus.Noticed, rankStartAt = Server(2), rankEndAt = Server(50) };
        var started = new UsrSchedule { id = "e17_s", rankStatus = EventStatus.RankStarted, rankStartAt = Server(-1), rankEndAt = Server(3) };
        var ended = new UsrSchedule { id = "e17_e", rankStatus = EventStatus.RankEnded, rankStartAt = Server(-9), rankEndAt = Server(-1) };
        RepositoryDao<UsrSchedule>.ClearRepository();   // only these: the background sync (MetaGameVM) leaves the server's
        foreach (var u in new[] { noticed, started, ended })
            RepositoryDao<UsrSchedule>.AddToRepository(u.repoId, u);

        Assert.Same(started, Service.EventService.GetActiveSchedule());
        Assert.Equal(new[] { "e17_n", "e17_s" }, Service.EventService.GetActiveOrWaitingSchedules().Select(e => e.id).Where(i => i.StartsWith("e17_")).OrderBy(i => i));
        noticed.UpdateTimeLeft();
        started.UpdateTimeLeft();
        ended.UpdateTimeLeft();
        Assert.Matches("^0(1:59:[0-9]{2}|2:00:00)$", noticed.timeLeft);
        Assert.Matches("^0(2:59:[0-9]{2}|3:00:00)$", started.timeLeft);
        Assert.Equal("-", ended.timeLeft);
    }
}
