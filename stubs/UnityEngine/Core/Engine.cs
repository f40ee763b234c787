// Stand-in for the engine's player loop: object registry, script messages, coroutines, Invoke, Destroy, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Engine
    {
        // ---- registry ----

        static int s_AssetDepth;
        internal static bool AssetMode { get { return s_AssetDepth > 0; } }

        internal static T WithAssetMode<T>(Func<T> build)
        {
            s_AssetDepth++;
            try { return build(); }
            finally { s_AssetDepth--; }
        }

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();

        internal static void Register(GameObject go)
        {
            if (!go.m_IsAsset) s_Objects.Add(go);
        }

        // Live scene objects, in creation order (a snapshot).
        internal static List<GameObject> SceneObjects()
        {
            s_Objects.RemoveAll(o => o.m_Destroyed);
            return new List<GameObject>(s_Objects);
        }

        internal static List<GameObject> RootObjects()
        {
            var roots = new List<GameObject>();
            foreach (var go in SceneObjects())
                if ((object)go.transform.m_Parent == null) roots.Add(go);
            return roots;
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (var go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                foreach (var c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static GameObject FindByName(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (var go in SceneObjects())
                    if (go.name == name && go.activeInHierarchy) return go;
                return null;
            }
            bool fromRoot = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var go in SceneObjects())
            {
                if (go.name != parts[0] || (fromRoot && (object)go.transform.m_Parent != null)) continue;
                var t = go.transform;
                for (int i = 1; i < parts.Length && (object)t != null; i++) t = t.Find(parts[i]);
                if ((object)t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        // ---- script messages ----

        static void RegisterBehaviour(MonoBehaviour mb)
        {
            if (mb.m_Registered) return;
            mb.m_Registered = true;
            mb.m_Update = Messages.MakeAction(mb, "Update");
            mb.m_LateUpdate = Messages.MakeAction(mb, "LateUpdate");
            mb.m_FixedUpdate = Messages.MakeAction(mb, "FixedUpdate");
            s_Behaviours.Add(mb);
        }

        internal static void ComponentAdded(Component c)
        {
            var mb = c as MonoBehaviour;
            if ((object)mb == null || c.gameObject.m_IsAsset) return;
            RegisterBehaviour(mb);
            if (c.gameObject.activeInHierarchy) Wake(mb);
        }

        // Awake (once) then OnEnable, for a script on an object that is active in the scene.
        static void Wake(MonoBehaviour mb)
        {
            RegisterBehaviour(mb);
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.CallLifecycle(mb, "Awake");
            }
            if (!mb.m_Destroyed && mb.m_Enabled && !mb.m_OnEnableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                Messages.CallLifecycle(mb, "OnEnable");
                if (!mb.m_Started) s_PendingStart.Add(mb);
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_OnEnableCalled) return;
            mb.m_OnEnableCalled = false;
            Messages.CallLifecycle(mb, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if ((object)mb == null || mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
            if (mb.m_Enabled) Wake(mb);
            else Disable(mb);
        }

        // Called after an object's own active flag or its parent changed.
        internal static void HierarchyActiveChanged(GameObject go, bool before)
        {
            bool after = go.activeInHierarchy;
            if (before == after) return;
            if (after) Activate(go.transform);
            else Deactivate(go.transform, true);
        }

        static void Activate(Transform t)
        {
            var go = t.gameObject;
            if (!go.m_ActiveSelf || go.m_Destroyed) return;
            foreach (var c in go.m_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_Destroyed) continue;
                if (!go.activeInHierarchy) return;
                Wake(mb);
            }
            foreach (var child in t.m_Children.ToArray())
                if (ReferenceEquals(child.m_Parent, t) && go.activeInHierarchy) Activate(child);
        }

        // The root is the object that just went inactive; below it, only objects active by themselves were active.
        static void Deactivate(Transform t, bool root)
        {
            var go = t.gameObject;
            if (!root && !go.m_ActiveSelf) return;
            foreach (var c in go.m_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if ((object)mb == null) continue;
                Disable(mb);
                StopCoroutines(mb);
            }
            foreach (var child in t.m_Children.ToArray()) Deactivate(child, false);
        }

        static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var co in mb.m_Coroutines.ToArray()) co.Stop();
        }

        // Wakes the scripts of a new copy made by Instantiate.
        internal static void Instantiated(GameObject root)
        {
            foreach (var t in root.transform.Subtree())
                foreach (var c in t.gameObject.m_Components)
                    if (c is MonoBehaviour && !t.gameObject.m_IsAsset) RegisterBehaviour((MonoBehaviour)c);
            if (root.activeInHierarchy) Activate(root.transform);
        }

        // ---- coroutines ----

        internal static long PhaseSeq;

        internal static void AddCoroutine(Coroutine c) { s_Coroutines.Add(c); }

        static void ResumeCoroutines(Coroutine.WaitKind phase)
        {
            PhaseSeq++;
            s_Coroutines.RemoveAll(c => c.m_Finished);
            foreach (var c in s_Coroutines.ToArray())
            {
                if (c.m_Owner.m_Destroyed) { c.Stop(); continue; }
                if (c.Ready(phase)) c.Step();
            }
        }

        // ---- Invoke ----

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string name;
            public float time;
            public float rate;
            public bool cancelled;
        }

        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

        internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float rate)
        {
            s_Invokes.Add(new InvokeEntry { owner = mb, name = name, time = Time.time + delay, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            foreach (var e in s_Invokes)
                if (ReferenceEquals(e.owner, mb) && (name == null || e.name == name)) e.cancelled = true;
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        static void RunInvokes()
        {
            foreach (var e in s_Invokes.ToArray())
            {
                if (e.cancelled) continue;
                if (e.owner.m_Destroyed) { e.cancelled = true; continue; }
                if (Time.time < e.time) continue;
                if (e.rate > 0f) e.time += e.rate;
                else e.cancelled = true;
                var m = Messages.FindNoArgs(e.owner.GetType(), e.name);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
                    e.cancelled = true;
                    continue;
                }
                Messages.Invoke(e.owner, m, null);
            }
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        // ---- Destroy ----

        sealed class DelayedDestroy { public Object obj; public float time; }
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<DelayedDestroy> s_Delayed = new List<DelayedDestroy>();

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj.m_Destroyed) return;
            if (t > 0f) { s_Delayed.Add(new DelayedDestroy { obj = obj, time = Time.time + t }); return; }
            s_DestroyQueue.Add(obj);
        }

        static void ProcessDestroys()
        {
            foreach (var d in s_Delayed.ToArray())
                if (Time.time >= d.time) { s_Delayed.Remove(d); s_DestroyQueue.Add(d.obj); }
            int guard = 0;
            while (s_DestroyQueue.Count > 0 && guard++ < 100)
            {
                var batch = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            var go = obj as GameObject;
            if ((object)go != null) { DestroyGameObject(go); return; }
            var c = obj as Component;
            if ((object)c != null)
            {
                if (c is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + c.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                    return;
                }
                var mb = c as MonoBehaviour;
                if ((object)mb != null) EndBehaviour(mb, true, true);
                c.m_Destroyed = true;
                if ((object)c.gameObject != null) c.gameObject.m_Components.Remove(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void EndBehaviour(MonoBehaviour mb, bool disable, bool destroy)
        {
            if (disable) Disable(mb);
            if (destroy)
            {
                StopCoroutines(mb);
                CancelInvoke(mb, null);
                if (mb.m_Awoken && !mb.m_Destroyed)
                {
                    mb.m_Awoken = false;
                    Messages.CallLifecycle(mb, "OnDestroy");
                }
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            var subtree = go.transform.Subtree();
            foreach (var t in subtree)
                foreach (var c in t.gameObject.m_Components.ToArray())
                    if (c is MonoBehaviour) Disable((MonoBehaviour)c);
            // an object that an OnDestroy moves out of the hierarchy is no longer among its children, and is not destroyed
            foreach (var t in subtree)
                foreach (var c in t.gameObject.m_Components.ToArray())
                    if (c is MonoBehaviour && t.IsChildOf(go.transform)) EndBehaviour((MonoBehaviour)c, false, true);
            if ((object)go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
            go.transform.m_Parent = null;
            foreach (var t in go.transform.Subtree())
            {
                foreach (var c in t.gameObject.m_Components) c.m_Destroyed = true;
                t.gameObject.m_Destroyed = true;
            }
        }

        // ---- scenes ----

        internal static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
        internal static string ActiveSceneName = "";
        internal static float LevelLoadTime;
        static string s_PendingScene;
        static bool s_InFrame;

        internal static void LoadScene(string name)
        {
            // Unity's LoadScene always waits for the next frame; here a call made between frames
            // builds the scene at once, and a call made during a frame builds it after that
            // frame's destroys, before the next RunFrame.
            if (s_InFrame) s_PendingScene = name;
            else DoLoadScene(name);
        }

        static void DoLoadScene(string name)
        {
            Action builder;
            if (!SceneBuilders.TryGetValue(name, out builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var go in RootObjects())
                if (!go.m_DontDestroyOnLoad) DestroyNow(go);
            ProcessDestroys();
            ActiveSceneName = name;
            LevelLoadTime = Time.time;
            builder();
        }

        // ---- the frame ----

        internal static void RunFrame(float dt)
        {
            if (s_InFrame) throw new InvalidOperationException("RunFrame called from inside a frame");
            s_InFrame = true;
            try
            {
                Time.BeginFrame(dt);
                RunStarts();
                int steps = 0;
                while (Time.TakeFixedStep() && steps++ < 1000)
                {
                    RunStarts();
                    CallAll(mb => mb.m_FixedUpdate);
                    ResumeCoroutines(Coroutine.WaitKind.FixedUpdate);
                }
                Time.EndFixedSteps();
                CallAll(mb => mb.m_Update);
                RunInvokes();
                ResumeCoroutines(Coroutine.WaitKind.NextFrame);
                CallAll(mb => mb.m_LateUpdate);
                ResumeCoroutines(Coroutine.WaitKind.EndOfFrame);
                ProcessDestroys();
            }
            finally
            {
                s_InFrame = false;
            }
            if (s_PendingScene != null)
            {
                var name = s_PendingScene;
                s_PendingScene = null;
                DoLoadScene(name);
            }
        }

        static void RunStarts()
        {
            int guard = 0;
            while (s_PendingStart.Count > 0 && guard++ < 100)
            {
                var batch = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                foreach (var mb in batch)
                {
                    if (mb.m_Destroyed || mb.m_Started || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = true;
                    var r = Messages.CallLifecycle(mb, "Start") as IEnumerator;
                    if (r != null && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) mb.StartCoroutine(r);
                }
            }
        }

        static void CallAll(Func<MonoBehaviour, Action> pick)
        {
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            foreach (var mb in s_Behaviours.ToArray())
            {
                var a = pick(mb);
                if (a == null || mb.m_Destroyed || !mb.m_Started || !mb.m_Enabled || !mb.gameObject.activeInHierarchy) continue;
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
