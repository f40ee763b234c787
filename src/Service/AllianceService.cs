/*
 * Sends the client's alliance actions to the server and answers alliance questions from locally
 * held model data. Each request method builds either a form-field dictionary or a path with values
 * in its segments. It hands them to Connector.Instance.RequestNeedToken with a wrapping callback,
 * which updates the shared status string on the singleton before passing the bool result on to the
 * caller. The query methods read UsrAlliance, AllianceRank, UsrMail and UsrInfo records through
 * RepositoryDao, filtering and sorting them with LINQ. Logo and language choices are kept in
 * PlayerPrefs, with a pending value and a confirmed value per logo part.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Model.Multiplayer;
using Model.Game;
using UnityEngine;
using Model;

namespace Service
{
    /// <summary>
    /// Almost every member is static. The only per-instance state is the status string, reached
    /// through the lazily created singleton, so every request shares one status line.
    /// </summary>
    public class AllianceService : BaseService
    {
        public AllianceService() { }

        /// <summary>
        /// Backing field for the singleton; it stays null until instance is first read.
        /// </summary>
        static private AllianceService _instance = null;
        /// <summary>
        /// Creates the single AllianceService on first access and returns the same object
        /// afterwards; the static methods go through it to write status.
        /// </summary>
        static public AllianceService instance {
            get {
                if (_instance == null) { _instance = new AllianceService(); }
                return _instance;
            }
        }

        /// <summary>
        /// Backing field for status; null until the getter or the setter first touches it.
        /// </summary>
        private string _status;
        public string status {
            // The getter replaces a null backing field with an empty string, so readers and the "
            // OK" concatenation never see null.
            get {
                if (_status == null) { _status = string.Empty; }
                return _status;
            }
            // Writes go through BaseService.SetProperty with a lambda that names this property, so
            // status changes pass through the base class rather than a plain field assignment.
            set {
                SetProperty(ref _status, value, () => status);
            }
        }

        /// <summary>
        /// Sets status to "Alliance::{funcName}..." right away, then returns a delegate for the
        /// request. On success the delegate appends " OK", giving for example "Alliance::Join...
        /// OK". On failure it replaces the text with Connector.Instance.error, then calls the
        /// caller's callback if one was given. The "..." text is written before the request is
        /// sent, because the call is evaluated as an argument before RequestNeedToken runs.
        /// </summary>
        static private Action<bool> ServiceCallback(string funcName, Action<bool> callback) {
            Action<bool> newCallback = delegate(bool b) {
                instance.status = b ? (instance.status + " OK") : (Connector.Instance.error);
                if (callback != null) { callback(b); }
            };

            instance.status = string.Format("Alliance::{0}...", funcName);

            return newCallback;
        }

        /// <summary>
        /// Creation sends the pending logo indices from PlayerPrefs, not the confirmed ones, and
        /// sends the stored language enum as its integer text, such as "0". Status is not given a
        /// new prefix here, so on success " OK" is appended to whatever status was already there.
        /// </summary>
        static public void Create(string name, string tag, Action<bool> callback) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("name", name);
            postfield.Add("tag", tag);
            postfield.Add("logoBase", GetLogoIndex(LogoBaseKey));
            postfield.Add("logoCrest", GetLogoIndex(LogoCrestKey));
            postfield.Add("language", GetLanguage().ToString());

            // On success the player's game account shows a localized confirmation notice before
            // the caller's callback runs. The callback may be null.
            Action<bool> newCallback = delegate(bool b) {
                instance.status = b ? (instance.status + " OK") : (Connector.Instance.error);

                if (b) {
                    var acc = GameAccountService.GetUsrGameAccount();
                    acc.DisplayShortNotice(string.Empty);
                    acc.DisplayShortNotice(Language.Get("You have successfully created an alliance."));
                }

                if (callback != null) { callback(b); }
            };

            Connector.Instance.RequestNeedToken("alliance", postfield, newCallback);
        }

        /// <summary>
        /// The action has no arguments, so the body carries only the fixed pair x=1.
        /// </summary>
        static public void Disband(Action<bool> callback) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("x", "1");

            // Same shape as Create's callback, with a disband notice on success.
            Action<bool> newCallback = delegate(bool b) {
                instance.status = b ? (instance.status + " OK") : (Connector.Instance.error);

                if (b) {
                    var acc = GameAccountService.GetUsrGameAccount();
                    acc.DisplayShortNotice(string.Empty);
                    acc.DisplayShortNotice(Language.Get("Your Alliance is disbanded."));
                }

                if (callback != null) { callback(b); }
            };

            Connector.Instance.RequestNeedToken("alliance/disband", postfield, newCallback);
        }

        /// <summary>
        /// All parameters go into the path and the body is null. With the defaults the path is
        /// "alliance/leaderboard/all/0/10".
        /// </summary>
        static public void GetAlliances(string region = "all", int page = 0, int count = 10, Action<bool> callback = null) {
            Dictionary<string, string> postfield = null;
            string path = string.Format("alliance/leaderboard/{0}/{1}/{2}", region, page, count);
            Connector.Instance.RequestNeedToken(path, postfield, ServiceCallback("GetAlliances", callback));
        }

        /// <summary>
        /// Returns null when the account's allianceId is empty. Otherwise it returns whatever the
        /// repository holds for that id, which may also be null.
        /// </summary>
        static public UsrAlliance MyAlliance() {
            var acc = GameAccountService.GetUsrGameAccount();
            if (acc.allianceId != String.Empty) {
                return Model.RepositoryDao<UsrAlliance>.Get(acc.allianceId);
            }
            return null;
        }

        /// <summary>
        /// Scans every cached rank pair for the account's alliance id. When none matches,
        /// FirstOrDefault yields a default pair whose Value is null, so the method returns null.
        /// </summary>
        static public AllianceRank MyAllianceRank() {
            var acc = GameAccountService.GetUsrGameAccount();
            if (acc.allianceId != String.Empty) {
                return Model.RepositoryDao<AllianceRank>.GetAll().FirstOrDefault(e => e.Value.allianceId == acc.allianceId).Value;
            }
            return null;
        }

        /// <summary>
        /// The result is Member by default. The player is treated as Member when they have no
        /// alliance id and also when their alliance is not in the repository.
        /// </summary>
        static public AlliancePosition MyPositionInAlliance() {
            var acc = GameAccountService.GetUsrGameAccount();
            var pos = AlliancePosition.Member;
            if (acc.allianceId != String.Empty) {
                UsrAlliance alli = Model.RepositoryDao<UsrAlliance>.Get(acc.allianceId);
                if (alli == null) {
                    return pos;
                }
                // Leadership is checked before the officer list, so an account that appears in
                // both is reported as Leader.
                if (alli.leader == acc.id) {
                    return AlliancePosition.Leader;
                }
                else if (alli.officerList.Contains(acc.id)) {
                    return AlliancePosition.Officer;
                }
            }
            return pos;
        }

        /// <summary>
        /// Only the id goes into the path. The alliance data itself reaches the caller solely as a
        /// success flag.
        /// </summary>
        static public void Find(string allianceId, Action<bool> callback = null) {
            Dictionary<string, string> postfield = null;
            string path = string.Format("alliance/get/{0}", allianceId);
            Connector.Instance.RequestNeedToken(path, postfield, ServiceCallback("Find", callback));
        }

        /// <summary>
        /// Join, Accept, Reject, AcceptInvite and RejectInvite each post one identifying field and
        /// differ only in the endpoint and the status label.
        /// </summary>
        static public void Join(string allianceId, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("allianceId", allianceId);

            Connector.Instance.RequestNeedToken("alliance/join", postfield, ServiceCallback("Join", callback));
        }

        /// <summary>
        /// Identified by a mail id rather than an account id, so the caller needs the join-request
        /// mail record.
        /// </summary>
        static public void Accept(string mailId, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("mailId", mailId);

            Connector.Instance.RequestNeedToken("alliance/accept", postfield, ServiceCallback("Accept", callback));
        }

        static public void Reject(string mailId, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("mailId", mailId);

            Connector.Instance.RequestNeedToken("alliance/reject", postfield, ServiceCallback("Reject", callback));
        }

        /// <summary>
        /// The invited account is named by gameAccountId. The member-management calls below send
        /// their target under the key "memberId" instead.
        /// </summary>
        static public void Invite(string gameAccountId, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("gameAccountId", gameAccountId);

            Connector.Instance.RequestNeedToken("alliance/invite", postfield, ServiceCallback("Invite", callback));
        }

        static public void AcceptInvite(string mailId, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("mailId", mailId);

            Connector.Instance.RequestNeedToken("alliance/invite/accept", postfield, ServiceCallback("AcceptInvite", callback));
        }

        static public void RejectInvite(string mailId, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("mailId", mailId);

            Connector.Instance.RequestNeedToken("alliance/invite/reject", postfield, ServiceCallback("RejectInvite", callback));
        }

        /// <summary>
        /// The member list is requested by path, and GetMembers then reads the members from the
        /// repository.
        /// </summary>
        static public void Members(string allianceId, Action<bool> callback = null) {
            Dictionary<string, string> postfield = null;
            string path = string.Format("alliance/members/{0}", allianceId);
            Connector.Instance.RequestNeedToken(path, postfield, ServiceCallback("Members", callback));
        }

        /// <summary>
        /// Uses the status label "Promote", so the status text for this call looks the same as for
        /// an officer promotion.
        /// </summary>
        static public void PromoteLeader(string gameAccountId, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("memberId", gameAccountId);

            Connector.Instance.RequestNeedToken("alliance/promote_leader", postfield, ServiceCallback("Promote", callback));
        }

        static public void Promote(string gameAccountId, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("memberId", gameAccountId);

            Connector.Instance.RequestNeedToken("alliance/promote", postfield, ServiceCallback("Promote", callback));
        }

        static public void Demote(string gameAccountId, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("memberId", gameAccountId);

            Connector.Instance.RequestNeedToken("alliance/demote", postfield, ServiceCallback("Demote", callback));
        }

        /// <summary>
        /// Removes the given member; the target is named by game account id under "memberId".
        /// </summary>
        static public void Kickout(string gameAccountId, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("memberId", gameAccountId);

            Connector.Instance.RequestNeedToken("alliance/kickout", postfield, ServiceCallback("Kickout", callback));
        }

        /// <summary>
        /// As in Disband, the body holds only x=1 because leaving needs no argument.
        /// </summary>
        static public void Leave(Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("x", "1");

            Connector.Instance.RequestNeedToken("alliance/leave", postfield, ServiceCallback("Leave", callback));
        }

        /// <summary>
        /// The search text goes into the path as it is, with no escaping in this method.
        /// </summary>
        static public void FindUserInfoByNameLike(string name, Action<bool> callback = null) {
            Dictionary<string, string> postfield = null;
            string path = string.Format("alliance/usr_info_by_name_like/{0}", name);
            Connector.Instance.RequestNeedToken(path, postfield, ServiceCallback("FindUserInfoByNameLike", callback));
        }

        /// <summary>
        /// Takes the two logo index values directly, independent of the PlayerPrefs pending and
        /// confirmed keys below.
        /// </summary>
        static public void UpdateLogo(string logoCrest, string logoBase, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("logoCrest", logoCrest);
            postfield.Add("logoBase", logoBase);

            Connector.Instance.RequestNeedToken("alliance/logo", postfield, ServiceCallback("UpdateLogo", callback));
        }

        static public void UpdateLanguage(string language, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("language", language);

            Connector.Instance.RequestNeedToken("alliance/language", postfield, ServiceCallback("UpdateLanguage", callback));
        }

        static public void UpdateName(string name, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("name", name);

            Connector.Instance.RequestNeedToken("alliance/name", postfield, ServiceCallback("UpdateName", callback));
        }

        static public void UpdateTag(string tag, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("tag", tag);

            Connector.Instance.RequestNeedToken("alliance/tag", postfield, ServiceCallback("UpdateTag", callback));
        }

        static public void UpdatePublicMessage(string message, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("publicmessage", message);

            Connector.Instance.RequestNeedToken("alliance/publicmessage", postfield, ServiceCallback("UpdatePublicMessage", callback));
        }

        static public void UpdateInternalMessage(string message, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("internalmessage", message);

            Connector.Instance.RequestNeedToken("alliance/internalmessage", postfield, ServiceCallback("UpdateInternalMessage", callback));
        }

        /// <summary>
        /// The flag is encoded as "1" for true and "0" for false.
        /// </summary>
        static public void UpdateRecruit(Boolean autoApprove, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("autoapprove", (autoApprove) ? "1" : "0");

            Connector.Instance.RequestNeedToken("alliance/recruit", postfield, ServiceCallback("UpdateRecruit", callback));
        }

        /// <summary>
        /// The alliance id, title and message all travel in the form body.
        /// </summary>
        static public void MailAll(string allianceId, string title, string message, Action<bool> callback = null) {
            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("allianceId", allianceId);
            postfield.Add("title", title);
            postfield.Add("message", message);

            Connector.Instance.RequestNeedToken("alliance/mailall", postfield, ServiceCallback("MailAll", callback));
        }

        /// <summary>
        /// Like the other fetches it passes a null body. GetAllianceApplication reads the matching
        /// mails locally.
        /// </summary>
        static public void GetApplications(Action<bool> callback = null) {
            Connector.Instance.RequestNeedToken("alliance/getapplication", null, ServiceCallback("GetApplications", callback));
        }

        /// <summary>
        /// PlayerPrefs key for the pending logo base index. The key with "Confirmed" appended holds
        /// the accepted value.
        /// </summary>
        static public string LogoBaseKey { get { return "flag_bg"; } }
        /// <summary>
        /// PlayerPrefs key for the pending crest index, paired with the same "Confirmed" suffix
        /// scheme.
        /// </summary>
        static public string LogoCrestKey { get { return "flag_logo"; } }

        /// <summary>
        /// Joins the key with the confirmed index, for example "flag_bg" and "03" give "flag_bg03".
        /// It falls back to "01" when nothing was confirmed.
        /// </summary>
        static public string GetLogoConfirmed(string key) {
            return key + PlayerPrefs.GetString(key + "Confirmed", "01");
        }

        /// <summary>
        /// Copies the pending base index into its confirmed slot, so later ResetLogo calls return
        /// to this value.
        /// </summary>
        static public void ConfirmLogoBase() {
            PlayerPrefs.SetString(LogoBaseKey + "Confirmed", PlayerPrefs.GetString(LogoBaseKey, "01"));
        }

        static public void ConfirmLogoCrest() {
            PlayerPrefs.SetString(LogoCrestKey + "Confirmed", PlayerPrefs.GetString(LogoCrestKey, "01"));
        }

        /// <summary>
        /// Stores only the pending value; the confirmed value changes only through the Confirm
        /// methods.
        /// </summary>
        static public void StoreLogo(string key, string valueId) {
            PlayerPrefs.SetString(key, valueId);
        }

        /// <summary>
        /// Builds the same combined name as GetLogoConfirmed, but from the pending index. With
        /// nothing stored it returns "flag_logo01" for the crest key.
        /// </summary>
        static public string GetLogo(string key) {
            return key + PlayerPrefs.GetString(key, "01");
        }

        /// <summary>
        /// Returns the bare index without the key prefix; this is the form Create posts to the
        /// server.
        /// </summary>
        static public string GetLogoIndex(string key) {
            return PlayerPrefs.GetString(key, "01");
        }

        /// <summary>
        /// Discards unconfirmed choices by copying each confirmed index back over its pending key.
        /// The default is "01" for both.
        /// </summary>
        static public void ResetLogo() {
            PlayerPrefs.SetString(LogoBaseKey, PlayerPrefs.GetString(LogoBaseKey + "Confirmed", "01"));
            PlayerPrefs.SetString(LogoCrestKey, PlayerPrefs.GetString(LogoCrestKey + "Confirmed", "01"));
        }

        /// <summary>
        /// Stored as the enum's integer under "AllianceLanguage".
        /// </summary>
        static public void SetLanguage(DefaultLang language) {
            PlayerPrefs.SetInt("AllianceLanguage", (int)language);
        }

        /// <summary>
        /// When nothing is stored, this returns the DefaultLang value whose integer is 0.
        /// </summary>
        static public DefaultLang GetLanguage() {
            return (DefaultLang)PlayerPrefs.GetInt("AllianceLanguage", 0);
        }

        /// <summary>
        /// Cached limit read from config. Zero means not yet loaded.
        /// </summary>
        static int playerMax = 0;
        /// <summary>
        /// Reads allianceCount from the CfgGame record with id "1" on first use. A configured value
        /// of 0 is read again on every call, because 0 also marks the cache as empty.
        /// </summary>
        static public int PlayerMax() {
            if (playerMax == 0) { playerMax = RepositoryDao<CfgGame>.Get("1").allianceCount; }
            return playerMax;
        }

        /// <summary>
        /// Server-side counterpart of GetAllianceRankLike(name).
        /// </summary>
        static public void SearchByNameOrTag(string name, Action<bool> callback = null) {
            Dictionary<string, string> postfield = null;
            string path = string.Format("alliance/alliance_rank_by_name/{0}", name);
            Connector.Instance.RequestNeedToken(path, postfield, ServiceCallback("SearchByNameOrTag", callback));
        }

        /// <summary>
        /// Both the search text and the language go into path segments, in that order.
        /// </summary>
        static public void SearchByNameOrTagNLang(string name, string language, Action<bool> callback = null) {
            Dictionary<string, string> postfield = null;
            string path = string.Format("alliance/alliance_rank_by_name_lang/{0}/{1}", name, language);
            Connector.Instance.RequestNeedToken(path, postfield, ServiceCallback("SearchByNameOrTagNLang", callback));
        }

        static public void SearchByLang(string language, Action<bool> callback = null) {
            Dictionary<string, string> postfield = null;
            string path = string.Format("alliance/alliance_rank_by_lang/{0}", language);
            Connector.Instance.RequestNeedToken(path, postfield, ServiceCallback("SearchByLang", callback));
        }

        /// <summary>
        /// Case-insensitive prefix match on either the name or the tag. For example, "dr" matches
        /// name "Dragons" or tag "DRG". Results are sorted by might, highest first, and an empty
        /// string matches every rank.
        /// </summary>
        static public AllianceRank[] GetAllianceRankLike(string name) {
            return RepositoryDao<AllianceRank>.GetAll().Values
                .Where(e => e.name.ToLower().StartsWith(name.ToLower()) || e.tag.ToLower().StartsWith(name.ToLower()))
                .OrderByDescending(e => e.might).ToArray();
        }

        /// <summary>
        /// Adds a language filter, which compares the rank's language value converted to a string
        /// against lang; the name and tag test is the same as the overload above.
        /// </summary>
        static public AllianceRank[] GetAllianceRankLike(string name, string lang) {
            return RepositoryDao<AllianceRank>.GetAll().Values
                .Where(e => e.language.ToString() == lang && (e.name.ToLower().StartsWith(name.ToLower()) || e.tag.ToLower().StartsWith(name.ToLower())))
                .OrderByDescending(e => e.might).ToArray();
        }

        /// <summary>
        /// Only the language filter applies; all ranks with that language come back sorted by
        /// might, highest first.
        /// </summary>
        static public AllianceRank[] GetAllianceRankByLang(string lang) {
            return RepositoryDao<AllianceRank>.GetAll().Values
                .Where(e => e.language.ToString() == lang)
                .OrderByDescending(e => e.might).ToArray();
        }

        /// <summary>
        /// Keeps unread join-request mails whose stringParam equals the player's alliance id,
        /// newest first. It relies on MyAlliance returning an alliance, and calls it once for each
        /// mail checked.
        /// </summary>
        static public UsrMail[] GetAllianceApplication() {
            return RepositoryDao<UsrMail>.GetAll().Values
                .Where(e => e.mailType == MailType.RequestToJoinAlliance && e.mailStatus == MailStatus.Unread && e.stringParam == MyAlliance().id)
                .OrderByDescending(e => e.createdAt).ToArray();
        }

        /// <summary>
        /// Filters cached user info by alliance id, highest might first; it returns an empty array
        /// when none are cached.
        /// </summary>
        static public UsrInfo[] GetMembers(string allianceId) {
            return RepositoryDao<UsrInfo>.GetAll().Values
                .Where(e => e.allianceId == allianceId)
                .OrderByDescending(e => e.might).ToArray();
        }

        /// <summary>
        /// Returns None only when the alliance is not in the repository. Any other account id that
        /// is neither leader nor officer comes back as Member, whether or not it belongs to that
        /// alliance.
        /// </summary>
        static public MemberType GetMemberType(string gameAccountId, string allianceId) {
            UsrAlliance alli = RepositoryDao<UsrAlliance>.Get(allianceId);
            if (alli != null) {
                if (alli.leader == gameAccountId) {
                    return MemberType.Leader;
                }
                else if (alli.officerList.Contains(gameAccountId)) {
                    return MemberType.Officer;
                }
                else {
                    return MemberType.Member;
                }
            }
            else {
                return MemberType.None;
            }
        }

        /// <summary>
        /// None, and any other value, maps to an empty icon name.
        /// </summary>
        static public string GetMemberTypeIcon(MemberType t) {
            switch (t) {
                case MemberType.Leader:
                    return "battle_icon_bs1";
                case MemberType.Officer:
                    return "battle_icon_bs2";
                case MemberType.Member:
                    return "battle_icon_bs3";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Builds its own callback instead of using ServiceCallback. No prefix is set first, so
        /// success appends " OK" to the previous status.
        /// </summary>
        static public void GetAllianceMembersNeedHelp(Action<bool> callback) {
            Action<bool> newCallback = delegate(bool b) {
                instance.status = b ? (instance.status + " OK") : (Connector.Instance.error);
                if (callback != null) { callback(b); }
            };

            Connector.Instance.RequestNeedToken("alliance/members_need_help", null, newCallback);
        }

        /// <summary>
        /// Success sets status to the localized "OK" instead of appending to it. The callback is
        /// called without a null check, so callers must pass one.
        /// </summary>
        static public void RequestHelp(string positionId, string cfgThingId, Action<bool> callback) {
            Action<bool> mCallback = delegate(bool b) {
                instance.status = b ? Language.Get("OK") : (Connector.Instance.error);

                if (b) {
                    var acc = GameAccountService.GetUsrGameAccount();
                    acc.DisplayShortNotice(string.Empty);
                    acc.DisplayShortNotice(Language.Get("You've asked for help!"));
                }

                callback(b);
            };

            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("positionId", positionId);
            postfield.Add("cfgThingId", cfgThingId);
            Connector.Instance.RequestNeedToken("alliance/request_help", postfield, mCallback);
        }

        /// <summary>
        /// The level is sent as its decimal string, so 5 becomes "5". As with RequestHelp, the
        /// callback must not be null.
        /// </summary>
        static public void HelpAMember(string receiverId, string positionId, string cfgThingId, int level, Action<bool> callback) {
            Action<bool> mCallback = delegate(bool b) {
                instance.status = b ? Language.Get("OK") : (Connector.Instance.error);

                if (b) {
                    var acc = GameAccountService.GetUsrGameAccount();
                    acc.DisplayShortNotice(string.Empty);
                    acc.DisplayShortNotice(Language.Get("You've sent help!"));
                }

                callback(b);
            };

            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("receiverId", receiverId);
            postfield.Add("positionId", positionId);
            postfield.Add("cfgThingId", cfgThingId);
            postfield.Add("level", level.ToString());
            Connector.Instance.RequestNeedToken("alliance/help_a_member", postfield, mCallback);
        }

        /// <summary>
        /// Body holds only x=1. Success sets status to the localized "OK" and does not show a
        /// notice, unlike the two help calls above.
        /// </summary>
        static public void HelpAll(Action<bool> callback) {
            Action<bool> mCallback = delegate(bool b) {
                instance.status = b ? Language.Get("OK") : (Connector.Instance.error);
                callback(b);
            };

            Dictionary<string, string> postfield = new Dictionary<string, string>();
            postfield.Add("x", "1");
            Connector.Instance.RequestNeedToken("alliance/help_all", postfield, mCallback);
        }
    }
}
