using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Model;
using Model.Battle;
using Model.Character;
using Model.Game;
using Model.Item;
using UnityEngine;
using Xunit;

// Fleets and battle: the defense formation, the mining fleets, choosing a stage, and the battle it starts.
// The new account holds an Offense1 formation (10001 x10, 11001 x3, bs1), a Defense1 one (11001 x3), a Mining1 one (bs1) and an
// Explore1 one (10001 x5), and stage s1 on Terra Nova is two pirate carriers (npc_cv1 x4 each).
[Collection("Fleets out")]
public class FleetBattleTests
{
    // HQ > Defense shows the defense formation's power and troops; with auto-fill turned off, Ok deploys it
    // with stage/update, and the formation is kept: reopened, its auto-fill stays off.
    [Fact]
    public void DefenseFormationIsDeployedFromTheHeadquarters()
    {
        var r = PlayerSession.Play("Aquila", "click btnZoom", "click btnOpen#1", "click \"icon button(Clone)#4\"", "screen", "click btnAutoFill",
            "click btnOk", "screen", "click \"Button(Clone)\"", "click btnOpen#1", "click \"icon button(Clone)#4\"", "screen");
        Assert.Contains("panel fleet setup(Clone)/lblFleet: label \"Defense Fleet I\"", r.Output);
        Assert.Contains("panel fleet setup(Clone)/lblPower: label \"36\"", r.Output);          // 11001 power 12 x 3
        Assert.Contains("panel fleet setup(Clone)/lblTroopCount: label \"47/50\"", r.Output);
        Assert.Contains("panel fleet setup(Clone)/utToggleAutoFill: toggle on", r.Output);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /stage/update refillFleet=0&fleetType=Defense1&desc=Defense Fleet I&minutes=1440000&count=1&x0=0&y0=0&z0=2&cfgShipId0=11001&usrShipId0=11001&stack0=3"));
        Assert.Contains("lblMessage: label \"Your mothership is now under protection of the Space Defense Fleet.\"", r.Output);
        Assert.Contains("panel fleet setup(Clone)/utToggleAutoFill: toggle off", r.LastScreen);
    }

