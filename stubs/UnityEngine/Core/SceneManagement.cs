// Stand-in for UnityEngine.SceneManagement: scenes are built by the host's registered builders.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string m_Name;
        internal Scene(string name) { m_Name = name; }
        public string name { get { return m_Name ?? ""; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(Engine.ActiveSceneName); }

        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
