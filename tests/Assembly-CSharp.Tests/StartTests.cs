using System.Reflection;
using Model;
using Model.Game;
using Service;
using UnityEngine;
using UnityEngine.Internal;
using ViewModel;
using Xunit;

// The start screen: a new account is registered and the player continues to Home, whose top bar shows the account's resources.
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

// Settings from the start, as a player plays it.
public class StartTestsPlayed
{
    // Settings, Account; the Facebook and Google sign-in stand-ins answer not signed in, so nothing is linked.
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
}

// The same account started on a second device while the first still plays: the first is told it logged in
// from another machine, the second is not, and the first's requests are refused from then on.
public class SecondDeviceTests
{
    [Fact]
    public async Task TheFirstDeviceIsToldOfTheSecondLogin()
    {
        PlayerSession.Play("Gemini");
        var st = PlayerSession.Server;
        Func<int> sockets = () => st.Sockets.Values.Count(c => c.Account?.Name == "Gemini");
        SpinWait.SpinUntil(() => sockets() == 0, 10000);
        var first = Task.Run(() => PlayerSession.Restart("Gemini", "wait 20", "screen", "click \"panel message(Clone)/btnClose\"",
            "click btnZoom", "click btnOpen#1", "click \"icon button(Clone)#2\"", "click btnBuild", "wait 1", "screen"));
        Assert.True(SpinWait.SpinUntil(() => sockets() == 1, 60000));
        Thread.Sleep(2000);
        var second = PlayerSession.Restart("Gemini", "wait 3", "screen");
        string notice = "panel message(Clone)/lblMessage: label \"You logged in from another machine. Tap OK to quit now.\"";
        var kept = (await first).Output.Split("== screen:");
        Assert.Contains(notice, kept[1]);
        // The first device, kept open past the notice (its X), is refused on its superseded session: an HQ upgrade too.
        Assert.Contains("panel message(Clone)/lblMessage: label \"Session expired.\"", kept[2]);
        Assert.Contains("== screen: scene \"Home\"", second.LastScreen);
        Assert.DoesNotContain(notice, second.Output);
    }
}

/// <summary>
/// The boot, the server picker, registration and the account's background sync through the game's own code
/// in-process: Connector, GameAccountService and the view models, against the server stand-in started here, whose
/// version and status a test switches; views are the Player's placeholder prefabs.
/// </summary>
[Collection("Unity engine")]
public class StartTestsInProcess
{
    static T Open<T>() where T : BaseVM
    {
        return VMManager.ResolveSingle<T>(e => !e.closed);
    }

    // What the views show, as the Player's `screen` lists it.
    static string Screen()
    {
        return string.Join("\n", NGUIHost.DescribeScreen());
    }

