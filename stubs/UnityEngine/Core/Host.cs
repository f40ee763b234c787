// Not a Unity type: the stand-in engine's entry for the host program (the Player) that does the engine's part:
// it runs the frames, registers and loads the scenes, makes the prefabs and sets the folders.
using System;
using System.Collections.Generic;

namespace UnityEngine.Internal
{
    public static class Host
    {
        // Runs one frame of dt seconds: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end-of-frame destroys,
        // then a scene load asked for during the frame.
        public static void RunFrame(float dt) { Engine.RunFrame(dt); }

        // Where HTTP requests go instead: a URL starting with a key is sent to its value with the rest of the URL (the
        // host points an address the game names at this machine).
        public static Dictionary<string, string> UrlMap { get; } = new Dictionary<string, string>();

        // HTTP requests sent and not answered yet.
        public static int PendingRequests { get { return Http.Pending; } }

        // The builder SceneManager.LoadScene calls for that scene name.
        public static void RegisterScene(string sceneName, Action builder) { Engine.SceneBuilders[sceneName] = builder; }

        // Loads a scene: destroys the root objects not kept by DontDestroyOnLoad, then runs its builder
        // (at the end of the frame when called during one).
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

        // Asked by Resources.Load(path, type) when no text file matches; runs in asset mode (objects it makes
        // stay out of the scene and get no messages until instantiated). Null for "not found".
        public static Func<string, Type, Object> PrefabFactory
        {
            get { return Resources.PrefabFactory; }
            set { Resources.PrefabFactory = value; }
        }

        // Builds a prefab template outside the scene (no Awake/OnEnable; Instantiate makes live copies).
        public static T BuildAsset<T>(Func<T> build) { return Engine.WithAssetMode(build); }

        // The Resources folder (default: Resources found upward from the current directory).
        public static string ResourcesRoot
        {
            get { return Resources.Root; }
            set { Resources.Root = value; }
        }

        public static string PersistentDataPath
        {
            get { return Application.persistentDataPath; }
            set { Application.s_PersistentDataPath = value; }
        }

        // Set by Application.Quit.
        public static bool QuitRequested { get; set; }

        // Scene root objects (not templates), in creation order.
        public static List<GameObject> GetRootGameObjects() { return Engine.RootObjects(); }
    }
}
