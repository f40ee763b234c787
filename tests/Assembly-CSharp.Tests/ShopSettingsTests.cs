using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Model;
using Model.Game;
using Model.Item;
using Service;
using UnityEngine;
using ViewModel;
using Xunit;

// Played from Home: the shop and its unpaid store, the dark trader, draw lots, reward popups, settings and notifications.
public class ShopSettingsTests
{
    // A package's Buy logs the step, reaches the store stand-in, which does not take the payment; the refusal shows.
    // The VIP panel's Get Points lists the VipPoint items at their gems; buying the 450-gem one with 200 is refused, the
    // 100-gem one gives its 100 points, which reach VIP 1.
    [Fact]
    public void ShopPurchaseIsRefusedByTheUnpaidStore()
    {
        var r = PlayerSession.Play("Mira", "click btnShop", "click btnBuy", "screen", "click Button(Clone)", "click btnClose",
            "click btnVip", "click btnGetPoints", "click accelerateRowList1/btnBuyNUse", "screen", "click Button(Clone)",
            "click accelerateRowList0/btnBuyNUse", "screen");
        string shop = r.Output.Substring(0, r.Output.LastIndexOf("> click btnVip", StringComparison.Ordinal));
        Assert.Contains("panel iap(Clone)/grid/0.00/lblTitle: label \"Starter Pack\"", shop);
        Assert.Contains("panel iap(Clone)/grid/1.00/lblTitle: label \"Pile of Gems\"", shop);
        Assert.Contains("Store: purchase of starter_pack not paid", r.Output);
        Assert.Contains("panel message(Clone)/lblMessage: label \"PurchaseFail\"", shop);
        Assert.Contains("POST /iap/log_status cfgIapPackageId=iap_starter&status=BeforePurchase&softwareVersion=2.1.7", r.Requests);
        Assert.Contains("POST /iap/log_status cfgIapPackageId=iap_starter&status=PurchaseFail&softwareVersion=2.1.7", r.Requests);
        Assert.DoesNotContain(r.Requests, q => q.Contains("/iap/verify"));

        string refused = r.Output.Split("== screen:")[2];
        Assert.Contains("accelerateRowList0/lblTitle: label \"VIP Points 100\"", refused);
        Assert.Contains("accelerateRowList0/lblGemCount: label \"100\"", refused);
        Assert.Contains("accelerateRowList1/lblTitle: label \"VIP Points 500\"", refused);
        Assert.Contains("accelerateRowList1/lblGemCount: label \"450\"", refused);
        Assert.Contains("panel message(Clone)/lblMessage: label \"not enough gem\"", refused);
        Assert.Equal(new[] { "POST /item/consume cfgThingId=vip_pts_100&stack=1&byGem=1&softwareVersion=2.1.7" },
            r.Requests.Where(q => q.Contains("/item/consume")).ToArray());
        Assert.Contains("panel get vip(Clone)/lblVipCurrent: label \"VIP 1\"", r.LastScreen);
        Assert.Contains("panel get vip(Clone)/lblVipPoints: label \"VIP Points : 100 / 500\"", r.LastScreen);
        Assert.Contains("panel main top(Clone)/lblGemAmount: label \"100\"", r.LastScreen);
    }

    // An ended offer is renewed at the start with one request, not one each frame while it is answered.
    [Fact]
    public void EndedOfferIsRenewedWithOneRequest()
    {
        PlayerSession.Server.OnRegister["Alkaid"] = a => a.Docs[GameServer.State.GameAccountType][0]["specialOffers"]!["2"]!["endAt"] = "2020-01-01T00:00:00Z";
        var r = PlayerSession.Play("Alkaid", "wait 2");
        Assert.Single(r.Requests, q => q.StartsWith("POST /item/special_offer/generate"));
    }