    // Home's Mining (as HQ > Mining) lists the two mining fleets, empty (power 0) and idle. Mining Fleet I (its formation stored on
    // the account: one battleship) is edited and deployed for one hour (stage/update minutes=60, 10 AP), which closes
    // the panels. CfgGame.miningTime (10 s in the stand-in's data) later the client asks for its incidents
    // (stage/update_incident): Terra Nova's first is an ion storm, shown by the fleet's Status. Finishing it with gems
    // (137 for the hour left) brings the haul home: the battleship's 200 cargo of resource1 ("Energy"). Scouting Fleet I
    // (five carriers) is deployed for the default 4 hours and stopped: Cancel > Yes (stage/update minutes=0).
    [Fact]
    public void MiningFleetIsDeployedHasAnIncidentAndBringsItsHaul()
    {
        var r = PlayerSession.Play("Lupus", "click btnZoom", "click btnMining", "screen",
            "click btnFleetViews0/btnEdit", "click btnOk", "click slider/btnMinus", "click slider/btnMinus", "click slider/btnMinus",
            "click btnDeploy", "screen", "wait 12",
            "click btnOpen#1", "click \"icon button(Clone)#5\"", "screen", "click btnFleetViews0/btnStatus", "screen",
            "click \"panel mining(Clone)/btnClose\"", "click \"panel fleet(Clone)/btnClose\"",
            "click btnSpeedUp", "screen", "click btnFinishBuilding", "wait 1", "screen", "click btnNext", "wait 2",
            "click btnOpen#1", "click \"icon button(Clone)#6\"", "click btnFleetViews0/btnEdit", "click btnOk", "click btnDeploy", "wait 1",
            "click btnOpen#1", "click \"icon button(Clone)#6\"", "screen", "click btnFleetViews0/btnCancel", "click \"Button(Clone)\"", "wait 1", "screen");
        string o = r.Output, s = r.LastScreen;
        Assert.Contains("panel fleet(Clone)/lblTitle: label \"Mining Fleets\"", o);
        Assert.Contains("panel fleet(Clone)/btnFleetViews1/lblFleetName: label \"Mining Fleet II\"", o);
        Assert.Contains("panel fleet(Clone)/btnFleetViews0/btnCancel: button (disabled)", o);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /stage/update refillFleet=1&fleetType=Mining1&desc=Mining Fleet I&minutes=60&count=1&x0=0&y0=0&z0=2&cfgShipId0=bs1&usrShipId0=bs1&stack0=1"));
        // the deploy closes the confirmation, the setup and the fleet list, and says so on the top bar
        string deployed = o.Substring(o.IndexOf("> click btnDeploy"), o.IndexOf("> wait 12") - o.IndexOf("> click btnDeploy"));
        Assert.DoesNotContain("panel fleet setup(Clone)", deployed);
        Assert.DoesNotContain("panel fleet(Clone)", deployed);
        Assert.Contains("noticeRoot/000001/lblNotice: label \"Operation of Mining Fleet I started.\"", deployed);
        Assert.Contains("panel main top(Clone)/anAp: label \"190\"", deployed);                    // 200 - 1 h x 10
        Assert.Contains("progressRoot/panel progress(Clone)/lblTitle: label \"Mining...\"", deployed);
        Assert.Contains("panel fleet(Clone)/btnFleetViews0/lblPower: label \"100\"", o);
        Assert.Matches("btnFleetViews0/lblTimeToFinish: label \"00:59:[0-9][0-9]\"", o);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /stage/update_incident fleetType=Mining1&cfgConsumableId=&stack=0&byGem=0"));
        Assert.Contains("panel mining(Clone)/lblTitle: label \"Mining Fleet I\"", o);
        Assert.Contains("incidentRowViews0/lblDesc: label \"An ion storm slowed the drills.\"", o);
        Assert.Contains("panel accelerate(Clone)/lblGemCount: label \"137\"", o);                  // SpeedUpGemCost(60 min)
        Assert.Contains(r.Requests, q => q.StartsWith("POST /stage/update_incident fleetType=Mining1&cfgConsumableId=&stack=0&byGem=1"));
        Assert.Contains("panel rewards(Clone)/lblYouHaveGot: label \"Mining Finished. You've got:\"", o);
        Assert.Contains("iapItemEntryViewList0/lblAmount: label \"x 200\"", o);
        Assert.Contains("noticeRoot/000002/lblNotice: label \"Operation of Mining Fleet I finished.\"", o);
        Assert.Contains("panel main top(Clone)/anResource1: label \"2200\"", o);
        Assert.Contains("panel main top(Clone)/lblGemAmount: label \"63\"", o);

        Assert.Contains(r.Requests, q => q.StartsWith("POST /stage/update refillFleet=1&fleetType=Explore1&desc=Scouting Fleet I&minutes=240&count=1&x0=0&y0=0&z0=2&cfgShipId0=10001&usrShipId0=10001&stack0=5"));
        Assert.Contains("panel fleet(Clone)/btnFleetViews0/lblFleetName: label \"Scouting Fleet I\"", o);
        Assert.Matches(new System.Text.RegularExpressions.Regex("btnFleetViews0/btnStatus: button\r?$", System.Text.RegularExpressions.RegexOptions.Multiline), o);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /stage/update refillFleet=1&fleetType=Explore1&desc=&minutes=0&count=0"));
        Assert.Contains("noticeRoot/000004/lblNotice: label \"Operation of Scouting Fleet I aborted.\"", s);
        Assert.Contains("panel fleet(Clone)/btnFleetViews0/btnCancel: button (disabled)", s);
        Assert.Contains("panel fleet(Clone)/btnFleetViews0/btnStatus: button (disabled)", s);
    }

    // The refusal: with 4 AP, Fight on a stage of 5 AP is refused by the server (battle/stage), and the Battle
    // scene does not load.
    [Fact]
    public void StageNeedsItsAp()
    {
        PlayerSession.Server.OnRegister["Draco"] = a => a.Docs[GameServer.State.GameAccountType][0]["energy"] = 4;
        var r = PlayerSession.Play("Draco", "click btnBattle", "click stageEntryViewList0/btnSelect", "click btnFightPve", "screen");
        Assert.Contains(r.Requests, q => q.StartsWith("POST /battle/stage stageId=s1"));
        Assert.Contains("panel message(Clone)/lblMessage: label \"Not enough AP.\"", r.LastScreen);
        Assert.DoesNotContain("scene \"Battle\"", r.Output);
    }

