// Stands in for the Unity player: does the host's part of starting and running the game (see README).
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine.Internal;
using GameObject = UnityEngine.GameObject;

namespace PlayerHost
{
    /// <summary>
    /// Writes staging.txt (the server the code's Constant.Url() reads) into persistentDataPath, loads scene "Login",
    /// runs frames at a fixed step paced to real time, and takes the player's actions from standard input, one a line:
    ///   click &lt;object&gt;        a tap: NGUI's OnPress/OnClick on the object, and TouchKit's tap there; an object
    ///                        that shows no widget and takes no click (a building or ship on the surface map) passes
    ///                        the tap, at its place, to the nearest parent that takes one (NGUIHost.ClickTarget: the
    ///                        map's tap trigger), and "#n" counts such objects too
    ///   type &lt;object&gt; &lt;text&gt;  sets the object's UIInput to text and submits it
    ///   scroll &lt;object&gt; &lt;distance&gt;  drags the list the object sits in so that distance more of it shows, 25 a
    ///                        frame (a placeholder wrap grid's row is 100; the grid names a row it moves by its index)
    ///   wait &lt;seconds&gt;       runs the game for that long
    ///   screen               prints each active widget's path and what it shows
    ///   quit
    /// An object is a path ("UIRoot/Panel(Clone)/btnOk") or its end ("btnOk"); the first match in hierarchy order that
    /// reacts to a click wins, else the first (NGUIHost.Find); "btnOpen#2" picks the second. Quote it when it holds
    /// spaces: click "panel x/btnOk".
    /// Before the first action and after each click or type, the game runs until it settles: no request has waited for
    /// an answer and nothing was logged for half a second (at most 30 s), so network replies are in when the next line runs.
    /// Options (or environment): --data DIR (PLAYER_DATA; default ~/.local/share/stubs-player), --server URL
    /// (PLAYER_SERVER; default http://127.0.0.1:5080), --status URL (PLAYER_STATUS; where the code's status host is
    /// asked, default the server), --resources DIR (default Resources of this repository).
    /// </summary>
    static class Program
    {
        const float Step = 1f / 30f;
        const double QuietSeconds = 0.5, SettleMaxSeconds = 30.0, FindSeconds = 5.0;
        const float ScrollStep = 25f;

        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static double s_NextFrame;
        static CountingWriter s_Out;

        static int Main(string[] args)
        {
            string data = Option(args, "--data", "PLAYER_DATA")
                ?? Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME") is string x && x.Length > 0
                    ? x : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share"), "stubs-player");
            string server = Option(args, "--server", "PLAYER_SERVER") ?? "http://127.0.0.1:5080";
            string status = (Option(args, "--status", "PLAYER_STATUS") ?? server).TrimEnd('/');
            string resources = Option(args, "--resources", null) ?? FindResources();

            s_Out = new CountingWriter(Console.Out);
            Console.SetOut(TextWriter.Synchronized(s_Out));

            Directory.CreateDirectory(data);
            Host.PersistentDataPath = Path.GetFullPath(data);
            if (resources != null) Host.ResourcesRoot = Path.GetFullPath(resources);
            File.WriteAllText(Path.Combine(Host.PersistentDataPath, "staging.txt"), server);
            Console.WriteLine("Player: data " + Host.PersistentDataPath + ", server " + server + ", resources " + Host.ResourcesRoot);

            var game = Assembly.Load("Assembly-CSharp");
            // The status host the code names (Constant.URL_STATUS) is pointed at the status URL, by default the server.
            Host.UrlMap[(string)game.GetType("Constant").GetField("URL_STATUS", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)] = status;
            Prefabs.Init(game);
            Host.PrefabFactory = Prefabs.Make;
            Scenes.Register(game);
            Host.LoadScene("Login");

            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string l;
                while ((l = Console.In.ReadLine()) != null) lines.Add(l);
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            Settle();
            while (!Host.QuitRequested)
            {
                string line;
                if (!lines.TryTake(out line))
                {
                    if (lines.IsCompleted) break;
                    Frame();
                    continue;
                }
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                if (!Run(line)) break;
            }
            Quit();
            return 0;
        }

        // One action; false for quit.
        static bool Run(string line)
        {
            string verb = line.Split(' ')[0];
            string rest = line.Substring(verb.Length).Trim();
            switch (verb)
            {
                case "click":
                {
                    var go = Find(rest);
                    if (go == null) return true;
                    NGUIHost.Click(NGUIHost.ClickTarget(go), go);
                    TouchKit.fireTap(go);
                    Settle();
                    return true;
                }
                case "type":
                {
                    string spec, text;
                    SplitFirst(rest, out spec, out text);
                    var go = Find(spec);
                    if (go == null) return true;
                    if (!NGUIHost.Type(go, text)) Console.WriteLine("error: no input on " + NGUIHost.PathOf(go));
                    Settle();
                    return true;
                }
                case "scroll":
                {
                    // a drag of the list the object sits in: a press on its scroll view, its content moves (UIScrollView.MoveRelative,
                    // as a drag does) a little a frame, and the list's own code brings the later rows on (a wrap grid
                    // moves and renames a row that leaves the view and refills it through onInitializeItem), then the
                    // release (the drag's end, onDragFinished)
                    string spec, text;
                    SplitFirst(rest, out spec, out text);
                    float distance;
                    var go = Find(spec);
                    if (go == null) return true;
                    var view = NGUITools.FindInParents<UIScrollView>(go);
                    if (view == null || !float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out distance))
                    {
                        Console.WriteLine("error: scroll <object in a scroll view> <distance>");
                        return true;
                    }
                    view.Press(true);
                    for (float left = distance, step; left != 0f; left -= step)
                    {
                        step = Math.Sign(left) * Math.Min(ScrollStep, Math.Abs(left));
                        view.MoveRelative(view.canMoveVertically ? new UnityEngine.Vector3(0f, step, 0f) : new UnityEngine.Vector3(-step, 0f, 0f));
                        Frame();
                    }
                    view.Press(false);
                    Settle();
                    return true;
                }
                case "wait":
                {
                    double seconds;
                    if (!double.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                    {
                        Console.WriteLine("error: wait <seconds>");
                        return true;
                    }
                    double end = s_Clock.Elapsed.TotalSeconds + seconds;
                    while (s_Clock.Elapsed.TotalSeconds < end && !Host.QuitRequested) Frame();
                    return true;
                }
                case "screen":
                {
                    var shown = NGUIHost.DescribeScreen();
                    var sb = new StringBuilder();
                    sb.Append("== screen: scene \"").Append(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name).Append("\" ==\n");
                    foreach (var s in shown) sb.Append(s).Append('\n');
                    sb.Append("== end ==");
                    Console.WriteLine(sb.ToString());
                    return true;
                }
                case "quit":
                    return false;
                default:
                    Console.WriteLine("error: unknown action \"" + verb + "\" (click, type, scroll, wait, screen, quit)");
                    return true;
            }
        }

