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
        // scene, root views (classes of the game, comma-separated), extra tagged roots
        static readonly (string scene, string view, string[] tags)[] Table =
        {
            ("Login", "View.LoginView", new string[0]),
            // No view of its own in the code (SelectServerVM loads it after writing staging.txt): the start goes on there.
            ("Preload", "View.LoginView", new string[0]),
            // The base, and the recommended quest (Go, Claim): nothing in the code creates RecommendedQuestVM, the scene holds its view.
            ("Home", "View.HomeView,View.RecommendedQuestView", new string[0]),
            // The surface and its HUD: nothing in the code creates UiSubmapVM, the scene holds its view.
            ("SubMap", "View.SubmapView,View.UiSubmapView", new string[0]),
            // The formation screen: PanelFleetVsVM, made without a bundle, builds the battle (BattleSceneVM) itself.
            ("Battle", "View.PanelFleetVsView", new string[0]),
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
            // the battle's camera follows the fight and zooms (the views take FollowTarget and ZoomCamera from the camera root)
            if (scene == "Battle") camRoot.AddComponent<FollowTarget>();
            if (scene == "Battle") camRoot.AddComponent(Script("ZoomCamera"));
            // and the plane its formation's ships are dragged over, there before the fleet map's items start
            if (scene == "Battle") Root("dragdrop plane", "dragdrop_plane");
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

            foreach (var name in viewName.Split(','))
            {
                var view = Script(name);
                if (view == null) continue;
                var path = Prefabs.ViewPath(view);
                var prefab = path != null
                    ? Resources.Load(path, typeof(GameObject)) as GameObject
                    : Host.BuildAsset(() => Prefabs.Build(view, view.Name, 0));
                var instance = (GameObject)Object.Instantiate(prefab, uiRoot.transform);
                instance.name = prefab.name;
            }
            if (scene == "SubMap") WireSubMap(uiRoot);
            WireEffectPool();
        }

        /// <summary>The "effect pool" the scenes hold: the top bar's notices ("panel notice", "panel long notice") are a label each.</summary>
        static void WireEffectPool()
        {
            var pool = PathologicalGames.PoolManager.Pools["effect pool"];
            if (pool.prefabs.ContainsKey("panel notice")) return;
            var prefabs = Host.BuildAsset(() => new[] { "panel notice", "panel long notice" }.Select(name =>
            {
                var notice = new GameObject(name);
                Child(notice, "lblNotice").AddComponent<UILabel>();
                return notice;
            }).ToArray());
            foreach (var prefab in prefabs) pool.CreatePrefabPool(new PathologicalGames.PrefabPool(prefab.transform));
        }

        /// <summary>
        /// What the surface scene holds beyond its views. The map is the "submap_root" the fleets' views move with
        /// (SubmapPlayerView puts itself under it). The map's tap trigger sits on the map (MapEventTrigger.Start
        /// takes the DynamicMap beside it) and SubmapView's eventTrigger names it; its listeners: a tap goes to
        /// SubmapView.OnTap, a new grid centre (a pan) to PlanetMap.OnGridCenterChanged. The map's pool holds the
        /// prefabs PlanetMap spawns: "Cell" (its sprite and a "highlight" child), "submap building" (its sprite and a
        /// name label in a panel) and "submap port" (its sprite).
        /// </summary>
        static void WireSubMap(GameObject uiRoot)
        {
            var view = uiRoot.GetComponentInChildren<View.SubmapView>(true);
            if (view == null) return;
            const BindingFlags Field = BindingFlags.Instance | BindingFlags.NonPublic;
            var map = (PlanetMap)typeof(View.SubmapView).GetField("planetMap", Field).GetValue(view);
            var blank = (Component)typeof(View.SubmapView).GetField("eventTrigger", Field).GetValue(view);
            map.gameObject.tag = "submap_root";
            var trigger = map.gameObject.AddComponent<MapEventTrigger>();
            typeof(View.SubmapView).GetField("eventTrigger", Field).SetValue(view, trigger);
            if (blank != null) Object.DestroyImmediate(blank.gameObject);
            trigger.OnTap.AddListener(view.OnTap);
            trigger.OnGridCenterChanged.AddListener(map.OnGridCenterChanged);

            var pool = PathologicalGames.PoolManager.Pools[(string)typeof(PlanetMap).GetField("entityPool", Field).GetValue(map)];
            var prefabs = Host.BuildAsset(() =>
            {
                var cell = new GameObject("Cell");
                cell.AddComponent<SpriteRenderer>();
                Child(cell, "highlight").AddComponent<SpriteRenderer>();
                var building = new GameObject("submap building");
                building.AddComponent<SpriteRenderer>();
                var panel = Child(building, "panel");
                panel.AddComponent<UIPanel>();
                Child(panel, "lblName").AddComponent<UILabel>();
                var port = new GameObject("submap port");
                port.AddComponent<SpriteRenderer>();
                return new[] { cell, building, port };
            });
            foreach (var prefab in prefabs) pool.CreatePrefabPool(new PathologicalGames.PrefabPool(prefab.transform));
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }
}
