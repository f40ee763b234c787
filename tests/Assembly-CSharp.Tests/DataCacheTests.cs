/*
 * Round-trips one config document and one user document through the on-disk cache, then walks both
 * results with reflection and checks that every indexed member matches. The test first points the
 * persistent data path at a fresh temporary folder and registers the formatters. Each document is
 * then added to its repository and saved. Both types are then loaded back into dictionaries and
 * looked up by key.
 */
using System.Collections;
using System.Reflection;
using Model;
using Model.Game;
using Model.Item;
using Xunit;
using ZeroFormatter;

// The local data cache: RepositoryDao<T>.Save writes <Type>.dat with ZeroFormatter, MFDataContext.LoadConfigData reads it back.
[Collection("Unity engine")]
public class DataCacheTests
{
    [Fact]
    public void ConfigAndUserDocumentsComeBackEqualFromTheCache()
    {
        // A new temporary folder per run means the load can only find the files this test has just
        // saved.
        UnityEngine.Internal.Host.PersistentDataPath = Directory.CreateTempSubdirectory("zfcache").FullName;
        // This runs before any Save or load call in the test.
        ZeroFormatterInitializer.Register();

        // Covers a nested dictionary, an empty inner dictionary, a negative float, a null
        // dictionary and a UTC date.
        var cfg = new CfgCorrelation
        {
            id = "c1", dataId = "corr1", type = "CfgCorrelation", ver = 3, updatedAt = new DateTime(2019, 1, 2, 3, 4, 5, DateTimeKind.Utc),
            expCorrelation = new Dictionary<ItemType, Dictionary<ItemType, float>>
            {
                { (ItemType)1, new Dictionary<ItemType, float> { { (ItemType)2, 1.5f }, { (ItemType)3, -0.25f } } },
                { (ItemType)4, new Dictionary<ItemType, float>() },
            },
            costCorrelation = null,
        };
        // Covers a date with unspecified kind, a long above the int range, empty dictionaries, a
        // zero count and a default ShipInfo inside a list.
        var usr = new UsrAttackEvent
        {
            id = "a1", type = "UsrAttackEvent", createdAt = new DateTime(2019, 5, 6, 7, 8, 9), attackerName = "Ann", defenderName = "Bob",
            attackerLevel = 7, attackTime = new DateTime(2019, 5, 6, 8, 0, 0), attackerWin = true, money = 1234567890123L,
            attackerShipLost = new Dictionary<string, UsrShip>
            {
                { "s1", new UsrShip { id = "s1", cfgThingId = "ship_a", level = 2, count = 5, size = 2.5, cargo = 40L } },
            },
            defenderCrews = new Dictionary<string, UsrEquipment>(),
            thingStack = new Dictionary<string, int> { { "gold", 10 }, { "ore", 0 } },
            attackerLost = new List<ShipInfo> { new ShipInfo { cfgThingId = "ship_a", level = 2, star = 1, stack = 3 }, new ShipInfo() },
            defenderLost = new List<ShipInfo>(),
        };

        RepositoryDao<CfgCorrelation>.AddToRepository(cfg.repoId, cfg);
        RepositoryDao<CfgCorrelation>.Save();
        RepositoryDao<UsrAttackEvent>.AddToRepository(usr.repoId, usr);
        RepositoryDao<UsrAttackEvent>.Save();

        // The config comes back keyed by dataId ("corr1"), while the user document is keyed by id
        // ("a1").
        var cfgs = DataContext.MFDataContext.Instance.LoadConfigData<CfgCorrelation>();
        var usrs = DataContext.MFDataContext.Instance.LoadConfigData<UsrAttackEvent>();

        AssertSame(cfg, cfgs["corr1"]);
        AssertSame(usr, usrs["a1"]);
    }

    // Compares the [Index] members, going into dictionaries, lists and nested documents.
    static void AssertSame(object expected, object actual, string path = "")
    {
        // Passes only when both are null, because == on two object values compares references.
        if (expected == null || actual == null)
        {
            Assert.True(expected == actual, path + ": " + expected + " vs " + actual);
            return;
        }
        // The count check catches extra keys on the actual side, since the loop below only visits
        // expected keys.
        if (expected is IDictionary ed)
        {
            var ad = (IDictionary)actual;
            Assert.True(ed.Count == ad.Count, path + ": count");
            foreach (DictionaryEntry e in ed)
            {
                Assert.True(ad.Contains(e.Key), path + ": key " + e.Key);
                AssertSame(e.Value, ad[e.Key], path + "[" + e.Key + "]");
            }
            return;
        }
        // Lists must match in both order and length.
        if (expected is IList el)
        {
            var al = (IList)actual;
            Assert.True(el.Count == al.Count, path + ": count");
            for (int i = 0; i < el.Count; i++) AssertSame(el[i], al[i], path + "[" + i + "]");
            return;
        }
        // Only public properties carrying IndexAttribute are compared, so public fields are never
        // checked.
        var members = expected.GetType().GetProperties().Where(p => p.GetCustomAttribute<IndexAttribute>() != null).ToList();
        // Leaf values such as strings, numbers, enums and DateTime use object.Equals; DateTime
        // equality compares ticks and ignores Kind.
        if (members.Count == 0)
        {
            Assert.True(Equals(expected, actual), path + ": " + expected + " vs " + actual);
            return;
        }
        // The actual object may be the expected type or a type derived from it.
        Assert.IsAssignableFrom(expected.GetType(), actual);
        foreach (var p in members) AssertSame(p.GetValue(expected), p.GetValue(actual), path + "." + p.Name);
    }
}