    // The second offer, bought and ended, is renewed at the start; the dark trader lists both offers. Buying the
    // gem offer, after a speed-up bought in the inventory, is confirmed and its reward pops up, its 5 copies merged,
    // and the inventory holds them. The credit offer (2 ruby) is refused with no credits; selling 20 Xenon
    // gives 2, which buy it.
    [Fact]
    public void DarkTraderOfferIsBoughtAfterConfirmation()
    {
        PlayerSession.Server.OnRegister["Orin"] = a =>
        {
            var offer = a.Docs[GameServer.State.GameAccountType][0]["specialOffers"]!["2"]!;
            offer["endAt"] = "2020-01-01T00:00:00Z";
            offer["bought"] = true;
        };
        var r = PlayerSession.Play("Orin", "wait 1", "click btnInventory", "click btnTab2Buy", "click btnBuyNUse",
            "click btnDarkTrader", "click btnBuy", "click Button(Clone)", "screen", "click btnNext",
            "click darkTraderItems1/btnBuy", "click Button(Clone)", "screen", "click Button(Clone)",
            "click btnSell", "click btnAdd", "click btnChoose", "click Button(Clone)", "click darkTraderItems1/btnBuy", "click Button(Clone)", "screen",
            "click btnInventory", "click btnTab1Inventory", "screen");
        string gem = r.Output.Substring(0, r.Output.IndexOf("> click btnNext", StringComparison.Ordinal)).Replace("\r", "");
        string refused = r.Output.Substring(0, r.Output.IndexOf("> click btnSell", StringComparison.Ordinal));
        Assert.Contains("POST /item/special_offer/generate x=1&softwareVersion=2.1.7", r.Requests);
        Assert.Contains("POST /item/special_offer/buy cfgOfferSeriesId=1&softwareVersion=2.1.7", r.Requests);
        Assert.Contains("panel dark trader(Clone)/darkTraderItems0/lblRubyAmount: label \"20\"", gem);
        Assert.Contains("panel dark trader(Clone)/darkTraderItems0/btnBuy: button (disabled)", gem);
        Assert.Contains("panel dark trader(Clone)/darkTraderItems1/lblRubyAmount: label \"2\"", gem);
        Assert.Contains("panel dark trader(Clone)/darkTraderItems1/btnBuy: button\n", gem);
        Assert.Contains("panel rewards(Clone)/lblYouHaveGot: label \"You've Got Special Offer.\"", gem);
        Assert.Contains("iapItemEntryViewList0/lblName: label \"Speed Up 5 min\"", gem);
        Assert.Contains("iapItemEntryViewList0/lblAmount: label \"x 5\"", gem);
        Assert.Contains("lblGemAmount: label \"175\"", gem);

        Assert.Contains("panel message(Clone)/lblMessage: label \"Not enough ruby.\"", refused);
        Assert.Equal(2, r.Requests.Count(q => q.StartsWith("POST /item/special_offer/buy cfgOfferSeriesId=2&")));
        string credit = r.Output.Split("== screen:")[3];
        Assert.Contains("panel dark trader(Clone)/lblCredits: label \"Galactic Credit: 0\"", credit);
        Assert.Contains("panel dark trader(Clone)/darkTraderItems1/btnBuy: button (disabled)", credit);
        Assert.Contains("accelerateRowViewList0/lblYouHave: label \"you have: 11\"", r.LastScreen);
    }

    // The free draw is sent without gems, its rewards pop up, and the free chest notification is
    // scheduled on the device stand-in; a second tap before the answer sends another free draw, refused as not due;
    // collecting closes the popup, and the free chest is on cooldown. The gem chest draws for 120 gems: its 2 picks pop
    // up merged into counts; a second draw with 80 gems left is refused. A draw is sent 2 s after the tap. The
    // account's draw list, expired, is renewed once.
    [Fact]
    public void FreeDrawShowsItsRewardsAndSchedulesTheFreeChestNotification()
    {
        PlayerSession.Server.OnRegister["Tova"] = a => a.Docs["Model.Game.UsrDrawLotList"][0]["nextDrawLotListAt"] = "2020-01-01T00:00:00Z";
        var r = PlayerSession.Play("Tova", "click btnDrawLot", "click btnDraw", "click btnDraw", "wait 3", "screen",
            "click buttonParent/Button(Clone)", "click btnNext", "screen",
            "click drawlotEntries0/btnDraw", "click drawlotEntries1/btnDraw", "wait 3", "screen",
            "click btnNext", "click drawlotEntries1/btnDraw", "wait 3", "screen");
        Assert.Contains("POST /item/drawlot cfgDrawLotId=dl_basic&times=1&byGem=0&softwareVersion=2.1.7", r.Requests);
        Assert.Contains("UTNotifications: #16 \"Free Draw lot Available!\"", r.Output);
        Assert.Single(r.Requests, q => q.Contains("/item/drawlotlist"));
        var screens = r.Output.Split("== screen:");
        Assert.Contains("panel rewards(Clone)/lblYouHaveGot: label \"You've Got Draw Lot.\"", screens[1]);
        Assert.Contains("drawlotEntries0/btnDraw: button (disabled)", screens[1]);
        Assert.Contains("panel message(Clone)/lblMessage: label \"The free draw is not ready yet.\"", screens[1]);
        Assert.DoesNotContain("panel rewards(Clone)", screens[2]);
        Assert.Matches("drawlotEntries0/lblCountdown: label \"23:5\\d:\\d\\d\"", screens[2]);
        Assert.Contains("drawlotEntries1/lblGem: label \"120\"", screens[2]);

        Assert.Equal(2, r.Requests.Count(q => q.Contains("cfgDrawLotId=dl_basic")));
        Assert.Equal(new[] { "POST /item/drawlot cfgDrawLotId=dl_gem&times=1&byGem=1&softwareVersion=2.1.7" },
            r.Requests.Where(q => q.Contains("cfgDrawLotId=dl_gem")).ToArray());
        var picks = Regex.Matches(screens[3], "iapItemEntryViewList\\d/lblName: label \"(.*)\"\\s+.*/lblAmount: label \"x (\\d)\"");
        Assert.All(picks, m => Assert.Contains(m.Groups[1].Value, new[] { "Speed Up 5 min", "Shield 24 h" }));
        Assert.Equal(2, picks.Sum(m => int.Parse(m.Groups[2].Value)));
        Assert.Contains("lblGemAmount: label \"80\"", screens[3]);
        Assert.Contains("panel message(Clone)/lblMessage: label \"not enough gem\"", screens[4]);
    }

