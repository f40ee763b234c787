using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// HTTP transport for Connector, on the "SDNET" object beside it. A request with parameters is a
/// urlencoded form POST, one without is a GET. The session cookie kept by CookieControl goes out
/// with every request, and each reply's Set-Cookie goes back to CookieControl. The reply is always
/// handed over as a JObject, because Connector's reply coroutine reads it without a null check.
/// </summary>
public class SDNet : MonoBehaviour
{
    public enum ReturnCode
    {
        OK,
        NetworkError,
        HttpError,
        InvalidReply,
        ServerError
    }

    public const string NETWORK_ERROR = "Network communication error.";
    public const string INVALID_REPLY = "Invalid server reply.";

    /// <summary>
    /// Raised with the reply of every failed request; MetaGameVM looks for NETWORK_ERROR.
    /// </summary>
    public static event Action<JObject> onError;

    private static SDNet _instance;

    public static SDNet Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = GameObject.Find("SDNET");

                if (go == null)
                {
                    go = new GameObject("SDNET");
                }

                _instance = go.GetComponent<SDNet>();

                if (_instance == null)
                {
                    _instance = go.AddComponent<SDNet>();
                }
            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;

        // Connector sits on the same object and its reply queue must survive scene loads.
        DontDestroyOnLoad(gameObject);
    }

    public void NormalRequest(string url, Action<ReturnCode, JObject, bool> reply, Dictionary<string, string> p, bool blocking = true)
    {
        StartCoroutine(Send(url, reply, p, blocking));
    }

    private IEnumerator Send(string url, Action<ReturnCode, JObject, bool> reply, Dictionary<string, string> p, bool blocking)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();

        foreach (KeyValuePair<string, string> kv in CookieControl.Instance.SessionCookie)
        {
            if (!string.IsNullOrEmpty(kv.Value))
            {
                headers[kv.Key] = kv.Value;
            }
        }

        byte[] postData = null;

        if (p != null)
        {
            StringBuilder form = new StringBuilder();

            foreach (KeyValuePair<string, string> kv in p)
            {
                if (form.Length > 0)
                {
                    form.Append('&');
                }
                form.Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(kv.Value ?? string.Empty));
            }

            postData = Encoding.UTF8.GetBytes(form.ToString());
            headers["Content-Type"] = "application/x-www-form-urlencoded";
        }

        ReturnCode code;
        JObject result;

        using (WWW www = new WWW(url, postData, headers))
        {
            while (!www.isDone)
            {
                yield return null;
            }

            bool answered = www.responseHeaders != null && www.responseHeaders.Count > 0;

            if (!answered)
            {
                code = ReturnCode.NetworkError;
                result = ErrorReply(NETWORK_ERROR);
            }
            else
            {
                CookieControl.Instance.AssignCookieNName(www);

                result = Parse(www.text);

                if (result == null)
                {
                    code = string.IsNullOrEmpty(www.error) ? ReturnCode.InvalidReply : ReturnCode.HttpError;
                    result = ErrorReply(string.IsNullOrEmpty(www.error) ? INVALID_REPLY : www.error);
                }
                else if (!string.IsNullOrEmpty(www.error))
                {
                    code = ReturnCode.HttpError;
                }
                else if (HasError(result))
                {
                    code = ReturnCode.ServerError;
                }
                else
                {
                    code = ReturnCode.OK;
                }

                if (code == ReturnCode.HttpError && !HasError(result))
                {
                    result["error"] = www.error;
                }
            }
        }

        if (code != ReturnCode.OK)
        {
            Debug.Log(string.Format("SDNet {0} {1}: {2}", code, url, result["error"]));

            if (onError != null)
            {
                onError(result);
            }
        }

        if (reply != null)
        {
            reply(code, result, blocking);
        }
    }

    private static JObject Parse(string text)
    {
        try
        {
            return JObject.Parse(text);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// A reply fails when it names an error; "error" absent, null or empty means success.
    /// </summary>
    private static bool HasError(JObject reply)
    {
        JToken error = reply["error"];
        return error != null && error.Type != JTokenType.Null && error.ToString() != string.Empty;
    }

    private static JObject ErrorReply(string error)
    {
        JObject reply = new JObject();
        reply["instructions"] = new JArray();
        reply["error"] = error;
        return reply;
    }
}
