// Stand-in for UnityEngine.Animator: parameter values and the state asked for are kept; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        private HashSet<string> m_Triggers = new HashSet<string>();
        private Dictionary<int, string> m_States = new Dictionary<int, string>();

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }

        public void SetFloat(string name, float value) { m_Floats = With(m_Floats, name, value); }
        public float GetFloat(string name)
        {
            float v;
            return m_Floats.TryGetValue(name, out v) ? v : 0f;
        }

        public void SetInteger(string name, int value) { m_Ints = With(m_Ints, name, value); }
        public int GetInteger(string name)
        {
            int v;
            return m_Ints.TryGetValue(name, out v) ? v : 0;
        }

        public void SetBool(string name, bool value) { m_Bools = With(m_Bools, name, value); }
        public bool GetBool(string name)
        {
            bool v;
            return m_Bools.TryGetValue(name, out v) && v;
        }

        public void SetTrigger(string name) { m_Triggers = new HashSet<string>(m_Triggers) { name }; }
        public void ResetTrigger(string name)
        {
            HashSet<string> t = new HashSet<string>(m_Triggers);
            t.Remove(name);
            m_Triggers = t;
        }
        internal bool IsTriggerSet(string name) { return m_Triggers.Contains(name); }

        // The state last asked for on a layer (layer -1 means the first layer).
        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_States = With(m_States, layer < 0 ? 0 : layer, stateName);
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName, -1, float.NegativeInfinity); }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { Play(stateName, layer, float.NegativeInfinity); }

        // Tables are replaced, never changed in place, so a copy made by Instantiate keeps its own.
        private static Dictionary<TKey, T> With<TKey, T>(Dictionary<TKey, T> from, TKey key, T value)
        {
            Dictionary<TKey, T> d = new Dictionary<TKey, T>(from);
            d[key] = value;
            return d;
        }

        internal string GetState(int layer)
        {
            string s;
            return m_States.TryGetValue(layer, out s) ? s : null;
        }
    }
}
