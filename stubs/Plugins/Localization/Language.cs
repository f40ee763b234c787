// Stands in for the localization plugin's global Language class and LanguageCode enum: strings per language read from a plain strings file in the game's resources.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The languages the game offers; int-backed, stored by the game in PlayerPrefs "Lang".</summary>
public enum LanguageCode
{
    EN = 0,
    ZH_TW = 1,
    ZH_CN = 2,
    ES = 3,
    PT = 4,
    RU = 5,
    DE = 6,
    KO = 7,
    FR = 8,
}

/// <summary>
/// Looks up display strings by key in the current language. The strings come from the text asset
/// "Localization/Strings" (Resources): tab-separated, a header line "KEY" followed by language codes,
/// then one line per key with one column per language; "\n", "\t" and "\\" in a cell are escapes,
/// lines starting with '#' are comments. An empty cell falls back to the EN cell; a key with no entry
/// gives the key itself.
/// </summary>
public static class Language
{
    public const string StringsResource = "Localization/Strings";

    static LanguageCode current = LanguageCode.EN;
    static Dictionary<string, Dictionary<LanguageCode, string>> table;

    public static string Get(string key)
    {
        if (key == null)
        {
            return null;
        }
        Dictionary<LanguageCode, string> row;
        if (!Table.TryGetValue(key, out row))
        {
            return key;
        }
        string value;
        if (row.TryGetValue(current, out value) && value.Length > 0)
        {
            return value;
        }
        if (row.TryGetValue(LanguageCode.EN, out value) && value.Length > 0)
        {
            return value;
        }
        return key;
    }

    public static bool Has(string key)
    {
        return key != null && Table.ContainsKey(key);
    }

    public static LanguageCode CurrentLanguage()
    {
        return current;
    }

    public static void SwitchLanguage(LanguageCode code)
    {
        current = code;
    }

    static Dictionary<string, Dictionary<LanguageCode, string>> Table
    {
        get
        {
            if (table == null)
            {
                var asset = Resources.Load<TextAsset>(StringsResource);
                table = Parse(asset != null ? asset.text : null);
            }
            return table;
        }
    }

    static Dictionary<string, Dictionary<LanguageCode, string>> Parse(string text)
    {
        var result = new Dictionary<string, Dictionary<LanguageCode, string>>();
        if (string.IsNullOrEmpty(text))
        {
            return result;
        }
        var lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
        LanguageCode?[] columns = null;
        foreach (var line in lines)
        {
            if (line.Length == 0 || line[0] == '#')
            {
                continue;
            }
            var cells = line.Split('\t');
            if (columns == null)
            {
                // Header: KEY, then the language code of each column.
                columns = new LanguageCode?[cells.Length];
                for (int i = 1; i < cells.Length; i++)
                {
                    LanguageCode code;
                    if (Enum.TryParse(cells[i].Trim(), out code))
                    {
                        columns[i] = code;
                    }
                }
                continue;
            }
            var key = Unescape(cells[0]);
            var row = new Dictionary<LanguageCode, string>();
            for (int i = 1; i < cells.Length && i < columns.Length; i++)
            {
                if (columns[i].HasValue)
                {
                    row[columns[i].Value] = Unescape(cells[i]);
                }
            }
            result[key] = row;
        }
        return result;
    }

    static string Unescape(string cell)
    {
        if (cell.IndexOf('\\') < 0)
        {
            return cell;
        }
        var sb = new System.Text.StringBuilder(cell.Length);
        for (int i = 0; i < cell.Length; i++)
        {
            char c = cell[i];
            if (c == '\\' && i + 1 < cell.Length)
            {
                char n = cell[++i];
                sb.Append(n == 'n' ? '\n' : n == 't' ? '\t' : n);
            }
            else
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }
}
