// Stand-in for UnityEngine.Animator: parameter values and the state asked for are kept; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        private Dictionary<int, string> m_States = new Dictionary<int, string>();

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_States = With(m_States, layer < 0 ? 0 : layer, stateName);
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName, -1, float.NegativeInfinity); }

        // Tables are replaced, never changed in place, so a copy made by Instantiate keeps its own.
        private static Dictionary<TKey, T> With<TKey, T>(Dictionary<TKey, T> from, TKey key, T value)
        {
            Dictionary<TKey, T> d = new Dictionary<TKey, T>(from);
            d[key] = value;
            return d;
        }
    }
}
