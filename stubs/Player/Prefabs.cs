// Stands in for the Unity player's prefabs: Resources.Load of a "[View(path)]" prefab gets a placeholder holding that view.
using System.Collections;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PlayerHost
{
    /// <summary>
    /// Placeholder prefabs. A view's prefab is an object holding the view, on layer "NGUI" (BaseVM.CreateViewModel
    /// puts such views under the UIRoot), whose serialized fields (public or [SerializeField]) are filled as Unity's
    /// deserialization leaves them: a Component or GameObject field gets a blank child named after the field (with that
    /// component; a script of the game gets its own fields filled the same way, down to MaxDepth), strings are empty,
    /// arrays and lists empty. Any other prefab is left to the engine stand-in (a blank object).
    /// </summary>
    static class Prefabs
    {
        const int MaxDepth = 3;
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<string, Type> s_ViewsByPath = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        static Assembly s_Game;

        public static int NGUILayer { get { return LayerMask.NameToLayer("NGUI"); } }

        /// <summary>Reads the [View(path)] attributes of the game's view classes.</summary>
        public static void Init(Assembly game)
        {
            s_Game = game;
            foreach (var t in LoadableTypes(game))
            {
                if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract) continue;
                var path = ViewPath(t);
                if (path != null && !s_ViewsByPath.ContainsKey(path)) s_ViewsByPath[path] = t;
            }
        }

        public static int ViewCount { get { return s_ViewsByPath.Count; } }

        static IEnumerable<Type> LoadableTypes(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        /// <summary>The prefab path of a view class's [View(path)] attribute (View.ViewAttribute), or null.</summary>
        public static string ViewPath(Type t)
        {
            foreach (var a in t.GetCustomAttributesData())
            {
                if (a.AttributeType.Name != "ViewAttribute") continue;
                if (a.ConstructorArguments.Count > 0 && a.ConstructorArguments[0].Value is string s) return s;
            }
            return null;
        }

        /// <summary>The engine's PrefabFactory: a placeholder for a view's prefab, null (engine default) otherwise.</summary>
        public static Object Make(string path, Type type)
        {
            Type view;
            if (!s_ViewsByPath.TryGetValue(path, out view)) return null;
            if (type != typeof(Object) && type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return null;
            int slash = path.LastIndexOf('/');
            return Build(view, slash >= 0 ? path.Substring(slash + 1) : path, 0);
        }

        /// <summary>An object named name holding a viewType component with its fields filled (runs in asset mode when loading).</summary>
        public static GameObject Build(Type viewType, string name, int depth)
        {
            var go = new GameObject(name);
            go.layer = NGUILayer;
            var c = Add(go, viewType);
            Fill(c, go, depth);
            return go;
        }

        static bool IsGameScript(Type t) { return s_Game != null && t.Assembly == s_Game; }

        static void Fill(Component c, GameObject owner, int depth)
        {
            for (var t = c.GetType(); t != null && IsGameScript(t); t = t.BaseType)
            {
                foreach (var f in t.GetFields(Declared))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    var value = f.GetValue(c);
                    var ft = f.FieldType;
                    if (typeof(Object).IsAssignableFrom(ft))
                    {
                        if ((object)value == null) FillObjectField(c, f, owner, depth);
                    }
                    else if (value == null)
                    {
                        var v = Empty(ft);
                        if (v != null) f.SetValue(c, v);
                    }
                }
            }
        }

        static void FillObjectField(Component c, FieldInfo f, GameObject owner, int depth)
        {
            var ft = f.FieldType;
            if (ft == typeof(GameObject))
            {
                f.SetValue(c, Child(owner, f.Name));
                return;
            }
            if (ft == typeof(Transform))
            {
                f.SetValue(c, Child(owner, f.Name).transform);
                return;
            }
            if (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract) return;
            if (IsGameScript(ft))
            {
                if (depth >= MaxDepth) return;
                var go = Build(ft, f.Name, depth + 1);
                go.transform.SetParent(owner.transform, false);
                f.SetValue(c, go.GetComponent(ft));
                return;
            }
            var child = Child(owner, f.Name);
            f.SetValue(c, Add(child, ft));
        }

        /// <summary>Adds a component after the ones its [RequireComponent] names, as the editor does.</summary>
        public static Component Add(GameObject go, Type t)
        {
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (need != null && !need.IsAbstract && go.GetComponent(need) == null) Add(go, need);
            return go.GetComponent(t) ?? go.AddComponent(t);
        }

        static GameObject Child(GameObject owner, string name)
        {
            var go = new GameObject(name);
            go.layer = owner.layer;
            go.transform.SetParent(owner.transform, false);
            return go;
        }

        // What Unity's deserialization gives for a serialized field left empty.
        static object Empty(Type ft)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return ft.GetArrayRank() == 1 ? Array.CreateInstance(ft.GetElementType(), 0) : null;
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (ft.IsClass && !ft.IsAbstract && ft.IsSerializable && IsGameScript(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                && ft.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(ft);
            return null;
        }
    }
}
