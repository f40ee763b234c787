// Stand-in for NGUI's Localization: key -> text, read from the "Localization" CSV text asset when there is one.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads key rows from the Localization CSV on first use and returns the column for the language
/// saved under the Language preference; unlike NGUI, the language is picked only at load and cannot
/// be switched at run time.
/// </summary>
public static class Localization
{
    static Dictionary<string, string[]> mDictionary;
    static string[] mLanguages = new string[0];
    static int mLanguageIndex = 0;

    public static Dictionary<string, string[]> dictionary
    {
        get
        {
            if (mDictionary == null) Load();
            return mDictionary;
        }
    }

    static void Load()
    {
        mDictionary = new Dictionary<string, string[]>();
        var asset = Resources.Load("Localization") as TextAsset;
        if (asset == null) return;
        string[] lines = asset.text.Replace("\r\n", "\n").Split('\n');
        if (lines.Length == 0) return;
        List<string> header = SplitCsv(lines[0]);
        mLanguages = header.Count > 1 ? header.GetRange(1, header.Count - 1).ToArray() : new string[0];
        string saved = PlayerPrefs.GetString("Language", "");
        for (int i = 0; i < mLanguages.Length; ++i)
            if (mLanguages[i] == saved) mLanguageIndex = i;
        for (int i = 1; i < lines.Length; ++i)
        {
            if (lines[i].Length == 0) continue;
            List<string> cols = SplitCsv(lines[i]);
            if (cols.Count < 2 || string.IsNullOrEmpty(cols[0])) continue;
            mDictionary[cols[0]] = cols.GetRange(1, cols.Count - 1).ToArray();
        }
    }

    static List<string> SplitCsv(string line)
    {
        var cols = new List<string>();
        var sb = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; ++i)
        {
            char c = line[i];
            if (quoted)
            {
                if (c == '"')
                {
                    if (i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); ++i; }
                    else quoted = false;
                }
                else sb.Append(c);
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { cols.Add(sb.ToString()); sb.Length = 0; }
            else sb.Append(c);
        }
        cols.Add(sb.ToString());
        return cols;
    }

    /// <summary>The text for key in the current language; the key itself when there is none.</summary>
    public static string Get(string key) { return Get(key, true); }

    public static string Get(string key, bool warnIfMissing)
    {
        if (string.IsNullOrEmpty(key)) return null;
        string[] vals;
        if (dictionary.TryGetValue(key, out vals))
        {
            if (mLanguageIndex < vals.Length && !string.IsNullOrEmpty(vals[mLanguageIndex])) return vals[mLanguageIndex].Replace("\\n", "\n");
            if (vals.Length > 0 && !string.IsNullOrEmpty(vals[0])) return vals[0].Replace("\\n", "\n");
        }
        if (warnIfMissing) Debug.LogWarning("Localization key not found: '" + key + "'");
        return key;
    }
}
