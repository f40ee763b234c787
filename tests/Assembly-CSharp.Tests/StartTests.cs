using System.Reflection;
using Model;
using Model.Game;
using Model.Selreza;
using Service;
using UnityEngine;
using UnityEngine.Internal;
using ViewModel;
using Xunit;

// Job 2, the start screen: a new account is registered and the player continues to Home, whose top bar shows the account's resources.
public class StartTests
{
    [Fact]
    public void RegistersAndContinuesToHomeWithTheAccountsResources()
    {
        var r = PlayerSession.Play("Vega", "screen");
        Assert.Contains("== screen: scene \"Home\"", r.LastScreen);
        Assert.Contains("panel main top(Clone)/anMoney: label \"5000\"", r.LastScreen);
        Assert.Contains(PlayerSession.Server.Requests, q => q.line.StartsWith("POST /account ") && q.line.Contains("Vega"));
    }
}

// Jobs 2, 4 and 45 from the start, as a player plays them.
public class StartTestsPlayed
{
    // Job 2: a name shorter than three letters leaves Done disabled, and return does not register it either.
    [Fact]
    public void AShortNameIsRefusedOnReturn()
    {
        var r = PlayerSession.Play("Io", "screen");
        Assert.Contains("== screen: scene \"Login\"", r.LastScreen);
        Assert.Contains("Panel Game Start Registration(Clone)/btnDone: button (disabled)", r.LastScreen);
        Assert.Contains("Panel Game Start Registration(Clone)/Input_Registration: input \"Io\"", r.LastScreen);
        Assert.DoesNotContain(PlayerSession.Server.Requests, q => q.line.StartsWith("POST /account name=Io&"));
    }

    // Job 4: Settings, Account; the Facebook and Google sign-in stand-ins answer not signed in, so nothing is linked.
    [Fact]
    public void LinkingFacebookOrGoogleIsRefusedWhenNotSignedIn()
    {
        var r = PlayerSession.Play("Cygnus", "click btnSetting", "click btnS0Account", "click btnFacebook", "click btnGoogle", "screen");
        Assert.Contains("panel account(Clone)/lblFacebookBtn: label \"Connect\"", r.LastScreen);
        Assert.Contains("panel account(Clone)/lblGoogleBtn: label \"Connect\"", r.LastScreen);
        Assert.Contains("lblMessage: label \"Failed to logon to Facebook.\"", r.LastScreen);
        Assert.Contains("lblMessage: label \"Failed to logon to Google Play Games.\"", r.LastScreen);
        Assert.DoesNotContain(r.Requests, q => q.StartsWith("POST /account/attach"));
    }

    // Job 45: on Home the background sync keeps the timers of the top bar (the free draw is due, so its button shows the
    // draw-lot list's label), and asks for the draw-lot list once.
    [Fact]
    public void HomeTimersRunAndTheDrawLotListIsAskedOnce()
    {
        var r = PlayerSession.Play("Orion", "wait 2", "screen");
        Assert.Contains("panel main top(Clone)/lblTimeLeftToDrawLot: label \"Draw\"", r.LastScreen);
        Assert.Contains("panel main top(Clone)/lblShieldTimeLeft: label \"Off\"", r.LastScreen);
        Assert.Matches("lblDarkTrader: label \"[^\"]*\\d\\d:\\d\\d:\\d\\d\"", r.LastScreen);
        Assert.Single(r.Requests, q => q.StartsWith("GET /item/drawlotlist"));
    }
}