    // Battle lists the planet's stages; a stage shows the enemy; Fight selects it (battle/stage; its 5
    // AP are taken when the fight is settled) and loads scene "Battle", the formation (10 carriers, 3 destroyers and
    // the battleship, whose crew Lin is set as Fleet > Add crew sets it) against the enemy; Battle sends the
    // formation (stage/update) and starts it. Once Lin's ultimate (Rally, 3 AP) is first ready the battle pauses for
    // its two-step help; at the second step the battleship's skill button fires the ultimate, and tapping the step
    // ends the help, which resumes the battle. Speed doubles the battle; the units fight until the enemy is destroyed,
    // a victory with the ships each side lost, submitted with battle/submit: the result panel shows the stage's exp and
    // no vault. Home then holds the stage's 500 money and 200 energy; a second fight shows the carriers lost and, the
    // help over, Auto opens.
    [Fact]
    public void StageIsChosenFoughtWithItsUltimateAndRewarded()
    {
        PlayerSession.Server.OnRegister["Hydra"] = a =>
        {
            var ships = a.Docs[GameServer.State.GameAccountType][0]["shipDict"]!;
            ships["bs1"]!["equipIdDict"] = new System.Text.Json.Nodes.JsonObject { ["Crew1"] = a.GameAccountId + "_crew_lin" };
            foreach (var id in new[] { "10001", "11001", "bs1" })
                ships[id]!["character"]!["stat"]!["critC"] = 0;                  // no crit ends the fight during the cut-in
        };
        var r = PlayerSession.Play("Hydra", "click btnBattle", "screen", "click stageEntryViewList0/btnSelect", "screen",
            "click btnFightPve", "screen", "click btnBattle", "wait 12", "screen", "click \"hint UltimateHelp1\"", "click btnSkill",
            "click \"panel battle control(Clone)/btnHelp\"", "click btnSpeed", "screen", "click \"hint UltimateHelp2\"", "wait 40",
            "screen", "click btnContinue", "wait 1", "screen",
            "click btnBattle", "click stageEntryViewList0/btnSelect", "click btnFightPve", "screen", "click btnBattle", "click btnAuto", "screen");
        string o = r.Output;
        Assert.Contains("stageEntryViewList0/lblName: label \"Pirate Outpost\\nPower : 40\\nAP -5\"", o);
        Assert.Contains("stageEntryViewList1/lblName: label \"Pirate Base\\nPower : 80\\nAP -5\"", o);
        Assert.Contains("panel enemy encountered(Clone)/lblPower: label \"Power 40\"", o);
        Assert.Contains("panel enemy encountered(Clone)/lblTroopCount: label \"Troop x 8\"", o);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /battle/stage stageId=s1"));
        Assert.Contains("== screen: scene \"Battle\" ==", o);
        Assert.Contains("panel fleet vs/lblEnergyCurrent: label \"AP:200\"", o);
        Assert.Contains("panel fleet vs/lblPlayerPower: label \"236\"", o);                      // 10 x 10 + 3 x 12 + 100
        Assert.Contains("panel fleet vs/lblEnemyPower: label \"40\"", o);
        Assert.Contains("panel fleet vs/lblTroopCount: label \"13/50\"", o);
        Assert.Contains("panel fleet vs/lblBcCount: label \"1/5\"", o);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /stage/update refillFleet=0&fleetType=Offense1&desc=&minutes=0&count=3&x0=1&y0=0&z0=1&cfgShipId0=10001&usrShipId0=10001&stack0=10"));
        Assert.Contains("panel battle control(Clone)/lblTimeLeft: label \"00:5", o);
        Assert.Contains("panel battle control(Clone)/btnSpeed: button sprite \"v8_battle_btn_speedup1\"", o);
        Assert.Contains("panel battle control(Clone)/btnAuto: button (disabled)", o);
        Assert.Contains("panel battle control(Clone)/grid/btn skill(Clone)/lblAp: label \"3\"", o);
        Assert.Contains("battle char ui(Clone)/sprite_hp: sprite \"v8_battle_bar_hp_e1\"", o);
        // the help's first step, then the ultimate fired at the second (once the help ends, the enemy falls in about two
        // seconds): once its cut-in, which hides the battle's panels, is over, the battle's own help pauses it there, and
        // its 3 AP are spent and its cooldown begun
        Assert.Contains("panel battle control(Clone)/hint UltimateHelp1: button", o);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /account/hint hint=UltimateHelp2"));
        int paused = o.IndexOf("> click \"panel battle control(Clone)/btnHelp\"");
        string fired = o.Substring(paused, o.IndexOf("> click \"hint UltimateHelp2\"") - paused);
        Assert.Contains("grid/btn skill(Clone)/btnSkill: button (disabled)", fired);
        Assert.Contains("grid/btn skill(Clone)/sptIcon: sprite \"bs1\" fill 0\n", fired.Replace("\r", ""));
        Assert.Contains("panel battle control(Clone)/lblAp: label \"0\"", fired);
        Assert.Contains(r.Requests, q => q.StartsWith("POST /battle/submit planetId=p1&scheduleId=&win=True&itemCount=5&shipCount=3&cfgShipId0=10001&") && q.Contains("&oppShipCount=2&oppCfgShipId0=10001&oppShipLost0=4&oppCfgShipId1=10001&oppShipLost1=4"));
        Assert.Contains("panel battle result(Clone)/labelVictory: label \"Victory\"", o);
        Assert.Contains("panel battle result(Clone)/lblExp: label \"Exp +20\"", o);
        Assert.Contains("panel battle result(Clone)/labelVaultDesc: label \"The opponent's vault has no effect.\"", o);
        // the reward rows (rb_stage1: the 5-minute speed-up, then the 500 money) and the carriers' lost row
        Assert.Contains("panel battle result(Clone)/rewardRoot/Scroll View/wrapContentRewards/rewardEntries0/sptIcon: sprite \"speedup\"", o);
        Assert.Contains("panel battle result(Clone)/rewardRoot/Scroll View/wrapContentRewards/rewardEntries1/lblStack: label \"500\"", o);
        Assert.Contains("panel battle result(Clone)/shipLostRoot/Scroll View/wrapContentShips/shipEntries0/sptIcon: sprite \"cv1\"", o);
        Assert.Matches("panel main top\\(Clone\\)/anMoney: label \"55[0-9][0-9]\"", o);          // 5000 + 500, and the trading floor's yield
        Assert.Matches("panel main top\\(Clone\\)/anResource1: label \"22[0-9][0-9]\"", o);     // 2000 + 200
        Assert.Contains("panel main top(Clone)/anAp: label \"195\"", o);                         // 200 - 5
        // the carriers lost are gone from the next fight's troops, which starts with the 195 AP left
        int lost = int.Parse(Regex.Match(string.Join("\n", r.Requests), "battle/submit .*&cfgShipId0=10001&shipLost0=([0-9]+)&").Groups[1].Value);
        Assert.Contains("panel fleet vs/lblTroopCount: label \"" + (13 - lost) + "/50\"", o);
        Assert.Contains("panel fleet vs/lblEnergyCurrent: label \"AP:195\"", o);
        string s = r.LastScreen;
        Assert.Contains("panel battle control(Clone)/btnAuto: button sprite \"v8_battle_btn_auto1\"", s);
    }

