/*
 * Wraps item-related configuration lookups and server requests for the signed-in game account.
 * Lookup methods read RepositoryDao caches of configuration and user records and return the first
 * match, null, or a formatted sprite or texture path. Request methods build a string dictionary of
 * parameters and send it through Connector.Instance.RequestNeedToken. Each request's completion
 * delegate updates the shared status text, may log analytics or schedule a notification, and hands
 * the success flag to the caller. Every request writes the same static status, so its text
 * reflects whichever response completed last.
 */
namespace Service
{
    using Model;
    using Model.Battle;
    using Model.Character;
    using Model.Game;
    using Model.Item;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// All members are static; the instance property only creates an object of this class, and none
    /// of the methods here use it.
    /// </summary>
    public class ItemService : BaseService
    {
        private static ItemService _instance;
        /// <summary>
        /// Shared by every request method in this class and written only through the private status
        /// setter.
        /// </summary>
        private static string _status;

        /// <summary>
        /// Raised when the DrawLotList response completes, whether it succeeded or failed, after
        /// the caller's callback has run.
        /// </summary>
        public static event Action onDrawLotListUpdated;

        public ItemService()
        {
        }

        public static CfgThing GetCfgThingByCfgId(string _id)
        {
            return RepositoryDao<CfgThing>.Get(_id);
        }

        public static CfgEquipment GetCfgEquipmentByCfgId(string _id)
        {
            return RepositoryDao<CfgEquipment>.Get(_id);
        }

