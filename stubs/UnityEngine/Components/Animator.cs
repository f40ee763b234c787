// Stand-in for UnityEngine.Animator: nothing is animated.
namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        public void Play(string stateName, int layer, float normalizedTime) { }

        public void CrossFade(string stateName, float normalizedTransitionDuration) { }
    }
}
