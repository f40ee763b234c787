using System.Text.Json.Nodes;
using Model;
using Model.Item;
using Xunit;

// Jobs 12-19, ships, crew and items, played from Home: the Fleet, Crew, Inventory and Shield buttons of the top bar and
// the shipyard and garage of the base. A list's rows are "<list>0", "<list>1" under its "Scroll View".
public class ShipsCrewItemsTests
{
    static void Building(string name, string positionId, string cfgThingId, string thingType, string capVal = null, int cap = 0)
    {
        PlayerSession.Server.OnRegister[name] = a =>
        {
            var game = a.Docs[GameServer.State.GameAccountType][0];
            game["buildingDict"]![positionId] = new JsonObject
            {
                ["id"] = (string)game["id"]! + "_" + positionId, ["positionId"] = positionId, ["cfgThingId"] = cfgThingId,
                ["thingType"] = thingType, ["level"] = 1, ["stack"] = 1, ["status"] = "Idle", ["statusStartAt"] = (string)game["createdAt"]!,
                ["position"] = new JsonObject { ["x"] = 0, ["y"] = 0, ["z"] = 0 }, ["prodStartAt"] = (string)game["createdAt"]!,
                ["prodCfgId"] = "", ["prodChosen"] = 0, ["prodStatus"] = "Idle",
            };
            // what the stand-in adds to the account's values when the building reaches level 1
            if (capVal != null) game["vals"]![capVal] = cap;
        };
    }

    // Job 12: the carrier yard's Build menu lists the ships it makes; one chosen at the most the yard takes
    // (min(CvProdCap 10, CvCap 20 - 10 built) = 10), the panel prices it: ValueForBuildingShip(100 money, 50 energy)·10 and
    // TimeReqForBuilding(60 s)·10 = 10 min, and Build asks the server to produce them.
    [Fact]
    public void ShipyardBuildsShips()
    {
        Building("Mizar", "p5", "cv_yard", "CvYard", "CvProdCap", 10);
        var r = PlayerSession.Play("Mizar", "click btnZoom", "click btnOpen#4", "click \"icon button(Clone)#3\"", "click createTroopButton", "click btnAdd", "screen",
            "click btnBuild");
        string s = r.LastScreen;
        Assert.Contains("panel create troop(Clone)/lblTitle: label \"Shipyard of Tank(Lv1)\"", s);
        Assert.Contains("troopBtnViewList0/lblTitle: label \"Hornet Carrier\"", s);
        Assert.Contains("panel create troop(Clone)/slider/input: input \"10\"", s);
        Assert.Contains("panel create troop(Clone)/lblMoney: label \"1k\"", s);
        Assert.Contains("panel create troop(Clone)/lblRes1: label \"500\"", s);
        Assert.Contains("panel create troop(Clone)/lblTime: label \"00:10:00\"", s);
        Assert.Contains("panel create troop(Clone)/btnBuild: button\n", s);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/produce positionId=p5&cfgShipId=cv1&count=10&instant=0"));
    }

    // Job 13: the repair dock's Repair opens the garage on the damaged ships (2 destroyers); Select All takes both and
    // the panel prices them at half the build: 0.5·100·2 money, 0.5·50·2 energy, 0.5·60 s·2 = 1 min; Repair asks the server.
    [Fact]
    public void GarageRepairsDamagedShips()
    {
        Building("Alcor", "p6", "garage", "Garage");
        var r = PlayerSession.Play("Alcor", "click btnZoom", "click btnOpen#4", "click \"icon button(Clone)#3\"", "click btnSelectAll", "screen", "click btnBuild");
        string s = r.LastScreen;
        Assert.Contains("btnViewList0/lblName: label \"Warden Destroyer\"", s);
        Assert.Contains("btnViewList0/slider/input: input \"2\"", s);
        Assert.Contains("panel garage(Clone)/lblMoney: label \"100\"", s);
        Assert.Contains("panel garage(Clone)/lblRes1: label \"50\"", s);
        Assert.Contains("panel garage(Clone)/lblTime: label \"00:01:00\"", s);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/repair count=1&instant=0&cfgShipId0=ds1&rCount0=2"));
    }