    // ---- the rules, in-process ----
    [Collection("Unity engine")]
    public class Rules
    {
        static Character Ship(int hp, int df, int atk, int dex)
        {
            return new Character
            {
                name = "ship", level = 1,
                stat = new CharStat { totalPower = 10, hp = hp, df = df, atk = atk, spd = 10, dex = dex },
                gameSkillList = new List<string> { "", "fb_shot" },
                elemStatDict = new Dictionary<ElemType, CharElemStat>(),
            };
        }

        static CfgDmgAction Shot(string id, double dmgPercMax = 0, double critDmgC = 0)
        {
            return new CfgDmgAction
            {
                id = id, dataId = id, actionType = GameActionType.Damage, position = ActionPos.UsrSelOpp, range = 200,
                nextGameActionId = "", nextGameActionIdOnFail = "", levelCurveId = "", successChance = 1,
                sName = new List<string>(), sSelf = new List<bool>(), sPos = new List<string>(),
                dmgC = 1, dmgPercMax = dmgPercMax, critDmgC = critDmgC, elemAtkType = ElemType.None,
            };
        }

        static int s_Battles;

        // The config a battle of two tank ships reads, and the ships (team A's and team B's, new ids each battle).
        static void Config(string idA, Character a, string idB, Character b)
        {
            if (RepositoryDao<CfgGame>.GetAll().Count == 0)
                RepositoryDao<CfgGame>.AddToRepository("1", new CfgGame { id = "1", dataId = "1", battleTime = 60 });
            var shot = Shot("fb_shot");
            RepositoryDao<CfgDmgAction>.AddToRepository(shot.repoId, shot);
            RepositoryDao<CfgBattleAction>.AddToRepository(shot.repoId, shot);
            RepositoryDao<CfgSkill>.AddToRepository("fb_shot", new CfgSkill { id = "fb_shot", dataId = "fb_shot", battleActionId = "fb_shot", skillPower = 1, cooldown = 1, buffId = "", skillType = SkillType.Damage });
            if (!RepositoryDao<CfgTactic>.GetAll().Values.Any(t => t.tactic == Tactic.TankNormal))
                RepositoryDao<CfgTactic>.AddToRepository("fb_tank", new CfgTactic { id = "fb_tank", dataId = "fb_tank", tactic = Tactic.TankNormal, buffIds = new List<string>() });
            RepositoryDao<CfgShip>.AddToRepository("fb_ship", new CfgShip { id = "fb_ship", dataId = "fb_ship", troopCount = 1, atkEffects = new[] { "fx_a", "fx_b" }, atkHits = new[] { "hit_a", "hit_b" } });
            foreach (var (id, ch) in new[] { (idA, a), (idB, b) })
                RepositoryDao<UsrShip>.AddToRepository(id, new UsrShip { id = id, dataId = id, cfgThingId = "fb_ship", classType = CharacterClass.Tank, star = 1, level = 1, stack = 1, count = 1, character = ch, equipIdDict = new Dictionary<EquipmentSlot, string>() });
        }

