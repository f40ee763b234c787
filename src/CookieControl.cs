/*
 * Holds one shared session cookie: UpdateCookie takes a WWW response's SET-COOKIE header and
 * stores its first segment containing "session" under the "Cookie" key, and GetCookieSessionId
 * later splits that text to return the id. The same dictionary, reachable through SessionCookie,
 * also gains an "api_version" entry.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Usage: static Cookie Controller for all API /static cookie
/// </summary>
public class CookieControl
{
    private bool isCookieSet = false;

    public const string KEY_COOKIE_SESSIONID = "session";
    const string KEY_COOKIE = "Cookie";
    Dictionary<string, string> session_ident = new Dictionary <string, string>();
    private static CookieControl _instance;
    public CookieControl()
    {
    }
    public static CookieControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CookieControl();
            }
            return _instance;
        }
    }
    private void Start()
    {
    }

    public void AssignCookieNName(WWW www)
    {
        UpdateCookie(www);
    }

    public void ClearSessionCookie()
    {
        session_ident[KEY_COOKIE] = string.Empty; 
        isCookieSet = false;
    }

    private void UpdateCookie(WWW www)
    {
        if (www.responseHeaders.ContainsKey("SET-COOKIE"))
        {
            // Clearing first means a header without any session segment leaves the stored cookie
            // empty and the flag false.
            ClearSessionCookie();

            var tmp = www.responseHeaders["SET-COOKIE"].Split(";".ToCharArray());

            foreach (var v in tmp)
            {
                if (string.IsNullOrEmpty(v)) continue;

                // Example: "a=1; session=abc" splits into "a=1" and " session=abc"; the second
                // holds "session" at index 1, so "session=abc" is stored and the loop stops.
                var k = v.IndexOf(KEY_COOKIE_SESSIONID);

                if (k != -1)
                {
                    SetSessionCookie(v.Substring(k));
                    break;
                }
            }
        }
    }

    public string GetCookieSessionId()
    {
        string setCookie;
        if (!SessionCookie.TryGetValue(KEY_COOKIE, out setCookie) || setCookie == null)
        {
            return string.Empty;
        }

        string[] setArray = setCookie.Split('=');

        // Returns only the text after the first '=', up to any second '=', so "session=abc" yields
        // "abc"; a name such as "session_id=x" fails the exact match, and an unset or cleared
        // cookie also yields empty.
        if (setArray.Length < 2 || !setArray[0].Equals(KEY_COOKIE_SESSIONID))
        {
            return string.Empty;
        }

        return setArray[1];
    }
    
    void SetSessionCookie(string s)
    {
        session_ident[KEY_COOKIE] = s;

        // Added once and kept by ClearSessionCookie.
        if (!session_ident.ContainsKey("api_version"))
        {
            session_ident.Add("api_version", "1");
        }
        isCookieSet = true;
    }

    public Dictionary<string , string> SessionCookie{
        get{
            return session_ident;
        }
    }

    public bool IsSessionCookieSet()
    {
        return isCookieSet;
    }
}
