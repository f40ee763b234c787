/*
 * Tracks the player's achievement progress per achievement group, derived from the config
 * achievements, the user's achievement record and the read state of the mails tied to finished
 * achievements. Server fetches and stat updates both finish by calling AssignAchievementGroup,
 * which rebuilds the four static group maps that the getters read. Until a rebuild has run, those
 * getters return null or throw. A lazily created singleton instance carries a status string for
 * the fetch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Game;

namespace Service
{
    public class AchievementService : BaseService
    {

        /// <summary>
        /// All four maps are keyed by achievement group id, replaced wholesale by
        /// AssignAchievementGroup, and null before its first call.
        /// </summary>
        static Dictionary<int, CfgAchievement> finishedAchievements = null;
        static Dictionary<int, CfgAchievement> currentAchievements = null;
        static Dictionary<int, CfgRewardBundle> currentRewarBundle = null;
        /// <summary>
        /// 1 when the group's last processed entry is finished and its mail is not unread,
        /// otherwise 0.
        /// </summary>
        static Dictionary<int, int> currentAchievementClaimed = null;

        private static AchievementService _instance = null;

        private string _status;
        public static AchievementService instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AchievementService();
                }
                return _instance;
            }
        }
        public string status
        {
            get
            {
                // Force the status to be empty if its null
                if (_status == null) _status = string.Empty;
                return _status;
            }
            set
            {
                SetProperty(ref _status, value, () => status);
            }
        }

        public static Dictionary<int, CfgAchievement> GetAchievements()
        {
            return currentAchievements;
        }

        public static Dictionary<int, CfgAchievement> GetFinishedAchievements()
        {
            return finishedAchievements;
        }

        /// <summary>
        /// Achievement record for the current game account, matched by usrGameAccountId; the first
        /// match in repository order is used.
        /// </summary>
        public static UsrAchievement GetAchievement()
        {
            string ugid = GameAccountService.GetUsrGameAccountId();

            return RepositoryDao<UsrAchievement>.GetAll().Where(e => e.Value.usrGameAccountId == ugid).FirstOrDefault().Value;
        }

        /// <summary>
        /// Indexing throws KeyNotFoundException for a group with no entry, and
        /// NullReferenceException before AssignAchievementGroup has run.
        /// </summary>
        public static CfgAchievement GetCurrentAchievementByGroup(int _groupId)
        {
            return currentAchievements[_groupId];
        }

        public static CfgRewardBundle GetCurrentRewardBundleByGroup(int _groupId)
        {
            return currentRewarBundle[_groupId];
        }

        public static int GetCurrentAchievementClaimed(int _groupId)
        {
            return currentAchievementClaimed[_groupId];
        }

        /// <summary>
        /// Rebuilds the group maps from scratch. Entries are ordered by group only, so within a
        /// group they are walked in repository order. Without a user record, only the claimed flags
        /// are filled, all with 0. For each group, current starts at the first entry seen and moves
        /// to a later entry with a higher grpIndex only while the previous entry's claimed flag is
        /// 1. Finished moves to any higher-index entry present in achievementGrpDict.
        /// </summary>
        public static void AssignAchievementGroup()
        {
            currentAchievements = new Dictionary<int, CfgAchievement>();
            finishedAchievements = new Dictionary<int, CfgAchievement>();
            currentRewarBundle = new Dictionary<int, CfgRewardBundle>();
            currentAchievementClaimed = new Dictionary<int, int>();

            UsrAchievement usrAchievement = GetAchievement();

            Dictionary<string, CfgAchievement> cfgAchievements = RepositoryDao<CfgAchievement>.GetAll().OrderBy(e => e.Value.grp).ToDictionary(pair => pair.Key, pair => pair.Value);

            foreach (var achievement in cfgAchievements)
            {
                int _achievementIndex = achievement.Value.grpIndex;
                int _groupId = achievement.Value.grp;

                if (!currentAchievementClaimed.ContainsKey(_groupId))
                {
                    currentAchievementClaimed[_groupId] = 0;
                }

                //find current group
                if (usrAchievement != null)
                {
                    // For example, take entries with index 0, 1, 2 in that order, where 0 is
                    // finished and its mail read. Entry 0 sets claimed to 1, so entry 1 becomes
                    // current. Entry 1 is not finished, so claimed drops to 0 and entry 2 does not
                    // become current.
                    if (!currentAchievements.ContainsKey(_groupId) || (currentAchievements[_groupId].grpIndex < _achievementIndex && currentAchievementClaimed[_groupId] > 0))
                    {
                        currentAchievements[_groupId] = achievement.Value;
                        currentRewarBundle[_groupId] = RepositoryDao<CfgRewardBundle>.Get(achievement.Value.rewardBundleId);
                    }

                    if (!finishedAchievements.ContainsKey(_groupId) || (finishedAchievements[_groupId].grpIndex < _achievementIndex && usrAchievement.achievementGrpDict.ContainsKey(achievement.Value.dataId)))
                    {
                        finishedAchievements[_groupId] = achievement.Value;
                    }

                    if (usrAchievement.achievementGrpDict.ContainsKey(achievement.Value.dataId))
                    {
                        // The value stored for an entry's dataId is used as a UsrMail key. A
                        // missing mail, or one that is not Unread, counts as claimed.
                        UsrMail um = RepositoryDao<UsrMail>.Get(usrAchievement.achievementGrpDict[achievement.Value.dataId]);
                        if (um != null && um.mailStatus == Model.MailStatus.Unread)
                        {
                            currentAchievementClaimed[_groupId] = 0;
                        }
                        else
                        {
                            currentAchievementClaimed[_groupId] = 1;
                        }
                    }
                    else
                    {
                        currentAchievementClaimed[_groupId] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the user's achievement record for the current account. On completion the status
        /// gets "...OK." appended or is replaced by the connector's error. The groups are rebuilt
        /// whether or not the fetch succeeded, and then callback runs.
        /// </summary>
        public static void GetUsrAchievementFromServer(Action<bool> callback)
        {
            Action<bool> onComplete = delegate (bool b)
            {
                instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
                AssignAchievementGroup();
                callback(b);
            };
            instance.status = "Get UsrAchievement";
            Connector.Instance.GetObjects<UsrAchievement>("by_user_game_account_id", GameAccountService.GetUsrGameAccountId().ToString(), onComplete);
        }

        /// <summary>
        /// Sends a stat increment for an achievement group through RequestNeedToken. The increment
        /// is formatted with the invariant culture, so it always uses '.' as the decimal separator.
        /// On completion the groups are rebuilt regardless of success, and then callback receives
        /// the result.
        /// </summary>
        public static void Update(string _statName, float _increment, int _achievementGroup, Action<bool> callback)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add("statName", _statName);
            args.Add("increment", _increment.ToString(System.Globalization.CultureInfo.InvariantCulture));
            args.Add("achievementGroup", _achievementGroup.ToString());

            Action<bool> onComplete = delegate(bool b)
            {
                AssignAchievementGroup();
                callback(b);
            };

            Connector.Instance.RequestNeedToken("usr_achievements", args, onComplete);
        }
    }
}
