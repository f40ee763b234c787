/*
 * Wraps the quest endpoints of the server and builds quest data from the current account and
 * config repositories. Request methods put their arguments in a string dictionary, send it with
 * Connector.Instance.RequestNeedToken to a "quest/..." path, and on reply write a localized "OK"
 * or the connector's error into status before passing the success flag to the caller. Query
 * methods read the account from GameAccountService to list quests, format titles, choose story
 * triggers and find crews or ships with enough shards. GenerateAdvQuestIsNeeded walks the Building
 * and Tech quest sets and expands unmet level requirements recursively through ThingToUpgradeLoop
 * into new UsrQuest objects. It then submits them all in one GenerateAdventureQuests call. status
 * is a single static value, so it holds the message of whichever request completed last.
 */
using Model;
using Model.Farm;
using Model.Game;
using Model.Item;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using Model.Atlas;

namespace Service
{
    public static class QuestService
    {
        /// <summary>
        /// Backing store for status; every request wrapper in this class overwrites it when its
        /// reply arrives.
        /// </summary>
        static string _status;
        /// <summary>
        /// Read by callers after a request completes; because the wrappers assign it before
        /// invoking their callback, a callback can read the message for its own reply.
        /// </summary>
        public static string status
        {
            get
            {
                return _status;
            }
            // Only this class assigns status, always from a request completion wrapper.
            private set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Fetches the regular requests.
        /// </summary>
        /// <param name="questSetId">Quest set identifier.</param>
        /// <param name="callback">Callback.</param>
        public static void GetRegularRequests(string questSetId, bool byGem, Action<bool> callback)
        {
            // The wrapper records status first and then forwards the flag, so the caller's
            // callback already sees the matching message; a null callback is allowed and only
            // status is updated.
            Action<bool> act = (success) =>
            {
                status = success ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(success);
                }
            };

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("questSetId", questSetId);
            // Parameters travel as strings, so the flag is encoded as "1" or "0";
            // UpdateRegularQuest encodes byGem the same way.
            parameters.Add("byGem", byGem ? "1" : "0");
            Connector.Instance.RequestNeedToken("quest/get/regular", parameters, act);
        }

        /// <summary>
        /// Determines whether we need to load more adventure quests from server
        /// </summary>
        /// <returns><c>true</c> if this instance should get adventure quest; otherwise, <c>false</c>.</returns>
        public static bool ShouldGetAdventureQuest()
        {
            // Returns true as soon as one quest set still has room and is not exhausted, and false
            // when no set qualifies, including when there are no sets.
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            Dictionary<string, CfgQuestSet> questSetDict = RepositoryDao<CfgQuestSet>.GetAll();
            bool notDone = false;
            foreach (var setKvp in questSetDict)
            {
                CfgQuestSet s = setKvp.Value;
                // Number of the account's adventure quests whose setId equals this set's repoId.
                var count = CountQuest(s.repoId);
                // A set has room when maxQuests exceeds the count. Building and Tech sets never
                // run out because their quests are generated locally. Other sets count as open
                // while the latest index is below the last index of questIds. With 5 questIds and
                // a latest index of 3, 3 < 4 keeps the set open, while index 4 closes it. A set
                // with no recorded index gets -1, so it stays open whenever questIds is not empty.
                if (s.maxQuests > count 
                    && (s.questType == QuestType.Building 
                        || s.questType == QuestType.Tech 
                        || acc.latestAdvQuestIndices.GetValueOrDefault(s.repoId, -1) < s.questIds.Count() - 1)
                   )
                {
                    // One open set is enough, so the scan stops here.
                    notDone = true;
                    break;
                }
            }
            return notDone;
        }

        /// <summary>
        /// Fetches the adventure requests.
        /// </summary>
        /// <param name="callback">Callback.</param>
        public static void GetAdventureQuests(Action<bool> callback)
        {
            // Same completion wrapper as the other requests: status is written before the caller's
            // callback runs.
            Action<bool> act = (success) =>
            {
                status = success ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(success);
                }
            };

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // Only sequential sets are counted. The ids sent are the numbers 1 to count, not the
            // sets' own repoIds. With 3 sequential sets the request carries count=3,
            // questSetId1="1", questSetId2="2" and questSetId3="3".
            var count = RepositoryDao<CfgQuestSet>.GetAll().Where(e => e.Value.setType == QuestSetType.Sequential).Count();
            parameters.Add("count", count.ToString());
            for (int i = 1; i <= count; i++)
            {
                parameters.Add(string.Format("questSetId{0}", i), i.ToString());
            }
            Connector.Instance.RequestNeedToken("quest/get/adventure", parameters, act);
        }

