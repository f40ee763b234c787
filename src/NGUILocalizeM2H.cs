using UnityEngine;

/// <summary>
/// Localizes the UILabel it sits on: the label shows the current language's text for key.
/// </summary>
public class NGUILocalizeM2H : MonoBehaviour
{
    public string key;

    void Start()
    {
        Localize();
    }

    public void Localize()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(key))
        {
            label.text = Language.Get(key);
        }
    }
}
