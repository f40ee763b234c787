/*
 * Looks up crew configuration and the player's owned crews, and sends crew upgrade and assignment
 * requests. Crew configurations are the CfgEquipment entries whose thingType is Crew, and
 * ownership is judged by the current game account's equipmentDict, keyed by config id. Each
 * request passes a parameter dictionary to Connector.Instance.RequestNeedToken. The reply sets the
 * shared static status to the localized "OK" text or to the connector error, then calls the
 * caller's callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ZeroFormatter;
using Model;
using Model.Item;
using Model.Character;
using System;

namespace Service
{
    public static class CrewService
    {
        static string _status;
        public static string status
        {
            get { return _status; }
            private set { _status = value; }
        }

        public static List<CfgEquipment> GetCfgCrews(CharacterClass kClassType)
        {
            return Model.RepositoryDao<CfgEquipment>.GetAll().Values
                    .Where(e => e.thingType == ThingType.Crew && e.classType == kClassType).ToList();
        }

        /// <summary>
        /// Also includes crews whose class is Any, so crews without a class appear for every class.
        /// </summary>
        public static List<CfgEquipment> GetCfgCrewsWithAny(CharacterClass kClassType)
        {
            return Model.RepositoryDao<CfgEquipment>.GetAll().Values
                    .Where(e => e.thingType == ThingType.Crew && (e.classType == kClassType || e.classType == CharacterClass.Any)).ToList();

        }

        public static List<CfgEquipment> GetAllCfgCrew()
        {
            return Model.RepositoryDao<CfgEquipment>.GetAll().Values
                .Where(e => e.thingType == ThingType.Crew).ToList();
        }

        /// <summary>
        /// Returns null both when no game account is loaded and when the crew is not owned.
        /// </summary>
        public static UsrEquipment GetUsrCrew(string cfgThingId)
        {
            Model.Game.UsrGameAccount usrGA = GameAccountService.GetUsrGameAccount();
            if (usrGA == null)
            {
                return null;
            }
            if (usrGA.equipmentDict.ContainsKey(cfgThingId))
            {
                return usrGA.equipmentDict[cfgThingId];
            }
            else
            {
                return null;
            }
        }

        public static CfgEquipment GetCfgCrew(string cfgThingId)
        {
            Model.Item.CfgEquipment cfe = Model.RepositoryDao<CfgEquipment>.Get(cfgThingId);
            return cfe;
        }
        public static CfgThing GetCfgThing(string cfgThingId)
        {
            CfgThing cft = Model.RepositoryDao<CfgThing>.Get(cfgThingId);
            return cft;
        }
        /// <summary>
        /// Returns 0 for a consumable the player lacks. Unlike GetUsrCrew, it reads the account
        /// without a null check, so an account must be loaded.
        /// </summary>
        public static int GetConsumableStack(string cfgThingId)
        {
            Model.Game.UsrGameAccount usrGA = GameAccountService.GetUsrGameAccount();
            if (usrGA.consumableDict.ContainsKey(cfgThingId))
            {
                return usrGA.consumableDict[cfgThingId];
            }
            else
            {
                return 0;
            }
        }
        public static void LevelUp(string _cfgThingId, int currentLevel, Action<bool> callback)
        {
            // The caller's callback runs before the notice and the analytics call, and it must be
            // non-null. On success the upgraded crew is read back from the account, so its entry
            // must exist by then, and the notice shows the localized crew name and its new level.
            Action<bool> requestCallback = (b) =>
            {
                status = b ? Model.Language.Get("OK") : Connector.Instance.error;
                callback(b);

                if (b)
                {
                    Model.Game.UsrGameAccount usrGA = GameAccountService.GetUsrGameAccount();
                    UsrEquipment usrEquip = usrGA.equipmentDict[_cfgThingId];

                    usrGA.DisplayShortNotice(string.Empty);
                    usrGA.DisplayShortNotice(string.Format(
                        Model.Language.Get("{0} upgraded to Lv{1}."),
                        Model.Language.Get(usrEquip.character.name),
                        usrEquip.level));

                    //Track
                    AnalyticsService.LogEventCrewLevelUp(usrEquip);
                }
            };

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("cfgThingId", _cfgThingId);

            Connector.Instance.RequestNeedToken(
                "crew/levelup",
                parameters,
                requestCallback,
                false,
                true);
        }
        public static void StarUp(string _cfgThingId, int currentStar, Action<bool> callback)
        {
            // Follows the same flow as LevelUp, except that the notice reports the new star count
            // and a star-up analytics event is logged.
            Action<bool> requestCallback = (b) =>
            {
                status = b ? Model.Language.Get("OK") : Connector.Instance.error;
                callback(b);

                if (b)
                {
                    Model.Game.UsrGameAccount usrGA = GameAccountService.GetUsrGameAccount();
                    UsrEquipment usrEquip = usrGA.equipmentDict[_cfgThingId];

                    usrGA.DisplayShortNotice(string.Empty);
                    usrGA.DisplayShortNotice(string.Format(
                        Model.Language.Get("{0} upgraded to {1} stars."),
                        Model.Language.Get(usrEquip.character.name),
                        usrEquip.star));

                    //Track
                    AnalyticsService.LogEventCrewStarUp(usrEquip);
                }
            };

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("cfgThingId", _cfgThingId);

            Connector.Instance.RequestNeedToken(
                "crew/starup",
                parameters,
                requestCallback,
                false,
                true);
        }
        public static void AssignToHQ(string cfgCrewId, EquipmentSlot slot, string hqPositionId, Action<bool> callback)
        {
            Action<bool> requestCallback = (b) =>
            {
                status = b ? Model.Language.Get("OK") : Connector.Instance.error;
                callback(b);
            };

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("cfgCrewId", cfgCrewId);
            // The slot is sent by its enum name; for example, EquipmentSlot.Crew3 is sent as
            // "Crew3".
            parameters.Add("slot", slot.ToString());
            parameters.Add("positionId", hqPositionId);

            Connector.Instance.RequestNeedToken(
                "crew/assign_to_hq",
                parameters,
                requestCallback,
                false,
                true);
        }

        /// <summary>
        /// Lists owned crews first and unowned crews after them, with each group ordered by repoId
        /// as strings, so "10" sorts before "2".
        /// </summary>
        public static List<CfgEquipment> GetCfgEquipmentList()
        {
            Model.Game.UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();

            List<CfgEquipment> y = Model.RepositoryDao<CfgEquipment>.GetAll().Values
                .Where(e => e.thingType == ThingType.Crew && acc.equipmentDict.ContainsKey(e.repoId))
                .OrderBy(e => e.repoId)
                .ToList();
            List<CfgEquipment> n = Model.RepositoryDao<CfgEquipment>.GetAll().Values
                .Where(e => e.thingType == ThingType.Crew && !acc.equipmentDict.ContainsKey(e.repoId))
                .OrderBy(e => e.repoId)
                .ToList();

            List<CfgEquipment> result = new List<CfgEquipment>(y);
            result.AddRange(n);
            return result;
        }

        /// <summary>
        /// Computes 7 * 4^(star - 1) + (1 + level) * 25 + shardCount, scales it by countMult and
        /// rounds to int. Example: star 2, level 3, shardCount 5 and countMult 1 give 28 + 100 + 5
        /// = 133, while star 1, level 0 and no shards give 7 + 25 = 32. Mathf.RoundToInt rounds an
        /// exact .5 to the nearest even number.
        /// </summary>
        public static int LandTroopToBattle(string cfgCrewId, int star, int level, int shardCount, double countMult)
        {
            CfgEquipment crew = RepositoryDao<CfgEquipment>.Get(cfgCrewId);
            CfgThingLevel ftl = RepositoryDao<CfgThingLevel>.Get(crew.thingLevelIds[0]);

            double count = 7 * Mathf.Pow(4, star - 1) + (1 + level) * 25 + shardCount;
            count *= countMult;
            int retVal = Mathf.RoundToInt((float)count);
            return retVal;
        }
    }
}
