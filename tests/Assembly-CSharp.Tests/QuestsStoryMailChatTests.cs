using System.IO;
using Model;
using Model.Game;
using Model.Multiplayer;
using Service;
using ViewModel;
using Xunit;

// Quests, the tutorial and hints, the auto-play assistant, mail and chat, played from Home; then the rules
// they rest on, through the game's own services and models.
[Collection("World chat")]
public class QuestsStoryMailChatTests
{
    // Home holds the recommended quest; its quest button opens the quest panel. The account's first adventure
    // quest (a Power Plant) was made before the plant stood, so it counted 0; the stand-in counts it again from the
    // account when it is read (the login's documents: 1/1), so its row offers Claim; claiming it brings its
    // reward (rb_quest: 1000 money, 100 power, 10 gems) to the top bar, empties Home's quest badge and takes the claimed
    // quest's title and Claim off Home's recommended quest. The daily tab asks for the daily set. On the timed tab, Go
    // starts a 10 s patrol (its timer runs, with neither Go nor Claim); once it is up the client has the stand-in finish
    // it, and Claim brings 10 gems more.
    [Fact]
    public void QuestButtonOpensTheQuestsAndAFinishedQuestIsClaimed()
    {
        PlayerSession.Server.OnRegister["Quester"] = a =>
        {
            var plant = a.Docs[GameServer.State.GameAccountType][0]["buildingDict"]["p3"];
            plant["level"] = 0;
            GameServer.ProgressRoutes.Route(PlayerSession.Server, a, "quest/get/adventure", new Dictionary<string, string> { ["count"] = "1", ["questSetId1"] = "1" });
            plant["level"] = 1;
        };
        var r = PlayerSession.Play("Quester", "screen", "click btnQuest", "wait 1", "screen", "click questEntryViewList1/btnClaim", "click btnDailyQuest", "screen",
            "click btnRegularQuest", "click questEntryViewList0/btnGo", "wait 2", "screen", "wait 13", "screen", "click questEntryViewList0/btnClaim", "wait 1", "screen");
        var screens = r.Output.Split("== screen:");
        Assert.Contains("recommended quest/objUi/lblTitle: label \"Tutorial: Build a Power Plant\"", screens[1]);
        Assert.Contains("recommended quest/objUi/btnClaim: button", screens[1]);
        Assert.Contains("questEntryViewList1/lblTime: label \"1/1\"", screens[2]);
        Assert.Contains("panel quests(Clone)/btnAdvQuest: button", screens[3]);
        Assert.Contains("questEntryViewList1/btnClaim: button", screens[2]);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /quest/claim/adventure usrQuestId="));
        Assert.Contains("panel main top(Clone)/anMoney: label \"6000\"", screens[3]);
        Assert.Contains("panel main top(Clone)/anResource1: label \"2100\"", screens[3]);
        Assert.Contains("panel main top(Clone)/lblGemAmount: label \"210\"", screens[3]);
        Assert.Contains("panel main top(Clone)/questReward/lblCount: label \"0\"", screens[3]);
        Assert.DoesNotContain("recommended quest/objUi/lblTitle: label \"Tutorial: Build a Power Plant\"", screens[3]);
        Assert.DoesNotContain("recommended quest/objUi/btnClaim", screens[3]);
        Assert.Contains("POST /quest/get/daily questSetId=rq_daily&softwareVersion=2.1.7", r.Requests);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /quest/start/regular usrQuestId="));
        Assert.Contains("questEntryViewList0/btnSpeedup: button", screens[4]);
        Assert.DoesNotContain("questEntryViewList0/btnGo", screens[4]);                 // started once
        Assert.DoesNotContain("questEntryViewList0/btnClaim", screens[4]);              // claimed only once finished
        Assert.Matches("questEntryViewList0/lblTime: label \"00:00:0[0-9]\"", screens[4]);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /quest/update/regular usrQuestId="));
        Assert.Contains("questEntryViewList0/lblTime: label \"Finished\"", screens[5]);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /quest/claim/regular usrQuestId="));
        Assert.Contains("panel main top(Clone)/lblGemAmount: label \"220\"", r.LastScreen);
    }

