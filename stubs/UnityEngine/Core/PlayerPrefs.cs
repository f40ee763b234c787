// Stand-in for UnityEngine.PlayerPrefs: typed keys kept in persistentDataPath/PlayerPrefs.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string s_LoadedFrom;
        static readonly object s_Lock = new object();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                var path = FilePath;
                if (s_Values == null || s_LoadedFrom != path)
                {
                    s_Values = Load(path);
                    s_LoadedFrom = path;
                }
                return s_Values;
            }
        }

        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            lock (s_Lock) return key != null && Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            lock (s_Lock) return key != null && Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            lock (s_Lock) return key != null && Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            lock (s_Lock) return key != null && Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            lock (s_Lock)
            {
                if (key != null && Values.Remove(key)) Write();
            }
        }

        static void Set(string key, object value)
        {
            if (key == null) throw new ArgumentNullException("key");
            lock (s_Lock)
            {
                Values[key] = value;
                // Every set rewrites the whole file at once in this stub, whereas Unity keeps the
                // values in memory and writes them to disk only on PlayerPrefs.Save or when the
                // application quits.
                Write();
            }
        }

        // ---- file: {"key": ["s", "text"], "key2": ["i", 3], "key3": ["f", 1.5]} ----

        static void Write()
        {
            var sb = new StringBuilder("{\n");
            bool first = true;
            foreach (var kv in s_Values)
            {
                if (!first) sb.Append(",\n");
                first = false;
                sb.Append("  ").Append(Quote(kv.Key)).Append(": [");
                if (kv.Value is int) sb.Append("\"i\", ").Append(((int)kv.Value).ToString(CultureInfo.InvariantCulture));
                else if (kv.Value is float) sb.Append("\"f\", ").Append(((float)kv.Value).ToString("R", CultureInfo.InvariantCulture));
                else sb.Append("\"s\", ").Append(Quote((string)kv.Value));
                sb.Append("]");
            }
            sb.Append("\n}\n");
            File.WriteAllText(s_LoadedFrom, sb.ToString(), new UTF8Encoding(false));
        }

        static string Quote(string s)
        {
            var sb = new StringBuilder("\"");
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            return sb.Append('"').ToString();
        }

        static Dictionary<string, object> Load(string path)
        {
            var result = new Dictionary<string, object>();
            if (!File.Exists(path)) return result;
            try
            {
                var r = new Reader(File.ReadAllText(path));
                r.Expect('{');
                if (r.Peek() == '}') return result;
                while (true)
                {
                    string key = r.String();
                    r.Expect(':');
                    r.Expect('[');
                    string kind = r.String();
                    r.Expect(',');
                    if (kind == "s") result[key] = r.String();
                    else
                    {
                        string num = r.Number();
                        if (kind == "i") result[key] = int.Parse(num, CultureInfo.InvariantCulture);
                        else result[key] = float.Parse(num, CultureInfo.InvariantCulture);
                    }
                    r.Expect(']');
                    if (r.Peek() == ',') { r.Expect(','); continue; }
                    r.Expect('}');
                    break;
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: could not read " + path + ": " + e.Message);
            }
            return result;
        }

        sealed class Reader
        {
            readonly string m_Text;
            int m_Pos;
            public Reader(string text) { m_Text = text; }

            void SkipSpace() { while (m_Pos < m_Text.Length && char.IsWhiteSpace(m_Text[m_Pos])) m_Pos++; }

            public char Peek() { SkipSpace(); return m_Pos < m_Text.Length ? m_Text[m_Pos] : '\0'; }

            public void Expect(char c)
            {
                if (Peek() != c) throw new FormatException("expected '" + c + "' at " + m_Pos);
                m_Pos++;
            }

            public string Number()
            {
                SkipSpace();
                int start = m_Pos;
                while (m_Pos < m_Text.Length && m_Text[m_Pos] != ']' && m_Text[m_Pos] != ',' && !char.IsWhiteSpace(m_Text[m_Pos])) m_Pos++;
                return m_Text.Substring(start, m_Pos - start);
            }

            public string String()
            {
                Expect('"');
                var sb = new StringBuilder();
                while (true)
                {
                    char c = m_Text[m_Pos++];
                    if (c == '"') break;
                    if (c != '\\') { sb.Append(c); continue; }
                    char e = m_Text[m_Pos++];
                    switch (e)
                    {
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'u': sb.Append((char)Convert.ToInt32(m_Text.Substring(m_Pos, 4), 16)); m_Pos += 4; break;
                        default: sb.Append(e); break;
                    }
                }
                return sb.ToString();
            }
        }
    }
}
