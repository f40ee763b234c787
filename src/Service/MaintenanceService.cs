/*
 * Polls the server status URL at a throttled rate, recording whether the network call failed and
 * the uptime the server reports.
 */
namespace Service
{
    using Model;
    using Newtonsoft.Json.Linq;
    using System;

    public class MaintenanceService : BaseService
    {
        private static DateTime _upTIme = DateTime.MinValue;
        private static bool _networkFailed = false;
        private static DateTime testMaintenaceAt = DateTime.MinValue;
        private static int retryCount = 0;
        /// <summary>
        /// A request is allowed only when retryCount is zero or below and more than 10 seconds have
        /// passed since the last request; each request refills the counter to 3.
        /// </summary>
        private const int retryMax = 3;

        public static DateTime upTime
        {
            get
            {
                return _upTIme;
            }
            private set
            {
                _upTIme = value;
            }
        }

        public static bool networkFailed
        {
            get
            {
                return _networkFailed;
            }
            private set
            {
                _networkFailed = value;
            }
        }

        /// <summary>
        /// Refilling the counter makes the next three calls only count down (3, 2, 1, then 0), so
        /// the fourth call is the earliest that can send a request.
        /// </summary>
        public static void ResetRetryCount()
        {
            retryCount = retryMax;
        }

        public static void CheckMaintenanceHourIfNecessary(Action<bool> callback)
        {
            // The first call sends at once, because the counter starts at 0 and the timestamp at
            // MinValue. A skipped call only decrements the counter, which may go below zero, and
            // never invokes the callback.
            if ((DateTime.Now - testMaintenaceAt).TotalSeconds > 10.0 && retryCount <= 0)
            {
                testMaintenaceAt = DateTime.Now;
                retryCount = retryMax;
                Action<bool> result = delegate (bool b) {
                    if (b)
                    {
                        networkFailed = false;
                        JObject requestReply = Connector.Instance.requestReply;
                        string haystack = requestReply.Value<string>("uptime");
                        if (haystack != string.Empty)
                        {
                            // TryParse writes straight into the backing field and leaves MinValue
                            // there when the text is null or cannot be parsed.
                            DateTime.TryParse(haystack, out _upTIme);
                        }
                        else
                        {
                            upTime = DateTime.MinValue;
                        }
                    }
                    else
                    {
                        networkFailed = true;
                    }
                    // Runs on both success and failure, and is called without a null check.
                    callback(b);
                };
                Connector.Instance.RequestDirectUrl(Constant.UrlStatus(), null, result, true, null);
            }
            else
            {
                retryCount--;
            }
        }
    }
}
