using System.Text.Json.Nodes;
using Model;
using Model.Item;
using Xunit;

// Ships, crew and items, played from Home: the Fleet, Crew, Inventory and Shield buttons of the top bar and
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

    // The destroyer yard's Build menu lists the ships of its class (Warden Destroyer to build, Sentinel
    // Destroyer made only by transforming); 7 Wardens cost ValueForBuildingShip(100 money, 50 energy)·7 and
    // TimeReqForBuilding(60 s)·7 = 7 min, and Build starts them: the money is paid and the yard shows the production,
    // which refuses a second batch; Cancel stops it and gives the money back. Destroy scraps 2 of the 5 idle ships; Transform turns a Warden and 2 pages into a
    // Sentinel: the 5 the pages would pay for are more than the 3 Wardens left, which the server refuses, and 2 are made.
    [Fact]
    public void ShipyardBuildsShips()
    {
        Building("Mizar", "p5", "ds_yard", "DsYard", "DsProdCap", 10);
        var r = PlayerSession.Play("Mizar", "click btnZoom", "click btnOpen#4", "click \"icon button(Clone)#2\"", "screen",
            "click createTroopButton", "type slider/input 7", "screen", "click btnBuild", "screen",
            "click btnOpen#4", "click \"icon button(Clone)#2\"", "click createTroopButton", "click btnBuild", "screen", "click \"buttonParent/Button(Clone)\"",
            "click btnCancelBuild", "click \"buttonParent/Button(Clone)\"", "click btnOpen#4", "click \"icon button(Clone)#2\"", "click createTroopButton", "click btnDestroy", "type \"panel select stack(Clone)/slider/input\" 2", "click btnChoose", "screen", "click \"panel create troop(Clone)/btnClose\"",
            "click btnOpen#4", "click \"icon button(Clone)#3\"", "click createTroopButtonViewList0/createTroopButton", "screen", "click btnBuild", "screen",
            "click \"buttonParent/Button(Clone)\"", "type \"panel transform troop(Clone)/slider/input\" 2", "click btnBuild", "screen");
        Assert.Contains("troopBtnViewList0/lblTitle: label \"Warden Destroyer\"", r.Output);
        Assert.Contains("troopBtnViewList1/lblTitle: label \"Sentinel Destroyer\"", r.Output);
        Assert.Contains("panel create troop(Clone)/lblMoney: label \"700\"", r.Output);
        Assert.Contains("panel create troop(Clone)/lblRes1: label \"350\"", r.Output);
        Assert.Contains("panel create troop(Clone)/lblTime: label \"00:07:00\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/produce positionId=p5&cfgShipId=11001&count=7&instant=0"));
        Assert.Contains("panel main top(Clone)/anMoney: label \"4300\"", r.Output);
        Assert.Contains("panel main top(Clone)/anResource1: label \"1650\"", r.Output);
        Assert.Contains("panel create troop(Clone)/lblProgressDesc: label \"ConstructingWarden Destroyer x 7\"", r.Output);
        Assert.Contains("panel message(Clone)/lblMessage: label \"You have ship building in progress.\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/cancel_production positionId=p5&"));
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/destroy positionId=p5&cfgShipId=11001&count=2"));
        Assert.Contains("panel create troop(Clone)/lblTotalTroops: label \"3/20\"", r.Output);
        Assert.Contains("panel transform troop(Clone)/lblThingAmount: label \"10/10\"", r.Output);
        Assert.Contains("panel message(Clone)/lblMessage: label \"Not enough idle ships.\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/transform cfgRecipeId=recipe_11002&stack=2"));
        Assert.Contains("createTroopButtonViewList0/lblCount: label \"2\"", r.LastScreen);
        Assert.Contains("panel transform troop(Clone)/lblThingAmount: label \"6/6\"", r.LastScreen);
        Assert.Contains("panel main top(Clone)/anMoney: label \"4900\"", r.LastScreen);
    }

    // The repair dock's Repair opens the garage on the damaged ships (3 carriers, 2 destroyers); Select All takes
    // all 5 and the panel prices them at half the build: 0.5·100·5 money, 0.5·50·5 energy, 0.5·60 s·5 = 2.5 min; Repair
    // pays it and the garage then shows them repairing with the time left, and no other repair meanwhile. Cancel gives
    // the price back and lists them to repair again; Delete scraps the damaged carriers, and a second Cancel, with
    // nothing repairing, is refused.
    [Fact]
    public void GarageRepairsDamagedShips()
    {
        Building("Alcor", "p6", "garage", "Garage");
        var r = PlayerSession.Play("Alcor", "click btnZoom", "click btnOpen#4", "click \"icon button(Clone)#3\"",
            "click btnSelectAll", "screen", "click btnBuild", "click btnOpen#4", "click \"icon button(Clone)#3\"", "screen",
            "click btnCancel", "click \"buttonParent/Button(Clone)\"", "click btnOpen#4", "click \"icon button(Clone)#3\"",
            "click btnViewList0/btnDelete", "click btnCancel", "click \"buttonParent/Button(Clone)\"", "screen");
        Assert.Contains("btnViewList0/lblName: label \"Hornet Carrier\"", r.Output);
        Assert.Contains("btnViewList0/slider/input: input \"3\"", r.Output);
        Assert.Contains("btnViewList1/lblName: label \"Warden Destroyer\"", r.Output);
        Assert.Contains("btnViewList1/slider/input: input \"2\"", r.Output);
        Assert.Contains("panel garage(Clone)/lblMoney: label \"250\"", r.Output);
        Assert.Contains("panel garage(Clone)/lblRes1: label \"125\"", r.Output);
        Assert.Contains("panel garage(Clone)/lblTime: label \"00:02:30\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/repair count=2&instant=0&cfgShipId0=10001&rCount0=3&cfgShipId1=11001&rCount1=2"));
        Assert.Contains("panel main top(Clone)/anMoney: label \"4750\"", r.Output);
        Assert.Contains("panel garage(Clone)/lblMinorTitle: label \"Repairing\"", r.Output);
        Assert.Contains("panel garage(Clone)/lblProgressTime: label \"00:02:2", r.Output);
        Assert.Matches(@"lblMinorTitle: label ""Repairing""(\n.*){3}\n.*/btnBuild: button \(disabled\)", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/cancel_repair "));
        Assert.Contains("panel main top(Clone)/anMoney: label \"5000\"", r.LastScreen);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/delete_damaged cfgShipId=10001&"));
        Assert.Contains("btnViewList0/lblName: label \"Warden Destroyer\"", r.LastScreen);
        Assert.DoesNotContain("Hornet Carrier", r.LastScreen);
        Assert.Contains("panel message(Clone)/lblMessage: label \"No ships are being repaired.\"", r.LastScreen);
    }

    // Fleet lists the battleships, with no level-up under way (no progress, no Cancel Level Up); a battleship's
    // detail shows its level of the top star's 30, and Level Up pays the next level (100 of the 150 money, 50 energy)
    // and shows Lv 2, after which the next level is out of reach; Add crew opens the crew picker and the chosen crew
    // takes the post. The next battleship, not owned, shows its unlock shards and no extension slots.
    [Fact]
    public void BattleshipLevelsUpAndTakesACrew()
    {
        PlayerSession.Server.OnRegister["Admiral"] = a => a.Docs[GameServer.State.GameAccountType][0]["money"] = 150;
        var r = PlayerSession.Play("Admiral", "click btnFleet", "screen", "click btnDetail", "screen",
            "click btnLevelUp", "screen", "click btnChangeCrew", "screen", "click btnChoose#2", "screen", "click btnRight", "screen");
        Assert.Contains("btnBattleShipViews0/lblName: label \"Aegis Battleship\"", r.Output);
        Assert.Contains("btnBattleShipViews0/lblShard: label \"Next Star: 0/4 shards\"", r.Output);
        Assert.DoesNotContain("btnCancelLevelUp", r.Output.Split("== screen:")[1]);
        Assert.Contains("panel bs detail(Clone)/lblLevel: label \"Lv 1/30\"", r.Output);
        // the range, mass and cargo each on a line of its own
        Assert.Matches(@"bs detail\(Clone\)/lblStatValues: label ""90\\n60\\n1200\\n2000\\n[^""]*\\n10\\n200\\n""", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/levelup cfgThingId=bs1&"));
        Assert.Contains("panel bs detail(Clone)/lblLevel: label \"Lv 2/30\"", r.Output);
        Assert.Contains("panel main top(Clone)/anMoney: label \"50\"", r.Output);
        Assert.Contains("panel bs detail(Clone)/btnLevelUp: button (disabled)", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/equip cfgShipId=bs1&cfgCrewId=crew_lin&"));
        Assert.Contains("panel bs detail(Clone)/lblCrewName: label \"Commander Lin\"", r.Output);
        // the crew's attack, defense, structure, speed, crit chance, crit damage and randomness, one a line
        Assert.Matches(@"bs detail\(Clone\)/lblCrewStatValues: label ""\d+\\n\d+\\n\d+\\n\d+\\n[^""\\]*%\\n\d+\\n[^""\\]*%\\n""", r.Output);
        Assert.Contains("panel bs detail(Clone)/lblName: label \"Bulwark Battleship\"", r.LastScreen);
        Assert.Contains("panel bs detail(Clone)/lblShardCount: label \"3/5\"", r.LastScreen);
        Assert.DoesNotContain("gridModifier/modifierEntrys0", r.LastScreen);
    }

    // A battleship's attack slot lists the attack extensions the player owns (the defense one goes to its own
    // slot); the tank-class one does not fit this battleship, the other is bound after a confirmation and fills the slot.
    // The filled slot offers the extension remover held, which destroys the extension and empties the slot.
    [Fact]
    public void ModifierIsEquippedToABattleship()
    {
        var r = PlayerSession.Play("Alioth", "click btnFleet", "click btnDetail", "click btnModifierTab", "click modifierEntrys0/btnChangeCrew", "screen",
            "click btnUse#2", "screen", "click \"buttonParent/Button(Clone)\"", "click btnUse", "screen", "click \"Button(Clone)#1\"", "screen",
            "click modifierEntrys0/btnChangeCrew", "screen", "click btnUse", "click \"Button(Clone)#1\"", "screen");
        Assert.Contains("modifierEntrys0/lblName: label \"Attack Extension Slot\"", r.Output);
        Assert.Contains("panel modifiers(Clone)/Scroll View/grid/accelerateRowViewList0/lblTitle: label \"Raises a battleship's attack.\"", r.Output);
        Assert.Contains("panel modifiers(Clone)/Scroll View/grid/accelerateRowViewList1/lblTitle: label \"Raises a tank battleship's attack.\"", r.Output);
        Assert.Contains("panel message(Clone)/lblMessage: label \"The chosen equipment must matche the ship type of your battleship.\"", r.Output);
        Assert.Contains("panel message(Clone)/lblMessage: label \"Are you sure to bind this extension to the ship?\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/equip_modifier cfgShipId=bs1&usrModifierId="));
        Assert.Contains("modifierEntrys0/lblName: label \"Raises a battleship's attack.\"", r.Output);
        Assert.Contains("accelerateRowViewList0/lblTitle: label \"Extension Remover\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/clear_modifier cfgShipId=bs1&slot=Atk&cfgConsumableId=36001&byGem=0"));
        Assert.Contains("modifierEntrys0/lblName: label \"Attack Extension Slot\"", r.LastScreen);
    }

    // Crew, then All, lists the crews; a crew's detail shows the level and the items the next level takes
    // (3 manuals x ReqForUpgradeCrew(1) = 3); Upgrade pays them and shows Lv 2, after which the next level cannot be
    // paid; Evolve spends 40 medals for the second star: the star-up panel shows its skill, and the detail the skill the
    // third star brings.
    [Fact]
    public void CrewLevelsUp()
    {
        var r = PlayerSession.Play("Phecda", "click btnCrew", "click btn0All", "click btnDetail", "screen", "click btnUpgrade", "screen", "click btnEvolve", "screen");
        Assert.Contains("panel crew detail(Clone)/lblName: label \"Commander Lin\"", r.Output);
        Assert.Contains("panel crew detail(Clone)/lblLevel: label \"Lv 1/10\"", r.Output);
        Assert.Contains("panel crew detail(Clone)/Scroll View/grid/thingIcons0/lblStack: label \"3/3\"", r.Output);
        Assert.Contains("panel crew detail(Clone)/lblShardCount: label \"40/40\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /crew/levelup cfgThingId=crew_lin&"));
        Assert.Contains("panel crew detail(Clone)/lblLevel: label \"Lv 2/10\"", r.Output);
        Assert.Contains("panel crew detail(Clone)/Scroll View/grid/thingIcons0/lblStack: label \"0/3\"", r.Output);
        Assert.Contains("panel crew detail(Clone)/btnUpgrade: button (disabled)", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /crew/starup cfgThingId=crew_lin&"));
        Assert.Contains("panel crew detail(Clone)/lblShardCount: label \"0/160\"", r.LastScreen);
        Assert.Contains("panel star up(Clone)/Scroll View/gridStat/statEntryViewList0/lblText: label \"Rally : The fleet fires as one.\"", r.LastScreen);
        Assert.Contains("panel crew detail(Clone)/crewSkillEntryViews1/sptStar: sprite \"v8_battle_star3\"", r.LastScreen);
        Assert.Contains("panel crew detail(Clone)/crewSkillEntryViews1/lblSkillName: label \"Volley\"", r.LastScreen);
    }

    // The item a level takes opens the forge: its recipe (2 pages each), the fleets that drop it (stage s1 on
    // Terra Nova, whose reward bundle holds it); Forge offers at most 10/2 = 5 and makes the chosen one, after which the
    // parts held are 8 and the limit 4. Forging the 4 leaves no parts: Forge then offers 0, and the one it still sends
    // is refused by the server. The extension factory's Create lists the core held (type None) for its main slot and
    // refuses to forge it alone; with the two Plating Parts (weight 2 + 1 + 1 of 6, 2000 money) it forges the extension.
    [Fact]
    public void ForgeMakesTheItemALevelTakes()
    {
        Building("Megrez", "p6", "bs_eq_factory", "BsEqFactory");
        var r = PlayerSession.Play("Megrez", "click btnZoom", "click btnOpen#4", "click \"icon button(Clone)#2\"", "click btnCfgModifierList0/btnCfgModifier",
            "click btnChoose", "click \"panel forge equipmnet(Clone)/btnForge\"", "screen", "click \"panel message(Clone)/btnClose\"", "click btnCfgModifierList1/btnCfgModifier",
            "click btnChoose", "click btnCfgModifierList2/btnCfgModifier", "click btnChoose", "screen", "click \"panel forge equipmnet(Clone)/btnForge\"", "screen",
            "click btnReceive", "click btnCrew", "click btn0All", "click btnDetail", "click thingIcon", "click btnForge", "screen", "click btnChoose", "screen",
            "click btnForge", "screen", "type \"panel select stack(Clone)/slider/input\" 4", "click btnChoose", "click btnForge", "click btnChoose", "screen");
        Assert.Contains("panel forge equipmnet(Clone)/btnCfgModifierList0/lblName: label \"Extension Core I\"", r.Output);
        Assert.Contains("panel message(Clone)/lblMessage: label \"You need three parts forge a battleship equipment.\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /item/forge_modifier cfgModiferId1=m_core1&cfgModiferId2=m_sup1&cfgModiferId3=m_sup1&"));
        Assert.Contains("panel forge result(Clone)/lblName: label \"The core a battleship extension is forged on.\"", r.Output);
        Assert.Contains("panel forge result(Clone)/lblDesc: label \"Weight 4\\nBattleship Attack +", r.Output);
        Assert.Contains("panel forge(Clone)/lblItemName: label \"Tactics Manual\"", r.Output);
        Assert.Contains("panel forge(Clone)/reqViews0/lblStack: label \"10/2\"", r.Output);
        Assert.Contains("panel forge(Clone)/lblRobMessage: label \"You may find Tactics Manual in the following fleet(s).\"", r.Output);
        Assert.Contains("panel forge(Clone)/Scroll View/grid/fleetLocationViews0/lblFleetName: label \"Pirate Outpost\"", r.Output);
        Assert.Contains("panel forge(Clone)/Scroll View/grid/fleetLocationViews0/lblLocation: label \"Terra Nova\"", r.Output);
        Assert.Contains("panel select stack(Clone)/lblItemName: label \"Tactics Manual\"", r.Output);
        Assert.Contains("panel select stack(Clone)/slider/lblMax: label \"5\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /item/forge cfgRecipeId=recipe_41001&stack=1&"));
        Assert.Contains("panel forge(Clone)/reqViews0/lblStack: label \"8/2\"", r.Output);
        Assert.Contains("panel select stack(Clone)/slider/lblMax: label \"4\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /item/forge cfgRecipeId=recipe_41001&stack=4&"));
        Assert.Contains("panel forge(Clone)/reqViews0/lblStack: label \"0/2\"", r.LastScreen);
        Assert.Contains("panel main top(Clone)/anMoney: label \"2500\"", r.LastScreen);
        Assert.Contains("panel message(Clone)/lblMessage: label \"Not enough items.\"", r.LastScreen);
    }

    // The dark trader's sell rows are the elements the player holds (25 Xenon, 30 Argon, sold 10 a run by the
    // recipe whose only ingredient it is); Sell picks whole stacks (at most 20 Xenon), and typing 10 makes one run of the
    // recipe that turns them into ruby. Of the 15 left, typing 99 sells the one stack there is, and the 5 left cannot be
    // sold. The element store (Cargo2) then holds 5 Xenon and the Argon: 35 of its 500 in use.
    [Fact]
    public void DarkTraderSellsElementsForRuby()
    {
        Building("Trader", "p6", "cargo2", "Cargo2");
        var r = PlayerSession.Play("Trader", "click btnDarkTrader", "screen", "click btnSell", "screen", "type slider/input 10", "click btnChoose", "screen",
            "click \"buttonParent/Button(Clone)\"", "click btnSell", "type slider/input 99", "click btnChoose", "screen",
            "click \"buttonParent/Button(Clone)\"", "click \"panel dark trader(Clone)/btnClose\"", "click btnZoom", "click btnOpen#4", "click \"icon button(Clone)#2\"", "screen");
        Assert.Contains("sellElementItems0/lblTitle: label \"Xenon\"", r.Output);
        Assert.Contains("sellElementItems0/lblYouHave: label \"you have: 25\"", r.Output);
        Assert.Contains("sellElementItems0/lblRubyAmount: label \"Sell 10 Xenon\"", r.Output);
        Assert.Contains("sellElementItems1/lblTitle: label \"Argon\"", r.Output);
        Assert.Contains("sellElementItems1/lblYouHave: label \"you have: 30\"", r.Output);
        Assert.Contains("panel select stack(Clone)/slider/lblMax: label \"20\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /item/forge cfgRecipeId=recipe_ruby_51001&stack=1&"));
        Assert.Contains("sellElementItems0/lblYouHave: label \"you have: 15\"", r.Output);
        Assert.Contains("panel dark trader(Clone)/lblCredits: label \"Galactic Credit: 1\"", r.Output);
        Assert.Contains("panel message(Clone)/lblMessage: label \"You have received 1 ruby.\"", r.Output);
        Assert.Contains("sellElementItems0/lblYouHave: label \"you have: 5\"", r.Output);
        Assert.Contains("sellElementItems0/btnSell: button (disabled)", r.Output);
        Assert.Contains("panel dark trader(Clone)/lblCredits: label \"Galactic Credit: 2\"", r.Output);
        Assert.Contains("panel cargo2(Clone)/Scroll View/grid/elementRows0/elemnetRowViews0/lblYouHave: label \"you have: 5\"", r.LastScreen);
        Assert.Contains("panel cargo2(Clone)/Scroll View/grid/elementRows0/elemnetRowViews1/lblTitle: label \"Argon\"", r.LastScreen);
        Assert.Contains("panel cargo2(Clone)/lblCapacity: label \"cargo2 capacity 35/500\"", r.LastScreen);
    }

    // Inventory opens on the speed-ups the player holds (5 speed-ups, 2 research boosts); its Buy tab buys one
    // more for its 5 of the 7 gems, and not a second. Its Modifier tab lists the extensions held, and Salvage gives one
    // up for its manual page. Shield, with no shield on, lists the shields and Use puts one on for 24 h. The Money tab
    // lists the money packs held, and each resource tab's pack used raises that resource. With 1500 of the 2000 money
    // the HQ upgrade takes, the upgrade is refused and the money row's top-up lists the money pack, whose Use raises the
    // money shown to 2500, enough.
    [Fact]
    public void InventoryAndShieldConsumables()
    {
        PlayerSession.Server.OnRegister["Dubhe"] = a =>
        {
            a.Docs[GameServer.State.GameAccountType][0]["gemCount"] = 7;
            a.Docs[GameServer.State.GameAccountType][0]["money"] = 1500;
        };
        var r = PlayerSession.Play("Dubhe", "click btnInventory", "screen", "click btnTab2Buy", "click btnBuyNUse", "click btnBuyNUse", "screen",
            "click \"buttonParent/Button(Clone)\"", "click btnTab1Inventory", "screen", "click btnTab7Modifier", "click btnBuyNUse", "screen",
            "click \"rewards(Clone)/btnClose\"", "click \"inventory(Clone)/btnClose\"",
            "click btnShield", "screen", "click btnUse", "screen", "click \"buttonParent/Button(Clone)\"",
            "click btnInventory", "click btnTab2Money", "screen", "click btnTab3Res1", "click accelerateRowViewList0/btnUse", "wait 1",
            "click btnTab4Res2", "click accelerateRowViewList0/btnUse", "wait 1", "click btnTab5Res3", "click accelerateRowViewList0/btnUse", "wait 1",
            "screen", "click \"inventory(Clone)/btnClose\"",
            "click btnZoom", "click btnOpen#1", "click \"icon button(Clone)#2\"", "click btnBuild", "screen", "click \"buttonParent/Button(Clone)\"",
            "click gridReq/0/btnGo", "screen", "click btnUse", "wait 1", "screen");
        Assert.Contains("panel inventory(Clone)/Scroll View/grid/accelerateRowViewList0/lblTitle: label \"Speed Up 5 min\"", r.Output);
        Assert.Contains("panel inventory(Clone)/Scroll View/grid/accelerateRowViewList0/lblYouHave: label \"you have: 5\"", r.Output);
        Assert.Contains("panel inventory(Clone)/Scroll View/grid/accelerateRowViewList1/lblTitle: label \"Research Boost 5 min\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /item/buy cfgThingId=speedup_5m&stack=1"));
        Assert.Contains("panel inventory(Clone)/Scroll View/grid/accelerateRowViewList0/lblYouHave: label \"you have: 6\"", r.Output);
        Assert.Contains("panel main top(Clone)/lblGemAmount: label \"2\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /item/sell_usr_modifier usrModifierId="));
        Assert.Contains("panel rewards(Clone)/Scroll View/gridDetail/iapItemEntryViewList0/lblName: label \"Manual Page\"", r.Output);
        Assert.Contains("panel inventory(Clone)/Scroll View/grid/accelerateRowViewList0/lblTitle: label \"Raises a battleship's defense.\"", r.Output);
        Assert.Contains("panel message(Clone)/lblMessage: label \"not enough gem\"", r.Output);
        Assert.Contains("panel use consumable(Clone)/lblAmount: label \"Shield ends at:Off\"", r.Output);
        Assert.Contains("panel use consumable(Clone)/grid/0000000/lblTitle: label \"Shield 24 h\"", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /item/consume cfgThingId=35001&stack=1&byGem=0"));
        var screens = r.Output.Split("== screen:");
        Assert.Matches("panel main top\\(Clone\\)/lblShieldTimeLeft: label \"(1d 00:00:0\\d|23:59:5\\d)\"", screens[6]);
        Assert.Contains("panel inventory(Clone)/Scroll View/grid/accelerateRowViewList0/lblTitle: label \"Money Pack\"", screens[7]);
        Assert.Contains("panel inventory(Clone)/Scroll View/grid/accelerateRowViewList0/lblYouHave: label \"you have: 2\"", screens[7]);
        foreach (var pack in new[] { "23001", "24001", "25001" })
            Assert.Contains(r.Requests, q => q.StartsWith("POST /item/consume cfgThingId=" + pack + "&stack=1&byGem=0"));
        Assert.Contains("panel main top(Clone)/anResource1: label \"2500\"", screens[8]);   // 2000 + 500
        Assert.Contains("panel main top(Clone)/anResource2: label \"1300\"", screens[8]);   // 1000 + 300
        Assert.Contains("panel main top(Clone)/anResource3: label \"600\"", screens[8]);    // 500 + 100
        Assert.Contains("panel create bldg(Clone)/gridReq/0/sptTick: sprite \"v8_icon_cross1\"", screens[9]);
        Assert.Contains("panel message(Clone)/lblMessage: label \"Not enough resources.\"", screens[9]);
        Assert.Contains("panel use consumable(Clone)/lblAmount: label \"1.5k/10k\"", screens[10]);
        Assert.Contains("panel use consumable(Clone)/grid/0000000/lblTitle: label \"Money Pack\"", screens[10]);
        Assert.Contains("panel use consumable(Clone)/grid/0000000/lblYouHave: label \"you have: 2\"", screens[10]);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /item/consume cfgThingId=21001&stack=1&byGem=0"));
        Assert.Contains("panel main top(Clone)/anMoney: label \"2500\"", r.LastScreen);
        Assert.Contains("panel use consumable(Clone)/lblAmount: label \"2.5k/10k\"", r.LastScreen);
        Assert.Contains("panel use consumable(Clone)/grid/0000000/lblYouHave: label \"you have: 1\"", r.LastScreen);
        Assert.Contains("panel create bldg(Clone)/gridReq/0/sptTick: sprite \"v8_icon_tick1\"", r.LastScreen);
    }

    // The money top-up with no pack held: 1500 of the 2000 money the HQ upgrade takes, and no Money Pack. The money
    // row's top-up lists the Large Money Pack (15,000 for 50 gems) alone; Buy and Use takes 50 of the 60 gems and adds
    // its money, and a second is refused for the 10 gems left.
    [Fact]
    public void MoneyTopUpBuysTheLargePackWithGems()
    {
        PlayerSession.Server.OnRegister["Merak"] = a =>
        {
            var game = a.Docs[GameServer.State.GameAccountType][0];
            game["gemCount"] = 60;
            game["money"] = 1500;
            game["consumableDict"].AsObject().Remove("21001");
        };
        var r = PlayerSession.Play("Merak", "click btnZoom", "click btnOpen#1", "click \"icon button(Clone)#2\"", "click btnBuild",
            "click \"buttonParent/Button(Clone)\"", "click gridReq/0/btnGo", "screen", "click grid/0000000/btnBuyNUse", "wait 1", "screen",
            "click grid/0000000/btnBuyNUse", "screen");
        var screens = r.Output.Split("== screen:");
        Assert.Contains("panel use consumable(Clone)/lblAmount: label \"1.5k/10k\"", screens[1]);
        Assert.Contains("panel use consumable(Clone)/grid/0000000/lblTitle: label \"Large Money Pack\"", screens[1]);
        Assert.DoesNotContain("grid/0000001", screens[1]);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /item/consume cfgThingId=21002&stack=1&byGem=1"));
        Assert.Contains("panel use consumable(Clone)/lblAmount: label \"16.5k/10k\"", screens[2]);
        Assert.Contains("panel main top(Clone)/lblGemAmount: label \"10\"", screens[2]);
        Assert.Contains("panel message(Clone)/lblMessage: label \"not enough gem\"", r.LastScreen);
        Assert.Single(r.Requests, q => q.StartsWith("POST /item/consume"));
    }
}

