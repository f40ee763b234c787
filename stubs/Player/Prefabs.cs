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
    /// arrays and lists empty but those of a game script (a list's rows), which hold two, unless the code clears and fills it. A script that takes a component
    /// from its own object (GetComponent&lt;T&gt;() or GetComponentInChildren&lt;T&gt;() on itself) gets T beside it, as
    /// its prefab would hold it.
    /// What the script's code reads shapes the rest, as the real prefab must hold it:
    /// - an array or list of objects (widgets, GameObjects, rows) holds as many blank children as the code indexes: its
    ///   highest constant index + 1 (x[1] gives 2), or the constant bound of a loop whose counter indexes it (i &lt; 2
    ///   gives 2; i &lt; y.Length gives as many as y holds; a counter that also indexes a list of the view model,
    ///   viewModel.btnCfgModifiers[i], as many as the view model's constructor adds to it); rows of a game script hold at least two;
    /// - a wrap grid (UIWrapContentMF) sits in a vertical scroll view (UIPanel, UIScrollView: the grid takes them from
    ///   its parents), and the list its onInitializeItem handler indexes by wrapIndex are its children, its rows, which
    ///   stay there when they start;
    /// - a label lblX sits inside the object objX of the same script, the group the code shows and hides.
    /// - a row the code taps (rows[0].SendMessage("OnClick")) holds its button on its own object, as the tap reaches it.
    /// - a toggle utX and the button btnX the script binds beside it are one object, the toggle's, as a click on it
    ///   reaches both (PanelAudioView's utBgm and btnBgm).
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
            if (!s_ViewsByPath.TryGetValue(path, out view) && name.Length > 0) view = s_Game.GetType(name);
            if (view == null && s_Plain.ContainsKey(path)) return Plain(path, name);
            if (view == null && path.StartsWith("05_Prefabs/Battlescenes/"))
            {
                // a battle scene holds the plane the fleet map's ships are dragged over (UIDragDropItemFleet finds it by its tag)
                var battleScene = new GameObject(name);
                Child(battleScene, "dragdrop plane").tag = "dragdrop_plane";
                return battleScene;
            }
            if (view == null || !typeof(MonoBehaviour).IsAssignableFrom(view))
                // any other prefab of the game's prefab folder is a blank object; another missing asset is null
                return path.StartsWith("05_Prefabs/") ? new GameObject(name) : null;
            s_PrefabPath = path;
            var built = Build(view, name, 0);
            AddHeld(path, built);
            AddGroups(path, built.GetComponent(view));
            AddScrollPanels(path, built.GetComponent(view));
            AddWidgetGroup(path, built.GetComponent(view));
            ButtonsOnToggles(built.GetComponent(view));
            AddHints(path, built);
            (string field, Func<object> value)[] values;
            if (s_Values.TryGetValue(path, out values))
                foreach (var v in values)
                    view.GetField(v.field, Declared).SetValue(built.GetComponent(view), v.value());
            return built;
        }

        // Values a prefab's script holds in fields that the code indexes by a number it computes: the capital panel's
        // background colour for each of its seven cells (PanelCapitalDetailView.UpdateBgColor, by selectedIndex 0-6).
        static readonly Dictionary<string, (string field, Func<object> value)[]> s_Values = new Dictionary<string, (string, Func<object>)[]>
        {
            ["05_Prefabs/UI/SubMap/panel capital detail"] = new (string, Func<object>)[] { ("cellBgColors", () => Enumerable.Repeat(Color.white, 7).ToArray()) },
            // The battle camera's offsets, cycled by the saved "Battle Camera" index (PanelBattleControlView.ChangeCamera).
            ["05_Prefabs/UI/Battle/panel battle control"] = new (string, Func<object>)[] { ("cameraOffsets", () => new[] { new Vector3(0, 7.5f, 0), new Vector3(0, 15f, -7.5f) }) },
            // The warp effects' places, one per effect of the longer list (BattleIntroCutsceneView.Start, by effect index).
            ["05_Prefabs/Battle/battle intro cutscene"] = new (string, Func<object>)[] { ("wrapEffectPosition", () => new Vector3[2]), ("wrapEffectRotation", () => new Vector3[2]) },
            // A fleet group's model places for each formation, one per ship of the largest stack a slot holds (FleetModelView.UpdateAvatar, by ship index).
            ["05_Prefabs/UI/Battle/fleet model"] = new (string, Func<object>)[] { ("form1", () => new Vector3[10]), ("form2", () => new Vector3[10]), ("form3", () => new Vector3[10]) },
        };

        // Views a prefab holds that no field of its script names, as the prefab lays them out: the view, the field
        // holding the object it sits under (null: the root), and a public field's value. The fleet map holds the two
        // formation grids (PanelFleetMapView reads its side from its own field), the right one under objTeamB.
        static readonly Dictionary<string, (string view, string under, string field, string value)[]> s_Held = new Dictionary<string, (string, string, string, string)[]>
        {
            ["05_Prefabs/UI/Battle/fleet map"] = new[] { ("View.PanelFleetMapView", (string)null, "side", "Left"), ("View.PanelFleetMapView", "objTeamB", "side", "Right") },
        };

        static void AddHeld(string path, GameObject root)
        {
            (string view, string under, string field, string value)[] held;
            if (!s_Held.TryGetValue(path, out held)) return;
            foreach (var h in held)
            {
                var t = s_Game.GetType(h.view);
                var parent = h.under == null ? root.transform : root.transform.Find(h.under);
                var viewPath = ViewPath(t);
                var go = Build(t, viewPath.Substring(viewPath.LastIndexOf('/') + 1), 1);
                go.transform.SetParent(parent, false);
                var f = t.GetField(h.field);
                f.SetValue(go.GetComponent(t), Enum.Parse(f.FieldType, h.value));
            }
        }

        // Wrap grids a prefab lays out inside a group its script shows, their rows also in a list of transforms: the battle
        // result hides both groups in Start and shows each once its grid's rows are set (ShowResult), then the rows one by one.
        static readonly Dictionary<string, (string grid, string group, string rows)[]> s_Groups = new Dictionary<string, (string, string, string)[]>
        {
            ["05_Prefabs/UI/Battle/panel battle result"] = new[] { ("wrapContentShips", "shipLostRoot", "shipTransforms"), ("wrapContentRewards", "rewardRoot", "rewardTransforms") },
        };

        static void AddGroups(string path, Component c)
        {
            (string grid, string group, string rows)[] groups;
            if (!s_Groups.TryGetValue(path, out groups)) return;
            foreach (var g in groups)
            {
                var grid = ((Component)FieldOf(c.GetType(), g.grid).GetValue(c)).transform;
                grid.parent.SetParent(((GameObject)FieldOf(c.GetType(), g.group).GetValue(c)).transform, false);
                foreach (Transform row in grid) ((List<Transform>)FieldOf(c.GetType(), g.rows).GetValue(c)).Add(row);
            }
        }

        // Wrap grids whose scroll view a prefab's script also holds in a field of its own, the panel it springs: the chat
        // springs each channel's panel to its last lines (ChatView.OnMessageReceived, dragPanelWorld and the others).
        static readonly Dictionary<string, (string grid, string panel)[]> s_ScrollPanels = new Dictionary<string, (string, string)[]>
        {
            ["05_Prefabs/UI/Chat/panel chat main"] = new[] { ("wrapContentWorld", "dragPanelWorld"), ("wrapContentAlliance", "dragPanelAlliance"),
                ("wrapContentSystem", "dragPanelSystem"), ("wrapContentNews", "dragPanelNews") },
        };

        static void AddScrollPanels(string path, Component c)
        {
            (string grid, string panel)[] panels;
            if (!s_ScrollPanels.TryGetValue(path, out panels)) return;
            foreach (var p in panels)
            {
                var field = FieldOf(c.GetType(), p.panel);
                Object.DestroyImmediate((GameObject)field.GetValue(c));
                field.SetValue(c, ((Component)FieldOf(c.GetType(), p.grid).GetValue(c)).transform.parent.gameObject);
            }
        }

        // The groups a prefab's script shows and hides that hold its widgets (labels, sprites, buttons), each with the fields
        // it holds (null: every widget beside the script), a transform it spawns into left beside it: the recommended quest
        // hides objUi, its title and buttons, once no quest is left (RecommendedQuestVM.active), while a claim's rewards fly
        // from rewardRoot. The start panel shows page 1 (a new user, plain or signed in, or retrieve) while no account is
        // there to continue, page 2 (continue, retrieve another, link a sign-in and its ready mark) once one is
        // (PanelGameStartVM.ShowPage1, ShowPage2), and neither while registration or retrieval is open (DisableAllPages).
        // The battleship panel shows its level-up's name, time, bar, Speed Up and Cancel Level Up only while one is under
        // way (PanelBattleshipTechView.UpdateResearchInProgress).
        static readonly Dictionary<string, (string group, string[] fields)[]> s_WidgetGroups = new Dictionary<string, (string, string[])[]>
        {
            ["05_Prefabs/UI/Farm/panel battleship tech"] = new[] { ("progress", new[] { "lblProgressName", "lblProgressTime", "sptProgress", "btnSpeedUp", "btnCancelLevelUp" }) },
            ["05_Prefabs/UI/Global/recommended quest"] = new[] { ("objUi", (string[])null) },
            ["05_Prefabs/UI/Login/Panel Game Start"] = new[] { ("gPage1", new[] { "btnNewUser", "btnNewUserFacebook", "btnNewUserGameCenter", "btnNewUserGooglePlus", "btnRetrieve" }),
                ("gPage2", new[] { "btnContinue", "btnRetrieve2", "btnFacebook", "btnGameCenter", "btnGooglePlus", "objFacebookReady", "objGooglePlusReady", "objGameCenterReady" }) },
        };

        static void AddWidgetGroup(string path, Component c)
        {
            (string group, string[] fields)[] groups;
            if (!s_WidgetGroups.TryGetValue(path, out groups)) return;
            foreach (var g in groups)
            {
                var under = ((GameObject)FieldOf(c.GetType(), g.group).GetValue(c)).transform;
                for (var t = c.GetType(); t != null && IsGameScript(t); t = t.BaseType)
                    foreach (var f in t.GetFields(Declared))
                    {
                        var held = f.GetValue(c);
                        var w = held is GameObject go ? go.transform : (held as Component)?.transform;
                        if (w != null && w.parent == c.transform && (g.fields == null ? held is UIWidget || held is UIWidgetContainer : g.fields.Contains(f.Name)))
                            w.SetParent(under, false);
                    }
            }
        }

        // The tutorial hints a prefab holds, each after the one before it: an object the hint shows (UITutorialHint) while
        // it is on, whose tap ends it (UIButton, UITutorialHintDisable). The battle control's ultimate help follows the
        // first ultimate ready (BtnSkillVM.CheckUltimateComboHint); its end resumes the battle (PanelBattleControlVM).
        static readonly Dictionary<string, string[]> s_Hints = new Dictionary<string, string[]>
        {
            ["05_Prefabs/UI/Battle/panel battle control"] = new[] { "UltimateComboReady", "UltimateHelp1", "UltimateHelp2" },
        };

        static void AddHints(string path, GameObject root)
        {
            string[] hints;
            for (int i = 1; s_Hints.TryGetValue(path, out hints) && i < hints.Length; i++)
            {
                var hint = Child(root, "hint " + hints[i]);
                foreach (var t in new[] { typeof(UIButton), s_Game.GetType("UITutorialHint"), s_Game.GetType("UITutorialHintDisable") })
                {
                    var c = Add(hint, t);
                    foreach (var (field, value) in new[] { ("preRequisite", hints[i - 1]), ("hint", hints[i]) })
                        t.GetField(field, Declared)?.SetValue(c, Enum.Parse(s_Game.GetType("UITutorialHint+Hint"), value));
                }
            }
        }

        // Prefabs holding no script of the game, as the code that loads them reads them: the root's components, then
        // each child ("name" or "name:Component") in order. PanelButtonBarView.CreateButtonHelper reads "icon button".
        static readonly Dictionary<string, (Type[] root, string[] children)> s_Plain = new Dictionary<string, (Type[], string[])>
        {
            ["05_Prefabs/UI/Global/icon button"] = (new[] { typeof(UISprite), typeof(UIButton) },
                new[] { "text:UILabel", "spt icon:UISprite", "obj highlight", "obj alert", "spt energy:UISprite", "bg cost:UISprite", "cost:UILabel" }),
            // MessageView.CreateButtonHelper reads "Button": its UIButton, UILabel and UISprite.
            ["05_Prefabs/UI/Global/Button"] = (new[] { typeof(UISprite), typeof(UIButton) }, new[] { "Label:UILabel" }),
        };

        static GameObject Plain(string path, string name)
        {
            var go = new GameObject(name);
            go.layer = NGUILayer;
            var (root, children) = s_Plain[path];
            foreach (var t in root) Add(go, t);
            foreach (var c in children)
            {
                var parts = c.Split(':');
                var child = Child(go, parts[0]);
                if (parts.Length > 1) Add(child, typeof(UISprite).Assembly.GetType(parts[1]));
            }
            return go;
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
            // A slider combo's prefab lays its slider where its val is (0), so the slider's start sends no other value.
            if (t.Name == "UISliderCombo" && t.GetField("slider", Declared)?.GetValue(c) is UIProgressBar bar) bar.value = 0f;
            PlaceRowsInGrid(c);
            NestLabels(c);
            return c;
        }

        // Each wrap grid (UIWrapContentMF) a script holds sits in a vertical scroll view (UIPanel and UIScrollView, which
        // the grid takes from its parents), its end margin beside it; the grid's rows are its children, as the prefab
        // lays them out: the list its onInitializeItem handler indexes by wrapIndex (read from the script's code), which
        // the grid hands its children to by position.
        static void PlaceRowsInGrid(Component c)
        {
            var wrapType = s_Game.GetType("UIWrapContentMF");
            if (wrapType == null) return;
            var facts = Facts(c.GetType());
            for (var t = c.GetType(); t != null && IsGameScript(t); t = t.BaseType)
                foreach (var f in t.GetFields(Declared))
                {
                    var grid = f.GetValue(c) as Component;
                    if (grid == null || !wrapType.IsInstanceOfType(grid) || grid.transform.parent != c.transform) continue;
                    var scroll = Child(c.gameObject, "scroll view");
                    Add(scroll, typeof(UIPanel));
                    ((UIScrollView)Add(scroll, typeof(UIScrollView))).movement = UIScrollView.Movement.Vertical;
                    ClipToOneRow(scroll);
                    grid.transform.SetParent(scroll.transform, false);
                    var margin = wrapType.GetField("endMargin")?.GetValue(grid) as Component;
                    if (margin != null && margin.transform.parent == grid.transform) margin.transform.SetParent(scroll.transform, false);
                    string rowsField;
                    var rows = facts.GridRows.TryGetValue(f.Name, out rowsField) ? FieldOf(c.GetType(), rowsField)?.GetValue(c) as System.Collections.IList : null;
                    if (rows == null) continue;
                    foreach (var row in rows)
                    {
                        var r = row as Component;
                        if (r != null) KeepInGrid(r, grid.transform);
                        else if (row is GameObject go && go != null) go.transform.SetParent(grid.transform, false);
                    }
                }
        }

        // A row sits in its grid and stays there when it starts: its view's findCameraAsRoot is off, else UIView.Start moves
        // it under the UI camera when no camera is above it, as with the chat panel's rows, which start once the panel has
        // been carried into Home under the UIRoot.
        static void KeepInGrid(Component row, Transform grid)
        {
            row.transform.SetParent(grid, false);
            FieldOf(row.GetType(), "findCameraAsRoot")?.SetValue(row, false);
        }

        // A label lblX of a script that also holds an object objX sits inside objX, as the code names them: the group
        // it shows and hides holds its text (PanelMainTopView hides objFireWarning, lblFireWarning with it).
        static void NestLabels(Component c)
        {
            for (var t = c.GetType(); t != null && IsGameScript(t); t = t.BaseType)
                foreach (var f in t.GetFields(Declared))
                {
                    if (!f.Name.StartsWith("lbl") || !typeof(UILabel).IsAssignableFrom(f.FieldType)) continue;
                    var label = f.GetValue(c) as Component;
                    var g = FieldOf(c.GetType(), "obj" + f.Name.Substring(3))?.GetValue(c);
                    var group = g is GameObject go ? go.transform : (g as Component)?.transform;
                    if (label != null && group != null && label.transform.parent == c.transform && group.parent == c.transform && group != label.transform)
                        label.transform.SetParent(group, false);
                }
        }

        static FieldInfo FieldOf(Type type, string name)
        {
            for (var t = type; t != null && IsGameScript(t); t = t.BaseType)
            {
                var f = t.GetField(name, Declared);
                if (f != null) return f;
            }
            return null;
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
            OpCodeTables();
            var methods = t.GetMethods(Declared).Cast<MethodBase>().Concat(t.GetConstructors(Declared));
            foreach (var m in methods)
            {
                byte[] il;
                try { il = m.GetMethodBody()?.GetILAsByteArray(); }
                catch (Exception) { continue; }
                if (il == null) continue;
                bool selfOnStack = false;
                string fieldOnStack = null;
                // a local holding a field's object or its clone (var t = Instantiate(textLabel)), by slot
                var locals = new Dictionary<int, string>();
                for (int pos = 0; pos < il.Length;)
                {
                    var op = il[pos] == 0xFE && pos + 1 < il.Length ? s_Two[il[++pos]] : s_One[il[pos]];
                    pos++;
                    int operand = pos;
                    pos += OperandSize(op, il, pos);
                    bool self = false;
                    string field = null;
                    if (op == OpCodes.Ldarg_0) self = t == script;
                    // a field of the script itself (ldarg.0; ldfld): the object that field holds
                    else if (op == OpCodes.Ldfld && selfOnStack) field = Resolve(() => t.Module.ResolveField(BitConverter.ToInt32(il, operand), Args(t), Args(m)))?.Name;
                    else if (op == OpCodes.Ldfld && t != script) self = Resolve(() => t.Module.ResolveField(BitConverter.ToInt32(il, operand), Args(t), Args(m)))?.Name == "<>4__this";
                    else if (op == OpCodes.Castclass && fieldOnStack != null) field = fieldOnStack;
                    else if (LocalSlot(op, il, operand, OpCodes.Stloc_0, OpCodes.Stloc_S, OpCodes.Stloc) is int stored)
                    {
                        if (fieldOnStack != null) locals[stored] = fieldOnStack;
                        else locals.Remove(stored);
                    }
                    else if (LocalSlot(op, il, operand, OpCodes.Ldloc_0, OpCodes.Ldloc_S, OpCodes.Ldloc) is int loaded) locals.TryGetValue(loaded, out field);
                    else if ((op == OpCodes.Call || op == OpCodes.Callvirt) && fieldOnStack != null)
                    {
                        var callee = Resolve(() => t.Module.ResolveMethod(BitConverter.ToInt32(il, operand), Args(t), Args(m))) as MethodInfo;
                        // the field's object (tableRoot.gameObject) is still that field's, a clone of it (Instantiate(textLabel)) its clone's
                        if (callee != null && callee.Name == "get_gameObject") field = fieldOnStack;
                        if (callee != null && callee.Name == "Instantiate") field = Clone + fieldOnStack.Replace(Clone, "");
                        var need = TakenComponent(callee);
                        if (need != null)
                        {
                            List<Type> list;
                            if (!s_FieldOwn.TryGetValue((script, fieldOnStack), out list)) s_FieldOwn[(script, fieldOnStack)] = list = new List<Type>();
                            if (!list.Contains(need)) list.Add(need);
                        }
                    }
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
                    fieldOnStack = field;
                }
            }
        }

        // The components a script takes from the object one of its fields holds (btnX.GetComponent<T>()), by script and field;
        // "clone:" and the field for those it takes from a clone of the object (a GameObject field the script instantiates).
        const string Clone = "clone:";
        static readonly Dictionary<(Type, string), List<Type>> s_FieldOwn = new Dictionary<(Type, string), List<Type>>();

        static Type TakenComponent(MethodInfo callee)
        {
            if (callee == null || !callee.IsGenericMethod || (callee.DeclaringType != typeof(Component) && callee.DeclaringType != typeof(GameObject))
                || (callee.Name != "GetComponent" && callee.Name != "GetComponentInChildren")) return null;
            var need = callee.GetGenericArguments()[0];
            return !need.IsGenericParameter && !need.IsAbstract && typeof(Component).IsAssignableFrom(need) && need != typeof(Transform) ? need : null;
        }

        /// <summary>The local slot a stloc (or ldloc) names, given its short form's first opcode and its two long forms; null for another op.</summary>
        static int? LocalSlot(OpCode op, byte[] il, int operand, OpCode first, OpCode shortForm, OpCode longForm)
        {
            if (op.Value >= first.Value && op.Value < first.Value + 4) return op.Value - first.Value;
            if (op == shortForm) return il[operand];
            if (op == longForm) return BitConverter.ToUInt16(il, operand);
            return null;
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

        static void OpCodeTables()
        {
            if (s_One != null) return;
            s_One = new OpCode[256];
            s_Two = new OpCode[256];
            foreach (var f in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var op = (OpCode)f.GetValue(null);
                if (op.Size == 1) s_One[(byte)op.Value] = op;
                else s_Two[(byte)op.Value] = op;
            }
        }

        // ---- what a script's code reads of its arrays, lists and wrap grids ----

        // Per script: how many elements its code reads of an array or list field of objects (its highest constant index
        // + 1, or the constant bound of a loop whose counter indexes it: i &lt; 2 gives 2), and for each wrap grid field
        // the list its onInitializeItem handler indexes by wrapIndex (the grid's rows).
        sealed class CodeFacts
        {
            public readonly Dictionary<string, int> Counts = new Dictionary<string, int>();
            public readonly Dictionary<string, string> GridRows = new Dictionary<string, string>();
            // lists the code clears and fills itself (BattleCharView.charViews): its own, the prefab holds none
            public readonly HashSet<string> Filled = new HashSet<string>();
            // lists whose rows the code taps (PanelHintView: questionRowViewList[0].SendMessage("OnClick")): each row's button is its own object
            public readonly HashSet<string> Tapped = new HashSet<string>();
        }

        static readonly Dictionary<Type, CodeFacts> s_Facts = new Dictionary<Type, CodeFacts>();

        static CodeFacts Facts(Type type)
        {
            CodeFacts facts;
            if (s_Facts.TryGetValue(type, out facts)) return facts;
            s_Facts[type] = facts = new CodeFacts();
            var handlers = new Dictionary<string, MethodBase>();
            var sameAs = new List<(string field, string other)>();
            for (var t = type; t != null && IsGameScript(t); t = t.BaseType)
                // iterator, async and lambda bodies sit in the compiler's nested classes
                foreach (var owner in new[] { t }.Concat(t.GetNestedTypes(BindingFlags.NonPublic).Where(n => n.Name.StartsWith("<"))))
                    foreach (var m in owner.GetMethods(Declared).Cast<MethodBase>().Concat(owner.GetConstructors(Declared)))
                        ReadCounts(m, type, facts, handlers, sameAs);
            // a loop to another array's length reads as many as that one holds
            for (int pass = 0; pass < 2; pass++)
                foreach (var (field, other) in sameAs)
                {
                    int count;
                    if (facts.Counts.TryGetValue(other, out count)) Need(facts, field, count);
                }
            foreach (var h in handlers)
            {
                var code = Code(h.Value);
                for (int i = 0; i + 2 < code.Count; i++)
                {
                    // rows[wrapIndex]: ldfld rows; ldarg.2; ldelem or get_Item
                    var f = code[i].Op == OpCodes.Ldfld ? code[i].Field() : null;
                    if (f != null && ElementType(f.FieldType) != null && IsArg(code[i + 1], 2) && IsElementRead(code[i + 2]))
                    {
                        facts.GridRows[h.Key] = f.Name;
                        break;
                    }
                }
            }
            return facts;
        }

        static void ReadCounts(MethodBase m, Type script, CodeFacts facts, Dictionary<string, MethodBase> handlers, List<(string, string)> sameAs)
        {
            var code = Code(m);
            var indexed = new List<(string field, string counter)>();
            var bounds = new Dictionary<string, int>();
            var boundBy = new Dictionary<string, string>();
            var paired = new Dictionary<string, int>();
            FieldInfo grid = null;
            MethodBase handler = null;
            for (int i = 0; i < code.Count; i++)
            {
                var op = code[i].Op;
                int next;
                string counter;
                if (op == OpCodes.Ldfld)
                {
                    var f = code[i].Field();
                    if (f == null) continue;
                    if (f.FieldType.Name == "UIWrapContentMF") grid = f;
                    if (f.DeclaringType.IsAssignableFrom(script) && ElementType(f.FieldType) != null && i + 2 < code.Count)
                    {
                        int? k = Const(code[i + 1]);
                        if (k != null && IsElementRead(code[i + 2]))
                        {
                            Need(facts, f.Name, k.Value + 1);
                            if (i + 4 < code.Count && code[i + 3].Op == OpCodes.Ldstr && code[i + 3].String() == "OnClick" && code[i + 4].Method()?.Name == "SendMessage") facts.Tapped.Add(f.Name);
                        }
                        else if ((code[i + 1].Op == OpCodes.Callvirt || code[i + 1].Op == OpCodes.Call) && code[i + 1].Method()?.Name == "Clear") facts.Filled.Add(f.Name);
                        else if ((counter = Counter(code, i + 1, out next)) != null && next < code.Count && IsElementRead(code[next])) indexed.Add((f.Name, counter));
                    }
                }
                // a list of the view model's that the counter also indexes (viewModel.btnCfgModifiers[i]), whose entries
                // the rows show: as many as the view model's constructor adds to it
                else if ((op == OpCodes.Call || op == OpCodes.Callvirt) && (counter = Counter(code, i + 1, out next)) != null && next < code.Count
                    && IsElementRead(code[next]) && code[i].Method() is MethodInfo getter && IsGameScript(getter.DeclaringType))
                    paired[counter] = getter.DeclaringType.GetConstructors(Declared).Sum(c => Code(c).Count(a => a.Op == OpCodes.Callvirt && a.Method() is MethodInfo add && add.Name == "Add" && add.DeclaringType == getter.ReturnType));
                else if (op == OpCodes.Ldftn) handler = code[i].Method();
                else if (op == OpCodes.Stfld && grid != null && handler != null && code[i].Field()?.Name == "onInitializeItem") handlers[grid.Name] = handler;
                // a loop's test: counter, constant, comparison
                if ((counter = Counter(code, i, out next)) != null && next + 1 < code.Count)
                {
                    int? k = Const(code[next]);
                    var cmp = code[next + 1].Op;
                    int bound = k == null ? 0
                        : cmp == OpCodes.Clt || cmp == OpCodes.Blt || cmp == OpCodes.Blt_S || cmp == OpCodes.Bge || cmp == OpCodes.Bge_S ? k.Value
                        : cmp == OpCodes.Cgt || cmp == OpCodes.Bgt || cmp == OpCodes.Bgt_S || cmp == OpCodes.Ble || cmp == OpCodes.Ble_S ? k.Value + 1 : 0;
                    int had;
                    if (bound > 0 && (!bounds.TryGetValue(counter, out had) || had < bound)) bounds[counter] = bound;
                    // counter, another array's length (ldarg.0; ldfld other; ldlen; conv.i4), comparison
                    int j = next;
                    if (code[j].Op == OpCodes.Ldarg_0) j++;
                    if (j < code.Count && code[j].Op == OpCodes.Ldfld && code[j].Field()?.Name == "<>4__this") j++;
                    var other = j + 3 < code.Count && code[j].Op == OpCodes.Ldfld ? code[j].Field() : null;
                    if (other != null && other.FieldType.IsArray && ElementType(other.FieldType) != null && code[j + 1].Op == OpCodes.Ldlen && code[j + 2].Op == OpCodes.Conv_I4
                        && (code[j + 3].Op == OpCodes.Clt || code[j + 3].Op == OpCodes.Blt || code[j + 3].Op == OpCodes.Blt_S))
                        boundBy[counter] = other.Name;
                }
            }
            foreach (var (field, counter) in indexed)
            {
                int bound;
                string other;
                if (bounds.TryGetValue(counter, out bound)) Need(facts, field, bound);
                if (paired.TryGetValue(counter, out bound)) Need(facts, field, bound);
                if (boundBy.TryGetValue(counter, out other) && other != field) sameAs.Add((field, other));
            }
        }

        static void Need(CodeFacts facts, string field, int count)
        {
            int had;
            if (!facts.Counts.TryGetValue(field, out had) || had < count) facts.Counts[field] = count;
        }

        // The element type of an array or list of objects (GameObject or a component), else null.
        static Type ElementType(Type ft)
        {
            var et = ft.IsArray && ft.GetArrayRank() == 1 ? ft.GetElementType()
                : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
            return et != null && (et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et)) ? et : null;
        }

        struct Ins
        {
            public OpCode Op;
            public int At;
            public byte[] IL;
            public MethodBase In;

            int Token { get { return BitConverter.ToInt32(IL, At); } }
            public FieldInfo Field()
            {
                var t = In.DeclaringType;
                var m = In;
                int token = Token;
                return Resolve(() => t.Module.ResolveField(token, Args(t), Args(m)));
            }
            public string String() { return In.Module.ResolveString(Token); }
            public MethodBase Method()
            {
                var t = In.DeclaringType;
                var m = In;
                int token = Token;
                return Resolve(() => t.Module.ResolveMethod(token, Args(t), Args(m)));
            }
        }

        static List<Ins> Code(MethodBase m)
        {
            var code = new List<Ins>();
            byte[] il;
            try { il = m.GetMethodBody()?.GetILAsByteArray(); }
            catch (Exception) { return code; }
            if (il == null) return code;
            OpCodeTables();
            for (int pos = 0; pos < il.Length;)
            {
                var op = il[pos] == 0xFE && pos + 1 < il.Length ? s_Two[il[++pos]] : s_One[il[pos]];
                pos++;
                code.Add(new Ins { Op = op, At = pos, IL = il, In = m });
                pos += OperandSize(op, il, pos);
            }
            return code;
        }

        static int? Const(Ins i)
        {
            var op = i.Op;
            if (op == OpCodes.Ldc_I4_S) return (sbyte)i.IL[i.At];
            if (op == OpCodes.Ldc_I4) return BitConverter.ToInt32(i.IL, i.At);
            if (op.Value >= OpCodes.Ldc_I4_M1.Value && op.Value <= OpCodes.Ldc_I4_8.Value && op.Size == 1) return op.Value - OpCodes.Ldc_I4_0.Value;
            return null;
        }

        // A loop counter read at code[i]: a local (ldloc), or a field of the compiler's class (ldarg.0; ldfld).
        static string Counter(List<Ins> code, int i, out int next)
        {
            next = i + 1;
            if (i >= code.Count) return null;
            var op = code[i].Op;
            if (op == OpCodes.Ldloc_S) return "l" + code[i].IL[code[i].At];
            if (op == OpCodes.Ldloc) return "l" + BitConverter.ToUInt16(code[i].IL, code[i].At);
            if (op.Value >= OpCodes.Ldloc_0.Value && op.Value <= OpCodes.Ldloc_3.Value && op.Size == 1) return "l" + (op.Value - OpCodes.Ldloc_0.Value);
            if (op == OpCodes.Ldarg_0 && i + 1 < code.Count && code[i + 1].Op == OpCodes.Ldfld && code[i].In.DeclaringType.Name.StartsWith("<"))
            {
                next = i + 2;
                var f = code[i + 1].Field();
                return f != null && f.DeclaringType == code[i].In.DeclaringType ? "f" + f.Name : null;
            }
            return null;
        }

        static bool IsArg(Ins i, int n)
        {
            return n == 2 && i.Op == OpCodes.Ldarg_2 || (i.Op == OpCodes.Ldarg_S && i.IL[i.At] == n);
        }

        static bool IsElementRead(Ins i)
        {
            var op = i.Op;
            if (op == OpCodes.Ldelem_Ref || op == OpCodes.Ldelema || op == OpCodes.Ldelem) return true;
            return (op == OpCodes.Call || op == OpCodes.Callvirt) && i.Method()?.Name == "get_Item";
        }

        static void Fill(Component c, GameObject owner, int depth)
        {
            for (var t = c.GetType(); t != null && IsGameScript(t); t = t.BaseType)
            {
                var lists = new List<FieldInfo>();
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
                    else
                    {
                        if (value == null)
                        {
                            var v = Empty(ft);
                            if (v != null) f.SetValue(c, v);
                        }
                        lists.Add(f);
                    }
                }
                // after the other fields, so a list's wrap content is there to hold its rows
                foreach (var f in lists) FillRows(c, f, WrapOf(c, t, f) ?? owner, depth);
            }
        }

        // The prefab's scroll view clips its list to a view the rows fill: here one row (100) high, so a drag's end
        // (UIScrollView's release, UIWrapContentMF.TrySpringBack) does not take the list for one shorter than its view.
        static void ClipToOneRow(GameObject scroll)
        {
            var panel = scroll.GetComponent<UIPanel>();
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            panel.baseClipRegion = new Vector4(0f, 0f, Screen.width, 100f);
        }

        // A recycling list (UIWrapContentMF, UIWrapContent) sits in a scroll view and its rows are its children: the
        // wrap content of a script holds the rows its onInitializeItem handler indexes, else those of the list of game
        // scripts declared nearest to it.
        static bool IsWrap(Type t) { return t.Name.Contains("WrapContent"); }

        static GameObject WrapOf(Component c, Type t, FieldInfo rows)
        {
            var et = ElementType(rows.FieldType);
            if (et == null || !IsGameScript(et)) return null;
            var fields = t.GetFields(Declared).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField), false)).ToList();
            Func<FieldInfo, bool> isRows = f => { var e = ElementType(f.FieldType); return e != null && IsGameScript(e) && typeof(Component).IsAssignableFrom(e); };
            for (int w = 0; w < fields.Count; w++)
            {
                if (!IsWrap(fields[w].FieldType)) continue;
                var nearest = fields.Where(isRows).OrderBy(f => Math.Abs(fields.IndexOf(f) - w)).ThenBy(f => fields.IndexOf(f) < w ? 1 : 0).FirstOrDefault();
                var wrap = fields[w].GetValue(c) as Component;
                string byCode;
                bool holds = Facts(c.GetType()).GridRows.TryGetValue(fields[w].Name, out byCode) ? byCode == rows.Name : nearest == rows;
                if (holds && wrap != null) return wrap.gameObject;
            }
            return null;
        }

        // A list or array of a game script (the rows or buttons of a list) holds RowCount of them, as its prefab would, or
        // as many as the script's code reads; one of other objects (widgets) holds as many blanks as the code reads.
        const int RowCount = 2;

        static void FillRows(Component c, FieldInfo f, GameObject owner, int depth)
        {
            var ft = f.FieldType;
            var et = ElementType(ft);
            var list = f.GetValue(c) as System.Collections.IList;
            if (et == null || list == null || list.Count > 0 || et.IsAbstract || Facts(c.GetType()).Filled.Contains(f.Name)) return;
            bool script = IsGameScript(et) && typeof(Component).IsAssignableFrom(et);
            if (script && depth >= MaxDepth) return;
            int count;
            Facts(c.GetType()).Counts.TryGetValue(f.Name, out count);
            if (script) count = Math.Max(count, RowCount);
            if (count == 0) return;
            var rows = Array.CreateInstance(et, count);
            for (int i = 0; i < count; i++) rows.SetValue(script ? AddScript(Child(owner, f.Name + i), et, depth + 1) : Blank(owner, f.Name + i, et), i);
            if (script && owner.GetComponents<Component>().Any(w => IsWrap(w.GetType())))
                foreach (Component r in rows) KeepInGrid(r, owner.transform);
            if (script && Facts(c.GetType()).Tapped.Contains(f.Name))
                foreach (Component r in rows) ButtonOnRow(r);
            if (ft.IsArray) f.SetValue(c, rows);
            else foreach (var r in rows) list.Add(r);
        }

        // A row the code taps holds the button it binds on its own object, where the tap (SendMessage("OnClick")) reaches it.
        static void ButtonOnRow(Component row)
        {
            foreach (var f in row.GetType().GetFields(Declared))
                if (f.GetValue(row) is UIButton b && b.transform.parent == row.transform)
                {
                    Object.DestroyImmediate(b.gameObject);
                    f.SetValue(row, Add(row.gameObject, typeof(UIButton)));
                }
        }

        // A toggle utX and its button btnX are one object, the toggle's: a click flips the toggle as the button's handler runs.
        static void ButtonsOnToggles(Component c)
        {
            for (var t = c.GetType(); t != null && IsGameScript(t); t = t.BaseType)
                foreach (var f in t.GetFields(Declared))
                {
                    var toggle = f.Name.StartsWith("ut") ? f.GetValue(c) as UIToggle : null;
                    var b = toggle != null ? FieldOf(c.GetType(), "btn" + f.Name.Substring(2)) : null;
                    if (b == null || !(b.GetValue(c) is UIButton button) || button.transform.parent != c.transform) continue;
                    Object.DestroyImmediate(button.gameObject);
                    b.SetValue(c, Add(toggle.gameObject, typeof(UIButton)));
                }
        }

        // A blank element of an array of widgets: a child holding that component (a sprite with the blank atlas).
        static object Blank(GameObject owner, string name, Type et)
        {
            var child = Child(owner, name);
            if (et == typeof(GameObject)) return child;
            if (et == typeof(Transform)) return child.transform;
            var added = Add(child, et);
            var sprite = added as UISprite;
            if (sprite != null && sprite.atlas == null) sprite.atlas = BlankAtlas();
            return added;
        }

        static void FillObjectField(Component c, FieldInfo f, GameObject owner, int depth)
        {
            var ft = f.FieldType;
            if (ft == typeof(GameObject))
            {
                var held = Child(owner, f.Name);
                OwnComponents(c.GetType());
                for (var st = c.GetType(); st != null && IsGameScript(st); st = st.BaseType)
                    if (s_FieldOwn.TryGetValue((st, Clone + f.Name), out var parts))
                        foreach (var need in parts)
                            if (!IsGameScript(need) && held.GetComponent(need) == null) Add(held, need);
                f.SetValue(c, held);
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
            if (ft == typeof(Object))
            {
                // a prefab the script clones (a tree's node or link): a blank sprite
                var prefab = Child(owner, f.Name);
                Add(prefab, typeof(UISprite));
                f.SetValue(c, prefab);
                return;
            }
            if (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract) return;
            if (IsGameScript(ft))
            {
                if (depth >= MaxDepth) return;
                if (IsWrap(ft))
                {
                    // a vertical scroll view holding the wrap content; the wrap's own widgets sit beside it
                    var scroll = Child(owner, "Scroll View");
                    Add(scroll, typeof(UIScrollView));
                    scroll.GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
                    ClipToOneRow(scroll);
                    var wrapGo = Child(scroll, f.Name);
                    f.SetValue(c, AddScript(wrapGo, ft, depth + 1));
                    for (int i = wrapGo.transform.childCount - 1; i >= 0; i--) wrapGo.transform.GetChild(i).SetParent(scroll.transform, false);
                    return;
                }
                var go = Child(owner, f.Name);
                f.SetValue(c, AddScript(go, ft, depth + 1));
                return;
            }
            var child = Child(owner, f.Name);
            var added = Add(child, ft);
            OwnComponents(c.GetType());
            for (var st = c.GetType(); st != null && IsGameScript(st); st = st.BaseType)
            {
                List<Type> more;
                if (s_FieldOwn.TryGetValue((st, f.Name), out more))
                    foreach (var need in more)
                        if (child.GetComponent(need) == null) Add(child, need);
            }
            // a sprite of a prefab draws from an atlas: a blank one here, holding no sprites
            var sprite = added as UISprite;
            if (sprite != null && sprite.atlas == null) sprite.atlas = BlankAtlas();
            f.SetValue(c, added);
        }

        static UIAtlas s_BlankAtlas;

        static UIAtlas BlankAtlas()
        {
            if (s_BlankAtlas == null) s_BlankAtlas = new GameObject("atlas").AddComponent<UIAtlas>();
            return s_BlankAtlas;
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
            // a [Serializable] class of the game or of its plugins (Gamelogic's GridEvent), as Unity's deserialization makes it
            if (ft.IsClass && !ft.IsAbstract && ft.IsDefined(typeof(SerializableAttribute), false) && (IsGameScript(ft) || ft.Assembly.GetName().Name == "Plugins") && !typeof(Delegate).IsAssignableFrom(ft)
                && ft.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(ft);
            return null;
        }
    }
}
