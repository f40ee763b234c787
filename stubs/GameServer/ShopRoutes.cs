// Stand-in for the game server's dark trader, draw lot and forge requests (item/special_offer/buy,
// item/special_offer/generate, item/drawlot, item/drawlotlist, item/forge).
using System.Text.Json.Nodes;
using static GameServer.Routes;

namespace GameServer;

/// <summary>
/// Buying and renewing the dark trader's offers and drawing a lot, on the account's documents. Each answer is "u"
/// instructions: the changed fields of the game account and, but for a forge, the reward bundle the client shows (the
/// draw list's answer is the account's draw list; an "error" when refused); null for a path it does not serve.
/// </summary>
public static class ShopRoutes
{
    const string DrawLotListType = "Model.Game.UsrDrawLotList";
    static readonly Random s_Random = new Random();

    public static JsonObject Route(State st, Account acc, string path, Dictionary<string, string> p)
    {
        if (acc == null)
        {
            return null;
        }
        switch (path)
        {
            case "item/special_offer/buy": return BuyOffer(st, acc, p.GetValueOrDefault("cfgOfferSeriesId", ""));
            case "item/special_offer/generate": return GenerateOffers(st, acc);
            case "item/drawlot": return DrawLot(st, acc, p);
            case "item/drawlotlist": return DrawLotList(st, acc);
            case "item/forge": return Forge(st, acc, p);
        }
        return null;
    }

    /// <summary>Pays the offer's gems (or its price in ruby, the Galactic Credit), marks it bought and gives its stack of the thing.</summary>
    static JsonObject BuyOffer(State st, Account acc, string seriesId)
    {
        var game = Game(acc);
        if (game["specialOffers"]?[seriesId] is not JsonObject offer)
        {
            return Error("No such offer.");
        }
        if ((bool?)offer["bought"] == true)
        {
            return Error("Already bought.");
        }
        long gems = Long(offer["gemCount"]), price = Long(offer["price"]), stack = Long(offer["stack"] ?? 1);
        var fields = new JsonObject();
        if (gems > 0)
        {
            if (Long(game["gemCount"]) < gems) return Error("Not enough gems.");
            fields["gemCount"] = Long(game["gemCount"]) - gems;
        }
        else if (Long(game["consumableDict"]?["ruby"]) < price)
        {
            return Error("Not enough ruby.");
        }
        // The account changes once nothing can refuse.
        string thing = (string)offer["cfgThingId"];
        if (gems <= 0) AddConsumable(game, "ruby", -price);
        offer["bought"] = true;
        fields["specialOffers"] = game["specialOffers"].DeepClone();
        fields["consumableDict"] = AddConsumable(game, thing, stack);
        return Change(game, fields, Bundle(acc, "Special Offer", Enumerable.Repeat(thing, (int)stack)));
    }

    /// <summary>
    /// Gives each offer series without an offer, or whose offer has ended, a new one for a day: one of the series'
    /// item offers, picked at random.
    /// </summary>
    static JsonObject GenerateOffers(State st, Account acc)
    {
        var game = Game(acc);
        var offers = game["specialOffers"] as JsonObject ?? new JsonObject();
        foreach (var series in st.Data.ConfigDocs("Model.Item.CfgOfferSeries").Select(e => e.doc))
        {
            string id = (string)series["dataId"];
            if (offers[id] is JsonObject old && Time(old["endAt"]) > DateTime.UtcNow) continue;
            var ids = (JsonArray)series["cfgItemOfferIds"];
            var cfg = Config(st, "Model.Item.CfgItemOffer", (string)ids[s_Random.Next(ids.Count)]);
            offers[id] = new JsonObject
            {
                ["cfgOfferSeriesId"] = id, ["cfgThingId"] = cfg["cfgThingId"]?.DeepClone(), ["stack"] = cfg["stack"]?.DeepClone(),
                ["gemCount"] = cfg["gemCount"]?.DeepClone(), ["price"] = cfg["price"]?.DeepClone(), ["currencyId"] = cfg["currencyId"]?.DeepClone(),
                ["endAt"] = DateTime.UtcNow.AddDays(1).ToString(TimeFormat), ["bought"] = false,
            };
        }
        return Change(game, new JsonObject { ["specialOffers"] = offers.DeepClone() });
    }

