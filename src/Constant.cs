/*
 * Holds app-wide constants and works out the API base URL lazily. Url() chooses a root once and
 * caches it in a static field: a non-blank file under the persistent data path replaces the
 * built-in root, and a whitespace-only file switches to staging. ServerEnvironmentOverride forces
 * staging by clearing that cache and setting an override, which Url() then returns ahead of the
 * cached value. UrlStatus builds and caches a status URL from Url(). IsProduction and VersionText
 * read the cached field, so they reflect the chosen root only after Url() has run.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Constant.
/// <br/>
/// <color=#2fdfc9ff>#2fdfc9</color>
/// <br/>
/// <color=#79ff87ff>#79ff87</color>
/// <br/>
/// <color=#ffaa00ff>#ffaa00</color>
/// <br/>
/// <color=#ff0000ff>#ff0000</color>
/// </summary>
public static class Constant
{

    private static readonly string URL_ROOT = "https://api.gp2.example";
    private static readonly string URL_ROOT_STAGING = "http://api.staging.gp2.example";
    private static readonly string URL_FILENAME = "staging.txt";
    private static readonly string URL_STATUS = "http://status-code.gp2.example";
    public const string softwareVersion = "2.1.7";
    public const string apiVersion = "1";
    public const int apiVersionInt = 1;

    // Colour in NGUI.
    public const string TAG_COLOR_OPEN_UPGRADE = "[00ff00]";
    public const string TAG_COLOR_OPEN_DOWNGRADE = "[ff6363]";
    public const string TAG_COLOR_CLOSE = "[-]";
    public const string grey = "[808080]";
    public const string white = "[ffffff]";
    public const string greenblue = "[00ffff]";
    public const string green = "[00ff00]";
    public const string red = "[ff0000]";
    public const string gold = "[ffc864]";

    public const int battleUnitMax = 15;

    private static string url = null;
    private static string urlStatus = null;
    private static string urlServerOverride = null;

    /// <summary>
    /// Each channel is a byte value divided by 255 to give Unity's 0–1 colour range.
    /// </summary>
    public static Color[] iconColor = new Color[] {
        new Color (0x79 / 255f, 0x47 / 255f, 0x2f / 255f),
        new Color (0x79 / 255f, 0x47 / 255f, 0x2f / 255f),
        new Color (0xd9 / 255f, 0x27 / 255f, 0x13 / 255f),
        new Color (0xda / 255f, 0x94 / 255f, 0x00 / 255f),
        new Color (0xb8 / 255f, 0xb8 / 255f, 0xb8 / 255f),
        new Color (0x2f / 255f, 0x2f / 255f, 0x2f / 255f)
};

    public const string configDataUpdatedAt = "2018-12-18 00:00:00Z";


    public static string Url()
    {
        // Once url is set, the file is not read again until ServerEnvironmentOverride clears it.
        if (url != null)
        {
            return urlServerOverride ?? url;
        }

        url = URL_ROOT;

        string fullFilename = Application.persistentDataPath + "/" + URL_FILENAME;
        if (File.Exists(fullFilename))
        {
            // The file text becomes the root as read, without trimming; trimming below is only
            // used to test for blank content.
            url = File.ReadAllText(fullFilename);

            if (url.Trim() == string.Empty)
            {
                url = URL_ROOT_STAGING;
            }
        }
        if (urlServerOverride != null)
        {
            return urlServerOverride;
        }
        return url;
    }
    public static void ServerEnvironmentOverride()
    {
        // Clearing url makes the next Url() call resolve the root again, although the override set
        // here is what Url() returns.
        url = null;
        urlServerOverride = URL_ROOT_STAGING;
    }

    public static string UrlStatus()
    {
        if (urlStatus != null)
        {
            return urlStatus;
        }

        string tempUrl = Constant.Url().Replace("http://", string.Empty).Replace("https://", string.Empty);
        System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex(@":.*$");

        urlStatus = Constant.URL_STATUS + "/" + rgx.Replace(tempUrl, string.Empty);

        return urlStatus;
    }

    public static bool IsProduction()
    {
        // url is null until Url() has run, so this is false before then.
        return url == URL_ROOT;
    }

    private static bool IsServerEnvironmentOverride()
    {
        return urlServerOverride == URL_ROOT_STAGING;
    }

    private static bool IsLookLikeProduction()
    {
        return IsProduction() || IsServerEnvironmentOverride();
    }

    public static string VersionText()
    {
        // Production or the staging override gives just "v" plus the version; otherwise "-" and
        // the resolved URL are appended, e.g. "v2.1.7-" followed by the root read from the file.
        string version = string.Format("v{0}", Constant.softwareVersion + (Constant.IsLookLikeProduction() ? string.Empty : ("-" + Constant.Url())));
        return version;
    }

    public static string CopyrightText()
    {
        // The year is taken from the local clock at each call.
        return string.Format("© {0} Selreza Software Limited. All rights reserved.", System.DateTime.Now.Year);
    }

    public const string CHAT_CHANNEL_PREFIX_SERVER = "server_";
    public const string CHAT_CHANNEL_PREFIX_ALLIANCE = "alliance_";
    public const string CHAT_CHANNEL_PREFIX_NEWS = "news_";

}
