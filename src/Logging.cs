using System;
using System.IO;
using UnityEngine;

/// <summary>
/// A running log of what the game did on its own (auto play steps, battle results): each line
/// goes to the console and is appended, time-stamped, to log.txt in the persistent data folder.
/// </summary>
public static class Logging
{
    public const string FileName = "log.txt";

    public static void Append(string message)
    {
        var line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, message);
        Debug.Log(line);
        File.AppendAllText(Path.Combine(Application.persistentDataPath, FileName), line + Environment.NewLine);
    }
}