        /// <summary>
        /// Starts the regular quest.
        /// </summary>
        /// <param name="usrQuestId">User quest identifier.</param>
        /// <param name="callback">Callback.</param>
        public static void StartRegularQuest(string usrQuestId, Action<bool> callback)
        {
            // On success, a local notification is scheduled for the started quest before the
            // caller is told.
            Action<bool> act = (success) =>
            {
                status = success ? Language.Get("OK") : Connector.Instance.error;
                if (success)
                {
                    NotificationService.ScheduleRegularQuestNotification(usrQuestId);
                }
                if (callback != null)
                {
                    callback(success);
                }
            };

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("usrQuestId", usrQuestId);
            Connector.Instance.RequestNeedToken("quest/start/regular", parameters, act);
        }

        /// <summary>
        /// Updates the regular quest.
        /// </summary>
        /// <param name="usrQuestId">User quest identifier.</param>
        /// <param name="cfgConsumableId">Cfg consumable identifier.</param>
        /// <param name="stack">Stack.</param>
        /// <param name="callback">Callback.</param>
        public static void UpdateRegularQuest(string usrQuestId, string cfgConsumableId, int stack, bool byGem, Action<bool> callback, bool blocking = true)
        {
            // The caller's callback runs before the local progress check below. The short notice
            // and the notification changes therefore happen after the callback returns.
            Action<bool> act = (success) =>
            {
                status = success ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(success);
                }
                if (success)
                {
                    UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
                    // Quest ids that are not in regularQuests are skipped without any notice or
                    // notification change.
                    if(acc.regularQuests.ContainsKey(usrQuestId))
                    {
                        UsrQuest quest = acc.regularQuests[usrQuestId];
                        // Recomputes progress from the account so the completion test below uses
                        // current values.
                        quest.UpdateProgress(acc);
                        // A progress of 1 or more counts as finished. That shows "<title>
                        // Finished" and cancels the InternalAffair notification. Any lower value
                        // reschedules the quest's own notification.
                        if (quest.progress >= 1)
                        {
                            acc.DisplayShortNotice(string.Format("{0} {1}", Language.Get(quest.title), Language.Get("Finished")));
                            NotificationService.CancelNotification(NotificationService.NotifyType.InternalAffair);
                        }
                        else
                        {
                            NotificationService.ScheduleRegularQuestNotification(usrQuestId);
                        }
                    }
                }
            };

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("usrQuestId", usrQuestId);
            parameters.Add("cfgConsumableId", cfgConsumableId);
            parameters.Add("stack", stack.ToString());
            parameters.Add("byGem", byGem? "1": "0");
            // blocking is forwarded to the connector and defaults to true; passing false lets the
            // update run without the blocking behaviour.
            Connector.Instance.RequestNeedToken("quest/update/regular", parameters, act, blocking: blocking);
        }

        /// <summary>
        /// Claims the regular quest reward.
        /// </summary>
        /// <param name="usrQuestId">User quest identifier.</param>
        /// <param name="callback">Callback.</param>
        public static void ClaimRegularQuestReward(string usrQuestId, Action<bool> callback)
        {
            // Claim requests only report the outcome; any account change comes from the
            // connector's handling of the reply.
            Action<bool> act = (success) =>
            {
                status = success ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(success);
                }
            };

            // The server identifies the quest by usrQuestId alone.
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("usrQuestId", usrQuestId);
            Connector.Instance.RequestNeedToken("quest/claim/regular", parameters, act);
        }

        /// <summary>
        /// Claims the daily quest reward.
        /// </summary>
        /// <param name="usrQuestId">User quest identifier.</param>
        /// <param name="callback">Callback.</param>
        public static void ClaimDailyQuestReward(string usrQuestId, Action<bool> callback)
        {
            Action<bool> act = (success) =>
            {
                status = success ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(success);
                }
            };

            // Daily claims use their own endpoint but the same single parameter as regular claims.
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("usrQuestId", usrQuestId);
            Connector.Instance.RequestNeedToken("quest/claim/daily", parameters, act);
        }

        /// <summary>
        /// Claims the adventure quest reward.
        /// </summary>
        /// <param name="usrQuestId">User quest identifier.</param>
        /// <param name="callback">Callback.</param>
        public static void ClaimAdventureQuestReward(string usrQuestId, Action<bool> callback)
        {
            // Looked up before sending, so the id must be in adventureQuests or the indexer
            // throws. The captured reference is what the analytics call receives after the reply.
            UsrQuest q = GameAccountService.GetUsrGameAccount().adventureQuests[usrQuestId];
            Action<bool> act = (success) =>
            {
                status = success ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(success);
                }
                // Completion analytics are logged only for a successful claim, after the caller's
                // callback has run.
                if(success)
                {
                    AnalyticsService.LogEventQuestComplete(q);
                }
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("usrQuestId", usrQuestId);
            Connector.Instance.RequestNeedToken("quest/claim/adventure", parameters, act);
            
        }

        /// <summary>
        /// Return all current regular quests
        /// </summary>
        /// <returns></returns>
        public static UsrQuest[] CurrentTimeQuests()
        {
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // A null dictionary yields an empty array instead of null; the order is the
            // dictionary's enumeration order.
            return (acc.regularQuests != null) ? acc.regularQuests.Values.ToArray() : new UsrQuest[0];
        }

        /// <summary>
        /// Return all current daily quests
        /// </summary>
        /// <returns></returns>
        public static UsrQuest[] CurrentDailyQuests()
        {
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            return (acc.dailyQuests != null) ? acc.dailyQuests.Values.ToArray() : new UsrQuest[0];
        }

        /// <summary>
        /// Return all current adventure quests
        /// </summary>
        /// <returns></returns>
        public static UsrQuest[] CurrentAdventureQuests()
        {
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();

            // Sorted by setId and then repoId. setId is a string, so the sort is textual: a set
            // "10" comes before a set "2".
            return (acc.adventureQuests != null) ? acc.adventureQuests.Values.OrderBy(e => e.setId).ThenBy(e => e.repoId).ToArray() : new UsrQuest[0];
        }

        /// <summary>
        /// Get quest set for the current player level
        /// </summary>
        /// <returns></returns>
        public static CfgRegularQuestSet GetRegularQuestSet()
        {
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // Picks the first Time set whose level equals the account level; First throws
            // InvalidOperationException if no such set exists.
            return RepositoryDao<CfgRegularQuestSet>.GetAll().Where(e => e.Value.level == acc.level && e.Value.questType == QuestType.Time).First().Value;
        }

        public static CfgRegularQuestSet GetDailyQuestSet()
        {
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // The daily set is the first set with questType None, whatever the account level; the
            // account read above does not affect the result.
            return RepositoryDao<CfgRegularQuestSet>.GetAll().Where(e => e.Value.questType == QuestType.None).First().Value;
        }

        /// <summary>
        /// Gets the title of a quest
        /// </summary>
        /// <param name="usrQuest">Usr quest.</param>
        public static string GetQuestTitle(UsrQuest usrQuest)
        {
            CfgThing cfgThing = null;
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // The highlighted "Tutorial" prefix is added only to mandatory quests while
            // tutorialSkipped is not 1; otherwise the prefix is empty.
            var tutString = (usrQuest.mandatory && acc.tutorialSkipped != 1) ? "[00ff00]" + Language.Get("Tutorial") + "[-]: " : string.Empty;
            // The localized title is a format template, and the quest type decides which values
            // fill its placeholders.
            switch (usrQuest.questType)
            {
                case QuestType.Building:
                case QuestType.Tech:
                case QuestType.ShipLevel:
                case QuestType.CrewLevel:
                    {
                        // These types show the localized thing name as {0} and the quest level as
                        // {1}.
                        cfgThing = FarmService.GetCfgThing(usrQuest.cfgThingId);

                        return tutString + string.Format(Language.Get(usrQuest.title), Language.Get(cfgThing.name), usrQuest.level);
                    }
                case QuestType.ShipBuilding:
                case QuestType.TransformTroop:
                    {
                        // As above, but {1} is the required amount req instead of the level.
                        cfgThing = FarmService.GetCfgThing(usrQuest.cfgThingId);

                        return tutString + string.Format(Language.Get(usrQuest.title), Language.Get(cfgThing.name), usrQuest.req);
                    }
                case QuestType.Battle:
                case QuestType.Mining:
                case QuestType.Smuggling:
                case QuestType.Travel:
                case QuestType.LandBattle:
                case QuestType.Trade:
                case QuestType.ForgeModifier:
                    {
                        // These types fill only {0}, with req.
                        return tutString + string.Format(Language.Get(usrQuest.title), usrQuest.req);
                    }
                
                case QuestType.ShipStar:
                case QuestType.CrewStar:
                    {
                        // Star quests put the level in {0} and req in {1}.
                        return tutString + string.Format(Language.Get(usrQuest.title), usrQuest.level, usrQuest.req);
                    }
                case QuestType.PvpSpace:
                case QuestType.PvpLand:
                case QuestType.PveSpace:
                case QuestType.PveLand:
                    {
                        return tutString + string.Format(Language.Get(usrQuest.title), usrQuest.req);
                    }
                case QuestType.TradeMin:
                case QuestType.MiningMin:
                case QuestType.SmugglingMin:
                    {
                        // The Min types store req in a unit 60 times finer than the one shown, so
                        // a req of 120 is shown as 2.
                        return tutString + string.Format(Language.Get(usrQuest.title), usrQuest.req / 60);
                    }
                default:
                    // Any other type uses the localized title unformatted.
                    return tutString + Language.Get(usrQuest.title);

            }
        }

        /// <summary>
        /// Count the number of quests whose cfgquestsetid equals to cfgQuestSetId
        /// </summary>
        /// <returns>The quest.</returns>
        /// <param name="cfgQuestSetId">Cfg quest set identifier.</param>
        private static int CountQuest(string cfgQuestSetId)
        {
            // Linear scan over all adventure quests; a set with no quests gives 0.
            var count = 0;
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            foreach (var kvp in acc.adventureQuests)
            {
                if (kvp.Value.setId == cfgQuestSetId)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Generates the adventure quests.
        /// </summary>
        /// <param name="newQuestsToBeAdded">New quests to be added.</param>
        /// <param name="callback">Callback.</param>
        public static void GenerateAdventureQuests(
            List<UsrQuest> newQuestsToBeAdded,
            Action<bool> callback)
        {
            Action<bool> act = (success) =>
            {
                status = success ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(success);
                }
            };

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // Quests are flattened into numbered fields starting at 1. Two quests produce count=2,
            // cfgThingId1, cfgQuestId1, level1, setId1, and then the same four keys with suffix 2.
            parameters.Add("count", newQuestsToBeAdded.Count.ToString());

            var i = 1;
            foreach (var quest in newQuestsToBeAdded)
            {
                parameters.Add("cfgThingId" + i, quest.cfgThingId);
                parameters.Add("cfgQuestId" + i, quest.cfgQuestId);
                parameters.Add("level" + i, quest.level.ToString());
                parameters.Add("setId" + i, quest.setId);
                i++;
            }
            Connector.Instance.RequestNeedToken("quest/generate/adventure", parameters, act);
        }

        /// <summary>
        /// Updates the story.
        /// </summary>
        /// <param name="storyTriggerId">Story trigger identifier.</param>
        /// <param name="callback">Callback.</param>
        public static void UpdateStory(string storyTriggerId, Action<bool> callback)
        {
            Action<bool> act = (success) =>
            {
                status = success ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(success);
                }
            };

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("storyTriggerId", storyTriggerId);
            Connector.Instance.RequestNeedToken("quest/updateStory", parameters, act);
        }

        /// <summary>
        /// Generates the adventure quest is needed.
        /// </summary>
        public static void GenerateAdvQuestIsNeeded(Action<bool> callback)
        {
            // Only Building and Tech sets produce quests here; every other set type is passed
            // over.
            Dictionary<string, CfgQuestSet> questSetDict = RepositoryDao<CfgQuestSet>.GetAll();

            List<UsrQuest> questsRequired = new List<UsrQuest>();
            foreach (var kvp in questSetDict)
            {
                CfgQuestSet c = kvp.Value;
                var generated = 0;

                // res collects the quests for the current set and is emptied for each set before
                // it is added to questsRequired.
                List<UsrQuest> res = new List<UsrQuest>();
                if (QuestType.Building == c.questType)
                {
                    // Building sets target two fixed thing ids at level 25. generated is refreshed
                    // after each call so the second room check counts the quests the first call
                    // added.
                    GenerateThingToUpgradeIfneeded("1", 25, c, generated, ref res);
                    generated = res.Count();

                    GenerateThingToUpgradeIfneeded("13", 25, c, generated, ref res);
                    generated = res.Count();
                    questsRequired.AddRange(res);
                }
                else if (QuestType.Tech == c.questType)
                { 
                    // cfgThingIds and targetLevels are parallel arrays: entry i of one pairs with
                    // entry i of the other. Ids repeat with rising target levels, so the two
                    // arrays must keep the same length and order.
                    var cfgThingIds = new string[] { 
                        "202", "203", "204", "205", "206", "207",
                        "102", "103", "104", "105", "106", "107", "108", "109", "110", "302", "303", "304", "409",
                        "208", "209", "210", "211", "212", "213",
                        "102", "103", "104", "105", "106", "107", "108", "109", "110",
                        "305", "306", "307", "423",
                        "214", "215", "216", "217", "218", "219",
                        "102", "103", "104", "105", "106", "107", "108", "109", "110",
                        "308", "309", "310",
                        "409",
                        "220", "221", "222",
                        "113",
                        "311", "312", "313",
                        "423",
                        "113",
                        "302", "303", "304",
                        "409",
                        "305", "306", "307", "308", "309", "310", "311", "312", "313",
                        "423",
                        "302", "303", "304", "305", "306", "307", "308", "309", "310", "311", "312", "313",
                        "311", "312", "313", "424"};

                    int [] targetLevels = new int[] {
                        2,2,2,1,1,1,
                        2,2,2,2,2,2,2,2,2,2,2,2,2,
                        3,3,3,1,1,1,
                        5,5,5,5,5,5,5,5,5,
                        2,2,2,2,
                        4,4,4,4,4,4,
                        7,7,7,7,7,7,7,7,7,
                        2,2,2,
                        5,
                        1,1,1,
                        5,
                        2,2,2,
                        5,
                        10,
                        5,5,5,
                        7,
                        5,5,5,5,5,5,5,5,5,
                        7,
                        8,8,8,8,8,8,8,8,8,8,8,8,
                        10,10,10,10};
                    // Pairs are tried in order, and the loop stops at the first one for which the
                    // set has no room. generated keeps its initial 0 here, so the room check
                    // compares maxQuests only with the set's existing adventure quests.
                    for (int i = 0; i < cfgThingIds.Length; i++)
                    {
                        if (!GenerateThingToUpgradeIfneeded(cfgThingIds[i], targetLevels[i], c, generated, ref res))
                        {
                            break;
                        }
                    }
                    questsRequired.AddRange(res);
                }
            }
            // The server is called only when something was generated; otherwise the callback gets
            // true directly and status is left unchanged.
            if (questsRequired.Count > 0)
            {
                GenerateAdventureQuests(questsRequired, callback);
            }
            else if (callback != null)
            {
                callback(true);
            }
        }

        /// <summary>
        /// Generates a adventure quest for the building of certain level
        /// </summary>
        /// <param name="cfgThingId">Cfg thing identifier.</param>
        /// <param name="targetLevel">Target level.</param>
        /// <param name="c">The quest set we need</param>
        /// <param name="questGenerated">Quest generated.</param>
        private static bool GenerateThingToUpgradeIfneeded(string cfgThingId, int targetLevel, CfgQuestSet c, int questGenerated, ref List<UsrQuest> res)
        {
            // The set has room when maxQuests exceeds existing quests plus those generated in this
            // pass. With maxQuests 3, one existing quest and one generated, 3 > 2 passes. The true
            // result only means there was room, not that a quest was added.
            var count = CountQuest(c.repoId);
            if (c.maxQuests > count + questGenerated)
            {
                UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
                // The thing's type decides whether the whole chain below is handled as a building
                // or a tech upgrade.
                CfgThing t = RepositoryDao<CfgThing>.Get(cfgThingId);
                // The limit passed is maxQuests minus existing quests; it does not subtract
                // questGenerated.
                ThingToUpgradeLoop(cfgThingId, ref res,  ref acc, targetLevel, c.maxQuests - count, CfgThing.IsBlding(t.thingType));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Generates the usr quest for upgrading the facility to the level of increment
        /// We query the quest template from the cfgQuest datebase table
        /// </summary>
        /// <returns>The usr quest.</returns>
        /// <param name="questType">Quest type.</param>
        /// <param name="cfgThingId">Cfg thing identifier.</param>
        /// <param name="level">Level.</param>
        private static UsrQuest generateUsrQuest(QuestType questType, string cfgThingId, int level)
        {
            // The template is the first CfgQuest with this type and level and an empty cfgThingId.
            // If none matches, FirstOrDefault returns a default pair whose Value is null.
            var template = RepositoryDao<CfgQuest>.GetAll().FirstOrDefault(kvp => kvp.Value.questType  == questType && kvp.Value.level == level && kvp.Value.cfgThingId == string.Empty).Value;
            if (template != null)
            {
                // The quest goes into the first set of the same quest type; First throws if there
                // is no such set.
                var addTo = RepositoryDao<CfgQuestSet>.GetAll().First(kvp => kvp.Value.questType == questType).Value;
                var res = new UsrQuest()
                {
                    cfgQuestId = template.repoId,
                    cfgThingId = cfgThingId,
                    level = level,
                    setId = addTo.repoId
                };
                // Only the four fields sent by GenerateAdventureQuests are filled in.
                return res;
            }
            return null;
        }

        /// <summary>
        /// Returns the highest level of the thing, that is achieved by the current account
        /// </summary>
        /// <returns>The achieved.</returns>
        /// <param name="cfgThingId">Cfg thing identifier.</param>
        /// <param name="acc">Acc.</param>
        private static UsrThing HighestLevelAchieved(string cfgThingId, UsrGameAccount acc)
        {
            // Among the buildings of this thing, the one with the highest level wins; on a tie the
            // first one found is kept.
            UsrThing highest = null;
            foreach (var bKvp in acc.buildingDict)
            {
                UsrBuilding ub = bKvp.Value;
                if (ub.cfgThingId == cfgThingId)
                {
                    if (highest == null || ub.level > highest.level)
                    {
                        highest = ub;
                    }
                }
            }
            if (highest != null)
            {
                // Buildings take precedence; thingDict is consulted only when the account has no
                // building of this thing.
                return highest;
            }
            if (acc.thingDict.ContainsKey(cfgThingId))
            {
                return acc.thingDict[cfgThingId];
            }
            // null means the account owns neither a building nor a thing entry for this id.
            return null;
        }

        /// <summary>
        /// Until the task list length is less than countMax, push requirements of the target facility to the question list">
        /// </summary>
        /// <param name="cfgThingId">Cfg thing identifier.</param>
        /// <param name="res">Res.</param>
        /// <param name="targetLevel">Target level.</param>
        /// <param name="countMax">Count max.</param>
        /// <param name="targetIsBuilding">If set to <c>true</c> target is building.</param>
        private static void ThingToUpgradeLoop(string cfgThingId, ref List<UsrQuest> res, ref UsrGameAccount acc,
                                               int targetLevel, int countMax, bool targetIsBuilding)
        {
            // First make sure the facility is not already at the target level
            if (CfgThingLevel.IsRequirementFullfilled(cfgThingId, targetLevel, acc))
            {
                // Nothing is generated for a thing that already meets the target level, and none
                // of its prerequisites are visited.
                return;
            }
            CfgThing cfgThing = ItemService.GetCfgThingByCfgId(cfgThingId);
            UsrThing usrThing = HighestLevelAchieved(cfgThingId, acc);

            // An unowned thing counts as level 0, so the quest produced below targets level 1.
            int achievedLevel = 0;
            if (usrThing != null)
            {
                achievedLevel = usrThing.level;
            }
            // The requirements checked are those of the Level(achievedLevel) entry.
            CfgThingLevel nextThingLevel = cfgThing.Level(achievedLevel);
            bool nextThingIsProducible = true;
            // Go though all the requirements of the next Level
            foreach (var kvp in nextThingLevel.reqDict)
            {
                // if we are quering a building, the following function will also work for the research tech requirements
                // however, when query a research, the following function will not give us the correct answer 
                bool requirmentFullFilled = targetIsBuilding ? CfgThingLevel.IsBldgRequirementFullfilled(kvp.Key, kvp.Value) : CfgThingLevel.IsTechRequirementFullfilled(kvp.Key, kvp.Value);
                if (!requirmentFullFilled)
                {
                    // Any unmet requirement blocks a quest for this thing in this call. Its
                    // prerequisites are recursed into first, so the quest can appear in a later
                    // run once they are met.
                    nextThingIsProducible = false;
                    // Recursion is skipped when the requirement is this very thing at the target
                    // level, which would otherwise call itself with the same arguments.
                    if (kvp.Key != cfgThingId || kvp.Value != targetLevel)
                    {
                        ThingToUpgradeLoop(kvp.Key, ref res, ref acc, kvp.Value, countMax, targetIsBuilding);
                    }
                    // Once res grows past countMax, the remaining requirements are not explored.
                    if (res.Count > countMax)
                    {
                        return;
                    }
                }
            }
            // generate the upgrade quest here
            if (nextThingIsProducible && countMax > res.Count && CfgThing.IsBlding(cfgThing.thingType) == targetIsBuilding)
            {
                var resultQuestType = targetIsBuilding ? QuestType.Building : QuestType.Tech;
                // First make sure we are not bring up the same thing twice (e.g. we may have the same quest as different requirements)
                foreach (var q in res)
                {
                    if (q.cfgThingId == cfgThingId)
                    {
                        return;
                    }
                }
                // Also make sure that there is not an existing quest assigned
                foreach (var kvp in acc.adventureQuests)
                {
                    if (kvp.Value.cfgThingId == cfgThingId)
                    {
                        return;
                    }
                }

                var targetCfgThingLevel = RepositoryDao<CfgThing>.Get(cfgThingId);
                // The new quest targets one level above what the account has reached.
                var targetThingLevel = targetCfgThingLevel.Level(achievedLevel + 1);
                var targetThingType = targetCfgThingLevel.thingType;

                // first see if any res items that has the same time should be removed (use the last building from the same building group)
                var rest = res.ToArray();
                foreach (var q in rest)
                {
                    if (q.cfgThingId != string.Empty)
                    {
                        CfgThing c = RepositoryDao<CfgThing>.Get(q.cfgThingId);
                        // Earlier quests of the same thingType are compared by the time of their
                        // own level. If the new target takes less time, the earlier quest is
                        // dropped: an existing entry with time 600 is removed in favour of a new
                        // one with time 300.
                        if (c.thingType == targetThingType)
                        {
                            var level = c.Level(q.level);
                            if (targetThingLevel.time < level.time)
                            {
                                res.Remove(q);
                            }
                        }
                    }
                }
                // If no template exists for this type and level, generateUsrQuest returns null and
                // nothing is added.
                var addUp = generateUsrQuest(resultQuestType, cfgThingId, achievedLevel + 1);
                if (addUp != null)
                {
                    res.Add(addUp);
                }

            }
        }


        /// <summary>
        /// Returns all crews that have sufficient crews pieces to be upgraded (first time upgrade is free)
        /// </summary>
        /// <returns></returns>
        public static List<CfgEquipment> AvailableCrewsToUnlock()
        {
            var retVal = new List<CfgEquipment>();
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // Only equipment of type Crew is considered.
            var crews = RepositoryDao<CfgEquipment>.GetAll().Where((e) => e.Value.thingType == ThingType.Crew);

            foreach (var kvp in crews)
            {
                var unlockShard = 0;
                var crew = kvp.Value;
                var repoId = kvp.Value.repoId;
                if (acc.equipmentDict.ContainsKey(repoId))
                {
                    var ue = acc.equipmentDict[repoId];
                    // An owned crew needs the shard count for its next star, but only below 5
                    // stars; at 5 stars unlockShard stays 0 and the crew is excluded.
                    if (ue.star < 5)
                    {
                        unlockShard = crew.UnlockShardCount(ue.star + 1);
                    }
                }
                else
                {
                    // A crew the account does not own needs the shard count for star 1.
                    unlockShard = crew.UnlockShardCount(1);
                }
                // Listed when a positive shard cost is covered by the owned shards. A crew at star
                // 2 whose star-3 cost is 30 qualifies with 30 or more shards. A missing shard
                // entry excludes the crew.
                if (unlockShard > 0
                    && acc.consumableDict.ContainsKey(crew.shardId)
                 && acc.consumableDict[crew.shardId] >= unlockShard
                 && !retVal.Contains(crew))
                {
                    retVal.Add(crew);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns all ships that have sufficient ship pieces to be upgraded (first time upgrade is free)
        /// </summary>
        /// <returns></returns>
        public static List<CfgShip> AvailableShipsToUnlock()
        {
            // Mirrors AvailableCrewsToUnlock for ships, without a thing-type filter.
            var retVal = new List<CfgShip>();
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            var ships = RepositoryDao<CfgShip>.GetAll();

            foreach (var kvp in ships)
            {
                var unlockShard = 0;
                var ship = kvp.Value;
                var repoId = kvp.Value.repoId;
                if (acc.shipDict.ContainsKey(repoId))
                {
                    var ue = acc.shipDict[repoId];
                    if (ue.star < 5)
                    {
                        unlockShard = ship.UnlockShardCount(ue.star + 1);
                    }
                }
                else
                {
                    unlockShard = ship.UnlockShardCount(1);
                }
                // A missing shard entry counts as 0 owned shards, so the ship is excluded unless
                // its cost is not positive, and a non-positive cost is already excluded.
                if (unlockShard > 0
                    && acc.consumableDict.GetValueOrDefault(ship.shardId, 0) >= unlockShard
                 && !retVal.Contains(ship))
                {
                    retVal.Add(ship);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the first stroy trigger that has not been played relative to the current achievements
        /// </summary>
        /// <returns>The story trigger.</returns>
        /// <param name="isBattle">If set to <c>true</c> query the story trigger stack for battle.</param>
        public static CfgStoryTrigger GetStoryTrigger(bool isBattle)
        {
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            IOrderedEnumerable<CfgStoryTrigger> orderedCfgStoryTriggerEnum = null;
            // Until the demo battle is finished only trigger "0" is eligible; afterwards every
            // unfinished trigger except "0" is. int.Parse orders ids numerically and throws on an
            // id that is not a number.
            if (acc.DemoBattleFinished())
            {
                orderedCfgStoryTriggerEnum = RepositoryDao<CfgStoryTrigger>.GetAll().Values
                .Where(e => !acc.storyFinished.Contains(e.repoId) && e.repoId != "0").OrderBy(e => int.Parse(e.repoId));
            }
            else
            {
                orderedCfgStoryTriggerEnum = RepositoryDao<CfgStoryTrigger>.GetAll().Values
                .Where(e => !acc.storyFinished.Contains(e.repoId) && e.repoId == "0").OrderBy(e => int.Parse(e.repoId));
            }

            // The current planet is needed by the System and AfterBattle cases below.
            CfgPlanet p = MapService.GetCfgPlanet(acc.currentPlanetId);
            foreach (var cst in orderedCfgStoryTriggerEnum)
            {

                // A trigger bound to another planet is skipped; an empty planetId applies on any
                // planet.
                if (cst.planetId != string.Empty && cst.planetId != acc.currentPlanetId)
                {
                    continue;
                }
                // The first unfinished trigger, in id order, whose condition holds is returned; a
                // trigger whose condition fails does not stop later ones from being checked.
                switch (cst.trigger)
                {
                    case StoryTrigger.None:
                    case StoryTrigger.DemoBattle:
                        return cst;
                    case StoryTrigger.ShipStar:
                        if (acc.shipDict.ContainsKey(cst.cfgThingId))
                        {
                            var us = acc.shipDict[cst.cfgThingId];
                            // Both the star and the level of the ship must reach the trigger's
                            // values.
                            if (us.star >= cst.star && us.level >= cst.level)
                            {
                                return cst;
                            }
                        }
                        break;
                    case StoryTrigger.CrewStar:
                        if (acc.equipmentDict.ContainsKey(cst.cfgThingId))
                        {
                            var ue = acc.equipmentDict[cst.cfgThingId];
                            // The crew's equipment entry must reach both the star and the level of
                            // the trigger.
                            if (ue.star >= cst.star && ue.level >= cst.level)
                            {
                                return cst;
                            }
                        }
                        break;
                    case StoryTrigger.PrepareBattle:
                        if (isBattle)
                        {
                            // Battle preparation triggers fire only when isBattle is set, either
                            // for the current stage or, with an empty cfgThingId, for any stage.
                            if (cst.cfgThingId == acc.currentStageId
                            || cst.cfgThingId == string.Empty)
                            {
                                return cst;
                            }
                        }
                        break;
                    case StoryTrigger.Planet:
                        if (acc.currentPlanetId == cst.cfgThingId)
                        {
                            return cst;
                        }
                        break;
                    case StoryTrigger.System:
                        // For System triggers, the level field holds the system number compared
                        // with the planet's system.
                        if (p.system == cst.level)
                        {
                            return cst;
                        }
                        break;
                    case StoryTrigger.AfterBattle:
                        if (p.stages.Contains(cst.cfgThingId))
                        {
                            // The stage's index on the planet is looked up because IsStageCleared
                            // takes an index. The scan stops at the first match whether or not
                            // that stage is cleared.
                            for (int i = 0; i < p.stages.Length; i++)
                            {
                                if (p.stages[i] == cst.cfgThingId)
                                {
                                    if (acc.IsStageCleared(i, acc.currentPlanetId))
                                    {
                                        return cst;
                                    }
                                    break;
                                }
                            }

                        }
                        break;
                    case StoryTrigger.Land:
                        {
                            if (isBattle)
                            {
                                // Land triggers fire only during a battle while the active scene
                                // is named "SubMap".
                                if (SceneManager.GetActiveScene().name == "SubMap")
                                {
                                    return cst;
                                }
                            }
                        }
                        break;

                }
            }
            // null means no trigger currently applies.
            return null;
        }

        /// <summary>
        /// Returns the story trigger fitting the current upcoming building event
        /// </summary>
        /// <returns>The story trigger when building.</returns>
        /// <param name="cfgThingId">Cfg thing identifier.</param>
        /// <param name="level">Level.</param>
        public static CfgStoryTrigger GetStoryTriggerWhenBuilding(string cfgThingId, int level)
        {
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // Only NotEnoughRes triggers for this thing and level are considered, in numeric id
            // order.
            var storyList = RepositoryDao<CfgStoryTrigger>.GetAll().Values.Where(e => e.trigger == StoryTrigger.NotEnoughRes
            && e.cfgThingId == cfgThingId && e.level == level).OrderBy(e => int.Parse(e.repoId));
            foreach (var cst in storyList)
            {
                // Only the lowest-id trigger is ever examined. It is suppressed, with null
                // returned, if any building of this thing is already at the given level or higher.
                foreach (var bKvp in acc.buildingDict)
                {
                    UsrBuilding ub = bKvp.Value;
                    if (ub.cfgThingId == cfgThingId && ub.level >= level)
                    {
                        return null;
                    }
                }
                return cst;
            }
            return null;
        }

        /// <summary>
        /// Fetches the daily requests.
        /// </summary>
        /// <param name="questSetId">Quest set identifier.</param>
        /// <param name="callback">Callback.</param>
        public static void GetDailyRequests(string questSetId, Action<bool> callback)
        {
            // Same completion wrapper as the other requests, so status is updated before the
            // callback.
            Action<bool> act = (success) =>
            {
                status = success ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(success);
                }
            };

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // questSetId is sent as given; GetDailyQuestSet is one way to find the daily set.
            parameters.Add("questSetId", questSetId);
            Connector.Instance.RequestNeedToken("quest/get/daily", parameters, act);
        }
    }
}