        static GBattle Battle(Character a, Character b)
        {
            string idA = "fb_a" + ++s_Battles, idB = "fb_b" + s_Battles;
            Config(idA, a, idB, b);
            var teamA = new List<UsrFleet> { new UsrFleet { usrHeroId = idA, team = Team.A, pos = new Vector3MF(0, 0, 0), count = 1, cfgStageId = "", usrStageId = "" } };
            var teamB = new List<UsrFleet> { new UsrFleet { usrHeroId = idB, team = Team.B, pos = new Vector3MF(0, 0, 300), count = 1, cfgStageId = "", usrStageId = "" } };
            var battle = new GBattle(teamA, teamB, Team.A);
            battle.StartIntro();
            battle.StartBattle();
            return battle;
        }

        // Damage: (dmgC + rand) x power x atk (+ flat atk buffs) x crit, less a quarter of the defense, plus the
        // percent-of-HP terms, rounded up; a shield takes damage first; a heal stops at max HP.
        [Fact]
        public void DamageShieldAndHealFollowTheFormulas()
        {
            var battle = Battle(Ship(100, 40, 20, 10), Ship(200, 40, 20, 20));
            GCharacter a = battle.teamAList[0], b = battle.teamBList[0];
            Assert.Equal(200, b.maxHp);
            var shot = new GDmgAction(Shot("fb_plain"), 1);
            Assert.Equal(10, Service.BattleService.CalculateDamage(a, b, shot, 1, false));        // 20 - 40/4
            Assert.Equal(30, Service.BattleService.CalculateDamage(a, b, shot, 2, false));        // 40 - 10
            Assert.Equal(0, Service.BattleService.CalculateDamage(b, a, new GDmgAction(Shot("fb_weak"), 1), 0.25, false));  // 5 - 10, floored
            Assert.Equal(30, Service.BattleService.CalculateDamage(a, b, new GDmgAction(Shot("fb_perc", 0.1), 1), 1, false)); // + 10% of 200
            Assert.Equal(30, Service.BattleService.CalculateDamage(a, b, new GDmgAction(Shot("fb_crit", 0, 1), 1), 1, true)); // 20 x 2 - 10

            var atkBuff = new CfgBuff { id = "fb_atk", dataId = "fb_atk", levelCurveId = "", cfgBattleActionId = "", stat = new CharStat { atk = 5 }, elemStat = new CharElemStat(), status = StatusEffect.AtkBuff, maxStack = 3 };
            RepositoryDao<CfgBuff>.AddToRepository(atkBuff.repoId, atkBuff);
            a.buffList.Add(new GBuff(atkBuff, 1, 1, 2));
            // a flat buff counts atk x power x stack, and a buff's power is already base x stack: 5 x 2 x 2
            Assert.Equal(30, Service.BattleService.CalculateDamage(a, b, shot, 1, false));        // (20 + 20) - 10

            // dex 20 against 10 steals spirit for sure, 10 against 20 never
            Assert.Equal(1.0, Service.BattleService.CalculateSpiritStealProbability(b, a));
            Assert.Equal(0.0, Service.BattleService.CalculateSpiritStealProbability(a, b));

            b.ApplyShield(30, 1, 10);
            Assert.Equal(30, b.shieldHp);
            b.ApplyDamage(a, b.currentHp, 50, b.shieldHp, false);
            Assert.Equal(0, b.shieldHp);
            Assert.Equal(180, b.currentHp);
            b.ApplyHeal(b.currentHp, 15);
            Assert.Equal(195, b.currentHp);
            b.ApplyHeal(b.currentHp, 15);
            Assert.Equal(200, b.currentHp);
            Assert.Equal(GameState.Active, battle.gameState);
        }

