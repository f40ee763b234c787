using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Model;
using Model.Game;
using Model.Selreza;
using UnityEngine;
using Xunit;

// Job 23, the PvP half: Battle's Fight searches for another player's fleet out in space (battle/findPvp), and that
// fleet is fought as a stage's is. Terra Nova's search costs 5 AP and a battle 5 more.
public class PvpTests
{
    // Ankaa sends its Mining Fleet I (one battleship) out. Zosma, with 8 AP (enough to search, not to search and then
    // fight), is warned first; OK searches and shows the opponent the server picked; Close releases it
    // (battle/unlock_pvp); a new search and Fight load the formation against that fleet (another test's may have
    // gone out last), and the battle is submitted.
    [Fact]
    public void OpponentIsSearchedReleasedAndFought()
    {
        PlayerSession.Play("Ankaa", "click btnZoom", "click btnOpen#1", "click \"icon button(Clone)#5\"",
            "click btnFleetViews0/btnEdit", "click btnOk", "click btnDeploy", "wait 1");
        PlayerSession.Server.OnRegister["Zosma"] = a => a.Docs[GameServer.State.GameAccountType][0]["energy"] = 8;
        var r = PlayerSession.Play("Zosma", "click btnBattle", "click btnFight", "screen", "click \"Button(Clone)\"", "screen",
            "click \"panel enemy encountered(Clone)/btnClose\"", "screen", "click btnFight", "click \"Button(Clone)\"",
            "click \"panel enemy encountered(Clone)/btnFight\"", "screen", "click btnBattle", "wait 12", "click btnSpeed", "wait 50", "screen");
        string o = r.Output;
        var zosma = PlayerSession.Server.Accounts.Values.Single(a => a.Name == "Zosma").Docs[GameServer.State.GameAccountType][0];
        string opponent = PlayerSession.Server.Accounts.Values.Single(a => a.GameAccountId == (string)zosma["pvpOpponentId"]).Name;

        Assert.Contains("panel message(Clone)/lblMessage: label \"You don't have enough energy to fight. Are you sure to search for opponent?\"", o);
        // the fleet out last on the server: Ankaa's Mining Fleet I (one battleship), or one another test sent out meanwhile
        var found = Regex.Match(o, "panel enemy encountered\\(Clone\\)/lblName: label \"(\\w+) \\(\\w+ Fleet I+\\)\"");
        Assert.Contains(found.Groups[1].Value, PlayerSession.Server.Accounts.Values.Where(a => a.Name != "Zosma").Select(a => a.Name));
        Assert.Matches("panel enemy encountered\\(Clone\\)/lblPower: label \"Power [1-9]", o);
        Assert.Contains("panel enemy encountered(Clone)/btnSearch: button", o);
        Assert.Equal(new[] { "findPvp", "unlock_pvp", "findPvp" },
            r.Requests.Where(q => q.StartsWith("POST /battle/findPvp") || q.StartsWith("POST /battle/unlock_pvp")).Select(q => q.Split(' ')[1].Substring(8)));
        int closed = o.IndexOf("== screen", o.IndexOf("> click \"panel enemy encountered(Clone)/btnClose\"", StringComparison.Ordinal), StringComparison.Ordinal);
        Assert.DoesNotContain("panel enemy encountered(Clone)/", o.Substring(closed, o.IndexOf("> click btnFight", closed, StringComparison.Ordinal) - closed));

        Assert.Contains("panel fleet vs/lblEnemyName: label \"" + opponent + "\"", o);
        Assert.Matches("panel fleet vs/lblEnemyPower: label \"[1-9]", o);
        Assert.Contains("panel fleet vs/lblEnergyCurrent: label \"AP:8\"", o);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /stage/update refillFleet=0&fleetType=Offense1&"));
        Assert.Contains(r.Requests, q => q.StartsWith("POST /battle/submit planetId=p1&scheduleId=&win=") && q.Contains("&oppShipCount=") && q.Contains("&oppCfgShipId0="));
        // a defeat goes back Home; a victory (a weaker fleet went out last) shows the result panel
        Assert.Matches("== screen: scene \"Home\" ==|panel battle result\\(Clone\\)/labelVictory: label \"Victory\"", r.LastScreen);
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
            InProcess.UseServer("http://127.0.0.1:1");
            var ua = new UsrAccount { id = "u_pvp_acc", usrGameAccountId = acc.id };
            RepositoryDao<UsrAccount>.AddToRepository(ua.repoId, ua);
            RepositoryDao<UsrGameAccount>.AddToRepository(acc.repoId, acc);
            PlayerPrefs.SetString(Constant.Url() + "uid", ua.id);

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