    // The tutorial's quest, Upgrade the Trading Floor to level 2, shows Go; the floor's upgrade is offered free
    // (the speed-up's "Free", sent without gems) and finished at once, and the quest's Go turns to Claim.
    [Fact]
    public void QuestBuildingIsFinishedFreeAndItsQuestOffersClaim()
    {
        PlayerSession.Server.OnRegister["Builder"] = a =>
        {
            a.Docs[GameServer.State.GameAccountType][0]["latestAdvQuestIndices"]["1"] = 0;
            GameServer.ProgressRoutes.Route(PlayerSession.Server, a, "quest/get/adventure", new Dictionary<string, string> { ["count"] = "1", ["questSetId1"] = "1" });
        };
        var r = PlayerSession.Play("Builder", "click btnZoom", "click btnOpen#2", "click \"icon button(Clone)#2\"", "click btnBuild", "screen",
            "click btnSpeedUp", "screen", "click btnFinishBuilding", "wait 2", "screen");
        var screens = r.Output.Split("== screen:");
        Assert.Contains("recommended quest/objUi/lblTitle: label \"Tutorial: Upgrade the Trading Floor to level 2\"", screens[1]);
        Assert.Contains("recommended quest/objUi/btnGo: button", screens[1]);
        Assert.Contains("panel accelerate(Clone)/lblGemCount: label \"Free\"", screens[2]);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /farm/finish_progress thingType=TradingFloor&positionId=p2&cfgThingId=trading_floor&cfgConsumableId=&stack=0&byGem=0"));
        Assert.Contains("lblNotice: label \"Trading Floor upgraded to Lv2.\"", r.LastScreen);
        Assert.Contains("recommended quest/objUi/btnClaim: button", r.LastScreen);
    }

    // Skipping the tutorial takes two confirmations ("No" to keep following it, then "Yes"); once the server
    // has it, the skip button gives way to the hint button, which opens the help panel.
    [Fact]
    public void SkippingTheTutorialTakesTwoConfirmationsAndBringsBackTheHints()
    {
        var r = PlayerSession.Play("Skipper", "click btnSkipTutorial", "click buttonParent/Button(Clone)#2",
            "click buttonParent/Button(Clone)#1", "click btnHint", "screen");
        Assert.Contains("POST /account/skip_tutorial skip=1&softwareVersion=2.1.7", r.Requests);
        Assert.DoesNotContain("btnSkipTutorial", r.LastScreen);
        Assert.Contains("panel hint(Clone)/btnClose: button", r.LastScreen);
    }

    // A player at Kepler Station is told its story (CfgStoryTrigger 1, one line); Next finishes it on the
    // account (quest/updateStory), and it does not come back, nor when the game starts again. A typed line goes to the
    // world chat; the chat's preset button opens the preset sentences; the second is picked into the input and sent, and
    // the chat shows it, its rows the channel's last two lines.
    [Fact]
    public void StoryPlaysOnceAndAPresetSentenceIsSent()
    {
        PlayerSession.Server.OnRegister["Keplero"] = a => a.Docs[GameServer.State.GameAccountType][0]["currentPlanetId"] = "p2";
        var r = PlayerSession.Play("Keplero", "wait 1", "screen", "click btnNext", "wait 2", "type input Ahoy_from_Keplero", "click btnSend", "wait 1", "click btnPreset", "screen",
            "click presetSentenceView1/presetSentence", "click btnSend", "wait 2", "screen");
        var screens = r.Output.Split("== screen:");
        Assert.Contains("panel story(Clone)/lblMessage: label \"Kepler Station, commander. Dock and resupply.\"", screens[1]);
        Assert.Contains("panel story(Clone)/lblName: label \"Mascot\"", screens[1]);
        Assert.Contains("POST /quest/updateStory storyTriggerId=1&softwareVersion=2.1.7", r.Requests);
        Assert.DoesNotContain("panel story(Clone)", screens[2] + screens[3]);
        Assert.Contains("presetSentenceView0/lblSentence: label \"Hello, commanders!\"", screens[2]);
        Assert.Contains("presetSentenceView1/lblSentence: label \"Need help here!\"", screens[2]);
        Assert.Contains("panel chat main(Clone)/lblLastMessage: label \"Need help here!\"", r.LastScreen);
        Assert.Matches("wrapContentWorld/[^/]+/lblMessage: label \"Ahoy_from_Keplero\"", r.LastScreen);
        Assert.Matches("wrapContentWorld/[^/]+/lblMessage: label \"Need help here!\"", r.LastScreen);
        lock (PlayerSession.Server.Chats)
        {
            Assert.Contains(PlayerSession.Server.Chats, c => (string)c["senderName"] == "Keplero" && (string)c["message"] == "Need help here!");
        }
        var again = PlayerSession.Restart("Keplero", "wait 1", "screen");
        Assert.Contains("== screen: scene \"Home\"", again.LastScreen);
        Assert.DoesNotContain("panel story(Clone)", again.Output);
    }