        // Action points grow by 0.5 a second up to 10, an ultimate's AP is taken from the team's pool, and running out
        // of time is a defeat.
        [Fact]
        public void ActionPointsGrowToTenAndTheTimeoutIsADefeat()
        {
            var battle = Battle(Ship(100, 10, 20, 10), Ship(100, 10, 20, 10));
            battle.Update(4f);
            Assert.Equal(2f, battle.teamAAp);
            Assert.Equal(0.2f, battle.CurrentAPPercent(Team.A));
            battle.Update(30f);
            Assert.Equal(10f, battle.teamAAp);
            Assert.Equal(10f, battle.teamBAp);
            battle.DeductAP(Team.A, 4);
            Assert.Equal(6f, battle.teamAAp);
            Assert.Equal(10f, battle.teamBAp);

            battle.TogglePause(true);
            battle.Update(100f);                                    // paused: the clock stands
            Assert.Equal(GameState.Paused, battle.gameState);
            Assert.Equal(34f, battle.timeElapsed);
            battle.TogglePause(false);
            battle.Update(battle.battleTime - battle.timeElapsed);
            Assert.Equal(GameState.Defeat, battle.gameState);
        }

        // The battle is won when the last enemy is destroyed, and lost when the player's own last ship is.
        [Fact]
        public void DestroyingTheLastShipDecidesTheBattle()
        {
            var won = Battle(Ship(100, 10, 20, 10), Ship(100, 10, 20, 10));
            GCharacter a = won.teamAList[0], b = won.teamBList[0];
            b.ApplyDamage(a, b.currentHp, 99, 0, false);
            Assert.Equal(GameState.Active, won.gameState);
            Assert.Equal(1, b.currentHp);
            b.ApplyDamage(a, b.currentHp, 5, 0, false);
            Assert.Equal(CharState.Dead, b.state);
            Assert.Equal(GameState.Victory, won.gameState);
            Assert.Same(a, won.GetEndingCharacter());

            var lost = Battle(Ship(100, 10, 20, 10), Ship(100, 10, 20, 10));
            a = lost.teamAList[0];
            b = lost.teamBList[0];
            a.ApplyDamage(b, a.currentHp, 100, 0, false);
            Assert.Equal(GameState.Defeat, lost.gameState);
        }

        // The result's card of a ship that lost units (showLost, as the result panel lists it) shows the HP lost, and
        // is marked destroyed only when the ship has no HP left.
        [Fact]
        public void LostShipIsMarkedDestroyedOnlyWithNoHpLeft()
        {
            RepositoryDao<UsrShip>.AddToRepository("fb_lost", new UsrShip { id = "fb_lost", dataId = "fb_lost", cfgThingId = "fb_ship", classType = CharacterClass.Tank, star = 1, level = 1, stack = 10, icon = "cv1", character = Ship(1000, 10, 20, 10) });
            var hit = new ViewModel.FleetItemWithHpVM(InProcess.Bundle(new ViewModel.FleetItemWithHpVM.Parameters { userheroId = "fb_lost", currentHp = 300, currentCount = 3, maxCount = 10, showLost = true }));
            Assert.Equal(700, hit.currentHp);
            Assert.False(hit.destroyed);
            var gone = new ViewModel.FleetItemWithHpVM(InProcess.Bundle(new ViewModel.FleetItemWithHpVM.Parameters { userheroId = "fb_lost", currentHp = 0, currentCount = 0, maxCount = 10, showLost = true }));
            Assert.True(gone.destroyed);
        }