        static GameObject Find(string spec)
        {
            spec = spec.Trim();
            if (spec.Length >= 2 && spec[0] == '"' && spec[spec.Length - 1] == '"') spec = spec.Substring(1, spec.Length - 2);
            var go = spec.Length == 0 ? null : NGUIHost.Find(spec);
            // as a person would, wait a little for it to show (a busy machine may be slow to bring a panel up)
            for (double end = s_Clock.Elapsed.TotalSeconds + FindSeconds; go == null && spec.Length > 0 && s_Clock.Elapsed.TotalSeconds < end; go = NGUIHost.Find(spec)) Frame();
            if (go == null) Console.WriteLine("error: no active object \"" + spec + "\"");
            // input reaches an object only after its Start (where a view binds its buttons): one frame runs a new one's
            else Frame();
            return go;
        }

        // The object (quoted, or up to the first space) and the text after it.
        static void SplitFirst(string s, out string first, out string rest)
        {
            int end;
            if (s.StartsWith("\""))
            {
                end = s.IndexOf('"', 1);
                if (end < 0) end = s.Length - 1;
                first = s.Substring(0, end + 1);
            }
            else
            {
                end = s.IndexOf(' ');
                if (end < 0) end = s.Length - 1;
                first = s.Substring(0, end + 1).Trim();
            }
            rest = end + 1 < s.Length ? s.Substring(end + 1).TrimStart() : "";
        }

        // One frame of Step seconds, paced so game time follows real time (network replies take real time).
        static void Frame()
        {
            double now = s_Clock.Elapsed.TotalSeconds;
            if (s_NextFrame - now > 0) Thread.Sleep(TimeSpan.FromSeconds(s_NextFrame - now));
            else if (now - s_NextFrame > 0.5) s_NextFrame = now;
            s_NextFrame += Step;
            Host.RunFrame(Step);
        }

        // Runs frames until no request has been waiting for an answer, and the log has not moved, for QuietSeconds (at
        // most SettleMaxSeconds), so replies are in and handled. Timers may go on changing the screen.
        static void Settle()
        {
            double start = s_Clock.Elapsed.TotalSeconds, lastChange = start;
            long written = s_Out.Count;
            while (!Host.QuitRequested)
            {
                Frame();
                double now = s_Clock.Elapsed.TotalSeconds;
                if (Host.PendingRequests > 0 || s_Out.Count != written)
                {
                    written = s_Out.Count;
                    lastChange = now;
                }
                if (now - lastChange >= QuietSeconds) return;
                if (now - start >= SettleMaxSeconds)
                {
                    Console.WriteLine("Player: still busy after " + SettleMaxSeconds + " s; going on");
                    return;
                }
            }
        }

        // Unity sends OnApplicationQuit to the scripts before it stops.
        static void Quit()
        {
            foreach (var root in Host.GetRootGameObjects())
                root.BroadcastMessage("OnApplicationQuit", UnityEngine.SendMessageOptions.DontRequireReceiver);
            Console.Out.Flush();
            Environment.Exit(0);
        }

        static string Option(string[] args, string name, string env)
        {
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == name) return args[i + 1];
            var v = env == null ? null : Environment.GetEnvironmentVariable(env);
            return string.IsNullOrEmpty(v) ? null : v;
        }

        // Resources upward from the current folder, else in the repository this file was built from.
        static string FindResources([CallerFilePath] string source = "")
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), Path.GetDirectoryName(source) })
                for (var d = start; !string.IsNullOrEmpty(d); d = Path.GetDirectoryName(d))
                {
                    var r = Path.Combine(d, "Resources");
                    if (Directory.Exists(r)) return r;
                }
            return null;
        }

        /// <summary>Standard output that counts what is written, so Settle sees the game's log moving.</summary>
        sealed class CountingWriter : TextWriter
        {
            readonly TextWriter m_Inner;
            long m_Count;
            public CountingWriter(TextWriter inner) { m_Inner = inner; }
            public long Count { get { return Interlocked.Read(ref m_Count); } }
            public override Encoding Encoding { get { return m_Inner.Encoding; } }
            public override void Write(char value) { Interlocked.Increment(ref m_Count); m_Inner.Write(value); }
            public override void Write(string value) { Interlocked.Increment(ref m_Count); m_Inner.Write(value); }
            public override void WriteLine(string value) { Interlocked.Increment(ref m_Count); m_Inner.WriteLine(value); }
            public override void Flush() { m_Inner.Flush(); }
        }
    }
}