/// <summary>
/// Jobs 1, 3, 43, 44 and 45 through the game's own code in-process: Connector, GameAccountService and the view models,
/// against the server stand-in started here, whose version and status a test switches; views are the Player's
/// placeholder prefabs.
/// </summary>
[Collection("Unity engine")]
public class StartTestsInProcess
{
    static void RunUntil(Func<bool> done)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(20);
        while (!done() && DateTime.UtcNow < end)
        {
            Host.RunFrame(0.02f);
            Thread.Sleep(2);
        }
        Assert.True(done(), "not in time");
    }

    static bool Call(Action<Action<bool>> request)
    {
        bool? result = null;
        request(b => result = b);
        RunUntil(() => result.HasValue);
        return result.Value;
    }

    // The Player's placeholder prefabs, so the view models get their views as in the Player.
    static void UsePlayerPrefabs([System.Runtime.CompilerServices.CallerFilePath] string here = "")
    {
        Host.ResourcesRoot = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "..", "002_View", "Resources"));
        var prefabs = Assembly.Load("Player").GetType("PlayerHost.Prefabs");
        prefabs.GetMethod("Init").Invoke(null, new object[] { typeof(Constant).Assembly });
        Host.PrefabFactory = (Func<string, Type, UnityEngine.Object>)Delegate.CreateDelegate(
            typeof(Func<string, Type, UnityEngine.Object>), prefabs.GetMethod("Make"));
    }

    static T Open<T>() where T : BaseVM
    {
        return VMManager.ResolveSingle<T>(e => !e.closed);
    }

    // What the views show, as the Player's `screen` lists it.
    static string Screen()
    {
        return string.Join("\n", NGUIHost.DescribeScreen());
    }

    // Job 1: the boot stops under maintenance and for an outdated build, whose prompt shows on the Login screen; the
    // maintenance screen shows when maintenance ends, as the status host (pointed at the stand-in) answers, and polls
    // until the server is up.
    [Fact]
    public async Task BootRefusesAnOutdatedVersionAndWaitsOutMaintenance()
    {
        var app = await GameServer.Server.StartAsync();
        string statusHost = (string)typeof(Constant).GetField("URL_STATUS", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        try
        {
            InProcess.UseServer(GameServer.Server.RootUrl(app));
            UsePlayerPrefabs();
            Host.UrlMap[statusHost] = GameServer.Server.RootUrl(app);
            var st = GameServer.Server.StateOf(app);

            st.Status = "0";
            st.UpTime = DateTime.UtcNow.AddHours(2).ToString("yyyy-MM-ddTHH:mm:ssZ");
            Assert.False(Call(GameAccountService.LoginFlow));
            Assert.Equal(0, Connector.Instance.serverStatus);
            Assert.Equal(Language.Get("Maintenance"), GameAccountService.instance.status);

            // A check goes out once the calls skipped after the last one are used up.
            bool? statusAnswered = null;
            for (int i = 0; i < 4; i++) MaintenanceService.CheckMaintenanceHourIfNecessary(b => statusAnswered = b);
            RunUntil(() => statusAnswered.HasValue);
            Assert.True(statusAnswered.Value);
            var maintenance = PanelSystemMaintenanceVM.Create();
            string until = "lblMessage: label \"The game is under maintenance until " + DateTime.Parse(st.UpTime).ToLocalTime() + ".\"";
            RunUntil(() => Screen().Contains(until));
            Assert.Contains(st.Requests, q => q.line == "GET /127.0.0.1 ");
            maintenance.ConnectServer();
            RunUntil(() => GameAccountService.instance.status.EndsWith("OK."));
            Assert.False(maintenance.serverIsUp);
            st.Status = "1";
            maintenance.ConnectServer();
            RunUntil(() => maintenance.serverIsUp);
            Assert.Equal("Game Server is up now. Please tap OK to continue.", maintenance.message);
            maintenance.Close();

            st.Version = "2.1.8";
            var login = new LoginVM();
            login.LoginFlow();
            RunUntil(() => Screen().Contains("lblMessage: label \"A new version is available. Please update the game.\""));
            Open<MessageVM>().Close();
            login.Close();
            st.Version = "2.1.6";
            Assert.True(Call(GameAccountService.VersionCheck));
            Assert.Contains(st.Requests, q => q.line.StartsWith("POST /ver softwareVersion=2.1.7"));
        }
        finally
        {
            Host.UrlMap.Remove(statusHost);
            Host.PrefabFactory = null;
            await app.StopAsync();
        }
    }

    // Job 3: served from a data folder with two open servers, New user opens the picker with both; the second picked, the
    // account is registered on it.
    [Fact]
    public async Task PickerListsTheServedServersAndRegistersOnThePick()
    {
        string data = Directory.CreateTempSubdirectory("twoservers").FullName;
        foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data"), "*.json", SearchOption.AllDirectories))
        {
            string to = Path.Combine(data, Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "data"), file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        File.WriteAllText(Path.Combine(data, "config", "Model.Game.CfgServer.json"),
            "[{\"dataId\": \"1\", \"name\": \"Andromeda\", \"status\": \"New\"}, {\"dataId\": \"2\", \"name\": \"Boötes\", \"status\": \"Hot\"}]");
        var app = await GameServer.Server.StartAsync(data);
        LoginVM login = null;
        try
        {
            InProcess.UseServer(GameServer.Server.RootUrl(app));
            UsePlayerPrefabs();
            RepositoryDao<CfgServer>.ClearRepository();
            PlayerPrefs.SetString("serverId", "");
            var st = GameServer.Server.StateOf(app);
            Assert.True(Call(Connector.Instance.ContactMasterServer));
            Assert.True(Call(cb => Connector.Instance.GetObjects<CfgServer>("by_ver", "1", cb)));
            login = new LoginVM();

            BaseVM.Instance<PanelGameStartVM>().NewUser();
            RunUntil(() => Screen().Contains("serverEntries1/lblName: label \"Boötes\""));
            Assert.Contains("serverEntries0/lblName: label \"Andromeda\"", Screen());
            Open<PanelSelectServerVM>().serverEntries[1].Select();
            RunUntil(() => Screen().Contains("Registration(Clone)/btnDone: button (disabled)"));
            NGUIHost.Type(NGUIHost.Find("Input_Registration"), "Deneb");
            // Registered, then logged in: the start panel's second page (Continue) shows.
            RunUntil(() => GameAccountService.GetUsrGameAccount()?.name == "Deneb" && Open<PanelGameStartVM>().showPage2);
            Assert.Equal("2", st.Accounts.Values.Single().ServerId);
            Assert.Contains(st.Requests, q => q.line.StartsWith("POST /account name=Deneb&serverId=2&"));
        }
        finally
        {
            if (login != null) login.Close();
            Connector.Instance.CloseSocket();
            RepositoryDao<CfgServer>.ClearRepository();
            Host.PrefabFactory = null;
            await app.StopAsync();
        }
    }

    // Job 3: the open servers (not NotReady, not Closed) decide: one skips the picker and is chosen, more show the picker
    // with every configured server.
    [Fact]
    public void OneOpenServerSkipsThePickerSeveralShowIt()
    {
        UsePlayerPrefabs();
        try
        {
            RepositoryDao<CfgServer>.ClearRepository();
            RepositoryDao<CfgServer>.AddToRepository("a", new CfgServer { dataId = "a", name = "Andromeda", status = ServerStatus.Full });
            RepositoryDao<CfgServer>.AddToRepository("b", new CfgServer { dataId = "b", name = "Boötes", status = ServerStatus.Closed });
            RepositoryDao<CfgServer>.AddToRepository("c", new CfgServer { dataId = "c", name = "Carina", status = ServerStatus.NotReady });
            PlayerPrefs.SetString("serverId", "");

            BaseVM.Instance<PanelGameStartVM>().NewUser();
            Assert.Equal("a", PlayerPrefs.GetString("serverId"));
            Assert.NotNull(Open<PanelGameStartRegistrationVM>());
            Assert.Null(Open<PanelSelectServerVM>());
            Open<PanelGameStartRegistrationVM>().X();

            RepositoryDao<CfgServer>.AddToRepository("d", new CfgServer { dataId = "d", name = "Draco", status = ServerStatus.New });
            BaseVM.Instance<PanelGameStartVM>().NewUser();
            Assert.Null(Open<PanelGameStartRegistrationVM>());
            var picker = Open<PanelSelectServerVM>();
            Assert.NotNull(picker);
            Assert.Equal(4, picker.serverEntries.Count);
            picker.Cancel();
            Assert.True(Open<PanelGameStartVM>().showPage1);
        }
        finally
        {
            RepositoryDao<CfgServer>.ClearRepository();
            Host.PrefabFactory = null;
        }
    }

    // Job 44: a push row switched off is sent, kept on the account (ignoreNotifications) and on the device, so the row
    // shows off when the panel opens again; switched on, it is taken out. The Scouting row switches both scouting types.
    // Job 43: the language sent is kept on the account.
    [Fact]
    public async Task NotificationRowsAndTheLanguageAreKept()
    {
        var app = await GameServer.Server.StartAsync();
        try
        {
            InProcess.UseServer(GameServer.Server.RootUrl(app));
            var st = GameServer.Server.StateOf(app);
            Assert.True(Call(Connector.Instance.ContactMasterServer));
            PlayerPrefs.SetString("serverId", "1");
            Assert.True(Call(cb => GameAccountService.Register("Wren", "", cb)));
            Assert.True(Call(GameAccountService.Login));
            var doc = st.Accounts.Values.Single().Docs[GameServer.State.GameAccountType][0];
            PlayerPrefs.DeleteKey("Push MothershipArrive");

            var panel = new PanelNotificationVM();
            var mothership = panel.notifyChoices.Single(c => c.choice == NotificationService.NotifyType.MothershipArrive);
            var row = new NotifyChoiceVM(Bundle(mothership));
            Assert.True(row.enabled);
            row.NotifyChoice();
            RunUntil(() => st.Requests.Any(q => q.line.StartsWith("POST /account/notification notificationType=MothershipArrive&enable=0")) && PlayerPrefs.HasKey("Push MothershipArrive"));
            Assert.False(new NotifyChoiceVM(Bundle(new PanelNotificationVM().notifyChoices.Single(c => c.choice == mothership.choice))).enabled);
            Assert.Equal("[\"MothershipArrive\"]", doc["ignoreNotifications"].ToJsonString());
            Assert.Equal(new[] { "MothershipArrive" }, GameAccountService.GetUsrGameAccount().ignoreNotifications);
            row.NotifyChoice();
            RunUntil(() => PlayerPrefs.GetInt("Push MothershipArrive", 0) == 1);
            Assert.Equal("[]", doc["ignoreNotifications"].ToJsonString());

            panel.OnNotificationChange(NotificationService.NotifyType.Scouting, false);
            Assert.False(NotificationService.IsNotificationEnabled(NotificationService.NotifyType.Scouting1));
            Assert.False(NotificationService.IsNotificationEnabled(NotificationService.NotifyType.Scouting2));
            Assert.False(new NotifyChoiceVM(Bundle(panel.notifyChoices.Single(c => c.choice == NotificationService.NotifyType.Scouting))).enabled);
            panel.OnNotificationChange(NotificationService.NotifyType.Scouting, true);
            Assert.True(NotificationService.IsNotificationEnabled(NotificationService.NotifyType.Scouting2));

            Language.SwitchLanguage(LanguageCode.DE);
            Assert.True(Call(GameAccountService.UpdateLanguage));
            Assert.Equal("DE", (string)doc["language"]);
            Assert.Equal("DE", GameAccountService.GetUsrGameAccount().language);
        }
        finally
        {
            Language.SwitchLanguage(LanguageCode.EN);
            PlayerPrefs.DeleteKey("Push MothershipArrive");
            PlayerPrefs.DeleteKey("Push Scouting1");
            PlayerPrefs.DeleteKey("Push Scouting2");
            PlayerPrefs.DeleteKey("Push Scouting");
            Connector.Instance.CloseSocket();
            await app.StopAsync();
        }
    }

    static VMBundle Bundle<T>(T p) where T : class, new()
    {
        var b = new VMBundle();
        b.Write(p);
        return b;
    }

    // Job 45: MetaGameVM, after login: an account update pushed on the websocket is fetched, energy below its cap is
    // refreshed, a building whose time is up is finished, a login older than an hour logs in again, and the draw-lot
    // list is asked once.
    [Fact]
    public async Task MetaGameVMSyncsTheAccountInTheBackground()
    {
        var app = await GameServer.Server.StartAsync();
        MetaGameVM meta = null;
        try
        {
            InProcess.UseServer(GameServer.Server.RootUrl(app));
            UsePlayerPrefabs();
            // The persistent App object of scene "Login", whose view runs the game's coroutines.
            if (GameObject.Find("App") == null)
            {
                new GameObject("App").AddComponent<View.AppView>();
            }
            var st = GameServer.Server.StateOf(app);
            Connector connector = Connector.Instance;
            Assert.True(Call(connector.ContactMasterServer));
            Assert.True(Call(DataService.instance.Load));
            Assert.NotNull(RepositoryDao<CfgGame>.Get("1"));
            PlayerPrefs.SetString("serverId", "1");
            Assert.True(Call(cb => GameAccountService.Register("Lyra", "", cb)));
            Assert.True(Call(GameAccountService.Login));
            var server = st.Accounts.Values.Single(a => a.Name == "Lyra");
            var doc = server.Docs[GameServer.State.GameAccountType][0];
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            Func<string, int> sent = start => st.Requests.Count(q => q.account == "Lyra" && q.line.StartsWith(start));

            meta = new MetaGameVM();
            Func<Func<bool>, Func<bool>> updating = done => () => { meta.Update(); return done(); };

            RunUntil(connector.IsConnected);
            // The replies to MetaGameVM's first requests come in before the push.
            DateTime quiet = DateTime.UtcNow.AddSeconds(1);
            RunUntil(updating(() => DateTime.UtcNow > quiet));
            doc["money"] = 7777;
            foreach (var c in st.Sockets.Values)
            {
                c.Send("accountupdate", server.GameAccountId).GetAwaiter().GetResult();
            }
            RunUntil(updating(() => acc.money == 7777));
            Assert.Equal(1, sent("GET /usrdoc/Model.Game.UsrGameAccount/" + server.GameAccountId));

            // Energy at its cap is not asked for; below it, the server's refresh comes back (one point each 360 s).
            for (int i = 0; i < 5; i++) meta.Update();
            Assert.Equal(0, sent("POST /account/energy"));
            DateTime spentAt = DateTime.UtcNow.AddSeconds(-3 * 360 - 30);
            doc["energy"] = 150;
            doc["energyUpdatedAt"] = spentAt.ToString("yyyy-MM-ddTHH:mm:ssZ");
            acc.energy = 150;
            acc.energyUpdatedAt = spentAt;
            RunUntil(updating(() => acc.energy == 153));
            Assert.Equal(1, sent("POST /account/energy x=1"));

            // A building whose time is up (on the server too) is finished, and comes back one level up.
            var serverBuilding = doc["buildingDict"]["p2"];
            serverBuilding["status"] = "Upgrading";
            serverBuilding["statusStartAt"] = DateTime.UtcNow.AddHours(-1).ToString("yyyy-MM-ddTHH:mm:ssZ");
            doc["buildingInProgress"].AsArray().Add("p2");
            var building = acc.buildingDict["p2"];
            building.status = BuildingStatus.Upgrading;
            building.statusStartAt = DateTime.UtcNow.AddHours(-1);
            acc.buildingInProgress.Add("p2");
            RunUntil(updating(() => building.status == BuildingStatus.Ready));
            Assert.Equal(2, building.level);
            Assert.Equal(1, sent("POST /farm/finish_progress thingType=TradingFloor&positionId=p2&cfgThingId=trading_floor"));

            Assert.Equal(1, sent("GET /item/drawlotlist"));

            Assert.Equal(0, sent("POST /session/relogin"));
            typeof(Connector).GetField("loginReceivedAt", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(connector, DateTime.Now.AddHours(-1).AddMinutes(-1));
            Assert.True(connector.IsLoginTimeout());
            RunUntil(updating(() => !connector.IsLoginTimeout()));
            Assert.Equal(1, sent("POST /session/relogin"));
        }
        finally
        {
            if (meta != null) meta.Close();
            Connector.Instance.CloseSocket();
            await app.StopAsync();
            Host.PrefabFactory = null;
        }
    }
}