    // Home's mail button opens the battle reports and mail; the mail tab asks for the unread mail, which holds a
    // new account's welcome mail. Its row opens the mail; deleting it sends mail/read with delete=1, closes the mail
    // and takes its row off the unread list. A player's mail, from Hollis renamed Hollister, names its sender by the new name.
    [Fact]
    public void MailButtonOpensTheUnreadMailWhichIsReadAndDeleted()
    {
        var r = PlayerSession.Play("Postman", "click btnMail", "click \"panel attack events(Clone)/btnMail\"",
            "click mailViews0/btnDetail", "screen", "click btnDelete", "wait 1", "screen");
        Assert.Contains("POST /accountupdate/events lastAttackEvent=&lastDefendEvent=&softwareVersion=2.1.7", r.Requests);
        Assert.Contains("GET /mail/getunread softwareVersion=2.1.7", r.Requests);
        Assert.Contains("panel mail detail(Clone)/lblContent: label \"Welcome to the sector, commander.\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /mail/read usrMailId=") && q.Contains("_welcome&delete=1"));
        Assert.Contains("panel attack events(Clone)/btnSavedMail: button", r.LastScreen);
        Assert.DoesNotContain("panel mail detail(Clone)", r.LastScreen);
        Assert.DoesNotContain("mailGrid/mailViews0/lblTitle", r.LastScreen);

