using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Model;
using Model.Game;
using UnityEngine;
using Xunit;

// The PvP half of Battle: Battle's Fight searches for another player's fleet out in space (battle/findPvp), and that
// fleet is fought as a stage's is. Terra Nova's search costs 5 AP and a battle 5 more. A base whose fleet is
// beaten by another player catches fire. The tests that send fleets out share a collection, so the fleet out last is
// the one a test sent.
[Collection("Fleets out")]
public class PvpTests
{
    // Zosma (30 AP) first fights the Pirate Outpost: the AP is taken when the fight is settled (Fight shows 30), and it
    // pays the stage (Exp +20). Ankaa then sends its Mining Fleet I (one battleship) out and stays at Home. Zosma, again,
    // searches (5 AP) and is shown Ankaa's fleet; Close releases it (battle/unlock_pvp); a new search (5 AP) and Fight
    // load the formation against that fleet, and Zosma's (carriers, destroyers and a battleship) wins, settled as PvP (5
    // AP, Exp +0, logged as PvP): the result panel reads the fight's attack event (no vault). The Outpost after it is
    // fought and paid as the stage, and Ankaa is not attacked again; with the 5 AP left a search is warned of, and once
    // confirmed it does not find Ankaa's fleet again: its one battleship was lost, so the fleet is gone.
    // Ankaa, told by the server, sees its base on fire: the stop-fire button, and its mail badge counts the defense
    // report (its updates fetched on "usrupdate"); fighting the fire starts its timer, gems finish it and the client then
    // puts it out; its defense reports list the fight. Its beaten Mining Fleet I is home with no ship left: no progress
    // bar of its own (the fire's is the only one), and the fleet panel shows it at power 0 with no mission to cancel.
    [Fact]
    public void OpponentIsSearchedReleasedAndFoughtAndItsBaseBurns()
    {
        string[] outpost = { "click btnBattle", "click stageEntryViewList0/btnSelect", "click btnFightPve", "screen", "click btnBattle", "wait 12",
            "click btnSpeed", "wait 40", "screen", "click btnContinue", "wait 1" };
        PlayerSession.Server.OnRegister["Zosma"] = a => a.Docs[GameServer.State.GameAccountType][0]["energy"] = 30;
        var stage = PlayerSession.Play("Zosma", outpost.Append("screen").ToArray());
        var defender = System.Threading.Tasks.Task.Run(() => PlayerSession.Play("Ankaa", "click btnMining", "click btnFleetViews0/btnEdit",
            "click btnOk", "click btnDeploy", "wait 170", "screen", "click btnStopFire", "screen", "click btnSpeedUp", "screen",
            "click btnFinishBuilding", "wait 1", "screen", "click btnMail", "click btnDefend", "screen",
            "click \"panel attack events(Clone)/btnClose\"", "click btnMining", "screen"));
        for (int i = 0; i < 240 && !PlayerSession.Server.Accounts.Values.Any(a => a.Name == "Ankaa" && (bool?)a.Docs[GameServer.State.GameAccountType][0]["stageDict"]!["Mining1"]!["started"] == true); i++)
            System.Threading.Thread.Sleep(500);
        var r = PlayerSession.Restart("Zosma", new[] { "click btnBattle", "click btnFight", "screen",
            "click \"panel enemy encountered(Clone)/btnClose\"", "screen", "click btnFight",
            "click \"panel enemy encountered(Clone)/btnFight\"", "screen", "click btnBattle", "wait 12", "click btnSpeed", "wait 50", "screen",
            "click btnContinue", "wait 1", "screen" }.Concat(outpost).Concat(new[] { "click btnMail", "screen", "click \"panel attack events(Clone)/btnClose\"",
            "click btnBattle", "click btnFight", "screen", "click \"Button(Clone)\"", "wait 1", "screen" }).ToArray());
        var d = defender.Result;
        string o = r.Output, s0 = stage.Output;
        var fights = Regex.Split(o, "> click btnContinue");

        Assert.Contains("panel fleet vs/lblEnergyCurrent: label \"AP:30\"", s0);
        Assert.Contains("panel battle result(Clone)/lblExp: label \"Exp +20\"", s0);
        Assert.Contains("panel main top(Clone)/anAp: label \"25\"", stage.LastScreen);
        Assert.Contains("panel enemy encountered(Clone)/lblName: label \"Ankaa (Mining Fleet I)\"", o);
        Assert.Contains("panel enemy encountered(Clone)/lblPower: label \"Power 100\"", o);
        Assert.Contains("panel enemy encountered(Clone)/btnSearch: button", o);
        Assert.Equal(new[] { "findPvp", "unlock_pvp", "findPvp", "findPvp" },
            r.Requests.Where(q => q.StartsWith("POST /battle/findPvp") || q.StartsWith("POST /battle/unlock_pvp")).Select(q => q.Split(' ')[1].Substring(8)));
        int closed = o.IndexOf("== screen", o.IndexOf("> click \"panel enemy encountered(Clone)/btnClose\"", StringComparison.Ordinal), StringComparison.Ordinal);
        Assert.DoesNotContain("panel enemy encountered(Clone)/", o.Substring(closed, o.IndexOf("> click btnFight", closed, StringComparison.Ordinal) - closed));

        // the PvP fight (fights[1]), then the Outpost (fights[2]), then the attack reports and a search at 5 AP
        Assert.Contains("panel fleet vs/lblEnemyName: label \"Ankaa\"", fights[1]);
        Assert.Contains("panel fleet vs/lblEnergyCurrent: label \"AP:15\"", fights[1]);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /stage/update refillFleet=0&fleetType=Offense1&"));
        Assert.Contains(r.Requests, q => q.StartsWith("POST /battle/submit planetId=p1&scheduleId=&win=True&") && q.Contains("&oppShipCount=1&oppCfgShipId0=bs1&oppShipLost0=1"));
        Assert.Contains("Analytics: gp2_battle_start type=space_pvp", fights[1]);
        Assert.Contains("panel battle result(Clone)/labelVictory: label \"Victory\"", fights[1]);
        Assert.Contains("panel battle result(Clone)/lblExp: label \"Exp +0\"", fights[1]);
        Assert.Contains("panel battle result(Clone)/labelVaultDesc: label \"The opponent's vault has no effect.\"", fights[1]);
        Assert.Contains("panel main top(Clone)/anAp: label \"10\"", fights[2]);
        Assert.Contains("panel fleet vs/lblEnergyCurrent: label \"AP:10\"", fights[2]);
        Assert.Contains("Analytics: gp2_battle_start type=space_pve", fights[2]);
        Assert.Contains("panel battle result(Clone)/lblExp: label \"Exp +20\"", fights[2]);
        Assert.Contains("grid/attackEvents0/lblName: label \"Ankaa (Mining Fleet I)\"", fights[3]);
        Assert.DoesNotContain("grid/attackEvents1/", fights[3]);
        Assert.Contains("panel main top(Clone)/anAp: label \"5\"", fights[3]);
        Assert.Contains("panel message(Clone)/lblMessage: label \"You don't have enough energy to fight. Are you sure to search for opponent?\"", fights[3]);
        Assert.DoesNotContain("panel enemy encountered(Clone)/lblName: label \"Ankaa", r.LastScreen);

        // Ankaa's side (the fire's progress bar the only one: the beaten fleet has none): the fire, put out with gems
        // (SpeedUpGemCost(5 min) = 23), the defense report, and the fleet gone
        string f = d.Output;
        Assert.Contains("panel main top(Clone)/btnStopFire: button", f);
        Assert.Contains("objFireWarning/lblFireWarning: label \"Mothership is on fire.", f);
        Assert.Contains("panel main top(Clone)/unreadMail/lblCount: label \"2\"", f.Substring(0, f.IndexOf("> click btnStopFire")));   // welcome mail + the report
        string fighting = f.Substring(f.IndexOf("> click btnStopFire"), f.IndexOf("> click btnSpeedUp") - f.IndexOf("> click btnStopFire"));
        Assert.Single(Regex.Matches(fighting, "progressRoot/panel progress\\(Clone\\)/lblTitle"));
        Assert.Contains("progressRoot/panel progress(Clone)/lblTitle: label \"Fire Fighting...\"", f);
        Assert.Contains("panel accelerate(Clone)/lblGemCount: label \"23\"", f);
        Assert.Contains(d.Requests, q => q.StartsWith("GET /usrdoc/Model.Game.UsrGameAccount/"));
        Assert.Contains(d.Requests, q => q.StartsWith("POST /farm/fight_fire"));
        Assert.Contains(d.Requests, q => q.StartsWith("POST /farm/speedup_fight_fire cfgConsumableId=&stack=0&byGem=1"));
        Assert.Contains(d.Requests, q => q.StartsWith("POST /farm/stop_fire"));
        string put = f.Substring(f.IndexOf("> click btnFinishBuilding"));
        Assert.DoesNotContain("btnStopFire", put);
        Assert.DoesNotContain("Fire Fighting...", put);
        Assert.Contains("panel main top(Clone)/lblGemAmount: label \"177\"", put);
        Assert.Contains("grid/attackEvents0/lblName: label \"Zosma → Mining Fleet I\"", put);
        Assert.Contains("grid/attackEvents0/lblBattleStatus: label \"You lose.\"", put);
        Assert.Contains("btnFleetViews0/lblPower: label \"0\"", d.LastScreen);
        Assert.Contains("btnFleetViews0/btnCancel: button (disabled)", d.LastScreen);
    }

