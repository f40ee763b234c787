// Stands in for the Unity player's scenes: a short table of what each scene the code loads holds.
using System.Reflection;
using UnityEngine;
using UnityEngine.Internal;
using Object = UnityEngine.Object;

namespace PlayerHost
{
    /// <summary>
    /// Each scene: the tagged roots the code finds (UIRoot with the UICamera below it, 3DRoot, CameraRoot with the
    /// MainCamera and the 3DCamera), the persistent objects (AppView on "App"; "SDNET" with SDNet then Connector) when
    /// they are not there yet, and the scene's root view, built from its [View] prefab as a scene instance would be.
    /// Scripts are named as a scene file names them, so a script the game assembly lacks is reported, not fatal.
    /// </summary>
    static class Scenes
    {
        // scene, root view (a class of the game), extra tagged roots
        static readonly (string scene, string view, string[] tags)[] Table =
        {
            ("Login", "View.LoginView", new string[0]),
            // No view of its own in the code (SelectServerVM loads it after writing staging.txt): the start goes on there.
            ("Preload", "View.LoginView", new string[0]),
            ("Home", "View.HomeView", new string[0]),
            ("SubMap", "View.SubmapView", new[] { "submap_root" }),
            ("Battle", "View.BattleSceneView", new string[0]),
            ("BattleBalance", "View.BattleBalanceTestView", new string[0]),
            ("StageTest", "View.StageTestView", new string[0]),
            ("Friend", "View.FriendView", new string[0]),
            ("Maintenance", "View.PanelSystemMaintenanceView", new string[0]),
        };

        static Assembly s_Game;

        public static void Register(Assembly game)
        {
            s_Game = game;
            foreach (var row in Table)
            {
                var r = row;
                Host.RegisterScene(r.scene, () => Build(r.scene, r.view, r.tags));
            }
        }

        static Type Script(string name)
        {
            var t = s_Game.GetType(name);
            if (t == null) Debug.LogError("Player: script " + name + " is not in the game assembly; the scene goes on without it.");
            return t;
        }

        static GameObject Root(string name, string tag, Transform parent = null, int layer = 0)
        {
            var go = new GameObject(name);
            go.tag = tag;
            go.layer = layer;
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        static void Build(string scene, string viewName, string[] tags)
        {
            Console.WriteLine("Player: scene \"" + scene + "\"");
            int ngui = Prefabs.NGUILayer;

            var uiRoot = Root("UIRoot", "UIRoot", null, ngui);
            uiRoot.AddComponent<UIRoot>();
            uiRoot.AddComponent<UIPanel>();
            var uiCam = Root("Camera", "UICamera", uiRoot.transform, ngui);
            Prefabs.Add(uiCam, typeof(UICamera)).GetComponent<Camera>().orthographic = true;
            Root("3DRoot", "3DRoot");
            var camRoot = Root("CameraRoot", "CameraRoot");
            Root("Main Camera", "MainCamera", camRoot.transform).AddComponent<Camera>();
            Root("3DCamera", "3DCamera", camRoot.transform).AddComponent<Camera>();
            foreach (var tag in tags) Root(tag, tag);

            if (GameObject.Find("App") == null)
            {
                var appView = Script("View.AppView");
                if (appView != null) new GameObject("App").AddComponent(appView);
            }
            if (GameObject.Find("SDNET") == null)
            {
                var sdnet = Script("SDNet");
                var connector = Script("Connector");
                var go = new GameObject("SDNET");
                if (sdnet != null) go.AddComponent(sdnet);
                if (connector != null) go.AddComponent(connector);
            }

            var view = Script(viewName);
            if (view == null) return;
            var path = Prefabs.ViewPath(view);
            var prefab = path != null
                ? Resources.Load(path, typeof(GameObject)) as GameObject
                : Host.BuildAsset(() => Prefabs.Build(view, view.Name, 0));
            var instance = (GameObject)Object.Instantiate(prefab, uiRoot.transform);
            instance.name = prefab.name;
        }
    }
}