    // A notification row switched off in the settings still shows off when the panel is opened again, the row
    // left alone on. The list's wrap grid brings its 19th type on when scrolled to the end (renaming the row it reuses
    // "18"), a push type: turning it off tells the server, and so does turning it on again.
    [Fact]
    public void NotificationRowsSwitchedOffStayOffAndPushTypesTellTheServer()
    {
        var r = PlayerSession.Play("Nell", "click btnSetting", "click btnS4PushNotification", "click notifyChoiceViewList0/notifyChoice",
            "click \"panel notification(Clone)/btnClose\"", "screen", "click btnS4PushNotification", "screen",
            "scroll grid 1750", "click 18/notifyChoice", "screen", "click 18/notifyChoice", "screen");
        var screens = r.Output.Split("== screen:");
        Assert.DoesNotContain("panel notification(Clone)", screens[1]);
        Assert.Contains("panel notification(Clone)/Scroll View/grid/notifyChoiceViewList0/utToggle: toggle off", screens[2]);
        Assert.Contains("panel notification(Clone)/Scroll View/grid/notifyChoiceViewList1/utToggle: toggle on", screens[2]);
        Assert.Contains("grid/18/lblName: label \"When one of your alliance capital is under attack\"", screens[3]);
        Assert.Contains("grid/18/utToggle: toggle off", screens[3]);
        Assert.Contains("POST /account/notification notificationType=CapitalAttackAlert&enable=0&softwareVersion=2.1.7", r.Requests);
        Assert.Contains("grid/18/utToggle: toggle on", r.LastScreen);
        Assert.Contains("POST /account/notification notificationType=CapitalAttackAlert&enable=1&softwareVersion=2.1.7", r.Requests);
    }

    // The sound switches and the display switch show their new state at the click, and the sound panel opened
    // again shows it kept; choosing German in the settings switches the HUD strings and tells the server.
    [Fact]
    public void SettingsSwitchSoundDisplayAndLanguage()
    {
        var r = PlayerSession.Play("Ulla", "click btnSetting", "click btnS2Sound", "screen", "click utBgm", "click utSfx", "screen",
            "click \"panel audio(Clone)/btnClose\"", "click btnS3Display", "click utDisplay", "screen", "click \"panel display(Clone)/btnClose\"",
            "click btnS2Sound", "screen", "click \"panel audio(Clone)/btnClose\"", "click btnS1Language", "click btnS7German", "screen");
        var screens = r.Output.Split("== screen:");
        Assert.Contains("panel audio(Clone)/utBgm: toggle on; button", screens[1]);
        Assert.Contains("panel audio(Clone)/utSfx: toggle on; button", screens[1]);
        Assert.Contains("panel audio(Clone)/utBgm: toggle off; button", screens[2]);
        Assert.Contains("panel audio(Clone)/utSfx: toggle off; button", screens[2]);
        Assert.Contains("panel display(Clone)/utDisplay: toggle off; button", screens[3]);
        Assert.Contains("panel audio(Clone)/utBgm: toggle off; button", screens[4]);
        Assert.Contains("POST /account/language language=DE&softwareVersion=2.1.7", r.Requests);
        Assert.Contains("lblShieldTimeLeft: label \"Aus\"", r.LastScreen);
    }
}

