using UnityEngine;

/// <summary>
/// A UITexture that is given its texture by path: setting url loads it from Resources.
/// </summary>
public class UITextureExt : UITexture
{
    private string _url = string.Empty;

    public string url
    {
        get { return _url; }
        set
        {
            _url = value;
            mainTexture = string.IsNullOrEmpty(value) ? null : Resources.Load(value) as Texture;
        }
    }
}
