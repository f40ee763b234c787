using System;
using System.IO;
using System.Linq;
using Model;
using Model.Game;
using Model.Selreza;
using UnityEngine;
using Xunit;

/// <summary>
/// The boot flow through the game's own Connector and SDNet against the server stand-in started
/// in-process: master info, registration and login with the session cookie, version check.
/// </summary>
[Collection("Unity engine")]
public class ServerFlowTests
{
    [Fact]
    public async System.Threading.Tasks.Task BootsRegistersAndLogsInAgainstTheStandIn()
    {
        var app = await GameServer.Server.StartAsync();
        try
        {
            UsrGameAccount acc = InProcess.Register(app, "Nova Pilot");
            Connector connector = Connector.Instance;
            Assert.Equal(GameServer.Server.RootUrl(app) + "/", connector.mainURL);
            Assert.Equal(1, connector.serverStatus);
            Assert.True(InProcess.Call(connector.VersionCheck));

            string uid = PlayerPrefs.GetString(Constant.Url() + "uid");
            var account = GameServer.Server.StateOf(app).Accounts[uid];
            Assert.Equal("Nova Pilot", PlayerPrefs.GetString(Constant.Url() + "uname"));
            Assert.Equal(account.Session, CookieControl.Instance.GetCookieSessionId());
            Assert.Equal(account.GameAccountId, RepositoryDao<UsrAccount>.Get(uid).usrGameAccountId);
            Assert.Equal("Nova Pilot", acc.name);
            Assert.Equal("1", acc.serverId);
            Assert.Equal("hq", acc.buildingDict["p1"].cfgThingId);
            Assert.False(connector.IsLoginTimeout());

            // The session cookie goes with later requests: the stand-in answers this account's document.
            acc.name = "changed";
            Assert.True(InProcess.Call(cb => Service.DataService.GetUsrObject(typeof(UsrGameAccount).FullName, account.GameAccountId, cb)));
            Assert.Equal("Nova Pilot", acc.name);
        }
        finally
        {
            await app.StopAsync();
        }
    }
    // Requests in flight together: each callback gets its own request's reply, once (a refused login, a version check
    // and a token request), and onNetworkCallFinish still hears of every call that ended.
    [Fact]
    public async System.Threading.Tasks.Task OverlappingRequestsEachGetTheirOwnReply()
    {
        var app = await GameServer.Server.StartAsync();
        int ended = 0;
        Action<bool, Newtonsoft.Json.Linq.JObject, bool> count = (b, reply, blocking) => ended++;
        try
        {
            InProcess.UseServer(GameServer.Server.RootUrl(app));
            Connector connector = Connector.Instance;
            Assert.True(InProcess.Call(connector.ContactMasterServer));
            Connector.onNetworkCallFinish += count;
            var refused = new System.Collections.Generic.List<bool>();
            var version = new System.Collections.Generic.List<bool>();
            var servers = new System.Collections.Generic.List<bool>();
            connector.Request("session", new System.Collections.Generic.Dictionary<string, string> { { "id", "nobody" }, { "pw", "x" } }, refused.Add);
            connector.Request("ver", null, version.Add);
            connector.RequestNeedToken("dynamic/Model.Game.CfgServer/by_ver/1", null, servers.Add);
            InProcess.RunUntil(() => refused.Count + version.Count + servers.Count == 3 && ended == 3);
            Assert.Equal(new[] { false }, refused);
            Assert.Equal(new[] { true }, version);
            Assert.Equal(new[] { true }, servers);
        }
        finally
        {
            Connector.onNetworkCallFinish -= count;
            await app.StopAsync();
        }
    }
}
