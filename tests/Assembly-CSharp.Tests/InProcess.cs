using System.Reflection;
using UnityEngine.Internal;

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
}
