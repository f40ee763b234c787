/*
 * Records the chosen backend server as a marker file in the persistent data path, then restarts
 * loading from the Preload scene. Production leaves no file, Staging leaves an empty file, and
 * Office and Home write a server URL into it. Every choice first deletes the old file, because the
 * create helper never overwrites an existing one.
 */
using System.IO;
using System.Text;
using UnityEngine;
using View;

namespace ViewModel
{
  [ViewModel(typeof(SelectServerView))]
  public class SelectServerVM : BaseVM
  {

    string stagingPath = string.Empty;
    string home = "http://192.168.0.113:8080";
    string office = "http://192.168.1.56:8080";

    public SelectServerVM(VMBundle parameterBundle = null) : base(null)
    {
      if (parameterBundle != null)
        UpdateContent(parameterBundle.Read<Parameters>());
      // Set after UpdateContent runs, but UpdateContent has an empty body and does not read this
      // path.
      stagingPath = Application.persistentDataPath + "/staging.txt";
    }

    private void CreateFileIfNotExist(string path, string content)
    {
      if (!File.Exists(path))
      {
        FileStream file = File.Create(path);
        // The byte count is the string length, which matches the encoded bytes because ASCII gives
        // one byte per character.
        file.Write(Encoding.ASCII.GetBytes(content), 0, content.Length);
        file.Close();
      }
    }
    private void DeleteFileIfExist(string path)
    {
      if (File.Exists(path))
      {
        File.Delete(path);
      }
    }

    public void Production()
    {
      // Production differs from Staging only in that the file is left missing rather than empty.
      DeleteFileIfExist(stagingPath);
      AppVM.LoadLevel("Preload", false, false);
    }

    public void Staging()
    {
      DeleteFileIfExist(stagingPath);
      // Without the delete above, a leftover file with a URL would survive and the empty content
      // would never be written.
      CreateFileIfNotExist(stagingPath, string.Empty);
      AppVM.LoadLevel("Preload", false, false);
    }

    public void Office()
    {
      DeleteFileIfExist(stagingPath);
      CreateFileIfNotExist(stagingPath, office);
      AppVM.LoadLevel("Preload", false, false);
    }

    public void Home()
    {
      DeleteFileIfExist(stagingPath);
      CreateFileIfNotExist(stagingPath, home);
      AppVM.LoadLevel("Preload", false, false);
    }

    public class Parameters
    {
    }

    public static SelectServerVM Create()
    {
      VMBundle bundle = new VMBundle();
      Parameters parameters = new Parameters();
      bundle.Write(parameters);
      return CreateViewModel<SelectServerVM>(bundle);
    }

    public void UpdateContent(Parameters parameters)
    {
    }
  }
}
