// Stand-in for UnityEngine.Input: nothing is touched unless the host says so.
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        internal static Touch[] s_Touches = new Touch[0];

        public static int touchCount { get { return s_Touches.Length; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Length) throw new UnityException("Index out of bounds.");
            return s_Touches[index];
        }

        // Touches last one frame.
        internal static void EndFrame() { s_Touches = new Touch[0]; }
    }
}
