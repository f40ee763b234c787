using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Model;
using Model.Game;
using Model.Selreza;
using UnityEngine.Internal;
using ViewModel;
using Xunit;

/// <summary>Setup shared by the in-process tests ([Collection("Unity engine")]), which share the engine's statics.</summary>
public static class InProcess
{
    /// <summary>
    /// Points the game at url: staging.txt in a fresh persistentDataPath, and the URL Constant.Url() keeps for the whole
    /// process (the first it read) dropped, so it reads this one.
    /// </summary>
    public static void UseServer(string url)
    {
        Host.PersistentDataPath = Directory.CreateTempSubdirectory("inprocess").FullName;
        File.WriteAllText(Path.Combine(Host.PersistentDataPath, "staging.txt"), url);
        typeof(Constant).GetField("url", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>
    /// The persistent App object of scene "Login", as the game has it from its start: its view binds the AppVM that runs the
    /// game's coroutines and takes its analytics events (without it, the first of these leaves an AppVM with no view).
    /// </summary>
    public static void UseApp()
    {
        if (UnityEngine.GameObject.Find("App") == null)
        {
            new UnityEngine.GameObject("App").AddComponent<View.AppView>();
        }
    }

    /// <summary>Runs frames until done, for at most 20 s.</summary>
    public static void RunUntil(Func<bool> done)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(20);
        while (!done() && DateTime.UtcNow < end)
        {
            Host.RunFrame(0.02f);
            Thread.Sleep(2);
        }
        Assert.True(done(), "not in time");
    }

    /// <summary>Starts a request of the game's code and runs frames until its callback tells how it ended.</summary>
    public static bool Call(Action<Action<bool>> request)
    {
        bool? result = null;
        request(b => result = b);
        RunUntil(() => result.HasValue);
        return result.Value;
    }

    /// <summary>A view model's parameters in a bundle, as the game hands them to it.</summary>
    public static VMBundle Bundle<T>(T p) where T : class, new()
    {
        var b = new VMBundle();
        b.Write(p);
        return b;
    }

    /// <summary>
    /// Makes acc the logged-in account, as the login leaves it (no server behind it): the uid under the server's URL, the
    /// documents in their repositories.
    /// </summary>
    public static UsrGameAccount LogIn(UsrGameAccount acc)
    {
        UseServer("http://127.0.0.1:1");
        var ua = new UsrAccount { id = "u_" + acc.id, usrGameAccountId = acc.id };
        RepositoryDao<UsrAccount>.AddToRepository(ua.repoId, ua);
        RepositoryDao<UsrGameAccount>.AddToRepository(acc.repoId, acc);
        UnityEngine.PlayerPrefs.SetString(Constant.Url() + "uid", ua.id);
        return acc;
    }

    /// <summary>
    /// Points the game at the server stand-in app, registers a new account named name on server 1 and logs it in, through
    /// the game's Connector; gives back the logged-in account.
    /// </summary>
    public static UsrGameAccount Register(WebApplication app, string name)
    {
        UseServer(GameServer.Server.RootUrl(app));
        var connector = Connector.Instance;
        Assert.True(Call(connector.ContactMasterServer));
        Assert.True(Call(cb => connector.RegisterUser(name, "", "1", cb)));
        Assert.True(Call(cb => connector.Login(cb)));
        return Service.GameAccountService.GetUsrGameAccount();
    }

    /// <summary>The Player's placeholder prefabs, so the view models get their views as in the Player.</summary>
    public static void UsePlayerPrefabs([System.Runtime.CompilerServices.CallerFilePath] string here = "")
    {
        Host.ResourcesRoot = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "..", "Resources"));
        var prefabs = Assembly.Load("Player").GetType("PlayerHost.Prefabs");
        prefabs.GetMethod("Init").Invoke(null, new object[] { typeof(Constant).Assembly });
        Host.PrefabFactory = (Func<string, Type, UnityEngine.Object>)Delegate.CreateDelegate(
            typeof(Func<string, Type, UnityEngine.Object>), prefabs.GetMethod("Make"));
    }
}