        // A mining or scouting stage under way shows the share of its time gone by and the rest counted down (minutes,
        // then h:mm:ss); one not started, or past its finish, shows neither.
        [Fact]
        public void ExpeditionProgressIsTheShareOfItsTimeGoneBy()
        {
            var now = Service.TimeService.EstimatedServerTime();
            var stage = new Model.Battle.UsrStage { stageType = FleetType.Mining1, started = true, startTime = now.AddMinutes(-15), finishTime = now.AddMinutes(45) };
            stage.Update();
            Assert.Equal(45, stage.minutesToFinish, 1);
            Assert.Equal(0.25f, stage.progress, 2);
            Assert.Matches("^00:4[45]:[0-9][0-9]$", stage.timeToFinish);

            stage.finishTime = now.AddMinutes(-1);                  // over: the client asks the server for the haul
            stage.Update();
            Assert.Equal(0, stage.minutesToFinish);
            Assert.Equal(0f, stage.progress);
            Assert.Equal(string.Empty, stage.timeToFinish);

            stage.finishTime = now.AddMinutes(45);
            stage.started = false;                                  // stopped
            stage.Update();
            Assert.Equal(0f, stage.progress);
            Assert.Equal(string.Empty, stage.timeToFinish);
        }

        // Fleet power counts each slot's ship power by its share of the troop count (integer division); the
        // mothership's speed is 5 / max(1, mass^0.1).
        [Fact]
        public void FleetPowerAndMothershipSpeed()
        {
            var acc = new UsrGameAccount
            {
                id = "fb_acc", vals = new Dictionary<VarType, double>(),
                shipDict = new Dictionary<string, UsrShip>(), stageDict = new Dictionary<string, UsrStage>(),
            };
            RepositoryDao<CfgShip>.AddToRepository("fb_troop3", new CfgShip { id = "fb_troop3", dataId = "fb_troop3", troopCount = 4 });
            var heavy = new UsrShip { id = "fb_heavy", dataId = "fb_heavy", cfgThingId = "fb_troop3", classType = CharacterClass.Tank, stack = 2, mass = 512, character = new Character { stat = new CharStat { totalPower = 100 } } };
            var light = new UsrShip { id = "fb_light", dataId = "fb_light", cfgThingId = "fb_troop3", classType = CharacterClass.Speeder, stack = 0, mass = 9999, character = new Character { stat = new CharStat { totalPower = 10 } } };
            RepositoryDao<UsrShip>.AddToRepository(heavy.repoId, heavy);
            RepositoryDao<UsrShip>.AddToRepository(light.repoId, light);
            acc.shipDict["fb_heavy"] = heavy;
            acc.shipDict["fb_light"] = light;
            acc.stageDict["Defense1"] = new UsrStage { id = "fb_def", stageType = FleetType.Defense1, started = true, usrShipList = new[] { "fb_heavy", "fb_light" }, cfgShipList = new string[0], stack = new[] { 3, 3 } };

            InProcess.LogIn(acc);

            Assert.Equal(75 + 7, Service.FleetService.GetPowerFromAcc(FleetType.Defense1));     // 100x3/4 + 10x3/4
            Assert.Equal(0, Service.FleetService.GetPowerFromAcc(FleetType.Mining1));

            Assert.Equal(1024, acc.TotalMass());                    // 512 x 2; the empty stack adds nothing
            Assert.Equal(2.5f, acc.MothershipSpeedMult(), 3);       // 1024^0.1 = 2
            heavy.stack = 0;
            Assert.Equal(5f, acc.MothershipSpeedMult());            // no mass: the top speed
        }

        // Clearing a formation deletes all its saved slots, so a 12-ship layout leaves no ship to send.
        [Fact]
        public void ClearingAFormationEmptiesAllItsSlots()
        {
            for (int i = 1; i <= 12; i++)
            {
                PlayerPrefs.SetString("Explore6.Left" + i, "fb_slot" + i);
                PlayerPrefs.SetInt("Explore6.LeftCount" + i, 1);
            }
            Service.FleetService.RemoveFleetMapFromLocal(FleetType.Explore6);
            Assert.Equal(0, Service.FleetService.GetLocalCount("Explore6"));
        }
    }
}