        /// <summary>
        /// すべてのUsr消耗品
        /// </summary>
        /// <returns></returns>	
        public static Dictionary<string, int> GetAllUsrConsumable()
        {
            // Collects only consumables whose config type passes the filter below; ids with no
            // CfgThing entry are skipped.
            Dictionary<string, int> dictionary = new Dictionary<string, int>();
            UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount();
            foreach (KeyValuePair<string, int> pair in usrGameAccount.consumableDict)
            {
                CfgThing cfgThing = RepositoryDao<CfgThing>.Get(pair.Key);
                if (cfgThing != null)
                {
                    // Keeps thing types from 16 through 110 inclusive, plus MapSpeedUp outside
                    // that range: type 16 or 110 is kept, while 111 is dropped unless it equals
                    // MapSpeedUp. The stored count is the account's stack as held in
                    // consumableDict.
                    if ((((int) cfgThing.thingType) >= 0x10) && (((int) cfgThing.thingType) <= 110))
                    {
                        dictionary[pair.Key] = pair.Value;
                    }
                    else if (cfgThing.thingType == Model.ThingType.MapSpeedUp)
                    {
                        dictionary[pair.Key] = pair.Value;
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Cfgの消耗品
        /// </summary>
        /// <param name="_consumeType"></param>
        /// <returns></returns>	
        public static List<CfgThing> GetAllCfgConsumableByType(ThingType _consumeType)
        {
            // Filters every CfgThing by exact type, then sorts by dataId as strings, so ids
            // compare character by character and "10" comes before "9". Returns an empty list when
            // no config matches.
            return Enumerable.ToList<CfgThing>(Enumerable.OrderBy<CfgThing, string>(Enumerable.Where<CfgThing>(RepositoryDao<CfgThing>.GetAll().Values, delegate (CfgThing e) {
                return e.thingType == _consumeType;
            }), delegate (CfgThing e) {
                return e.dataId;
            }));
        }

        /// <summary>
        /// Cfgアイテム
        /// </summary>
        /// <returns></returns>	
        public static CfgThing GetCfgFinishDemolition()
        {
            // Returns the first FinishDemolition config in the repository's enumeration order, or
            // null when none exists.
            return Enumerable.FirstOrDefault<CfgThing>(RepositoryDao<CfgThing>.GetAll().Values, delegate (CfgThing e) {
                return e.thingType == ThingType.FinishDemolition;
            });
        }

        /// <summary>
        /// 製造所のレシピを取得する
        /// </summary>
        /// <param name="_cfgThingId"></param>
        /// <returns></returns>
        public static CfgRecipe GetCfgRecipeById(string _cfgThingId)
        {
            // Matches on the recipe's cfgThingId field, not on the recipe's own dictionary key, so
            // the argument is a CfgThing id.
            var dict = Enumerable.Where<KeyValuePair<string, CfgRecipe>>(RepositoryDao<CfgRecipe>.GetAll(), (KeyValuePair<string, CfgRecipe> e) =>
            {
                return e.Value.cfgThingId == _cfgThingId;
            });
            // Count() walks the whole filter and First() walks it again; null is returned when no
            // recipe refers to this thing.
            if(dict.Count() > 0)
            {
                return dict.First().Value;
            }
            return null;
        }

        /// <summary>
        /// Cfg設定値のアイコン
        /// </summary>
        /// <param name="_cfgMonster"></param>
        /// <returns></returns>
        public static string GetItemIcon(CfgMonster _cfgMonster)
        {
            // Joins the pet icon folder with the icon name; a null icon yields just the folder
            // path.
            string icon = _cfgMonster.icon;
            string path = "03_Textures/UI/icon pet/";
            return (path + icon);
        }

        /// <summary>
        /// Cfg設定値のアイコン
        /// </summary>
        /// <param name="_cfgSkill"></param>
        /// <returns></returns>
        public static string GetItemIcon(CfgSkill _cfgSkill)
        {
            // Same joining rule as the monster overload, using the skill icon folder and
            // skillIcon.
            string icon = _cfgSkill.skillIcon;
            string path = "03_Textures/UI/icon skill/";
            return (path + icon);
        }

        /// <summary>
        /// 指定番の装着枠の開放レベル
        /// </summary>
        /// <param name="_itemType"></param>
        /// <param name="_slot"></param>
        /// <returns></returns>	
        public static int GetEquipmentSlotRequiredLevel(ItemType _itemType, int _slot)
        {
            // Scans levels for the first, in enumeration order, whose slot count for this item
            // type equals _slot, and returns its level. If the level-5 entry is the one with a
            // count of 2, slot 2 returns 5. First throws InvalidOperationException when no level
            // has that count.
            CfgLevel cfgLevel = Enumerable.First<KeyValuePair<string, CfgLevel>>(Enumerable.Where<KeyValuePair<string, CfgLevel>>(RepositoryDao<CfgLevel>.GetAll(), (KeyValuePair<string, CfgLevel> e) => {
                return e.Value.equipSlotCount[(_itemType)] == _slot;
            })).Value;
            return cfgLevel.level;
        }

        /// <summary>
        /// メインをサブを整えたもので、icon取得
        /// </summary>
        /// <param name="_mainSub"></param>
        /// <returns></returns>
        public static string GetSpriteOfMainSub(string _mainSub)
        {
            // Null or empty input returns an empty string instead of a sprite name.
            if ((_mainSub == string.Empty) || string.IsNullOrEmpty(_mainSub))
            {
                return string.Empty;
            }
            // Lowercases the value into the template, so "Main" becomes "v4_all_main_eq".
            string format = "v4_all_{0}_eq";
            return string.Format(format, _mainSub.ToLower());
        }

        /// <summary>
        /// 星数に応じたアイコン取得
        /// </summary>
        /// <param name="_star"></param>
        /// <returns></returns>
        public static string GetSpriteOfStar(Model.Star _star)
        {
            // Uses the enum's numeric value, so a Star whose value is 3 gives "v8_battle_star3";
            // GetStarSprite builds the same name from a plain int.
            string format = "v8_battle_star{0}";
            System.Int32 a = (int)_star;
            return string.Format(format, a);
        }

        /// <summary>
        /// アイテムタイプに応じた名称取得
        /// </summary>
        /// <param name="consumeType"></param>
        /// <returns></returns>	
        public static string GetNameByThingType(Model.ThingType consumeType)
        {
            // Maps each listed type to a localized label through Language.Get; any other type
            // falls through to an empty string.
            switch (consumeType)
            {
                case Model.ThingType.SpeedUp:
                    {
                        return Language.Get("Speed Up");
                    }
                case Model.ThingType.TechSpeedUp:
                    {
                        return Language.Get("AttributeName111");
                    }
                case Model.ThingType.MapSpeedUp:
                    {
                        return Language.Get("Mission Speed Up");
                    }
                case Model.ThingType.Money:
                    {
                        return Language.Get("Money");
                    }
                case Model.ThingType.Gem:
                    {
                        return Language.Get("Gem");
                    }
                case Model.ThingType.Resource1:
                    {
                        return Language.Get("Energy");
                    }
                case Model.ThingType.Resource2:
                    {
                        return Language.Get("Metal");
                    }
                case Model.ThingType.Resource3:
                    {
                        return Language.Get("Dark Matter");
                    }
                case Model.ThingType.FinishDemolition:
                    {
                        return Language.Get("Finish Demolition");
                    }
                case Model.ThingType.InstantArrive:
                    {
                        return Language.Get("Instant Arrive");
                    }
            }
            return string.Empty;
        }

        /// <summary>
        /// 報酬付与
        /// </summary>
        /// <param name="cfgStoryTriggerId"></param>
        /// <param name="callback"></param>	
        public static void GrantResources(string cfgStoryTriggerId, Action<bool> callback)
        {
            // Runs when the server answers. It stores the localized OK text or Connector's error
            // message in status, then passes the flag to the optional callback.
            Action<bool> result = delegate (bool b) {
                status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
            };
            var par = new Dictionary<string, string>();
            par.Add("cfgStoryTriggerId", cfgStoryTriggerId);
            // The trigger id is the only parameter sent to item/grant.
            Connector.Instance.RequestNeedToken("item/grant", par, result, false, true);
        }

        /// <summary>
        /// 消耗品の使用
        /// </summary>
        /// <param name="cfgThingId"></param>
        /// <param name="stack"></param>
        /// <param name="byGem"></param>
        /// <param name="callback"></param>	
        public static void Consume(string cfgThingId, int stack, bool byGem, Action<bool> callback)
        {
            // Analytics is logged only on success, and before the callback runs.
            Action<bool> result = delegate (bool b) {
                status = b ? Language.Get("OK") : Connector.Instance.error;
                if (b)
                {
                    AnalyticsService.LogEventItemConsume(cfgThingId, stack, byGem);
                }
                if (callback != null)
                {
                    callback(b);
                }
            };
            var par = new Dictionary<string, string>();
            par.Add("cfgThingId", cfgThingId);
            par.Add("stack", stack.ToString());
            // Booleans are sent as "1" or "0"; stack is sent as its decimal string.
            par.Add("byGem", byGem ? "1" : "0");
            Connector.Instance.RequestNeedToken("item/consume", par, result, false, true);
        }

        /// <summary>
        /// お金か石でアイテムを購入
        /// </summary>
        /// <param name="cfgThingId"></param>
        /// <param name="stack"></param>
        /// <param name="callback"></param>
        public static void Buy(string cfgThingId, int stack, Action<bool> callback)
        {
            // Same completion flow as Consume: status first, purchase analytics only on success,
            // then the optional callback.
            Action<bool> result = delegate (bool b) {
                status = b ? Language.Get("OK") : Connector.Instance.error;
                if (b)
                {
                    AnalyticsService.LogEventItemBuy(cfgThingId, stack);
                }
                if (callback != null)
                {
                    callback(b);
                }
            };
            var par = new Dictionary<string, string>();
            par.Add("cfgThingId", cfgThingId);
            par.Add("stack", stack.ToString());
            Connector.Instance.RequestNeedToken("item/buy", par, result, false, true);
        }

        /// <summary>
        /// 装備の製造
        /// </summary>
        /// <param name="_cfgRecipeId"></param>
        /// <param name="callback"></param>	
        public static void Forge(string _cfgRecipeId, int stack, Action<bool> callback)
        {
            // On success, "...OK." is appended to whatever status holds at that moment. That is
            // normally the "Forging Equipment" text set below, unless another request has changed
            // status in the meantime. The callback is called without a null check, so callers must
            // pass one; analytics is logged after it returns.
            Action<bool> result = delegate (bool b) {
                status = b ? status + "...OK." : Connector.Instance.error;
                callback(b);
                if (b)
                {
                    AnalyticsService.LogEventItemForge(_cfgRecipeId, stack);
                }
            };
            // Set before sending so that status shows progress while the request is pending.
            status = "Forging Equipment";
            var par = new Dictionary<string, string>();
            par.Add("cfgRecipeId", _cfgRecipeId);
            par.Add("stack", stack.ToString());
            Connector.Instance.RequestNeedToken("item/forge", par, result, false, true);
        }

        /// <summary>
        /// 星数に応じたアイコン取得
        /// </summary>
        /// <param name="star"></param>
        /// <returns></returns>
        public static string GetStarSprite(int star)
        {
            // Same name format as GetSpriteOfStar; for example, 2 gives "v8_battle_star2".
            return string.Format("v8_battle_star{0}", star);
        }

        /// <summary>
        /// Cfgスキル取得
        /// </summary>
        /// <param name="cfgId"></param>
        /// <returns></returns>
        public static CfgSkill GetCfgSkill(string cfgId)
        {
            return RepositoryDao<CfgSkill>.Get(cfgId);
        }

        /// <summary>
        /// Cfg改名石取得
        /// </summary>
        /// <returns></returns>
        public static CfgThing GetCfgNameChanger()
        {
            // When nothing matches, FirstOrDefault over key/value pairs yields a default pair
            // whose Value is null. The method therefore returns null when no ChangeName config
            // exists.
            return Enumerable.FirstOrDefault<KeyValuePair<string, CfgThing>>(RepositoryDao<CfgThing>.GetAll(), (KeyValuePair<string, CfgThing> e) =>
            {
                return e.Value.thingType == ThingType.ChangeName;
            }).Value;
        }

        /// <summary>
        /// UsrDrawLotList取得
        /// </summary>
        /// <returns></returns>
        public static UsrDrawLotList GetUsrDrawLotList()
        {
            // Reads the current account again for every entry compared; returns null when no
            // draw-lot list for this account is cached.
            return Enumerable.FirstOrDefault<KeyValuePair<string, UsrDrawLotList>>(RepositoryDao<UsrDrawLotList>.GetAll(), (KeyValuePair<string, UsrDrawLotList> e) =>
            {
                return e.Value.usrGameAccountId == GameAccountService.GetUsrGameAccount().id;
            }).Value;
        }

        /// <summary>
        /// CfgDrawLotListを取得
        /// </summary>
        /// <param name="cfgDrawLotListId"></param>
        /// <returns></returns>
        public static CfgDrawLotList GetCfgDrawLotList(string cfgDrawLotListId)
        {
            // Compares the config's dataId rather than the dictionary key; returns null when no
            // entry matches.
            return Enumerable.FirstOrDefault<KeyValuePair<string, CfgDrawLotList>>(RepositoryDao<CfgDrawLotList>.GetAll(), (KeyValuePair<string, CfgDrawLotList> e) =>
            {
                return e.Value.dataId == cfgDrawLotListId;
            }).Value;
        }

        /// <summary>
        /// 抽選リストの取得
        /// </summary>
        /// <param name="callback"></param>
        public static void DrawLotList(Action<bool> callback)
        {
            // On completion the order is: status, then the optional callback, then
            // onDrawLotListUpdated for every subscriber. This happens on failure as well as on
            // success.
            Action<bool> result = delegate (bool b) {
                status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
                if (onDrawLotListUpdated != null)
                {
                    onDrawLotListUpdated();
                }
            };
            // Sends no parameters; the last argument is false here, while the other item requests
            // pass true.
            Connector.Instance.RequestNeedToken("item/drawlotlist", null, result, false, false);
        }

        /// <summary>
        /// ガチャをひく
        /// </summary>
        /// <param name="cfgDrawLotId"></param>
        /// <param name="times"></param>
        /// <param name="byGem"></param>
        /// <param name="callback"></param>
        public static void DrawLot(string cfgDrawLotId, int times, bool byGem, Action<bool> callback)
        {
            // A free-chest notification is scheduled only for a successful single draw not paid
            // with gems; times of 10, or byGem true, schedules nothing.
            Action<bool> result = delegate (bool b) {
                status = b ? Language.Get("OK") : Connector.Instance.error;
                if (b && times == 1 && !byGem)
                {
                    NotificationService.ScheduleFreeChestNotification();
                }
                if (callback != null)
                {
                    callback(b);
                }
            };
            var par = new Dictionary<string, string>();
            par.Add("cfgDrawLotId", cfgDrawLotId);
            par.Add("times", times.ToString());
            par.Add("byGem", byGem ? "1" : "0");
            Connector.Instance.RequestNeedToken("item/drawlot", par, result, false, true);
        }

        /// <summary>
        /// 特別オファーを購入
        /// </summary>
        /// <param name="cfgOfferSeriesId"></param>
        /// <param name="callback"></param>
        public static void SpecialOffer(string cfgOfferSeriesId, Action<bool> callback)
        {
            // Analytics for the offer is logged only on success, after the callback has run.
            Action<bool> result = delegate (bool b) {
                status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
                if (b)
                {
                    AnalyticsService.LogEventSpecialOffer(cfgOfferSeriesId);
                }
            };
            var par = new Dictionary<string, string>();
            par.Add("cfgOfferSeriesId", cfgOfferSeriesId);
            Connector.Instance.RequestNeedToken("item/special_offer/buy", par, result, false, true);
        }

        /// <summary>
        /// 特別オファーの生成
        /// </summary>
        /// <param name="callback"></param>
        public static void GenerateSpecialOffer(Action<bool> callback)
        {
            Action<bool> result = delegate (bool b) {
                status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
            };
            var par = new Dictionary<string, string>();
            // The generate endpoint is sent one fixed parameter, x set to "1".
            par.Add("x", "1");
            Connector.Instance.RequestNeedToken("item/special_offer/generate", par, result, false, true);
        }

        /// <summary>
        /// アイテムのModifierを売却する
        /// </summary>
        /// <param name="usrModifierId"></param>
        /// <param name="callback"></param>
        public static void SellUsrModifier(string usrModifierId, Action<bool> callback)
        {
            // Completion only sets status and forwards the flag; no analytics or local update
            // happens here.
            Action<bool> result = delegate (bool b) {
                status = b ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
            };
            var par = new Dictionary<string, string>();
            par.Add("usrModifierId", usrModifierId);
            Connector.Instance.RequestNeedToken("item/sell_usr_modifier", par, result, false, true);
        }

        /// <summary>
        /// modifierを鍛造する
        /// </summary>
        /// <param name="cfgModifierIds"></param>
        /// <param name="callback"></param>
        public static void ForgeModifier(string[] cfgModifierIds, Action<bool> callback)
        {
            // Status handling matches Forge, and the callback must be non-null. On success, the
            // forge result panel opens only if this account has a reward bundle without a stage,
            // and analytics is logged only in that case.
            Action<bool> result = delegate (bool b) {
                status = b ? status + "...OK." : Connector.Instance.error;
                callback(b);
                if (b)
                {
                    UsrRewardBundle rewardBundleWithoutUsrStage = GetUsrRewardBundleWithoutUsrStage();
                    if (b && rewardBundleWithoutUsrStage != null)
                    {
                        ViewModel.PanelForgeResultVM.Create(rewardBundleWithoutUsrStage);
                        AnalyticsService.LogEventItemMod(cfgModifierIds);
                    }
                }
            };
            status = "Forging Equipment";
            var par = new Dictionary<string, string>();
            // Each id becomes a numbered key starting at 1, spelled cfgModiferId: ["a", "b"] sends
            // cfgModiferId1=a and cfgModiferId2=b. An empty array sends no parameters, and a null
            // array throws on Length.
            for(var i = 0; i < cfgModifierIds.Length; i++)
            {
                par.Add("cfgModiferId" + (i + 1), cfgModifierIds[i]);
            }
            Connector.Instance.RequestNeedToken("item/forge_modifier", par, result, false, true);
        }

        /// <summary>
        /// 特典報酬を取得（目標装備条件以外で鍛造・錬金で取得）
        /// </summary>
        /// <returns></returns>
        public static UsrRewardBundle GetUsrRewardBundleWithoutUsrStage()
        {
            // Returns the first bundle, in repository order, that belongs to the current account
            // and whose usrStageId equals the empty string; a null usrStageId does not match.
            Dictionary<string, UsrRewardBundle> all = RepositoryDao<UsrRewardBundle>.GetAll();
            foreach (KeyValuePair<string, UsrRewardBundle> pair in all)
            {
                if ((pair.Value.usrGameAccountId == GameAccountService.GetUsrGameAccountId()) && (pair.Value.usrStageId == string.Empty))
                {
                    return pair.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// ログインしているユーザーのUsrRewardBundleの先頭
        /// </summary>
        /// <returns></returns>
        public static UsrRewardBundle GetFirstUsrRewardBundle()
        {
            Dictionary<string, UsrRewardBundle> bundle = RepositoryDao<UsrRewardBundle>.GetAll();
            // The Count check only guards against an empty repository. If other accounts' bundles
            // exist but none belongs to this account, null is returned.
            if (bundle.Count > 0)
            {
                // The account id is read again for each pair compared; a default pair from
                // FirstOrDefault carries a null Value.
                return Enumerable.FirstOrDefault(bundle, (KeyValuePair<string, UsrRewardBundle> e) => { return e.Value.usrGameAccountId == GameAccountService.GetUsrGameAccountId(); }).Value;
            }
            return null;
        }

        /// <summary>
        /// 星を上げられる報酬装備があればtrue
        /// </summary>
        /// <param name="usrRewardBundle"></param>
        /// <returns></returns>
        public static bool HasCountToBattleUpdated(UsrRewardBundle usrRewardBundle)
        {
            // Returns true as soon as any reward id is the shard of equipment the account owns
            // that is not star-maxed. itemList is checked first, then consumableList. Each id
            // scans all CfgEquipment configs for the one whose shardId equals it.
            UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount();
            foreach (string cfgThingId in usrRewardBundle.itemList)
            {
                CfgEquipment cfgEquipment = Enumerable.FirstOrDefault(RepositoryDao<CfgEquipment>.GetAll().Values, (CfgEquipment e) => { return e.shardId == cfgThingId; });
                if (cfgEquipment != null)
                {
                    // Owned equipment is looked up by the config's repoId; equipment the account
                    // lacks yields null and is skipped.
                    UsrEquipment usrItem = usrGameAccount.equipmentDict.GetValueOrDefault(cfgEquipment.repoId);
                    if (usrItem != null && !usrItem.starMaxed)
                    {
                        return true;
                    }
                }
            }
            // The consumable list is checked with the same rule as the item list.
            foreach (string cfgThingId in usrRewardBundle.consumableList)
            {
                CfgEquipment cfgEquipment = Enumerable.FirstOrDefault(RepositoryDao<CfgEquipment>.GetAll().Values, (CfgEquipment e) => { return e.shardId == cfgThingId; });
                if (cfgEquipment != null)
                {
                    UsrEquipment usrItem = usrGameAccount.equipmentDict.GetValueOrDefault(cfgEquipment.repoId);
                    if (usrItem != null && !usrItem.starMaxed)
                    {
                        return true;
                    }
                }
            }
            // Also reached when both lists are empty or when no id matches any equipment shard.
            return false;
        }

        public static ItemService instance
        {
            get
            {
                // Created lazily on first access and reused afterwards.
                if (_instance == null)
                {
                    _instance = new ItemService();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Readable by any caller. Only this class assigns it, from request completion delegates
        /// and just before forge requests.
        /// </summary>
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
    }
}
