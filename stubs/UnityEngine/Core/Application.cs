// Stand-in for UnityEngine.Application: the data folders (persistentDataPath set by the host) and Quit.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static string s_PersistentDataPath;

        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                    s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "UnityEngineStub", "persistent");
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
        }

        // Unity's Assets folder: the folder holding the Resources root.
        public static string dataPath
        {
            get
            {
                var root = Resources.Root;
                return root == null ? Directory.GetCurrentDirectory() : Path.GetDirectoryName(root.TrimEnd('/', '\\'));
            }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit()");
            Internal.Host.QuitRequested = true;
        }
    }
}