    // Job 14: Fleet lists the battleships; a battleship's detail shows its level and stats, and Level Up asks the server
    // for the next level; Add crew opens the crew picker and equips the chosen crew.
    [Fact]
    public void BattleshipLevelsUpAndTakesACrew()
    {
        var r = PlayerSession.Play("Admiral", "click btnFleet", "screen", "click btnDetail", "screen", "click btnLevelUp", "click btnChangeCrew", "screen",
            "click btnChoose#2", "screen");
        Assert.Contains("battleshipRowViewList0/btnBattleShipViews0/lblName: label \"Aegis Battleship\"", r.Output);
        Assert.Contains("battleshipRowViewList0/btnBattleShipViews0/lblShard: label \"Next Star: 0/40 shards\"", r.Output);
        Assert.Contains("panel bs detail(Clone)/lblLevel: label \"Lv 1/10\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/levelup cfgThingId=bs1&"));
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/equip "));
    }

    // Job 15: a battleship's attack slot lists the extensions the player owns; Use binds one after a confirmation.
    [Fact]
    public void ModifierIsEquippedToABattleship()
    {
        var r = PlayerSession.Play("Alioth", "click btnFleet", "click btnDetail", "click btnModifierTab", "click modifierEntrys0/btnChangeCrew", "screen",
            "click btnUse", "screen", "click \"Button(Clone)#1\"", "screen");
        Assert.Contains("modifierEntrys0/lblName: label \"Attack Extension Slot\"", r.Output);
        Assert.Contains("panel modifiers(Clone)/Scroll View/grid/accelerateRowViewList0/lblTitle: label \"Raises a battleship's attack.\"", r.Output);
        Assert.Contains("panel message(Clone)/lblMessage: label \"Are you sure to bind this extension to the ship?\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/equip_modifier "));
    }

    // Job 16: Crew, then All, lists the crews; a crew's detail shows the level and the items the next level takes
    // (3 manuals x ReqForUpgradeCrew(1) = 3), and Upgrade asks the server.
    [Fact]
    public void CrewLevelsUp()
    {
        var r = PlayerSession.Play("Phecda", "click btnCrew", "click btn0All", "click btnDetail", "screen", "click btnUpgrade", "screen");
        Assert.Contains("panel crew detail(Clone)/lblName: label \"Commander Lin\"", r.Output);
        Assert.Contains("panel crew detail(Clone)/lblLevel: label \"Lv 1/10\"", r.Output);
        Assert.Contains("panel crew detail(Clone)/Scroll View/grid/thingIcons0/lblStack: label \"3/3\"", r.Output);
        Assert.Contains("panel crew detail(Clone)/btnUpgrade: button", r.Output);
        Assert.DoesNotContain("panel crew detail(Clone)/btnUpgrade: button (disabled)", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /crew/levelup cfgThingId=crew_lin&"));
    }

    // Job 17: the item a level takes opens the forge: its recipe (2 pages each), the fleets that drop it, and Forge
    // asks for the chosen amount.
    [Fact]
    public void ForgeMakesTheItemALevelTakes()
    {
        var r = PlayerSession.Play("Megrez", "click btnCrew", "click btn0All", "click btnDetail", "click thingIcon", "click btnForge", "screen", "click btnChoose", "screen");
        Assert.Contains("panel forge(Clone)/lblItemName: label \"Tactics Manual\"", r.Output);
        Assert.Contains("panel forge(Clone)/reqViews0/lblStack: label \"10/2\"", r.Output);
        Assert.Contains("panel forge(Clone)/lblRobMessage: label \"You may find Tactics Manual in the following fleet(s).\"", r.Output);
        Assert.Contains("panel select stack(Clone)/lblItemName: label \"Tactics Manual\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /item/forge cfgRecipeId=recipe_41001&stack=1&"));
    }

    // Job 18: the dark trader's sell rows are the elements the player holds (25 Xenon, sold 10 a run by the recipe
    // whose only ingredient it is); Sell picks whole stacks (at most 20), and 20 make 20/10 = 2 runs of the recipe
    // that turns them into ruby.
    [Fact]
    public void DarkTraderSellsElementsForRuby()
    {
        var r = PlayerSession.Play("Trader", "click btnDarkTrader", "screen", "click btnSell", "click btnAdd", "screen", "click btnChoose", "screen");
        Assert.Contains("sellElementItems0/lblTitle: label \"Xenon\"", r.Output);
        Assert.Contains("sellElementItems0/lblYouHave: label \"you have: 25\"", r.Output);
        Assert.Contains("sellElementItems0/lblRubyAmount: label \"Sell 10 Xenon\"", r.Output);
        Assert.Contains("panel select stack(Clone)/slider/lblMax: label \"20\"", r.Output);
        Assert.Contains("panel select stack(Clone)/slider/input: input \"20\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /item/forge cfgRecipeId=recipe_ruby_51001&stack=2&"));
        Assert.Contains("sellElementItems0/lblYouHave: label \"you have: 5\"", r.LastScreen);
        Assert.Contains("panel dark trader(Clone)/lblCredits: label \"Galactic Credit: 2\"", r.LastScreen);
        Assert.Contains("panel message(Clone)/lblMessage: label \"You have received 2 ruby.\"", r.LastScreen);
    }

    // Job 19: Inventory opens on the speed-ups the player holds; Shield, with no shield on, lists the shields and Use
    // consumes one.
    [Fact]
    public void InventoryAndShieldConsumables()
    {
        var r = PlayerSession.Play("Dubhe", "click btnInventory", "screen", "click btnClose", "click btnShield", "screen", "click btnUse", "screen");
        Assert.Contains("panel inventory(Clone)/Scroll View/grid/accelerateRowViewList0/lblTitle: label \"Speed Up 5 min\"", r.Output);
        Assert.Contains("panel inventory(Clone)/Scroll View/grid/accelerateRowViewList0/lblYouHave: label \"you have: 5\"", r.Output);
        Assert.Contains("panel use consumable(Clone)/lblAmount: label \"Shield ends at:Off\"", r.Output);
        Assert.Contains("panel use consumable(Clone)/grid/0000000/lblTitle: label \"Shield 24 h\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /item/consume cfgThingId=35001&stack=1&byGem=0"));
    }
}

