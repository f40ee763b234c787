// Stand-in for Unity's Instantiate: copies an object, its children and its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class Cloner
    {
        sealed class RefComparer : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly Dictionary<Type, FieldInfo[]> s_FieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, InstantiatePose? pose)
        {
            if ((object)original == null || !original.IsNativeAlive)
                throw new ArgumentException("The Object you want to instantiate is null.");

            GameObject source = original as GameObject;
            if ((object)source == null && original is Component) source = ((Component)original).gameObject;
            if ((object)source == null)
            {
                // Unity gives such an object a new copy of its serialized data; this shallow copy
                // keeps every field as it is, so arrays, lists and other reference fields stay
                // shared with the original.
                var copy = (Object)s_MemberwiseClone.Invoke(original, null);
                copy.ResetIdentity();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<object, object>(new RefComparer());
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = CloneTree(source, map, pairs);
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            root.name = source.name + "(Clone)";

            // The copy starts at the original's world place; Instantiate(original, parent) keeps those
            // values as local ones under the parent, the world-space forms keep the world place.
            var st = source.transform;
            var rt = root.transform;
            Vector3 wp = st.position, ws = st.lossyScale;
            Quaternion wr = st.rotation;
            rt.m_LocalPosition = wp;
            rt.m_LocalRotation = wr;
            rt.m_LocalScale = ws;
            rt.AttachTo(parent);
            if (pose.HasValue)
            {
                rt.position = pose.Value.position;
                rt.rotation = pose.Value.rotation;
            }
            else if ((object)parent != null && worldStays)
            {
                rt.position = wp;
                rt.rotation = wr;
                var ps = parent.lossyScale;
                rt.m_LocalScale = new Vector3(ps.x == 0f ? 0f : ws.x / ps.x, ps.y == 0f ? 0f : ws.y / ps.y, ps.z == 0f ? 0f : ws.z / ps.z);
            }

            Engine.Instantiated(root);
            object result;
            return map.TryGetValue(original, out result) ? (Object)result : root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            var st = src.transform;
            var t = go.transform;
            map[st] = t;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = go.AddComponentInternal(c.GetType());
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (var child in st.m_Children)
            {
                var cc = CloneTree(child.gameObject, map, pairs);
                cc.transform.AttachTo(t);
            }
            return go;
        }

        // Unity copies a script's serialized fields (public or [SerializeField]); engine and other
        // outside components (not the game's own scripts) keep all their state.
        static FieldInfo[] CopiedFields(Type type)
        {
            lock (s_FieldCache)
            {
                FieldInfo[] found;
                if (s_FieldCache.TryGetValue(type, out found)) return found;
                var list = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    bool gameScript = t.Assembly.GetName().Name == "Assembly-CSharp";
                    foreach (var f in t.GetFields(Fields))
                    {
                        if (f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        if (gameScript)
                        {
                            if (f.IsInitOnly || f.IsNotSerialized) continue;
                            if (!f.IsPublic && !HasSerializeField(f)) continue;
                        }
                        list.Add(f);
                    }
                }
                found = list.ToArray();
                s_FieldCache[type] = found;
                return found;
            }
        }

        static bool HasSerializeField(FieldInfo f)
        {
            foreach (var a in f.GetCustomAttributes(false))
                if (a.GetType().Name == "SerializeField") return true;
            return false;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in CopiedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
            var b = from as Behaviour;
            if ((object)b != null) ((Behaviour)to).m_Enabled = b.m_Enabled;
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null) return null;
            var o = value as Object;
            if ((object)o != null)
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            var type = value.GetType();
            // Unity serializes nested plain objects only ten levels deep; this stub stops copying
            // after eight levels and passes the deeper object on unchanged, shared with the
            // original.
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType || depth > 7) return value;
            var array = value as Array;
            if (array != null)
            {
                // Unity does not serialize multidimensional arrays, so its clone keeps what its
                // own field initializer gave; here the clone shares the original's array.
                if (array.Rank != 1) return value;
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var src = (IList)value;
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in src) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (type.IsSerializable && !type.Assembly.GetName().Name.StartsWith("System") && type.Assembly != typeof(object).Assembly)
            {
                object copy;
                try { copy = Activator.CreateInstance(type, true); }
                catch (MissingMethodException) { copy = FormatterServices.GetUninitializedObject(type); }
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(Fields))
                        if (!f.IsLiteral && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                            f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                return copy;
            }
            // Types Unity does not serialize, such as Dictionary, leave a Unity clone with its
            // field initializer's value; here the clone shares the original's object.
            return value;
        }
    }
}