// A ship's star-up, whose blueprints are mined: it sends a fleet out, so it shares the collection of the tests that do.
[Collection("Fleets out")]
public class ShipsCrewItemsMiningTests
{
    // The star-up: the Aegis (star 1 of its top 3) holds 0 of the 4 blueprints its second star takes (4^1 x 1),
    // so Evolve is off; Add shard says where they are mined: Sol, whose Terra Nova lists them (Info). Its Mining sends
    // Mining Fleet I (the Aegis) out; the second incident (20 s in) is a derelict's cargo of 4 Aegis and 2 Bulwark
    // Blueprints, and gems bring the haul home. Evolve stars the Aegis up (the 4 blueprints taken): its detail shows the
    // second star and 0/16 for the third.
    [Fact]
    public void BattleshipStarsUpWithTheBlueprintsMined()
    {
        var st = PlayerSession.Server;
        var r = PlayerSession.Play("Alnitak", "click btnFleet", "click btnDetail", "screen", "click btnAddShard", "screen",
            "click systemEntry", "click \"Button(Clone)\"", "wait 1", "click btnExpand", "click \"icon button(Clone)#4\"", "screen",
            "click \"panel planet info(Clone)/btnClose\"", "click btnExpand", "click \"icon button(Clone)#2\"", "click btnFleetViews0/btnEdit", "click btnOk",
            "click slider/btnMinus", "click slider/btnMinus", "click slider/btnMinus", "click btnDeploy", "wait 23",
            "click btnSpeedUp", "click btnFinishBuilding", "wait 3", "screen", "click \"panel rewards(Clone)/btnClose\"",
            "click btnFleet", "scroll wrapContent -200", "click btnDetail", "screen", "click btnEvolve", "wait 1", "screen");
        var screens = r.Output.Split("== screen:");
        Assert.Contains("panel bs detail(Clone)/lblShardCount: label \"0/4\"", screens[1]);
        Assert.Contains("panel bs detail(Clone)/btnEvolve: button (disabled)", screens[1]);
        Assert.Contains("panel evolve locations(Clone)/lblDesc: label \"You may find Aegis Blueprint when mining in the following systems.\"", screens[2]);
        Assert.Contains("panel evolve locations(Clone)/Scroll View/grid/systemEntryViewList0/lblName: label \"Sol\"", screens[2]);
        Assert.Contains("panel planet info(Clone)/lblTitle: label \"Terra Nova\"", screens[3]);
        Assert.Contains("panel planet info(Clone)/Scroll View/wrapContent/rewardItemList1/sptIcon: sprite \"bs1_shard\"", screens[3]);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /stage/update refillFleet=1&fleetType=Mining1&desc=Mining Fleet I&minutes=60&count=1&") && q.Contains("&cfgShipId0=bs1&"));
        Assert.Contains(r.Requests, q => q.StartsWith("POST /stage/update_incident fleetType=Mining1&cfgConsumableId=&stack=0&byGem=1"));
        Assert.Contains("panel rewards(Clone)/Scroll View/gridDetail/iapItemEntryViewList1/lblName: label \"Aegis Blueprint\"", screens[4]);
        Assert.Contains("panel rewards(Clone)/Scroll View/gridDetail/iapItemEntryViewList1/lblAmount: label \"x 4\"", screens[4]);

        Assert.Contains("panel bs detail(Clone)/lblShardCount: label \"4/4\"", screens[5]);
        Assert.Matches(new System.Text.RegularExpressions.Regex("panel bs detail\\(Clone\\)/btnEvolve: button\r?$", System.Text.RegularExpressions.RegexOptions.Multiline), screens[5]);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /ship/starup cfgThingId=bs1&"));
        Assert.Contains("panel bs detail(Clone)/sptStar: sprite \"v8_battle_star2\"", r.LastScreen);
        Assert.Contains("panel bs detail(Clone)/lblShardCount: label \"0/16\"", r.LastScreen);
        Assert.Contains("panel star up(Clone)/Scroll View/gridIcons/thingIcons1/sptStar: sprite \"v8_battle_star2\"", r.LastScreen);
        var game = st.Accounts.Values.Single(a => a.Name == "Alnitak").Docs[GameServer.State.GameAccountType][0];
        Assert.Equal("2", game["shipDict"]!["bs1"]!["star"]!.ToJsonString());
        Assert.Equal("0", game["consumableDict"]!["bs1_shard"]!.ToJsonString());
    }
}

