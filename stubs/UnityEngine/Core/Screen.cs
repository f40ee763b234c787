// Stand-in for UnityEngine.Screen: a screen size the host may set.
namespace UnityEngine
{
    public static class Screen
    {
        internal static int s_Width = 1280, s_Height = 720;

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
        public static Rect safeArea { get { return new Rect(0f, 0f, s_Width, s_Height); } }
    }
}