    // ---- the rules, in-process ----
    [Collection("Unity engine")]
    public class Rules
    {
        // PvP opens at CfgGame's pvpLevelLock; fighting a player more than pvpLvlAllowance levels lower costs
        // ptPvpMult reputation points a level of difference.
        [Fact]
        public void LevelLockAndReputationLossFollowTheLevels()
        {
            if (RepositoryDao<CfgGame>.GetAll().Count == 0)
                RepositoryDao<CfgGame>.AddToRepository("1", new CfgGame { id = "1", dataId = "1", battleTime = 60 });
            if (RepositoryDao<CfgReputation>.GetAll().Count == 0)
                RepositoryDao<CfgReputation>.AddToRepository("1", new CfgReputation { id = "1", dataId = "1", pvpLvlAllowance = 5, ptPvpMult = 2, levels = new List<int>() });
            var game = RepositoryDao<CfgGame>.GetAll().First().Value;
            var rep = RepositoryDao<CfgReputation>.GetAll().First().Value;
            var acc = new UsrGameAccount { id = "pvp_acc", level = 12, vals = new Dictionary<VarType, double>() };
            InProcess.LogIn(acc);

            int lockLevel = game.pvpLevelLock;
            try
            {
                game.pvpLevelLock = 13;
                Assert.False(Service.GameAccountService.IsPvpUnlocked);
                Assert.False(Service.GameAccountService.IsAllianceEnabled());
                game.pvpLevelLock = 12;
                Assert.True(Service.GameAccountService.IsPvpUnlocked);
                Assert.Equal(12, Service.GameAccountService.PvpLevelLock);
            }
            finally
            {
                game.pvpLevelLock = lockLevel;
            }

            int lower = 12 - rep.pvpLvlAllowance;                   // just within the allowance
            Assert.False(Service.GameAccountService.WillReputationBeDeductedWhenPvp(lower));
            Assert.False(Service.GameAccountService.WillReputationBeDeductedWhenPvp(20));
            Assert.True(Service.GameAccountService.WillReputationBeDeductedWhenPvp(lower - 1));
            Assert.Equal(rep.pvpLvlAllowance + 1, Service.GameAccountService.LevelDiff(lower - 1));
            Assert.Equal((rep.pvpLvlAllowance + 1) * rep.ptPvpMult, Service.GameAccountService.ReputationDeductedWhenPvp(lower - 1));
        }

        // A PvP stage held for more than 10 minutes has expired (MetaGameVM then releases it); the clock starts when the
        // stage id changes, and no stage held never expires.
        [Fact]
        public void PvpStageExpiresTenMinutesAfterItIsLocked()
        {
            var acc = new UsrGameAccount { id = "pvp_exp" };
            acc.pvpUsrStageId = string.Empty;
            acc.pvpStageLockAt = DateTime.Now.AddHours(-1);
            Assert.False(acc.PvpStageExpired());

            acc.pvpUsrStageId = "opp_Mining1";
            Assert.False(acc.PvpStageExpired());
            acc.pvpStageLockAt = DateTime.Now.AddMinutes(-9);
            Assert.False(acc.PvpStageExpired());
            acc.pvpStageLockAt = DateTime.Now.AddMinutes(-11);
            Assert.True(acc.PvpStageExpired());
            acc.pvpUsrStageId = "opp_Mining1";                      // the same id keeps the old stamp
            Assert.True(acc.PvpStageExpired());
            acc.pvpUsrStageId = "opp_Mining2";                      // a new one restarts it
            Assert.False(acc.PvpStageExpired());
        }
    }
}