    // The boot stops under maintenance and for an outdated build, whose prompt shows on the Login screen (the version
    // parts compare as numbers, so 2.1.10 is newer than the client's 2.1.7); the maintenance screen shows when
    // maintenance ends, as the status host (pointed at the stand-in) answers, and polls until the server is up.
    [Fact]
    public async Task BootRefusesAnOutdatedVersionAndWaitsOutMaintenance()
    {
        var app = await GameServer.Server.StartAsync();
        string statusHost = (string)typeof(Constant).GetField("URL_STATUS", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        try
        {
            InProcess.UseServer(GameServer.Server.RootUrl(app));
            InProcess.UsePlayerPrefabs();
            Host.UrlMap[statusHost] = GameServer.Server.RootUrl(app);
            var st = GameServer.Server.StateOf(app);

            st.Status = "0";
            st.UpTime = DateTime.UtcNow.AddHours(2).ToString("yyyy-MM-ddTHH:mm:ssZ");
            Assert.False(InProcess.Call(GameAccountService.LoginFlow));
            Assert.Equal(0, Connector.Instance.serverStatus);
            Assert.Equal(Language.Get("Maintenance"), GameAccountService.instance.status);

            // A check goes out once the calls skipped after the last one are used up.
            bool? statusAnswered = null;
            for (int i = 0; i < 4; i++) MaintenanceService.CheckMaintenanceHourIfNecessary(b => statusAnswered = b);
            InProcess.RunUntil(() => statusAnswered.HasValue);
            Assert.True(statusAnswered.Value);
            var maintenance = PanelSystemMaintenanceVM.Create();
            string until = "lblMessage: label \"The game is under maintenance until " + DateTime.Parse(st.UpTime).ToLocalTime() + ".\"";
            InProcess.RunUntil(() => Screen().Contains(until));
            Assert.Contains(st.Requests, q => q.line == "GET /127.0.0.1 ");
            maintenance.ConnectServer();
            InProcess.RunUntil(() => GameAccountService.instance.status.EndsWith("OK."));
            Assert.False(maintenance.serverIsUp);
            st.Status = "1";
            maintenance.ConnectServer();
            InProcess.RunUntil(() => maintenance.serverIsUp);
            Assert.Equal("Game Server is up now. Please tap OK to continue.", maintenance.message);
            maintenance.Close();

            st.Version = "2.1.8";
            var login = new LoginVM();
            login.LoginFlow();
            InProcess.RunUntil(() => Screen().Contains("lblMessage: label \"A new version is available. Please update the game.\""));
            Open<MessageVM>().Close();
            login.Close();
            st.Version = "2.1.6";
            Assert.True(InProcess.Call(GameAccountService.VersionCheck));
            st.Version = "2.1.10";
            Assert.False(InProcess.Call(GameAccountService.VersionCheck));
            Assert.Equal(Language.Get("version outdated"), GameAccountService.instance.status);
            Assert.Contains(st.Requests, q => q.line.StartsWith("POST /ver softwareVersion=2.1.7"));
        }
        finally
        {
            Host.UrlMap.Remove(statusHost);
            Host.PrefabFactory = null;
            await app.StopAsync();
        }
    }

    // Served from a data folder with two open servers, New user opens the picker with both; the second picked, the
    // account is registered on it. A name shorter than three letters, typed without return, leaves Done disabled,
    // and a tap on Done registers nothing.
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
            InProcess.UsePlayerPrefabs();
            RepositoryDao<CfgServer>.ClearRepository();
            PlayerPrefs.SetString("serverId", "");
            var st = GameServer.Server.StateOf(app);
            Assert.True(InProcess.Call(Connector.Instance.ContactMasterServer));
            Assert.True(InProcess.Call(cb => Connector.Instance.GetObjects<CfgServer>("by_ver", "1", cb)));
            login = new LoginVM();

            BaseVM.Instance<PanelGameStartVM>().NewUser();
            InProcess.RunUntil(() => Screen().Contains("serverEntries1/lblName: label \"Boötes\""));
            Assert.Contains("serverEntries0/lblName: label \"Andromeda\"", Screen());
            Open<PanelSelectServerVM>().serverEntries[1].Select();
            InProcess.RunUntil(() => Screen().Contains("Registration(Clone)/btnDone: button (disabled)"));
            NGUIHost.Find("Input_Registration").GetComponent<UIInput>().value = "Io";
            var done = NGUIHost.Find("btnDone");
            Assert.True(NGUIHost.Click(done, done));
            InProcess.RunUntil(() => Screen().Contains("Registration(Clone)/Input_Registration: input \"Io\""));
            Assert.Contains("Registration(Clone)/btnDone: button (disabled)", Screen());
            Assert.NotNull(Open<PanelGameStartRegistrationVM>());
            Assert.DoesNotContain(st.Requests, q => q.line.StartsWith("POST /account "));
            NGUIHost.Type(NGUIHost.Find("Input_Registration"), "Deneb");
            // Registered, then logged in: the start panel's second page (Continue) shows.
            InProcess.RunUntil(() => GameAccountService.GetUsrGameAccount()?.name == "Deneb" && Open<PanelGameStartVM>().showPage2);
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

    // The open servers (not NotReady, not Closed) decide: one skips the picker and is chosen, more show the picker
    // with every configured server. A name the registration already holds shows in its input, and Done is enabled.
    [Fact]
    public void OneOpenServerSkipsThePickerSeveralShowIt()
    {
        InProcess.UsePlayerPrefabs();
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
            Open<PanelGameStartRegistrationVM>().userName = "Deneb";
            InProcess.RunUntil(() => Screen().Contains("Registration(Clone)/Input_Registration: input \"Deneb\""));
            Assert.DoesNotContain("Registration(Clone)/btnDone: button (disabled)", Screen());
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

    // MetaGameVM, after login: an account update pushed on the websocket is fetched, energy below its cap is
    // refreshed, a building whose time is up is finished, the top bar's timers run (the draw-lot list asked once), and a
    // login older than an hour logs in again.
    [Fact]
    public async Task MetaGameVMSyncsTheAccountInTheBackground()
    {
        var app = await GameServer.Server.StartAsync();
        MetaGameVM meta = null;
        try
        {
            InProcess.UseServer(GameServer.Server.RootUrl(app));
            InProcess.UsePlayerPrefabs();
            InProcess.UseApp();
            var st = GameServer.Server.StateOf(app);
            Connector connector = Connector.Instance;
            Assert.True(InProcess.Call(connector.ContactMasterServer));
            Assert.True(InProcess.Call(DataService.instance.Load));
            Assert.NotNull(RepositoryDao<CfgGame>.Get("1"));
            PlayerPrefs.SetString("serverId", "1");
            Assert.True(InProcess.Call(cb => GameAccountService.Register("Lyra", "", cb)));
            Assert.True(InProcess.Call(GameAccountService.Login));
            var server = st.Accounts.Values.Single(a => a.Name == "Lyra");
            var doc = server.Docs[GameServer.State.GameAccountType][0];
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            Func<string, int> sent = start => st.Requests.Count(q => q.account == "Lyra" && q.line.StartsWith(start));

            meta = new MetaGameVM();
            Func<Func<bool>, Func<bool>> updating = done => () => { meta.Update(); return done(); };

            InProcess.RunUntil(connector.IsConnected);
            // The replies to MetaGameVM's first requests come in before the push.
            DateTime quiet = DateTime.UtcNow.AddSeconds(1);
            InProcess.RunUntil(updating(() => DateTime.UtcNow > quiet));
            doc["money"] = 7777;
            foreach (var c in st.Sockets.Values)
            {
                c.Send("accountupdate", server.GameAccountId).GetAwaiter().GetResult();
            }
            InProcess.RunUntil(updating(() => acc.money == 7777));
            Assert.Equal(1, sent("GET /usrdoc/Model.Game.UsrGameAccount/" + server.GameAccountId));

            // Energy at its cap is not asked for; below it, a minute after its last update, the server's count comes back.
            for (int i = 0; i < 5; i++) meta.Update();
            Assert.Equal(0, sent("POST /account/energy"));
            doc["energy"] = 150;
            doc["energyUpdatedAt"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            acc.energy = 100;
            acc.energyUpdatedAt = DateTime.UtcNow.AddMinutes(-2);
            InProcess.RunUntil(updating(() => acc.energy == 150));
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
            InProcess.RunUntil(updating(() => building.status == BuildingStatus.Ready));
            Assert.Equal(2, building.level);
            Assert.Equal(1, sent("POST /farm/finish_progress thingType=TradingFloor&positionId=p2&cfgThingId=trading_floor"));

            // The top bar's timers: the free draw is due (the draw-lot list's label, the list asked once), no shield is
            // on, and the dark trader's offer counts down.
            InProcess.RunUntil(updating(() => acc.timeLeftForFreeDrawLot == "Draw"));
            Assert.Equal(1, sent("GET /item/drawlotlist"));
            Assert.Equal("Off", acc.timeLeftForShield);
            Assert.Matches("\\d\\d:\\d\\d:\\d\\d$", acc.timeLeftForDarkTrader);

            Assert.Equal(0, sent("POST /session/relogin"));
            typeof(Connector).GetField("loginReceivedAt", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(connector, DateTime.Now.AddHours(-1).AddMinutes(-1));
            Assert.True(connector.IsLoginTimeout());
            InProcess.RunUntil(updating(() => !connector.IsLoginTimeout()));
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