// The rules the jobs rest on, through the game's own view models and services.
[Collection("Unity engine")]
public class ShopSettingsRuleTests
{
    static UsrGameAccount SignIn()
    {
        RepositoryDao<CfgThing>.ClearRepository();
        foreach (var t in new[] { "speedup_5m", "energy_pack" })
        {
            RepositoryDao<CfgThing>.AddToRepository(t, new CfgThing { dataId = t, name = t + " name", icon = t + " icon" });
        }
        return InProcess.LogIn(new UsrGameAccount { id = "ga1", name = "Rule", gemCount = 100, consumableDict = new Dictionary<string, int>(), specialOffers = new Dictionary<string, ItemOffer>() });
    }

    // Ids repeated in a bundle are merged into counts in first-seen order; currencies follow in a fixed order,
    // only when positive.
    [Fact]
    public void RewardPopupMergesDuplicatesAndOrdersCurrencies()
    {
        SignIn();
        var bundle = new UsrRewardBundle
        {
            id = "b1", usrGameAccountId = "ga1", usrStageId = "", name = "Bundle",
            itemList = new List<string>(), equipmentList = new List<string>(), modifierList = new List<string>(),
            consumableList = new List<string> { "energy_pack", "speedup_5m", "energy_pack", "energy_pack" },
            money = 12345, resource3 = 7, gemCount = 0,
        };
        var vm = new PanelRewardsVM(InProcess.Bundle(new PanelRewardsVM.Parameters { usrRewardBundle = bundle, intro = "" }));
        Assert.Equal(new[] { "energy_pack name x 3", "speedup_5m name x 1", "Money x 12,345", "Dark Matter x 7" },
            vm.iapItemEntries.Select(e => e.name + " " + e.amount.Replace("\u00a0", ",")).ToArray());
        Assert.Equal("You've Got [00ff00]Bundle[-].", vm.youHaveGot);
    }

    // A type is on until the player turns it off; turning it off cancels what is scheduled and later schedules
    // of that type are skipped. The Scouting row switches both scouting types.
    [Fact]
    public void NotificationSwitchCancelsAndBlocksSchedules()
    {
        var type = NotificationService.NotifyType.ApFull;
        PlayerPrefs.DeleteKey("Push ApFull");
        var scheduled = UTNotifications.Manager.Instance.Scheduled;
        Assert.True(NotificationService.IsNotificationEnabled(type));

        NotificationService.ScheduleNotification(600, "AP", "full", type);
        Assert.Equal("AP", scheduled[(int)type].title);

        NotificationService.EnableNotification(NotificationService.NotifyType.Research, false);
        Assert.True(scheduled.ContainsKey((int)type));
        NotificationService.EnableNotification(type, false);
        Assert.False(scheduled.ContainsKey((int)type));
        Assert.Equal(0, PlayerPrefs.GetInt("Push ApFull", -1));

        NotificationService.ScheduleNotification(600, "AP", "full", type);
        Assert.False(scheduled.ContainsKey((int)type));

        new PanelNotificationVM().OnNotificationChange(NotificationService.NotifyType.Scouting, false);
        Assert.False(NotificationService.IsNotificationEnabled(NotificationService.NotifyType.Scouting1));
        Assert.False(NotificationService.IsNotificationEnabled(NotificationService.NotifyType.Scouting2));
        foreach (var key in new[] { "Push ApFull", "Push Research", "Push Scouting", "Push Scouting1", "Push Scouting2" })
            PlayerPrefs.DeleteKey(key);
    }

    // The free draw is available once freeDrawLotAt has passed.
    // The sound switches flip and are kept in PlayerPrefs, on (1) when never set.
    [Fact]
    public void FreeDrawTimeAndSoundSwitches()
    {
        var acc = SignIn();
        acc.freeDrawLotAt = DateTime.UtcNow.AddMinutes(-1);
        Assert.True(acc.IsFreeDrawLotAvailable());
        acc.freeDrawLotAt = DateTime.UtcNow.AddHours(1);
        Assert.False(acc.IsFreeDrawLotAvailable());

        PlayerPrefs.DeleteKey("bgm");
        PlayerPrefs.DeleteKey("sfx");
        var audio = new PanelAudioVM();
        Assert.True(audio.bgmEnabled);
        Assert.True(audio.sfxEnabled);
        audio.Bgm();
        Assert.Equal(0, PlayerPrefs.GetInt("bgm", -1));
        Assert.True(new PanelAudioVM().sfxEnabled);
        Assert.False(new PanelAudioVM().bgmEnabled);
        audio.Bgm();
        Assert.Equal(1, PlayerPrefs.GetInt("bgm", -1));
    }
}
