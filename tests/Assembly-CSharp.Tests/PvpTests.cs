using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Model;
using Model.Game;
using UnityEngine;
using Xunit;

// Job 23, the PvP half: Battle's Fight searches for another player's fleet out in space (battle/findPvp), and that
// fleet is fought as a stage's is. Terra Nova's search costs 5 AP and a battle 5 more. Job 20: a base whose fleet is
// beaten by another player catches fire. The tests that send fleets out share a collection, so the fleet out last is
// the one a test sent.
[Collection("Fleets out")]
public class PvpTests
{
    // Ankaa sends its Mining Fleet I (one battleship) out and stays at Home. Zosma, with 8 AP (enough to search, not to
    // search and then fight), is warned first; OK searches and shows Ankaa's fleet; Close releases it
    // (battle/unlock_pvp); a new search and Fight load the formation against that fleet, and Zosma's (carriers,
    // destroyers and a battleship) wins: the result panel reads the fight's attack event (no vault). Ankaa, told by the
    // server, sees its base on fire: the stop-fire button; fighting the fire starts its timer, gems finish it and the
    // client then puts it out; its defense reports list the fight.
    [Fact]
    public void OpponentIsSearchedReleasedAndFoughtAndItsBaseBurns()
    {
        var defender = System.Threading.Tasks.Task.Run(() => PlayerSession.Play("Ankaa", "click btnMining", "click btnFleetViews0/btnEdit",
            "click btnOk", "click btnDeploy", "wait 170", "screen", "click btnStopFire", "screen", "click btnSpeedUp#2", "screen",
            "click btnFinishBuilding", "wait 1", "screen", "click btnMail", "click btnDefend", "screen"));
        for (int i = 0; i < 240 && !PlayerSession.Server.Accounts.Values.Any(a => a.Name == "Ankaa" && (bool?)a.Docs[GameServer.State.GameAccountType][0]["stageDict"]!["Mining1"]!["started"] == true); i++)
            System.Threading.Thread.Sleep(500);
        PlayerSession.Server.OnRegister["Zosma"] = a => a.Docs[GameServer.State.GameAccountType][0]["energy"] = 8;
        var r = PlayerSession.Play("Zosma", "click btnBattle", "click btnFight", "screen", "click \"Button(Clone)\"", "screen",
            "click \"panel enemy encountered(Clone)/btnClose\"", "screen", "click btnFight", "click \"Button(Clone)\"",
            "click \"panel enemy encountered(Clone)/btnFight\"", "screen", "click btnBattle", "wait 12", "click btnSpeed", "wait 50", "screen");
        var d = defender.Result;
        string o = r.Output;

        Assert.Contains("panel message(Clone)/lblMessage: label \"You don't have enough energy to fight. Are you sure to search for opponent?\"", o);
        Assert.Contains("panel enemy encountered(Clone)/lblName: label \"Ankaa (Mining Fleet I)\"", o);
        Assert.Contains("panel enemy encountered(Clone)/lblPower: label \"Power 100\"", o);
        Assert.Contains("panel enemy encountered(Clone)/btnSearch: button", o);
        Assert.Equal(new[] { "findPvp", "unlock_pvp", "findPvp" },
            r.Requests.Where(q => q.StartsWith("POST /battle/findPvp") || q.StartsWith("POST /battle/unlock_pvp")).Select(q => q.Split(' ')[1].Substring(8)));
        int closed = o.IndexOf("== screen", o.IndexOf("> click \"panel enemy encountered(Clone)/btnClose\"", StringComparison.Ordinal), StringComparison.Ordinal);
        Assert.DoesNotContain("panel enemy encountered(Clone)/", o.Substring(closed, o.IndexOf("> click btnFight", closed, StringComparison.Ordinal) - closed));

        Assert.Contains("panel fleet vs/lblEnemyName: label \"Ankaa\"", o);
        Assert.Contains("panel fleet vs/lblEnergyCurrent: label \"AP:8\"", o);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /stage/update refillFleet=0&fleetType=Offense1&"));
        Assert.Contains(r.Requests, q => q.StartsWith("POST /battle/submit planetId=p1&scheduleId=&win=True&") && q.Contains("&oppShipCount=1&oppCfgShipId0=bs1&oppShipLost0=1"));
        string s = r.LastScreen;
        Assert.Contains("panel battle result(Clone)/labelVictory: label \"Victory\"", s);
        Assert.Contains("panel battle result(Clone)/labelVaultDesc: label \"The opponent's vault has no effect.\"", s);

        // Ankaa's side (its mining fleet's progress bar first, the fire's second): the fire, put out with gems (SpeedUpGemCost(5 min) = 23), and the defense report
        string f = d.Output;
        Assert.Contains("panel main top(Clone)/btnStopFire: button", f);
        Assert.Contains("objFireWarning/lblFireWarning: label \"Mothership is on fire.", f);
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
        Assert.Contains("grid/attackEvents0/lblName: label \"Zosma → Mining Fleet I\"", d.LastScreen);
        Assert.Contains("grid/attackEvents0/lblBattleStatus: label \"You lose.\"", d.LastScreen);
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