// The rules the ship, crew and item jobs rest on.
[Collection("Unity engine")]
public class ShipsCrewItemsRuleTests
{
    // Job 12: a ship's cost is base·max(1,(5−2.5·atan(n))^n), n = lvl−1+10(star−1); its time doubles per star above 1.
    [Fact]
    public void ShipBuildCostAndTimeGrowWithLevelAndStar()
    {
        Assert.Equal(100, CfgThing.ValueForBuildingShip(100, 1, 1));
        Assert.Equal(303, CfgThing.ValueForBuildingShip(100, 2, 1));     // 100·(5−2.5·atan 1)
        Assert.Equal(498, CfgThing.ValueForBuildingShip(100, 3, 1));     // 100·(5−2.5·atan 2)²
        Assert.Equal(1632, CfgThing.ValueForBuildingShip(100, 1, 2));    // a star counts as 10 levels
        Assert.Equal(100, CfgThing.ValueForBuildingShip(100, 0, 1));     // never below the base
        Assert.Equal(600, CfgThing.TimeReqForBuilding(600, 5, 1));       // the level does not count
        Assert.Equal(2400, CfgThing.TimeReqForBuilding(600, 1, 3));
        Assert.Equal(600, CfgThing.TimeReqForBuilding(600, 1, 0));
    }

    // Job 16: the items a crew level takes scale by ceil(0.2·level); a crew's value by level and star.
    [Fact]
    public void CrewUpgradeRequirementAndValue()
    {
        Assert.Equal(1, CfgThing.ReqForUpgradeCrew(1));
        Assert.Equal(1, CfgThing.ReqForUpgradeCrew(5));
        Assert.Equal(2, CfgThing.ReqForUpgradeCrew(6));
        Assert.Equal(3, CfgThing.ReqForUpgradeCrew(11));
        Assert.Equal(1f, CfgThing.ValueOfCrewMultiple(1, 1), 4);
        Assert.Equal(1.727f, CfgThing.ValueOfCrewMultiple(5, 2), 4);    // (1+0.03·(4+15))·1.1
        Assert.Equal(14f, CfgThing.ReqForUpgradeShip(14, 2));
    }

    // Job 19: money is priced in gems by tiers whose rate falls as the amount grows.
    [Fact]
    public void MoneyToGemCostFallsByTier()
    {
        var thing = new CfgThing();
        Assert.Equal(20, thing.MoneyToGemCost(5000));       // ·0.004
        Assert.Equal(40, thing.MoneyToGemCost(9999));
        Assert.Equal(32, thing.MoneyToGemCost(10000));      // ·0.0032 from 10000
        Assert.Equal(133, thing.MoneyToGemCost(50000));     // ·0.0026667
        Assert.Equal(4000, thing.MoneyToGemCost(2000000));  // ·0.002 from 1500000
        Assert.Equal(32, thing.Resource2ToGemCost(30000));  // tiers three times wider
    }

    // Job 15: an extension fits the battleship class its values name, or any class when they name none.
    [Fact]
    public void ModifierFitsTheShipClassItsValuesName()
    {
        UsrModifier M(VarType t) => new UsrModifier { vals = new Dictionary<VarType, double> { [t] = 0.05 } };
        Assert.Equal(CharacterClass.BsTank, M(VarType.BsCvAtkMult).ShipType());
        Assert.Equal(CharacterClass.BsSpeeder, M(VarType.BsDsHp).ShipType());
        Assert.Equal(CharacterClass.BsRanger, M(VarType.BsFgDfMult).ShipType());
        Assert.Equal(CharacterClass.Any, M(VarType.BsAtkMult).ShipType());
    }
}
