// Stands in for the Facebook SDK (Facebook.Unity: FB, IResult, HttpMethod and the callback delegates): a sign-in stand-in that starts up but answers not signed in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE,
    }

    /// <summary>The answer to an SDK call.</summary>
    public interface IResult
    {
        /// <summary>
        /// The SDK's IResult also has Cancelled and ResultDictionary. Here a cancel shows only as a
        /// null Error with a cancelled flag inside RawResult.
        /// </summary>
        string Error { get; }

        string RawResult { get; }
    }

    /// <summary>
    /// Initialises at once; every sign-in, request and share is answered as cancelled by the user
    /// (no one signs in here), so IsLoggedIn stays false.
    /// </summary>
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Always false in this stub, while the SDK reports true once sign-in has given a valid
        /// access token.
        /// </summary>
        public static bool IsLoggedIn { get { return false; } }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            Debug.Log("FB: initialised (stand-in, no sign-in)");
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        /// <summary>
        /// Empty here, while the SDK logs an app activation event.
        /// </summary>
        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<IResult> callback)
        {
            Debug.Log("FB: sign-in asked; not signed in");
            Answer(callback, NotSignedIn.Instance);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IResult> callback, IDictionary<string, string> formData)
        {
            // Answered at once with an error and no Graph API request, where the SDK sends the
            // query.
            Answer(callback, new Result("not signed in", "{\"error\":{\"message\":\"not signed in\"}}"));
        }

        public static void AppRequest(
            string message,
            IEnumerable<string> to = null,
            IEnumerable<object> filters = null,
            IEnumerable<string> excludeIds = null,
            int? maxRecipients = null,
            string data = "",
            string title = "",
            FacebookDelegate<IResult> callback = null)
        {
            Debug.Log("FB: app request \"" + title + "\"; not signed in");
            Answer(callback, NotSignedIn.Instance);
        }

        public static void FeedShare(
            string toId = "",
            Uri link = null,
            string linkName = "",
            string linkCaption = "",
            string linkDescription = "",
            Uri picture = null,
            string mediaSource = "",
            FacebookDelegate<IResult> callback = null)
        {
            Debug.Log("FB: share " + link + "; not signed in");
            Answer(callback, NotSignedIn.Instance);
        }

        static void Answer(FacebookDelegate<IResult> callback, IResult result)
        {
            if (callback != null)
            {
                callback(result);
            }
        }

        class Result : IResult
        {
            public Result(string error, string rawResult)
            {
                Error = error;
                RawResult = rawResult;
            }

            public string Error { get; private set; }

            public string RawResult { get; private set; }
        }

        static class NotSignedIn
        {
            public static readonly IResult Instance = new Result(null, "{\"cancelled\":true}");
        }
    }
}
