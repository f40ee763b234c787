/*
 * Formats player attribute values as display text and sends farm requests to the server through
 * Connector.Instance: create, build, demolish, update production, finish or cancel progress, and
 * fire handling. Every request method wraps the caller's callback in a delegate that first writes
 * the shared status property from the outcome. On success, the build, demolish, finish and cancel
 * delegates then look up the affected building or thing in the current game account. They use it
 * to play a sound, show a short notice, schedule or cancel a local notification and log analytics,
 * and only then call the callback. The public formatting overloads resolve a number from a level
 * config or the account and pass it down to the private two-argument formatter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Farm;
using Model.Game;
using Model.Item;
using UnityEngine;
using ViewModel;

namespace Service {

    public static class FarmService {
        /// <summary>
        /// Outcome text of the most recent request: the localized "OK" on success, otherwise
        /// Connector.Instance.error. Every request delegate overwrites it before calling its
        /// callback, so a callback can read it. If several requests overlap, it holds whichever
        /// answered last.
        /// </summary>
        public static string status {
            get;
            private set;
        }

        /// <summary>
        /// Builds a two-digit localization key from the enum's numeric value, so an attribute with
        /// value 7 looks up "AttributeName07".
        /// </summary>
        public static string GetAttributeName(VarType attribute) {
            string attributeName = string.Format("AttributeName{0:00}", (int)attribute);
            return Language.Get(attributeName);
        }

        /// <summary>
        /// Only valFrom decides the number format, so both ends are formatted alike: whole numbers
        /// with N0, anything else as a one-decimal percent. Each end gets its own color tag, one
        /// for values above zero and the other for zero or below, closed by "[-]". For example, (5,
        /// -2) gives the positive tag around "5" and the other tag around "-2". For (0.25, 0.5),
        /// both ends become percents such as "25.0%".
        /// </summary>
        public static string FormatAttributeRange(double valFrom, double valTo) {
            string colorFrom = valFrom > 0 ? "[00ff00]" : "[ff6363]";
            string colorTo = valTo > 0 ? "[00ff00]" : "[ff6363]";
            if (valFrom % 1 == 0) {
                return string.Format("{0}{1:N0}{2} ... {3}{4:N0}{2}", colorFrom, valFrom, "[-]", colorTo, valTo);
            } else {
                return string.Format("{0}{1:P1}{2} ... {3}{4:P1}{2}", colorFrom, valFrom, "[-]", colorTo, valTo);
            }
        }

        /// <summary>
        /// Whole values print with N0 and are not treated as decimal. Other values print as
        /// percents: P0 when value*100 is whole after rounding to five places, otherwise P1. The
        /// rounding absorbs floating error, so 0.07, whose product is 7.000000000000001, still
        /// counts as whole and prints as "7%". Traced examples: 3 gives "3", 0.25 gives "+25%",
        /// 0.125 gives "+12.5%", and -0.1 gives "-10%".
        /// </summary>
        private static string FormatAttribute(bool isUpgradeInfo, double value) {
            bool isDecimal = true;
            string res = string.Empty;

            if (value % 1 == 0) {
                res += string.Format("{0:N0}", value);
                isDecimal = false;
            } else {
                if (Math.Round(value * 100, 5) % 1 == 0) {
                    res += string.Format("{0:P0}", value);
                } else {
                    res += string.Format("{0:P1}", value);
                }
            }

            //negatif bug fix
            res = res.Replace(" ", string.Empty);

            // A plus sign is added for non-negative percents, and for whole numbers only when
            // isUpgradeInfo is true. So 3 gives "3" normally and "+3" as upgrade info. Negative
            // values already carry their minus sign.
            if (isDecimal || isUpgradeInfo) {
                if (value >= 0) { // Add + sign
                    res = "+" + res;
                }
            }
            return res;
        }

        /// <summary>
        /// Formats a value with no color tag and without the upgrade-info plus sign on whole
        /// numbers.
        /// </summary>
        public static string FormatAttributeUnColored(double value) {
            return FormatAttribute(false, value);
        }

        public static string FormatAttributeColored(VarType attribute, double value) {
            return FormatAttribute(false, true, attribute, value);
        }

        /// <summary>
        /// The attribute's enum name must also be a member name of IsBuffNegative; otherwise
        /// Enum.Parse throws ArgumentException. When coloring, the second tag is used only if that
        /// parsed member is the zero value and the value is negative. Every other case gets the
        /// first tag, so negative values of other attributes still show in the positive color.
        /// </summary>
        private static string FormatAttribute(bool isUpgradeInfo, bool isColored, VarType attribute, double value) {
            string valueText = FormatAttribute(isUpgradeInfo, value);
            IsBuffNegative isInt = (IsBuffNegative)Enum.Parse(typeof(IsBuffNegative), attribute.ToString());
            if (isColored) {
                string color = string.Empty;
                if (isInt == 0 && value < 0) {
                    color += "[ff6363]";
                } else {
                    color += "[00ff00]";
                }
                valueText = color + valueText + "[-]";
            }
            return valueText;
        }

        /// <summary>
        /// An attribute missing from the level's vals is formatted as 0.
        /// </summary>
        public static string FormatAttribute(bool isUpgradeInfo, bool isColored, VarType attribute, CfgThingLevel cfgThingLevel) {
            return FormatAttribute(isUpgradeInfo, isColored, attribute, cfgThingLevel.vals.GetValueOrDefault(attribute, 0));
        }

        /// <summary>
        /// Produces the account's current value uncolored, followed directly by the colored upgrade
        /// delta with a forced plus sign. The delta is the next level's value minus the current
        /// level's value. A null current level means the whole next-level value is the delta. For
        /// example, an account value of 100 with level values 20 and 30 gives "100" followed by
        /// "+10" in color.
        /// </summary>
        public static string FormatAttributeUpgrade(VarType attribute, CfgThingLevel cfgCurrentLevel, CfgThingLevel cfgNextLevel) {

            UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount();
            double val_current = usrGameAccount.vals.GetValueOrDefault(attribute, 0);
            double val_upgrage = cfgNextLevel.vals.GetValueOrDefault(attribute, 0);
            if (cfgCurrentLevel != null) {
                val_upgrage -= cfgCurrentLevel.vals.GetValueOrDefault(attribute, 0);
            }

            string text = FormatAttribute(false, false, attribute, val_current);
            text += FormatAttribute(true, true, attribute, val_upgrage);
            return text;
        }

        /// <summary>
        /// Returns the first help config, in the repository's enumeration order, whose thingType
        /// matches.
        /// </summary>
        public static CfgThingHelp GetBuildingHelp(ThingType bldgType) {
            return RepositoryDao<CfgThingHelp>.GetAll().FirstOrDefault(e => e.Value.thingType == bldgType).Value;
        }

        /// <summary>
        /// Uses the same two-digit numbering as GetAttributeName, for example 7 gives
        /// "v8_attr_icon_07".
        /// </summary>
        public static string GetAttributeIcon(VarType attribute) {
            return string.Format("v8_attr_icon_{0:00}", (int)attribute);
        }

        public static string GetBuildingCommandIcon(ThingType buildingType) {
            // Several types share an icon name. Every type not listed, and the explicitly listed
            // lab, vault, training, garage and BsLab types, get an empty string.
            switch (buildingType) {
                case ThingType.DarkMatterMultiplier: return "v8_farm_icon_r2";
                case ThingType.Cargo:
                case ThingType.TradingFloor:
                    return "v8_farm_icon_r1";

                case ThingType.CvYard:
                case ThingType.DsYard:
                case ThingType.FgYard:
                case ThingType.BsYard:
                case ThingType.CvLandYard:
                case ThingType.DsLandYard:
                case ThingType.FgLandYard:
                    return "v8_farm_icon_r1";

                case ThingType.HeadQuarter:
                case ThingType.OreMultiplier: return "v8_farm_icon_r3";
                case ThingType.PowerMultiplier: return "v8_farm_icon_r4";

                case ThingType.ResearchLab:
                case ThingType.Vault:
                case ThingType.TrainingCenter:
                case ThingType.Garage:
                case ThingType.BsLab:
                    return string.Empty;

                default: return string.Empty;
            }
        }

        /// <summary>
        /// Chooses the verb for an Upgrading thing by its runtime type. A level-0 building is
        /// "Constructing", any other building or a ship is "Upgrading", and any other UsrThing is
        /// "Researching". A Demolishing status gives "Demolishing", and every other status gives an
        /// empty string.
        /// </summary>
        public static string GetProgressVerb(UsrThing usrThing) {
            if (usrThing.status == BuildingStatus.Upgrading) {
                UsrBuilding usrBuilding = usrThing as UsrBuilding;
                UsrShip usrShip = usrThing as UsrShip;

                if (usrBuilding != null) {
                    if (usrThing.level == 0) {
                        return "Constructing";
                    }
                    return "Upgrading";
                }
                if (usrShip != null) {
                    return "Upgrading";
                }
                return "Researching";
            }
            if (usrThing.status == BuildingStatus.Demolishing) {
                return "Demolishing";
            }
            return string.Empty;

        }

        /// <summary>
        /// Picks the first config whose thingType matches, in the repository's enumeration order.
        /// The string overload below instead fetches by id.
        /// </summary>
        public static CfgThing GetCfgThing(ThingType thingType) {
            return RepositoryDao<CfgThing>.GetAll().FirstOrDefault(e => e.Value.thingType == thingType).Value;
        }

        public static CfgThing GetCfgThing(string cfgThingId) {
            return RepositoryDao<CfgThing>.Get(cfgThingId);
        }

        /// <summary>
        /// The callback is invoked without a null check, so callers must pass one. The same holds
        /// for Build, Demolish, UpdateProduction, FinishProgress and CancelProgress.
        /// </summary>
        public static void Create(Action<bool> callback) {
            Action<bool> action = delegate (bool success) {
                status = (success) ? Language.Get("OK") : Connector.Instance.error;
                callback(success);
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("x", "1");
            Connector.Instance.RequestNeedToken("farm/create", parameters, action, false);
        }

        /// <summary>
        /// Buildings are looked up by positionId and research things by cfgThingId;
        /// CfgThing.IsBlding(thingType) decides which. The dictionary indexers throw
        /// KeyNotFoundException if the entry is absent, so the account must already hold it when
        /// the success delegate runs. Booleans are sent as "1" or "0".
        /// </summary>
        public static void Build(string positionId, ThingType thingType, string cfgThingId, bool instant, Action<bool> callback) {
            Action<bool> action = delegate (bool success) {
                status = (success) ? Language.Get("OK") : Connector.Instance.error;
                if (success) {
                    UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount();
                    // An instant build finishes at once, so its start and complete events are both
                    // logged here, with an empty consumable id and stack 0. A timed build only
                    // logs its start and schedules a completion notification.
                    if (instant) {
                        //Sound
                        if (CfgThing.IsBlding(thingType)) {
                            AppVM.PlaySfx("sfx build finish");
                            //Not
                            UsrBuilding usrBuilding = usrGameAccount.buildingDict[positionId];
                            usrGameAccount.DisplayShortNotice(string.Format(Language.Get("{0} upgraded to Lv{1}."),
                                Language.Get(usrBuilding.cfgThing.name),
                                usrBuilding.level));

                            //Analytic
                            AnalyticsService.LogEventBuildStart(usrBuilding, instant);
                            AnalyticsService.LogEventBuildComplete(usrBuilding, string.Empty, 0, instant);
                        } else {
                            AppVM.PlaySfx("sfx research finish");
                            //Not
                            UsrThing usrThing = usrGameAccount.thingDict[cfgThingId];
                            usrGameAccount.DisplayShortNotice(string.Format(Language.Get("{0} upgraded to Lv{1}."),
                                Language.Get(usrThing.cfgThing.name),
                                usrThing.level));

                            //Analytic
                            AnalyticsService.LogEventResearchStart(usrThing, instant);
                            AnalyticsService.LogEventResearchComplete(usrThing, string.Empty, 0, instant);
                        }
                    } else {
                        //Sound
                        if (CfgThing.IsBlding(thingType)) {
                            AppVM.PlaySfx("sfx build starter");

                            //Not
                            NotificationService.ScheduleBuildingNotification(positionId);

                            UsrBuilding usrBuilding = usrGameAccount.buildingDict[positionId];
                            AnalyticsService.LogEventBuildStart(usrBuilding, instant);
                        } else {
                            AppVM.PlaySfx("sfx research starter");

                            //Not
                            NotificationService.ScheduleResearchNotification(cfgThingId);

                            UsrThing usrThing = usrGameAccount.thingDict[cfgThingId];
                            AnalyticsService.LogEventResearchStart(usrThing, instant);
                        }
                    }
                }
                callback(success);
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("positionId", positionId);
            parameters.Add("thingType", thingType.ToString());
            parameters.Add("cfgThingId", cfgThingId);
            parameters.Add("instant", instant ? "1" : "0");
            Connector.Instance.RequestNeedToken("farm/build", parameters, action, false);
        }

        /// <summary>
        /// On success the start event is always logged. A gem demolish also logs completion
        /// immediately with stack 0. Otherwise a demolish notification is scheduled for the
        /// position, and completion is reported later through FinishProgress.
        /// </summary>
        public static void Demolish(ThingType thingType, string positionId, string cfgThingId, bool byGem, string cfgConsumableId, Action<bool> callback) {
            Action<bool> action = delegate (bool success) {
                status = (success) ? Language.Get("OK") : Connector.Instance.error;
                if (success) {
                    UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount();
                    UsrBuilding usrBuilding = usrGameAccount.buildingDict[positionId];
                    AnalyticsService.LogEventDemolishStart(usrBuilding, byGem);
                    if (byGem) {
                        AnalyticsService.LogEventDemolishComplete(usrBuilding, cfgConsumableId, 0, byGem);
                    } else {
                        //setanotification
                        NotificationService.ScheduleDemolishNotification(positionId);
                    }

                }
                callback(success);
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("thingType", thingType.ToString());
            parameters.Add("positionId", positionId);
            parameters.Add("cfgThingId", cfgThingId);
            parameters.Add("byGem", byGem ? "1" : "0");
            parameters.Add("cfgConsumableId", cfgConsumableId);
            Connector.Instance.RequestNeedToken("farm/demolish", parameters, action, false);
        }

        /// <summary>
        /// positionIds is sent unchanged as one parameter. blocking is passed through to the
        /// connector.
        /// </summary>
        public static void UpdateProduction(string positionIds, Action<bool> callback, bool blocking = false) {
            Action<bool> action = delegate (bool success) {
                status = (success) ? Language.Get("OK") : Connector.Instance.error;
                callback(success);
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("positionIds", positionIds);
            Connector.Instance.RequestNeedToken("farm/update", parameters, action, false, blocking);
        }

        /// <summary>
        /// Reports finishing or speeding up progress with a consumable stack or gems, then branches
        /// on the status the building or thing has after the response. Ready and Demolished are
        /// treated as finished: a sound plays, a notice appears, the category's notification is
        /// cancelled and a completion event is logged. A still-running Upgrading or Demolishing
        /// building instead reschedules its notification and logs a progress event. A building in
        /// any other status triggers nothing beyond the callback.
        /// </summary>
        public static void FinishProgress(ThingType thingType, string positionId, string cfgThingId, string cfgConsumableId, int stack, bool byGem, Action<bool> callback, bool blocking = false) {
            Action<bool> action = delegate (bool success) {
                status = (success) ? Language.Get("OK") : Connector.Instance.error;
                if (success) {
                    UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount();
                    // The notice is cleared first; only the finished branches below set new text.
                    usrGameAccount.DisplayShortNotice(string.Empty);

                    if (CfgThing.IsBlding(thingType)) {
                        UsrBuilding usrBuilding = usrGameAccount.buildingDict[positionId];
                        if (usrBuilding.status == BuildingStatus.Ready) {
                            //Sound
                            AppVM.PlaySfx("sfx build finish");

                            //Not
                            usrGameAccount.DisplayShortNotice(string.Format(Language.Get("{0} upgraded to Lv{1}."),
                                 Language.Get(usrBuilding.cfgThing.name),
                                usrBuilding.level));

                            // Cancellation is by notification type alone, not by position.
                            NotificationService.CancelNotification(NotificationService.NotifyType.Building);

                            //Analytic
                            AnalyticsService.LogEventBuildComplete(usrBuilding, cfgConsumableId, stack, byGem);
                        } else if (usrBuilding.status == BuildingStatus.Demolished) {
                            //Sound
                            AppVM.PlaySfx("sfx build finish");

                            //Not
                            usrGameAccount.DisplayShortNotice(string.Format(Language.Get("Lv{0} {1} demolished."),
                                usrBuilding.level, Language.Get(usrBuilding.cfgThing.name)));

                            NotificationService.CancelNotification(NotificationService.NotifyType.Building);

                            //Analytic
                            AnalyticsService.LogEventDemolishComplete(usrBuilding, cfgConsumableId, stack, byGem);
                        } else if (usrBuilding.status == BuildingStatus.Upgrading) {
                            //Not
                            NotificationService.ScheduleBuildingNotification(positionId);

                            //Analytic
                            AnalyticsService.LogEventBuildProgress(usrBuilding, cfgConsumableId, stack, byGem);
                        } else if (usrBuilding.status == BuildingStatus.Demolishing) {
                            //Not
                            NotificationService.ScheduleDemolishNotification(positionId);

                            //Analytic
                            AnalyticsService.LogEventDemolishProgress(usrBuilding, cfgConsumableId, stack, byGem);
                        }
                    } else {
                        // For research things, any status other than Ready or Demolished is
                        // treated as still in progress, so it reschedules and logs progress.
                        UsrThing usrThing = usrGameAccount.thingDict[cfgThingId];
                        if (usrThing.status == BuildingStatus.Ready) {
                            //Sound
                            AppVM.PlaySfx("sfx research finish");

                            //Not
                            usrGameAccount.DisplayShortNotice(string.Format(Language.Get("{0} upgraded to Lv{1}."),
                                Language.Get(usrThing.cfgThing.name),
                                usrThing.level));

                            NotificationService.CancelNotification(NotificationService.NotifyType.Research);

                            //Analytic
                            AnalyticsService.LogEventResearchComplete(usrThing, cfgConsumableId, stack, byGem);
                        } else if (usrThing.status == BuildingStatus.Demolished) {
                            //Sound
                            AppVM.PlaySfx("sfx research finish");

                            //Not
                            usrGameAccount.DisplayShortNotice(string.Format(Language.Get("Lv{0} {1} demolished."),
                                usrThing.level, Language.Get(usrThing.cfgThing.name)));

                            NotificationService.CancelNotification(NotificationService.NotifyType.Research);

                            //Analytic
                            AnalyticsService.LogEventResearchDemolish(usrThing, cfgConsumableId, stack, byGem);
                        } else {
                            //Not
                            NotificationService.ScheduleResearchNotification(cfgThingId);

                            //Analytic
                            AnalyticsService.LogEventResearchProgress(usrThing, cfgConsumableId, stack, byGem);
                        }
                    }
                }
                callback(success);
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("thingType", thingType.ToString());
            parameters.Add("positionId", positionId);
            parameters.Add("cfgThingId", cfgThingId);
            parameters.Add("cfgConsumableId", cfgConsumableId);
            parameters.Add("stack", stack.ToString());
            parameters.Add("byGem", byGem ? "1" : "0");
            Connector.Instance.RequestNeedToken("farm/finish_progress", parameters, action, false, blocking);
        }

        /// <summary>
        /// On success the notification category matching the thing kind is cancelled and a cancel
        /// event is logged. The entry must still exist in buildingDict or thingDict, or the indexer
        /// throws.
        /// </summary>
        public static void CancelProgress(string positionId, ThingType thingType, string cfgThingId, Action<bool> callback, bool blocking = false) {
            Action<bool> action = delegate (bool success) {
                status = (success) ? Language.Get("OK") : Connector.Instance.error;
                if (success) {
                    UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount();
                    if (CfgThing.IsBlding(thingType)) {
                        NotificationService.CancelNotification(NotificationService.NotifyType.Building);

                        UsrBuilding usrBuilding = usrGameAccount.buildingDict[positionId];
                        AnalyticsService.LogEventBuildCancel(usrBuilding);
                    } else {
                        NotificationService.CancelNotification(NotificationService.NotifyType.Research);

                        UsrThing usrThing = usrGameAccount.thingDict[cfgThingId];
                        AnalyticsService.LogEventResearchCancel(usrThing);
                    }
                }
                callback(success);
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("positionId", positionId);
            parameters.Add("thingType", thingType.ToString());
            parameters.Add("cfgThingId", cfgThingId);
            Connector.Instance.RequestNeedToken("farm/cancel_progress", parameters, action, false, blocking);
        }

        /// <summary>
        /// Returns the HeadQuarter level configs in ascending level order, or an empty array if
        /// there are none.
        /// </summary>
        public static CfgThingLevel[] GetHqLevels() {
            return RepositoryDao<CfgThingLevel>.GetAll()
                .Where(e => e.Value.thingType == ThingType.HeadQuarter)
                .OrderBy(e => e.Value.level)
                .Select(e => e.Value)
                .ToArray<CfgThingLevel>();
        }

        /// <summary>
        /// Returns the first building of the given type in dictionary enumeration order, or null if
        /// there is none. If several buildings share a type, which one comes back is not fixed by
        /// this code.
        /// </summary>
        public static UsrBuilding GetUsrBuilding(ThingType thingType) {
            UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount();
            foreach (var usrBuilding in usrGameAccount.buildingDict) {
                if (usrBuilding.Value.thingType == thingType) {
                    return usrBuilding.Value;
                }
            }
            return null;
        }

        public static CfgStory GetStory(string cfgStoryId) {
            return RepositoryDao<CfgStory>.Get(cfgStoryId);
        }

        /// <summary>
        /// Unlike the methods above, the three fire requests accept a null callback and then only
        /// update status.
        /// </summary>
        public static void FightFire(Action<bool> callback) {

            Action<bool> action = delegate (bool success) {
                status = success ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null) {
                    callback(success);
                }
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // The endpoint takes no real input, so one fixed parameter is sent.
            parameters.Add("dummy", "x");
            Connector.Instance.RequestNeedToken("farm/fight_fire", parameters, action, false);


        }

        /// <summary>
        /// The stack count is sent as its decimal string, and byGem as "1" or "0".
        /// </summary>
        public static void SpeedUpFireFight(string cfgConsumableId, int stack, bool byGem, Action<bool> callback) {
            Action<bool> action = delegate (bool success) {
                status = success ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null) {
                    callback(success);
                }
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("cfgConsumableId", cfgConsumableId);
            parameters.Add("stack", stack.ToString());
            parameters.Add("byGem", byGem ? "1" : "0");
            Connector.Instance.RequestNeedToken("farm/speedup_fight_fire", parameters, action, false);
        }

        public static void StopFire(Action<bool> callback) {
            Action<bool> action = delegate (bool success) {
                status = success ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null) {
                    callback(success);
                }
            };
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("dummy", "x");
            Connector.Instance.RequestNeedToken("farm/stop_fire", parameters, action, false);

        }


    }
}
