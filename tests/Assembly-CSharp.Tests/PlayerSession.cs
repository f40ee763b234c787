using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;

/// <summary>
/// Plays the game from its start as a person would: the server stand-in runs in-process (one for the whole run), and
/// stubs/Player runs as its own process with the player's actions on its standard input. A session registers a new
/// account, continues to Home, then does the given actions; it gives back what the Player printed and the requests
/// that account's session sent. A session whose Player logged an error or an exception fails.
/// </summary>
public static class PlayerSession
{
    static readonly Lazy<WebApplication> s_Server = new Lazy<WebApplication>(() => GameServer.Server.StartAsync().GetAwaiter().GetResult());

    public static GameServer.State Server { get { return GameServer.Server.StateOf(s_Server.Value); } }

    public sealed class Result
    {
        public string Output;
        public List<string> Requests;

        /// <summary>The last `screen` the Player printed.</summary>
        public string LastScreen
        {
            get
            {
                int start = Output.LastIndexOf("== screen:", StringComparison.Ordinal);
                return start < 0 ? "" : Output.Substring(start);
            }
        }
    }

    // Each account's Player data folder, kept for its next start.
    static readonly System.Collections.Concurrent.ConcurrentDictionary<string, string> s_DataDirs = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();

    /// <summary>Registers an account named name (one word), continues to Home, then plays actions.</summary>
    public static Result Play(string name, params string[] actions)
    {
        s_DataDirs[name] = Directory.CreateTempSubdirectory("player").FullName;
        return Run(name, new[] { "click btnS1English", "click btnOk", "click btnNewUser", "type Input_Registration " + name, "click btnContinue" }, actions);
    }

    /// <summary>Starts the game again for the account that Play registered (its saved data), continues, then plays actions.</summary>
    public static Result Restart(string name, params string[] actions)
    {
        return Run(name, new[] { "click btnContinue" }, actions);
    }

    static Result Run(string name, string[] start, string[] actions)
    {
        var app = s_Server.Value;
        var psi = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
        psi.ArgumentList.Add("--data");
        psi.ArgumentList.Add(s_DataDirs[name]);
        psi.ArgumentList.Add("--server");
        psi.ArgumentList.Add(GameServer.Server.RootUrl(app));
        var output = new StringBuilder();
        using (var p = Process.Start(psi))
        {
            p.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
            p.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            foreach (var a in start.Concat(actions)) p.StandardInput.WriteLine(a);
            p.StandardInput.WriteLine("quit");
            p.StandardInput.Close();
            if (!p.WaitForExit(240000)) p.Kill(true);
            p.WaitForExit();
        }
        string logDir = Environment.GetEnvironmentVariable("PLAYER_LOG_DIR");
        if (!string.IsNullOrEmpty(logDir)) File.WriteAllText(Path.Combine(logDir, name + ".log"), output.ToString());
        // A session fails when the game logged an error or an exception (shown with the lines after it).
        var fault = Regex.Match(output.ToString(), @"^.*(\[Error\]|\[Exception\]|Unhandled exception).*(\n.*){0,4}", RegexOptions.Multiline);
        Xunit.Assert.False(fault.Success, name + "'s Player logged: " + fault.Value);
        return new Result
        {
            Output = output.ToString(),
            Requests = Server.Requests.Where(r => r.account == name).Select(r => r.line).ToList(),
        };
    }
}
