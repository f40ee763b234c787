// Stands in for the Unity player's prefabs: Resources.Load of a "[View(path)]" prefab gets a placeholder holding that view.
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PlayerHost
{
    /// <summary>
    /// Placeholder prefabs. A view's prefab is an object holding the view, on layer "NGUI" (BaseVM.CreateViewModel
    /// puts such views under the UIRoot), whose serialized fields (public or [SerializeField]) are filled as Unity's
    /// deserialization leaves them: a Component or GameObject field gets a blank child named after the field (with that
    /// component; a script of the game gets its own fields filled the same way, down to MaxDepth), strings are empty,
    /// arrays and lists empty. A script that takes a component from its own object (GetComponent&lt;T&gt;() or
    /// GetComponentInChildren&lt;T&gt;() on itself) gets T beside it, as its prefab would hold it.
    /// A prefab named after a script (05_Prefabs/Global/NameGenerator) holds that script, its text asset fields read from
    /// the files beside it; any other prefab under 05_Prefabs is a blank object, and another missing asset is null.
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
            if (type != typeof(Object) && type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return null;
            int slash = path.LastIndexOf('/');
            string name = slash >= 0 ? path.Substring(slash + 1) : path;
            Type view;
            // a view's prefab, or a prefab named after the script it holds (05_Prefabs/Global/NameGenerator)
            if (!s_ViewsByPath.TryGetValue(path, out view)) view = s_Game.GetType(name);
            if (view == null || !typeof(MonoBehaviour).IsAssignableFrom(view))
                // any other prefab of the game's prefab folder is a blank object; another missing asset is null
                return path.StartsWith("05_Prefabs/") ? new GameObject(name) : null;
            s_PrefabPath = path;
            return Build(view, name, 0);
        }

        // The prefab being built: its text asset fields are the files beside it, Resources/<prefab path>/<field>.
        static string s_PrefabPath;

        /// <summary>An object named name holding a viewType component with its fields filled (runs in asset mode when loading).</summary>
        public static GameObject Build(Type viewType, string name, int depth)
        {
            var go = new GameObject(name);
            go.layer = NGUILayer;
            AddScript(go, viewType, depth);
            return go;
        }

        // A game script with its own-object components, then its fields filled.
        static Component AddScript(GameObject go, Type t, int depth)
        {
            var c = Add(go, t);
            foreach (var need in OwnComponents(t))
                if (go.GetComponent(need) == null)
                {
                    var n = Add(go, need);
                    if (IsGameScript(need) && depth < MaxDepth) Fill(n, go, depth + 1);
                }
            Fill(c, go, depth);
            return c;
        }

        static bool IsGameScript(Type t) { return s_Game != null && t.Assembly == s_Game; }

        // ---- the components a script takes from its own object, read from its code ----

        static readonly Dictionary<Type, List<Type>> s_Own = new Dictionary<Type, List<Type>>();
        static OpCode[] s_One, s_Two;

        static List<Type> OwnComponents(Type type)
        {
            List<Type> found;
            if (s_Own.TryGetValue(type, out found)) return found;
            found = new List<Type>();
            s_Own[type] = found;
            for (var t = type; t != null && IsGameScript(t); t = t.BaseType)
            {
                Scan(t, t, found);
                // iterator and async bodies reach the script through their <>4__this field
                foreach (var nested in t.GetNestedTypes(BindingFlags.NonPublic))
                    if (nested.Name.StartsWith("<")) Scan(nested, t, found);
            }
            return found;
        }

        static void Scan(Type t, Type script, List<Type> found)
        {
            if (s_One == null)
            {
                s_One = new OpCode[256];
                s_Two = new OpCode[256];
                foreach (var f in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    var op = (OpCode)f.GetValue(null);
                    if (op.Size == 1) s_One[(byte)op.Value] = op;
                    else s_Two[(byte)op.Value] = op;
                }
            }
            var methods = t.GetMethods(Declared).Cast<MethodBase>().Concat(t.GetConstructors(Declared));
            foreach (var m in methods)
            {
                byte[] il;
                try { il = m.GetMethodBody()?.GetILAsByteArray(); }
                catch (Exception) { continue; }
                if (il == null) continue;
                bool selfOnStack = false;
                for (int pos = 0; pos < il.Length;)
                {
                    var op = il[pos] == 0xFE && pos + 1 < il.Length ? s_Two[il[++pos]] : s_One[il[pos]];
                    pos++;
                    int operand = pos;
                    pos += OperandSize(op, il, pos);
                    bool self = false;
                    if (op == OpCodes.Ldarg_0) self = t == script;
                    else if (op == OpCodes.Ldfld && t != script) self = Resolve(() => t.Module.ResolveField(BitConverter.ToInt32(il, operand), Args(t), Args(m)))?.Name == "<>4__this";
                    else if ((op == OpCodes.Call || op == OpCodes.Callvirt) && selfOnStack)
                    {
                        var callee = Resolve(() => t.Module.ResolveMethod(BitConverter.ToInt32(il, operand), Args(t), Args(m))) as MethodInfo;
                        if (callee != null && callee.IsGenericMethod && callee.DeclaringType == typeof(Component)
                            && (callee.Name == "GetComponent" || callee.Name == "GetComponentInChildren"))
                        {
                            var need = callee.GetGenericArguments()[0];
                            if (!need.IsGenericParameter && !need.IsAbstract && typeof(Component).IsAssignableFrom(need) && need != typeof(Transform) && !found.Contains(need))
                                found.Add(need);
                        }
                    }
                    selfOnStack = self;
                }
            }
        }

        static Type[] Args(MemberInfo m)
        {
            var t = m as Type;
            if (t != null) return t.IsGenericType ? t.GetGenericArguments() : null;
            var mb = m as MethodBase;
            return mb != null && mb.IsGenericMethod ? mb.GetGenericArguments() : null;
        }

        static T Resolve<T>(Func<T> f) where T : class
        {
            try { return f(); }
            catch (Exception) { return null; }
        }

        static int OperandSize(OpCode op, byte[] il, int pos)
        {
            switch (op.OperandType)
            {
                case OperandType.InlineNone: return 0;
                case OperandType.ShortInlineBrTarget:
                case OperandType.ShortInlineI:
                case OperandType.ShortInlineVar: return 1;
                case OperandType.InlineVar: return 2;
                case OperandType.InlineI8:
                case OperandType.InlineR: return 8;
                case OperandType.InlineSwitch: return 4 + 4 * BitConverter.ToInt32(il, pos);
                default: return 4;
            }
        }

        static void Fill(Component c, GameObject owner, int depth)
        {
            for (var t = c.GetType(); t != null && IsGameScript(t); t = t.BaseType)
            {
                foreach (var f in t.GetFields(Declared))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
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
            if (ft == typeof(TextAsset))
            {
                f.SetValue(c, Resources.Load<TextAsset>(s_PrefabPath + "/" + f.Name));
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
                var go = Child(owner, f.Name);
                f.SetValue(c, AddScript(go, ft, depth + 1));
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
            if (ft.IsClass && !ft.IsAbstract && ft.IsDefined(typeof(SerializableAttribute), false) && IsGameScript(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                && ft.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(ft);
            return null;
        }
    }
}
