/*
 * Sends mail requests to the server and splits locally cached UsrMail records into unread and
 * saved lists. Each request stores the localized OK text or Connector's error in the shared
 * status, then calls the optional callback; some requests also log analytics on success. Ordinary
 * mail is read or unread according to mailStatus. System game mail and alliance messages instead
 * depend on whether their id is in the account's readMailIds list.
 */
namespace Service
{
    using Model;
    using Model.Game;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class MailService
    {
        private static string _status;

        public static string status
        {
            get
            {
                return _status;
            }
            private set
            {
                _status = value;
            }
        }

        public static void GetUnread(Action<bool> callback)
        {
            Action<bool> result = delegate (bool b) {
                status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
                if (b)
                {
                    // Logs true for the unread list; GetSaved logs false for the saved list.
                    AnalyticsService.LogEventMailList(true);
                }
            };
            Connector.Instance.RequestNeedToken("mail/getunread", null, result, false, true);
        }

        public static void GetSaved(Action<bool> callback)
        {
            Action<bool> result = delegate (bool b) {
                status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
                if (b)
                {
                    AnalyticsService.LogEventMailList(false);
                }
            };
            Connector.Instance.RequestNeedToken("mail/getsaved", null, result, false, true);
        }

        public static UsrMail[] UnreadMails()
        {
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // Ordinary mail counts as unread when mailStatus is Unread. System game mail and
            // alliance messages count as unread while their id is missing from readMailIds,
            // whatever their mailStatus. Results are newest first by createdAt.
            return RepositoryDao<UsrMail>.GetAll().Values.Where(e => (e.mailStatus == MailStatus.Unread && e.mailType != MailType.SystemGameMail && e.mailType != MailType.AllianceMessage) || ((e.mailType == MailType.SystemGameMail || e.mailType == MailType.AllianceMessage) && !acc.readMailIds.Contains(e.id))).OrderByDescending(e => e.createdAt).ToArray();
        }

        public static UsrMail[] SavedMails()
        {
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // Because && binds tighter than ||, this keeps any mail whose status is Read, plus
            // system game mail and alliance messages whose id is in readMailIds; results are
            // newest first.
            return RepositoryDao<UsrMail>.GetAll().Values.Where(e => e.mailStatus == MailStatus.Read || (e.mailType == MailType.SystemGameMail || e.mailType == MailType.AllianceMessage) && acc.readMailIds.Contains(e.id)).OrderByDescending(e => e.createdAt).ToArray();
        }

        /// <summary>
        /// メールを既読にする
        /// </summary>
        /// <param name="usrMailId"></param>
        /// <param name="delete"></param>
        /// <param name="callback"></param>
        public static void Read(string usrMailId, bool delete, Action<bool> callback)
        {
            Action<bool> result = delegate (bool b) {
                status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
                if (b)
                {
                    AnalyticsService.LogEventMailRead(delete);
                }
            };
            var par = new Dictionary<string, string>();
            par.Add("usrMailId", usrMailId);
            // delete is sent as "1" or "0" and is also passed to analytics on success.
            par.Add("delete", delete ? "1" : "0");
            Connector.Instance.RequestNeedToken("mail/read", par, result, false, true);
        }

        /// <summary>
        /// UsrGameAccountに対してメール送信
        /// </summary>
        /// <param name="usrGameAccountId"></param>
        /// <param name="title"></param>
        /// <param name="message"></param>
        /// <param name="callback"></param>
        public static void Mail(string usrGameAccountId, string title, string message, Action<bool> callback = null)
        {
            // The callback is optional and defaults to null; no analytics is logged for sent mail.
            Action<bool> result = delegate (bool b) {
                status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
            };
            var par = new Dictionary<string, string>();
            par.Add("usrGameAccountId", usrGameAccountId);
            par.Add("title", title);
            par.Add("message", message);
            Connector.Instance.RequestNeedToken("mail/mail", par, result, false, true);
        }
    }
}
