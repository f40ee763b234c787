// Stands in for the in-app browser plugin (InAppBrowser.OpenURL, DisplayOptions): opening a page prints its URL.
using UnityEngine;

public static class InAppBrowser
{
    /// <summary>How the browser shows the page.</summary>
    public class DisplayOptions
    {
        public string backButtonText;
    }

    public static void OpenURL(string url)
    {
        OpenURL(url, new DisplayOptions());
    }

    public static void OpenURL(string url, DisplayOptions displayOptions)
    {
        Debug.Log("InAppBrowser: open " + url + (displayOptions != null && displayOptions.backButtonText != null ? " (back: " + displayOptions.backButtonText + ")" : string.Empty));
    }
}
