// Stand-in for UnityEngine.Input: there is no touch screen, so there are no touches.
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index) { throw new UnityException("No touch " + index + ": there are no touches."); }
    }
}