    /// <summary>
    /// Draws times from the lot's first batch, each pick by its chance, a pick giving its stack. A free draw (byGem 0),
    /// one draw of a lot with a free draw (durationToFree) once freeDrawLotAt has passed, starts the lot's free timer;
    /// a paid one costs the lot's gems each time.
    /// </summary>
    static JsonObject DrawLot(State st, Account acc, Dictionary<string, string> p)
    {
        var lot = Config(st, "Model.Game.CfgDrawLot", p.GetValueOrDefault("cfgDrawLotId", ""));
        if (lot == null)
        {
            return Error("No such draw lot.");
        }
        var game = Game(acc);
        int times = int.TryParse(p.GetValueOrDefault("times", "1"), out int t) && t > 0 ? t : 1;
        var fields = new JsonObject();
        if (p.GetValueOrDefault("byGem", "1") == "0")
        {
            if (Num(lot["durationToFree"]) <= 0 || times != 1)
            {
                return Error("This draw is not free.");
            }
            if (Time(game["freeDrawLotAt"]) > DateTime.UtcNow)
            {
                return Error("The free draw is not ready yet.");
            }
            fields["freeDrawLotAt"] = DateTime.UtcNow.AddSeconds((double)lot["durationToFree"]).ToString(TimeFormat);
        }
        else
        {
            long cost = (long)lot["gemCount"] * times;
            if ((long)Num(game["gemCount"]) < cost) return Error("Not enough gems.");
            fields["gemCount"] = (long)Num(game["gemCount"]) - cost;
        }
        var options = (JsonObject)lot["batchOptionDict0"];
        var chances = (JsonObject)lot["batchChanceDict0"];
        var got = new List<string>();
        for (int i = 0; i < times * Math.Max(1, (int)lot["count"]); i++)
        {
            double roll = s_Random.NextDouble() * chances.Sum(kv => (double)kv.Value), sum = 0;
            string pick = chances.Last().Key;
            foreach (var kv in chances)
            {
                sum += (double)kv.Value;
                if (roll < sum) { pick = kv.Key; break; }
            }
            got.AddRange(Enumerable.Repeat(pick, (int?)options[pick] ?? 1));
        }
        JsonObject dict = null;
        foreach (var g in got.GroupBy(x => x))
        {
            dict = AddConsumable(game, g.Key, g.Count());
        }
        if (dict != null) fields["consumableDict"] = dict;
        return Change(game, fields, Bundle(acc, "Draw Lot", got));
    }

    /// <summary>
    /// Runs the recipe stack times: takes its ingredients and money/resources for each run and gives one of its thing
    /// per run (a recipe whose only ingredient is an element and whose thing is ruby is how elements are sold).
    /// </summary>
    static JsonObject Forge(State st, Account acc, Dictionary<string, string> p)
    {
        var recipe = Config(st, "Model.Item.CfgRecipe", p.GetValueOrDefault("cfgRecipeId", ""));
        if (recipe == null)
        {
            return Error("No such recipe.");
        }
        int stack = int.TryParse(p.GetValueOrDefault("stack", "1"), out int n) ? n : 0;
        if (stack <= 0)
        {
            return Error("Nothing to forge.");
        }
        var game = Game(acc);
        var fields = new JsonObject();
        foreach (var key in Resources)
        {
            long cost = ((long?)recipe[key] ?? 0) * stack;
            if (cost == 0) continue;
            if ((long)game[key] < cost) return Error("Not enough " + key + ".");
            fields[key] = (long)game[key] - cost;
        }
        var dict = game["consumableDict"] as JsonObject ?? new JsonObject();
        foreach (var item in (JsonArray)recipe["itemList"])
        {
            if (Long(dict[(string)item["cfgThingId"]]) < Long(item["count"]) * stack) return Error("Not enough items.");
        }
        foreach (var item in (JsonArray)recipe["itemList"])
        {
            AddConsumable(game, (string)item["cfgThingId"], -Long(item["count"]) * stack);
        }
        string thing = (string)recipe["cfgThingId"];
        fields["consumableDict"] = AddConsumable(game, thing, stack);
        fields["vals"] = Cargo2Used(st, game);
        // No forge screen shows or clears a reward bundle: the answer holds the account's changes only.
        return Change(game, fields);
    }

    static JsonObject AddConsumable(JsonObject game, string thing, long count)
    {
        var dict = game["consumableDict"] as JsonObject ?? new JsonObject();
        dict[thing] = Long(dict[thing]) + count;
        game["consumableDict"] = dict;
        return (JsonObject)dict.DeepClone();
    }

    /// <summary>
    /// The account's draw list, renewed for a day once it has expired with the next CfgDrawLotList in turn (whose first
    /// lot is the free draw the client shows, and whose button it shows).
    /// </summary>
    static JsonObject DrawLotList(State st, Account acc)
    {
        var list = acc.Docs[DrawLotListType][0];
        if (Time(list["nextDrawLotListAt"]) <= DateTime.UtcNow)
        {
            var ids = st.Data.ConfigDocs("Model.Game.CfgDrawLotList").Select(e => (string)e.doc["dataId"]).ToList();
            list["cfgDrawLotListId"] = ids[(ids.IndexOf((string)list["cfgDrawLotListId"]) + 1) % ids.Count];
            list["nextDrawLotListAt"] = Format(DateTime.UtcNow.AddDays(1));
        }
        return Instructions(new[] { (DrawLotListType, list) });
    }

    /// <summary>The reward bundle the client shows, as a "u" instruction.</summary>
    static JsonObject Bundle(Account acc, string name, IEnumerable<string> consumables)
    {
        return new JsonObject
        {
            ["action"] = "u", [RewardType] = new JsonObject
            {
                ["id"] = "UsrRewardBundle_" + Guid.NewGuid().ToString("N"), ["usrGameAccountId"] = acc.GameAccountId,
                ["cfgStageId"] = "", ["usrStageId"] = "", ["name"] = name, ["planetId"] = "",
                ["equipmentList"] = new JsonArray(), ["itemList"] = new JsonArray(), ["modifierList"] = new JsonArray(),
                ["consumableList"] = new JsonArray(consumables.Select(c => (JsonNode)JsonValue.Create(c)).ToArray()),
                ["money"] = 0, ["resource1"] = 0, ["resource2"] = 0, ["resource3"] = 0, ["gemCount"] = 0,
                ["fame"] = 0, ["vipPoint"] = 0, ["exp"] = 0, ["score"] = 0,
                ["createdAt"] = DateTime.UtcNow.ToString(TimeFormat), ["updatedAt"] = DateTime.UtcNow.ToString(TimeFormat),
            },
        };
    }
}