        var st = PlayerSession.Server;
        var sender = st.Register("Hollis", new Dictionary<string, string>());
        GameServer.SocialRoutes.Route(st, sender, "account/name", new Dictionary<string, string> { ["name"] = "Hollister", ["cfgConsumableId"] = "name_changer", ["buyNuse"] = "1" });
        var postman = st.Accounts.Values.Single(a => a.Name == "Postman");
        GameServer.ProgressRoutes.Route(st, sender, "mail/mail", new Dictionary<string, string> { ["usrGameAccountId"] = postman.GameAccountId, ["title"] = "Supplies", ["message"] = "Crates at the port." });
        var again = PlayerSession.Restart("Postman", "click btnMail", "click \"panel attack events(Clone)/btnMail\"", "click mailViews0/btnDetail", "screen");
        Assert.Contains("panel mail detail(Clone)/lblTitle: label \"Hollister:Supplies\"", again.LastScreen);
        Assert.Contains("panel mail detail(Clone)/lblContent: label \"Crates at the port.\"", again.LastScreen);
    }

    // The chat line sent to the world channel and read by another player is in
    // TwoPlayersChatHelpInfoBoardsTests (ProfileAllianceRanksEventsTests.cs).

    // ---- the rules, in-process ----
    [Collection("Unity engine")]
    public class Rules
    {
        static UsrGameAccount Account(string id)
        {
            return new UsrGameAccount
            {
                id = id,
                playerId = "p_" + id,
                adventureQuests = new Dictionary<string, UsrQuest>(),
                hintDict = new Dictionary<UITutorialHint.Hint, int>(),
                readMailIds = new List<string>(),
                buildingInProgress = new List<string>(),
                buildingDict = new Dictionary<string, Model.Farm.UsrBuilding>(),
            };
        }

        // A quest's progress is the server's achieved count over its requirement while nothing of it is being built; the
        // quest row offers Claim only at full progress.
        [Fact]
        public void QuestProgressIsTheAchievedCountOverTheRequirement()
        {
            var acc = Account("qp");
            var building = new UsrQuest { id = "q1", questType = QuestType.Building, cfgThingId = "hq", level = 2, achieved = 1, req = 2 };
            building.UpdateProgress(acc);
            Assert.Equal(0.5f, building.progress);

            var battle = new UsrQuest { id = "q2", questType = QuestType.Battle, achieved = 3, req = 3 };
            battle.UpdateProgress(acc);
            Assert.Equal(1f, battle.progress);

            // A timed quest that has not started keeps its progress.
            var timed = new UsrQuest { id = "q3", questType = QuestType.Time, req = 600, started = false };
            timed.UpdateProgress(acc);
            Assert.Equal(0f, timed.progress);
        }

        // A research quest follows the timer of its own research only; while another research runs it keeps the achieved
        // count over the requirement. Researches are kept under their config id, as the stand-in keeps them.
        [Fact]
        public void AResearchQuestFollowsItsOwnResearchOnly()
        {
            var acc = Account("qtech");
            acc.thingDict = new Dictionary<string, Model.Item.UsrThing>
            {
                ["qt_build"] = new Model.Item.UsrThing { id = "qtech_qt_build", cfgThingId = "qt_build", level = 1, status = BuildingStatus.Upgrading, progress = 0.7f },
            };
            acc.researchInProgress = new List<string> { "qt_build" };
            var quest = new UsrQuest { id = "q4", questType = QuestType.Tech, cfgThingId = "qt_cash", level = 2, achieved = 0, req = 1 };
            quest.UpdateProgress(acc);
            Assert.Equal(0f, quest.progress);

            acc.thingDict["qt_cash"] = new Model.Item.UsrThing { id = "qtech_qt_cash", cfgThingId = "qt_cash", level = 0, status = BuildingStatus.Upgrading, progress = 0.4f };
            acc.researchInProgress.Add("qt_cash");
            quest.UpdateProgress(acc);
            Assert.Equal(0.4f, quest.progress);
        }

        // The tutorial can be skipped while it has not been and an adventure quest is held; a hint shows until it ends,
        // once its prerequisite has ended, and never after the tutorial is skipped.
        [Fact]
        public void TutorialSkipAndHintsFollowTheAccount()
        {
            var acc = Account("tut");
            InProcess.LogIn(acc);
            Assert.False(GameAccountService.CanSkipTutorial());
            acc.adventureQuests["q1"] = new UsrQuest { id = "q1" };
            Assert.True(GameAccountService.CanSkipTutorial());

            Assert.False(GameAccountService.HintEnabled(UITutorialHint.Hint.Claim, UITutorialHint.Hint.RecommendedQuest));
            acc.hintDict[UITutorialHint.Hint.RecommendedQuest] = 1;
            Assert.True(GameAccountService.HintEnabled(UITutorialHint.Hint.Claim, UITutorialHint.Hint.RecommendedQuest));
            acc.hintDict[UITutorialHint.Hint.Claim] = 1;
            Assert.False(GameAccountService.HintEnabled(UITutorialHint.Hint.Claim, UITutorialHint.Hint.None));

            acc.tutorialSkipped = 1;
            Assert.False(GameAccountService.CanSkipTutorial());
            Assert.False(GameAccountService.HintEnabled(UITutorialHint.Hint.SpeedUp, UITutorialHint.Hint.None));
        }

        // Switched on, the assistant taps through the story on screen: at Kepler Station (not elsewhere) its one
        // line is told, the assistant taps Next, the story is finished on the account and its panel closes.
        [Fact]
        public async System.Threading.Tasks.Task AssistantTapsThroughTheStory()
        {
            var app = await GameServer.Server.StartAsync();
            try
            {
                InProcess.UsePlayerPrefabs();
                var acc = InProcess.Register(app, "Autopilot");
                Assert.True(InProcess.Call(cb => Connector.Instance.GetObjects<CfgStoryTrigger>("by_ver", "1", cb)));
                Assert.True(InProcess.Call(cb => Connector.Instance.GetObjects<CfgStory>("by_ver", "1", cb)));
                Assert.Null(QuestService.GetStoryTrigger(false));
                acc.currentPlanetId = "p2";
                var story = PanelStoryVM.Create(null, QuestService.GetStoryTrigger(false));
                Assert.Equal("Kepler Station, commander. Dock and resupply.", story.message);
                BaseVM.Instance<AutoPlayVM>().ToogleAutoPlay();
                // it taps each frame until the answer closes the story; the requests it sent are answered before the stand-in stops
                InProcess.RunUntil(() => story.closed && UnityEngine.Internal.Host.PendingRequests == 0);
                Assert.Equal(new[] { "1" }, acc.storyFinished);
            }
            finally
            {
                if (AutoPlayVM.autoPlay) BaseVM.Instance<AutoPlayVM>().ToogleAutoPlay();
                BaseVM.Instance<AutoPlayVM>(false)?.Close();
                UnityEngine.Internal.Host.PrefabFactory = null;
                await app.StopAsync();
            }
        }

        // On the timed tab the refresh block (a new set for gems) goes beneath the last quest: once one of the three is
        // claimed, the two left fill the list's two rows, and the block shows under the second.
        [Fact]
        public async System.Threading.Tasks.Task TimedTabShowsTheRefreshBeneathItsLastQuest()
        {
            var app = await GameServer.Server.StartAsync();
            PanelQuestsVM quests = null;
            try
            {
                InProcess.UsePlayerPrefabs();
                InProcess.Register(app, "Timekeeper");
                Assert.True(InProcess.Call(cb => Connector.Instance.GetObjects<CfgRegularQuestSet>("by_ver", "1", cb)));
                Assert.True(InProcess.Call(cb => Connector.Instance.GetObjects<CfgQuestSet>("by_ver", "1", cb)));
                Assert.True(InProcess.Call(cb => Connector.Instance.GetObjects<Model.Item.CfgThing>("by_ver", "1", cb)));
                quests = BaseVM.Instance<PanelQuestsVM>();
                InProcess.RunUntil(() => NGUIHost.Find("btnRegularQuest") != null);
                quests.RegularQuest();
                InProcess.RunUntil(() => quests.questEntrys.Length == 3 && UnityEngine.Internal.Host.PendingRequests == 0);
                var done = GameServer.Server.StateOf(app).Accounts.Values.Single(a => a.Name == "Timekeeper").Docs[GameServer.State.GameAccountType][0]["regularQuests"][quests.questEntrys[0].usrQuest.id];
                done["started"] = true;      // started an hour ago: its time is up
                done["startAt"] = DateTime.UtcNow.AddHours(-1).ToString("yyyy-MM-ddTHH:mm:ssZ");
                Assert.True(InProcess.Call(cb => QuestService.ClaimRegularQuestReward(quests.questEntrys[0].usrQuest.id, cb)));
                InProcess.RunUntil(() => quests.questEntrys.Length == 2);
                Assert.NotNull(NGUIHost.Find("questEntryViewList1/refresh"));
            }
            finally
            {
                quests?.Close();
                UnityEngine.Internal.Host.PrefabFactory = null;
                await app.StopAsync();
            }
        }

        // With no recommended quest, the switched-on assistant plans as for an optional one and its frame runs.
        [Fact]
        public void AssistantRunsWithoutARecommendedQuest()
        {
            var acc = InProcess.LogIn(Account("noquest"));
            Assert.Null(acc.recommendedQuest);
            var assistant = new AutoPlayVM();
            try
            {
                assistant.ToogleAutoPlay();
                assistant.Update();
            }
            finally
            {
                if (AutoPlayVM.autoPlay) assistant.ToogleAutoPlay();
                assistant.Close();
            }
        }

        // A second tap on Next at the story's end, before the answer, sends no second quest/updateStory.
        [Fact]
        public async System.Threading.Tasks.Task StoryEndTappedTwiceIsSentOnce()
        {
            var app = await GameServer.Server.StartAsync();
            try
            {
                InProcess.UsePlayerPrefabs();
                var acc = InProcess.Register(app, "Bard");
                Assert.True(InProcess.Call(cb => Connector.Instance.GetObjects<CfgStoryTrigger>("by_ver", "1", cb)));
                Assert.True(InProcess.Call(cb => Connector.Instance.GetObjects<CfgStory>("by_ver", "1", cb)));
                acc.currentPlanetId = "p2";
                var story = PanelStoryVM.Create(null, QuestService.GetStoryTrigger(false));
                story.Next();
                story.Next();
                InProcess.RunUntil(() => story.closed && UnityEngine.Internal.Host.PendingRequests == 0);
                Assert.Single(GameServer.Server.StateOf(app).Requests, q => q.line.StartsWith("POST /quest/updateStory"));
            }
            finally
            {
                UnityEngine.Internal.Host.PrefabFactory = null;
                await app.StopAsync();
            }
        }

        // Through the game's services against the stand-in: a won battle counts for each daily "Win a
        // battle" quest (a lost one does not), and claiming the HQ quest unlocks its feature, the map: its UnlockVM turns
        // active.
        [Fact]
        public async System.Threading.Tasks.Task WonBattleCountsAndAClaimUnlocksItsFeatures()
        {
            var app = await GameServer.Server.StartAsync();
            try
            {
                InProcess.UseServer(GameServer.Server.RootUrl(app));
                InProcess.UseApp();   // the claim's analytics event goes to the App's view
                var connector = Connector.Instance;
                Assert.True(InProcess.Call(connector.ContactMasterServer));
                Assert.True(InProcess.Call(cb => connector.GetObjects<CfgQuestSet>("by_ver", "1", cb)));
                Assert.True(InProcess.Call(cb => connector.RegisterUser("Victor", "", "1", cb)));
                var game = GameServer.Server.StateOf(app).Accounts.Values.Single(a => a.Name == "Victor").Docs[GameServer.State.GameAccountType][0];
                game["latestAdvQuestIndices"]["1"] = 1;
                game["buildingDict"]["p1"]["level"] = 2;
                Assert.True(InProcess.Call(GameAccountService.Login));
                var acc = GameAccountService.GetUsrGameAccount();
                Assert.True(InProcess.Call(cb => QuestService.GetDailyRequests("rq_daily", cb)));
                var none = new string[0];
                Assert.True(InProcess.Call(cb => BattleService.SubmitResult(false, 0, none, new int[0], none, new int[0], cb)));
                Assert.All(acc.dailyQuests.Values, q => Assert.Equal(0, q.achieved));
                Assert.True(InProcess.Call(cb => BattleService.SubmitResult(true, 0, none, new int[0], none, new int[0], cb)));
                Assert.Equal(3, acc.dailyQuests.Values.Count(q => q.achieved == 1));

                var bundle = new VMBundle();
                bundle.Write(new UnlockVM.Parameters { featureId = "map" });
                var unlock = new UnlockVM(bundle);
                Assert.False(unlock.active);
                Assert.True(InProcess.Call(cb => QuestService.GetAdventureQuests(cb)));
                var quest = acc.adventureQuests.Values.Single(q => q.cfgQuestId == "q_build_hq2");
                Assert.True(InProcess.Call(cb => QuestService.ClaimAdventureQuestReward(quest.id, cb)));
                Assert.True(acc.featureUnlocked.ContainsKey("map"));
                Assert.True(unlock.active);
            }
            finally
            {
                Connector.Instance.CloseSocket();
                await app.StopAsync();
            }
        }

        // Through the game's services against the stand-in: the account's updates tell of a defence fought since
        // they were last cleaned (Hadir's beaten attack: its notice, and its report counted), and of none once cleaned.
        [Fact]
        public async System.Threading.Tasks.Task DefenceIsToldUntilTheUpdatesAreCleaned()
        {
            var app = await GameServer.Server.StartAsync();
            try
            {
                var st = GameServer.Server.StateOf(app);
                var acc = InProcess.Register(app, "Defender");
                var raider = st.Register("Hadir", new Dictionary<string, string>());
                raider.Docs[GameServer.State.GameAccountType][0]["pvpFleetType"] = "Mining1";
                GameServer.PvpRoutes.Fought(st, raider, st.Accounts.Values.Single(a => a.Name == "Defender"), false, new Dictionary<string, string>(), new System.Text.Json.Nodes.JsonArray());
                Assert.True(InProcess.Call(BattleService.GetUsrUpdateOnly));
                acc.UpdateLastDefendEvent();
                Assert.Equal("Hadir was defeated by you.", acc.longNotice);
                Assert.Equal(1, GameAccountService.GetDefendEventCount());
                Assert.True(InProcess.Call(BattleService.CleanUsrUpdate));
                acc.DisplayLongNotice(string.Empty);
                Assert.True(InProcess.Call(BattleService.GetUsrUpdateOnly));
                acc.UpdateLastDefendEvent();
                Assert.Equal(string.Empty, acc.longNotice);
            }
            finally
            {
                await app.StopAsync();
            }
        }

        // A player's mail is unread or saved by its own status, a deleted one in neither; a system mail is unread until its
        // id is in the account's read list. Newest first.
        [Fact]
        public void MailIsSortedIntoUnreadAndSaved()
        {
            var acc = Account("mail");
            InProcess.LogIn(acc);
            foreach (var m in RepositoryDao<UsrMail>.GetAll().Keys) RepositoryDao<UsrMail>.RemoveFromRepository(m);
            var t = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            void Add(string id, MailType type, MailStatus status, int minutes)
            {
                RepositoryDao<UsrMail>.AddToRepository(id, new UsrMail { id = id, mailType = type, mailStatus = status, createdAt = t.AddMinutes(minutes) });
            }
            Add("m_old", MailType.PlayerMessage, MailStatus.Unread, 1);
            Add("m_new", MailType.PlayerMessage, MailStatus.Unread, 5);
            Add("m_kept", MailType.PlayerMessage, MailStatus.Read, 2);
            Add("m_gone", MailType.PlayerMessage, MailStatus.Deleted, 3);
            Add("m_sys", MailType.SystemGameMail, MailStatus.Unread, 4);

            Assert.Equal(new[] { "m_new", "m_sys", "m_old" }, MailService.UnreadMails().Select(m => m.id));
            Assert.Equal(new[] { "m_kept" }, MailService.SavedMails().Select(m => m.id));
            acc.readMailIds.Add("m_sys");
            Assert.Equal(new[] { "m_new", "m_old" }, MailService.UnreadMails().Select(m => m.id));
            Assert.Equal(new[] { "m_sys", "m_kept" }, MailService.SavedMails().Select(m => m.id));
        }

        // A new mail's title and message open as its view model holds them, "Tap to edit", in the inputs and the view model.
        [Fact]
        public void NewMailOpensWithItsTitleAndMessage()
        {
            InProcess.UsePlayerPrefabs();
            var mail = PanelCreateMessageVM.Create();
            try
            {
                InProcess.RunUntil(() => NGUIHost.DescribeScreen().Contains("panel create message(Clone)/inputMessage: input \"Tap to edit\""));
                Assert.Contains("panel create message(Clone)/inputTitle: input \"Tap to edit\"", NGUIHost.DescribeScreen());
                Assert.Equal("Tap to edit", mail.title);
            }
            finally
            {
                mail.Close();
                UnityEngine.Internal.Host.PrefabFactory = null;
            }
        }

        // A chat line is the player's own when its sender is the player; its time is the server's nanosecond stamp.
        [Fact]
        public void ChatLineIsOwnOrReceivedAndTimedInNanoseconds()
        {
            var acc = Account("chat");
            InProcess.LogIn(acc);
            var own = ChatMessageService.ReadChatMessage(new UsrChat { id = "c1", senderPlayerId = acc.playerId, timestamp = 1500000000L, command = "None" });
            Assert.Equal(ChatMessageVM.ChatMessageType.Send, own.chatMessageType);
            Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 1, 500, DateTimeKind.Utc), own.time);
            Assert.Equal("c1", own.guid);
            var other = ChatMessageService.ReadChatMessage(new UsrChat { id = "c2", senderPlayerId = "someone", timestamp = 0, command = "None" });
            Assert.Equal(ChatMessageVM.ChatMessageType.Receive, other.chatMessageType);
        }
    }
}