// The rules the ship, crew and item jobs rest on.
[Collection("Unity engine")]
public class ShipsCrewItemsRuleTests
{
    // A ship's cost is base·max(1,(5−2.5·atan(n))^n), n = lvl−1+10(star−1); its time doubles per star above 1.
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

    // The items a crew level takes scale by ceil(0.2·level); a crew's value by level and star.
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

    // Money is priced in gems by tiers whose rate falls as the amount grows.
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

    // A typed amount is clamped to min..max and rounded down to the step (selling 10 at a time from
    // 10 to 30: 3 gives 10, 10 gives 10, 25 gives 20, 99 gives 30; building 1 at a time from 1: 7 gives 7), also when
    // the combo set itself up at its start from its own min, max and step; an amount shown with thousands separators
    // reads as its number.
    [Fact]
    public void TypedAmountIsClampedAndRoundedToTheStep()
    {
        var go = new UnityEngine.GameObject("slider");
        var combo = go.AddComponent<UISliderCombo>();
        var input = go.AddComponent<UIInput>();
        foreach (var (field, value) in new (string, object)[] { ("input", input), ("slider", go.AddComponent<UISlider>()), ("btnAdd", go.AddComponent<UIButton>()), ("btnMinus", go.AddComponent<UIButton>()),
            ("initializeOnStart", true), ("_min", 10), ("_max", 30), ("_step", 10) })
        {
            typeof(UISliderCombo).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.SetValue(combo, value);
        }
        UnityEngine.Internal.Host.RunFrame(0.02f);
        input.value = "25";
        combo.UpdateFromUIInput();
        Assert.Equal(20, combo.val);
        int Typed(int min, int max, int step, string text)
        {
            combo.Setup(min, max, min, step);
            input.value = text;
            combo.UpdateFromUIInput();
            return combo.val;
        }
        Assert.Equal(10, Typed(10, 30, 10, "3"));
        Assert.Equal(10, Typed(10, 30, 10, "10"));
        Assert.Equal(20, Typed(10, 30, 10, "25"));
        Assert.Equal(30, Typed(10, 30, 10, "99"));
        Assert.Equal(7, Typed(1, 10, 1, "7"));
        Assert.Equal(1500, Typed(0, 2000, 1, string.Format("{0:N0}", 1500)));
    }

    // A crew skill with HQ bonuses and no land ones keeps its entry hidden from the entry's start, as the land list
    // decides; an extension slot's entry can be made before it has a ship.
    [Fact]
    public void SkillEntryWithoutLandBonusesStartsHidden()
    {
        InProcess.UsePlayerPrefabs();
        try
        {
            var skill = ViewModel.BaseVM.Instance<ViewModel.CrewSkillEntryVM>();
            skill.hqStatEntries = new[] { new ViewModel.CrewStatEntryVM.Parameters { buff = "Money Production +10%" } };
            UnityEngine.Internal.Host.RunFrame(0.02f);
            Assert.True(skill.hide);
            skill.Close();
            ViewModel.ModifierEntryVM.Create().Close();
        }
        finally
        {
            UnityEngine.Internal.Host.PrefabFactory = null;
        }
    }

    // An extension fits the battleship class its values name, or any class when they name none.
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
