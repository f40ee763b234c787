/*
 * Runs one battle between two lists of fleets. The constructor turns each UsrFleet into a GShip
 * with a tactic and stat values, fills teamAList, teamBList and the shared characterList, and sums
 * each team's power. Callers then move gameState from Loading to Intro (StartIntro) to Active
 * (StartBattle), and into side states such as Paused, Cutscene and Ultimate. Update advances the
 * clock, action points and automatic ultimates each frame. CharacterKilled and the timer in Update
 * end the battle with Victory or Defeat, judged against mainTeam.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Model.Character;
using Model.Item;
using UnityEngine;

namespace Model.Battle
{
	public class UltimateAct
	{
		public GCharacter character;
		public int seed;
	}

	public class GBattle : GObject
	{
		// Constructor

		public GBattle(List<UsrFleet> teamA, List<UsrFleet> teamB, Team kMainTeam)
		{
			timeElapsed = 0;
			// Takes the first CfgGame in the repository. Battle length is at least 60 seconds, so
			// a configured 45 becomes 60.
			var cfgGame = RepositoryDao<Model.Game.CfgGame>.GetAll().First().Value;
			battleTime = Mathf.Max(cfgGame.battleTime, 60);
			// Runs before any ship is built so that timeLeft is filled in from the start;
			// timeElapsed is already 0 here.
			FormatTimeLeft();

			var usrAccount = Service.GameAccountService.GetUsrGameAccount();

			characterList = new ObservableCollection<GCharacter>();

			Dictionary<VarType, double> vals = null;

			// Counts fleets within a team from 0; it is reset before team B.
			int position = 0;
			foreach (var item in teamA)
			{
				// An empty cfgStageId means the fleet does not come from a config stage. In that
				// case a user stage or the saved-preference fallback decides the tactic.
				var cfgStage = item.cfgStageId == string.Empty ? null : Service.BattleService.GetCfgStageById(item.cfgStageId);
				var usrShip = RepositoryDao<UsrShip>.Get(item.usrHeroId);
				UsrStage usrStage = RepositoryDao<UsrStage>.Get(item.usrStageId);

				Tactic tactic = Tactic.TankNormal;
				// Tactic source order is config stage, then user stage, then a saved preference.
				// For a team A Tank the preference key is "TestOffense1.LeftTank", with TankNormal
				// as the default when the key is absent. A class matching no case keeps
				// TankNormal.
				switch (usrShip.classType)
				{
					case CharacterClass.Tank:
					case CharacterClass.BsTank:
						if (cfgStage != null)
						{
							tactic = cfgStage.tactics[CharacterClass.Tank];
						}
						else if (usrStage != null)
						{
							tactic = usrStage.tactics[CharacterClass.Tank];
						}
						else
						{
							tactic = Service.FleetService.GetTactic(PlayerPrefs.GetString(string.Format("{3}{0}.{1}{2}", FleetType.Offense1.ToString(), "Left", CharacterClass.Tank.ToString(), "Test"), Tactic.TankNormal.ToString()));
						}
						break;

					case CharacterClass.Speeder:
					case CharacterClass.BsSpeeder:
						if (cfgStage != null)
						{
							tactic = cfgStage.tactics[CharacterClass.Speeder];
						}
						else if (usrStage != null)
						{
							tactic = usrStage.tactics[CharacterClass.Speeder];
						}
						else
						{
							tactic = Service.FleetService.GetTactic(PlayerPrefs.GetString(string.Format("{3}{0}.{1}{2}", FleetType.Offense1.ToString(), "Left", CharacterClass.Speeder.ToString(), "Test"), Tactic.SpeederNormal.ToString()));
						}
						break;

					case CharacterClass.Ranger:
					case CharacterClass.BsRanger:
						if (cfgStage != null)
						{
							tactic = cfgStage.tactics[CharacterClass.Ranger];
						}
						else if (usrStage != null)
						{
							tactic = usrStage.tactics[CharacterClass.Ranger];
						}
						else
						{
							tactic = Service.FleetService.GetTactic(PlayerPrefs.GetString(string.Format("{3}{0}.{1}{2}", FleetType.Offense1.ToString(), "Left", CharacterClass.Ranger.ToString(), "Test"), Tactic.RangerNormal.ToString()));
						}
						break;
				}

				// Each SpeederHidden ship raises hiddenShips. HiddenShipAppear lowers it, and
				// Update recomputes convex hulls only while it is above zero.
				if (tactic == Tactic.SpeederHidden)
				{
					hiddenShips++;
				}

				// A ship with a non-empty dataId gets no stat values. Otherwise it gets the
				// account's values when there is no config stage, or the config stage's values.
				// vals is reassigned on every pass, so nothing carries over between fleets.
				if (usrShip.dataId != string.Empty)
				{
					vals = new Dictionary<VarType, double>();
				}
				else if (cfgStage == null)
				{
					vals = usrAccount.vals;
				}
				else
				{
					vals = cfgStage.vals;
				}

				GShip gShip = new GShip(usrShip, item.team, position, this, item.pos.v, item.count, usrShip.count, vals, tactic);
				characterList.Add(gShip);
				teamAList.Add(gShip);
				gShip.ActivateAI();
				// Power is scaled by this fleet's share of the ship's count. A fleet of 2 from a
				// ship with count 4 adds about half of Power(vals); the product is taken before
				// the division.
				teamAPower += gShip.usrShip.Power(vals) * item.count / gShip.usrShip.count;
				position++;
			}
			
			position = 0;
			foreach (var item in teamB)
			{
				var cfgStage = item.cfgStageId == string.Empty ? null : Service.BattleService.GetCfgStageById(item.cfgStageId);
				UsrStage usrStage = RepositoryDao<UsrStage>.Get(item.usrStageId);
				var usrShip = RepositoryDao<UsrShip>.Get(item.usrHeroId);
				// A config stage's values apply only once the account's demo battle is finished. A
				// user stage uses its own values; with neither, the dictionary is empty.
				if (cfgStage != null)
				{
					vals = usrAccount.DemoBattleFinished() ? cfgStage.vals : new Dictionary<VarType, double>();
				}
				else if (usrStage != null)
				{
					vals = usrStage.vals;
				}
				else
				{
					vals = new Dictionary<VarType, double>();
				}

				Tactic tactic = Tactic.TankNormal;
				switch (usrShip.classType)
				{
					case CharacterClass.Tank:
					case CharacterClass.BsTank:
						if (cfgStage != null)
						{
							tactic = cfgStage.tactics[CharacterClass.Tank];
						}
						else if (usrStage != null && usrStage.tactics != null && usrStage.tactics.ContainsKey(CharacterClass.Tank))
						{
							tactic = usrStage.tactics[CharacterClass.Tank];
						}
						else
						{
							tactic = Service.FleetService.GetTactic(PlayerPrefs.GetString(string.Format("{3}{0}.{1}{2}", FleetType.Offense1.ToString(), "Right", CharacterClass.Tank.ToString(), "Test"), Tactic.TankNormal.ToString()));
						}
						break;

					case CharacterClass.Speeder:
					case CharacterClass.BsSpeeder:
						if (cfgStage != null)
						{
							tactic = cfgStage.tactics[CharacterClass.Speeder];
						}
						else if (usrStage != null && usrStage.tactics != null && usrStage.tactics.ContainsKey(CharacterClass.Speeder))
						{
							tactic = usrStage.tactics[CharacterClass.Speeder];
						}
						else
						{
							tactic = Service.FleetService.GetTactic(PlayerPrefs.GetString(string.Format("{3}{0}.{1}{2}", FleetType.Offense1.ToString(), "Right", CharacterClass.Speeder.ToString(), "Test"), Tactic.SpeederNormal.ToString()));
						}
						break;

					case CharacterClass.Ranger:
					case CharacterClass.BsRanger:
						if (cfgStage != null)
						{
							tactic = cfgStage.tactics[CharacterClass.Ranger];
						}
						else if (usrStage != null && usrStage.tactics != null && usrStage.tactics.ContainsKey(CharacterClass.Ranger))
						{
							tactic = usrStage.tactics[CharacterClass.Ranger];
						}
						else
						{
							tactic = Service.FleetService.GetTactic(PlayerPrefs.GetString(string.Format("{3}{0}.{1}{2}", FleetType.Offense1.ToString(), "Right", CharacterClass.Ranger.ToString(), "Test"), Tactic.RangerNormal.ToString()));
						}
						break;
				}

				if (tactic == Tactic.SpeederHidden)
				{
					hiddenShips++;
				}

				GShip gShip = new GShip(usrShip, item.team, position, this, item.pos.v, item.count, usrShip.count, vals, tactic);
				characterList.Add(gShip);
				teamBList.Add(gShip);
				gShip.ActivateAI();
				teamBPower += gShip.usrShip.Power(vals) * item.count / gShip.usrShip.count;
				position++;
			}

			// Set only after every ship is built and has its AI activated. Defeat, Victory and the
			// result stats are all judged against this team.
			mainTeam = kMainTeam;
			Service.AIService.NewGame();

			// Starts in Loading with the UI hidden; StartIntro moves it on only from this state.
			gameState = GameState.Loading;
			showUI = false;
		}


		// Properies

		public List<GCharacter> teamBList
		{
			get
			{
				return _teamBList;
			}
		}
		private List<GCharacter> _teamBList = new List<GCharacter>();

		public List<GCharacter> teamAList
		{
			get
			{
				return _teamAList;
			}
		}
		private List<GCharacter> _teamAList = new List<GCharacter>();

		/// <summary>
		/// Holds both teams in construction order, team A first; the per-team lists hold the same
		/// GShip objects.
		/// </summary>
		public ObservableCollection<GCharacter> characterList;

		public GCharacter characterLastAttackTeamA
		{
			get
			{
				return _characterLastAttackTeamA;
			}
			private set
			{
				_characterLastAttackTeamA = value;
			}
		}
		private GCharacter _characterLastAttackTeamA;

		public GCharacter characterLastAttackTeamB
		{
			get
			{
				return _characterLastAttackTeamB;
			}
			private set
			{
				_characterLastAttackTeamB = value;
			}
		}
		private GCharacter _characterLastAttackTeamB;

		public float timeElapsed
		{
			get
			{
				return _timeElapsed;
			}
			private set
			{
				_timeElapsed = value;
			}
		}
		private float _timeElapsed;

		public float timeWithoutUltimate
		{
			get
			{
				return _timeWithoutUltimate;
			}
			private set
			{
				_timeWithoutUltimate = value;
			}
		}
		private float _timeWithoutUltimate;

		public GameState gameState
		{
			get
			{
				return _gameState;
			}
			private set
			{
				// Computed before the assignment, because afterwards _gameState already holds the
				// new value. Leaving Paused for any other state clears pausedTime, which
				// ExtendPausedTime accumulates.
				bool needResetTime = _gameState == GameState.Paused && value != GameState.Paused;
				SetProperty(ref _gameState, value, "gameState");
				if (needResetTime)
				{
					pausedTime = 0;
				}
			}
		}
		private GameState _gameState;

		public bool showUI
		{
			get
			{
				return _showUI;
			}
			private set
			{
				SetProperty(ref _showUI, value, "showUI");
			}
		}
		private bool _showUI;

		public bool showEnemyUI
		{
			get
			{
				return _showEnemyUI;
			}
			private set
			{
				SetProperty(ref _showEnemyUI, value, "showEnemyUI");
			}
		}
		private bool _showEnemyUI;

		public bool skillButtonsActive
		{
			get
			{
				return _skillButtonsActive;
			}
			private set
			{
				SetProperty(ref _skillButtonsActive, value, "skillButtonsActive");
			}
		}
		private bool _skillButtonsActive;

		public float pausedTime
		{
			get
			{
				return _pausedTime;
			}

			private set
			{
				SetProperty(ref _pausedTime, value, "pausedTime");
			}
		}
		private float _pausedTime;

		public GCharacter transformingCharacter
		{
			get
			{
				return _transformingCharacter;
			}
			private set
			{
				SetProperty(ref _transformingCharacter, value, "transformingCharacter");
			}
		}
		private GCharacter _transformingCharacter;

		public Team mainTeam
		{
			get
			{
				return _mainTeam;
			}
			private set
			{
				SetProperty(ref _mainTeam, value, "mainTeam");
			}
		}
		private Team _mainTeam;


		public bool noUnitDestroyed
		{
			get
			{
				return _noUnitDestroyed;
			}

			private set
			{
				SetProperty(ref _noUnitDestroyed, value, "noUnitDestroyed");
			}
		}
		/// <summary>
		/// These result flags start true and stay so until CalculateStat recomputes them from the
		/// main team's state.
		/// </summary>
		private bool _noUnitDestroyed = true;

		public bool twoUnitsDestroyed
		{
			get
			{
				return _oneUnitDestroyed;
			}

			private set
			{
				SetProperty(ref _oneUnitDestroyed, value, "twoUnitsDestroyed");
			}
		}
		private bool _oneUnitDestroyed = true;

		public bool damage30Percent
		{
			get
			{
				return _damage30Percent;
			}

			private set
			{
				SetProperty(ref _damage30Percent, value, "damage30Percent");
			}
		}
		private bool _damage30Percent = true;

		public bool damage50Percent
		{
			get
			{
				return _damage50Percent;
			}

			private set
			{
				SetProperty(ref _damage50Percent, value, "damage50Percent");
			}
		}
		private bool _damage50Percent = true;

		public bool damage70Percent
		{
			get
			{
				return _damage70Percent;
			}

			private set
			{
				SetProperty(ref _damage70Percent, value, "damage70Percent");
			}
		}
		private bool _damage70Percent = true;

		public GCharacter ultimateWaiting
		{
			get
			{
				return _ultimateWaiting;
			}

			private set
			{
				SetProperty(ref _ultimateWaiting, value, "ultimateWaiting");
			}
		}
		private GCharacter _ultimateWaiting;

		public int teamAPower
		{
			get
			{
				return _teamAPower;
			}

			private set
			{
				SetProperty(ref _teamAPower, value, "teamAPower");
			}
		}
		private int _teamAPower;

		public int teamBPower
		{
			get
			{
				return _teamBPower;
			}

			private set
			{
				SetProperty(ref _teamBPower, value, "teamBPower");
			}
		}
		private int _teamBPower;

		/// <summary>
		/// AP cap shared by both teams. FormatTimeLeft also uses it as the number of remaining
		/// seconds at which the timer turns red.
		/// </summary>
		public const float apMax = 10f;
		public static readonly List<int> positions = new List<int>() { 0, 1, 2, 3 };

		public float teamAAp
		{
			get
			{
				return _teamAAp;
			}
			private set
			{
				_teamAAp = value;
			}
		}
		private float _teamAAp;

		public float teamBAp
		{
			get
			{
				return _teamBAp;
			}
			private set
			{
				_teamBAp = value;
			}
		}
		private float _teamBAp;

		public string timeLeft
		{
			get
			{
				return _timeLeft;
			}

			private set
			{
				SetProperty(ref _timeLeft, value, "timeLeft");
			}
		}
		private string _timeLeft;

		public bool timeIsUpSoon
		{
			get
			{
				return _timeIsUpSoon;
			}

			private set
			{
				SetProperty(ref _timeIsUpSoon, value, "timeIsUpSoon");
			}
		}
		private bool _timeIsUpSoon;

		public int hiddenShips
		{
			get
			{
				return _hiddenShips;
			}

			private set
			{
				SetProperty(ref _hiddenShips, value, "hiddenShips");
			}
		}
		private int _hiddenShips;

		public int battleTime;

		private void FormatTimeLeft()
		{
			// Formats remaining time as minutes:seconds inside a color tag closed by [-]. With
			// battleTime 90 and timeElapsed 5.5, 84.5 s remain: floor(84.5/60)=1 and
			// ceil(24.5)=25, giving "[ffffff]01:25[-]". At 10 s or less remaining the tag becomes
			// [ff0000] and timeIsUpSoon is true.
			string color = "[ffffff]";
			if (battleTime - timeElapsed <= apMax)
			{
				color = "[ff0000]";
				timeIsUpSoon = true;
			}
			else
			{
				timeIsUpSoon = false;
			}

			timeLeft = string.Format("{0}{1:00}:{2:00}[-]", color, Mathf.FloorToInt((battleTime - timeElapsed) / 60f), Mathf.CeilToInt((battleTime - timeElapsed) % 60));
		}


		// State Changes

		public void ToggleUI(bool b)
		{
			showUI = b;
			showEnemyUI = b;
		}

		public void ToggleEnemyUI(bool b)
		{
			showEnemyUI = b;
		}

		public void ToggleSkillButtons(bool b)
		{
			skillButtonsActive = b;
		}

		public void StartIntro()
		{
			// Moves only from Loading to Intro; a call in any other state does nothing.
			if (gameState == GameState.Loading)
			{
				gameState = GameState.Intro;
			}
		}

		public void StartBattle()
		{
			// Entered from Intro or after running to the next wave, then asks the AI service to
			// check hidden ships against this battle.
			if (gameState == GameState.Intro || gameState == GameState.RunningToNextWave)
			{
				gameState = GameState.Active;
				Service.AIService.CheckAllHidden(this);
			}
		}

		public void TogglePause(bool pause)
		{
			// Switches only between Active and Paused; a pause request during Cutscene or Ultimate
			// is ignored.
			if (gameState == GameState.Active && pause)
			{
				gameState = GameState.Paused;
			}
			else if (gameState == GameState.Paused && !pause)
			{
				gameState = GameState.Active;
			}
		}

		public void ExtendPausedTime(float deltaTime)
		{
			pausedTime += deltaTime;
		}

		public void StartCutscene()
		{
			if (gameState == GameState.Active)
			{
				gameState = GameState.Cutscene;
			}
		}

		public void EndCutscene()
		{
			if (gameState == GameState.Cutscene)
			{
				gameState = GameState.Active;
			}
		}

		public void ImmediateActive()
		{
			gameState = GameState.Active;
		}

		public void Victory()
		{
			gameState = GameState.Victory;
		}

		public void Defeat()
		{
			gameState = GameState.Defeat;
		}

		public void RunningToNextWave()
		{
			gameState = GameState.RunningToNextWave;
		}

		public void AnimateUltimate(GCharacter _character)
		{
			// Update then advances only the clock, not AP or ultimates, until EndUltimateAnimation
			// returns to Active. Only this character is highlighted, but the end call clears the
			// highlight on every character.
			gameState = GameState.Ultimate;
			_character.highlight = true;
			ToggleSkillButtons(false);
		}

		public void EndUltimateAnimation()
		{
			gameState = GameState.Active;
			foreach (var item in characterList)
			{
				item.highlight = false;
			}
			ToggleSkillButtons(true);
		}

		public GCharacter GetEndingCharacter()
		{
			// Victory returns team A's last attacker; any other state returns team B's.
			if (gameState == GameState.Victory)
			{
				return characterLastAttackTeamA;
			}
			else
			{
				return characterLastAttackTeamB;
			}
		}


		// Update

		public void CharacterKilled(GCharacter c)
		{
			// Called when c dies, and c must already be Dead for its team to count as wiped. If
			// every member of c's team is Dead, losing mainTeam gives Defeat and losing the other
			// team gives Victory.
			List<GCharacter> arr = null;
			if (c.team == Team.A)
			{
				arr = teamAList;
			}
			else
			{
				arr = teamBList;
			}

			bool teamKilled = true;
			foreach (var item in arr)
			{
				if (item.state != CharState.Dead)
				{
					teamKilled = false;
					break;
				}
			}

			if (teamKilled)
			{
				if (c.team == mainTeam)
				{
					gameState = GameState.Defeat;
				}
				else
				{
					gameState = GameState.Victory;
				}
			}
		}

		/// <summary>
		/// Battle time of the last convex hull calculation; it limits recalculation to once per 0.1
		/// s.
		/// </summary>
		private float calculateConvexHullAt = 0;

		private void CalculateStat()
		{
			List<GCharacter> arr = null;
			if (mainTeam == Team.A)
			{
				arr = teamAList;
			}
			else
			{
				arr = teamBList;
			}

			// Dead members count toward totalDestroyed, and the rest add their lost HP fraction.
			// Dividing by the whole team counts the dead as 0 damage. Example: four ships, one
			// dead and three at half HP, give 1.5/4 = 0.375, so damage30Percent is false and
			// damage50Percent is true.
			int totalDestroyed = 0;
			float totalDamage = 0;
			foreach (var item in arr)
			{
				if (item.state == CharState.Dead)
				{
					totalDestroyed++;
					continue;
				}

				totalDamage += 1 - (float)item.currentHp / item.maxHp;
			}

			totalDamage /= arr.Count;

			noUnitDestroyed = totalDestroyed == 0;
			twoUnitsDestroyed = totalDestroyed <= 2;
			damage30Percent= totalDamage <= 0.3f;
			damage50Percent = totalDamage <= 0.5f;
			damage70Percent = totalDamage <= 0.7f;
		}

		public void Update(float deltaTime)
		{
			// Only the Active and Ultimate states advance anything. Paused, Cutscene, Loading,
			// Intro and the end states leave the battle unchanged.
			if (gameState == GameState.Active)
			{
				timeElapsed += deltaTime;
				timeWithoutUltimate += deltaTime;
				FormatTimeLeft();
				// Running out of time is a Defeat whichever team is mainTeam, and the rest of the
				// tick is skipped.
				if (timeElapsed >= battleTime)
				{
					Defeat();
					return;
				}

				if (hiddenShips > 0 && timeElapsed - calculateConvexHullAt > 0.1f)
				{
					Service.AIService.CreateConvexHulls(this);
					calculateConvexHullAt = timeElapsed;
				}

				// Each team gains half an AP per second up to apMax, so a team starting at 0 fills
				// in 20 s.
				teamAAp = Mathf.Min(teamAAp + deltaTime / 2, apMax);
				teamBAp = Mathf.Min(teamBAp + deltaTime / 2, apMax);

				GCharacter firstCharacterTeamA = null;
				foreach (var item in teamAList)
				{
					if (item.state == CharState.Dead)
					{
						continue;
					}

					// A living member is ready once the team's AP reaches its maxAp; with 6 AP and
					// maxAp 8 the percent is 0.75.
					item.ultimateReady = teamAAp >= item.maxAp;
					item.ultimatePercent = Mathf.Min(1f, teamAAp / item.maxAp);
					if (item.ultimateSkill != null && item.ultimateReady && item.autoMode && item.target != null)
					{
						// Among the candidates, the lowest ultimateRound wins. On a tie the
						// earlier one in list order stays, because the comparison is strict. Team
						// A also requires autoMode. At most one ultimate per team fires each tick,
						// and only if the AI evaluation returns non-null.
						if (firstCharacterTeamA == null || firstCharacterTeamA.ultimateRound > item.ultimateRound)
						{
							firstCharacterTeamA = item;
						}
					}
				}

				if (firstCharacterTeamA != null)
				{
					if (Service.AIService.EvaluateUltimate(firstCharacterTeamA, this) != null)
						firstCharacterTeamA.TriggerUltimate();
				}

				GCharacter firstCharacterTeamB = null;
				foreach (var item in teamBList)
				{
					if (item.state == CharState.Dead)
					{
						continue;
					}

					item.ultimateReady = teamBAp >= item.maxAp;
					item.ultimatePercent = Mathf.Min(1f, teamBAp / item.maxAp);
					// gameState is checked again, so team B starts nothing if team A's trigger
					// moved the battle out of Active this tick. Team B does not require autoMode.
					if (gameState == GameState.Active && item.ultimateSkill != null && item.ultimateReady && item.target != null)
					{
						if (firstCharacterTeamB == null || firstCharacterTeamB.ultimateRound > item.ultimateRound)
						{
							firstCharacterTeamB = item;
						}
					}
				}

				if (firstCharacterTeamB != null)
				{
					if (Service.AIService.EvaluateUltimate(firstCharacterTeamB, this) != null)
						firstCharacterTeamB.TriggerUltimate();
				}
			}
			else if (gameState == GameState.Ultimate)
			{
				// During an ultimate the clock and display keep running. timeWithoutUltimate, AP
				// refill and the time-out check do not.
				timeElapsed += deltaTime;
				FormatTimeLeft();
			}
		}

		public void UpdateAuto()
		{
			// Only team A characters get UpdateAuto.
			foreach (var item in teamAList)
			{
				item.UpdateAuto();
			}
		}

		public void SetLastAttack(GCharacter character)
		{
			if (character.team == Team.A)
			{
				// GetEndingCharacter reads these per-team values once the battle ends.
				characterLastAttackTeamA = character;
			}
			else
			{
				characterLastAttackTeamB = character;
			}
		}

		public void SetUltimateWaiting(GCharacter character)
		{
			ultimateWaiting = character;
		}

		public void DeductAP(Team team, int ap)
		{
			if (team == Team.A)
			{
				// The cost is subtracted as given; Update refills AP over time.
				teamAAp -= ap;
			}
			else
			{
				teamBAp -= ap;
			}
		}

		public float CurrentAPPercent(Team team)
		{
			if (team == Team.A)
			{
				// Returns a fraction of apMax; 5 AP gives 0.5.
				return teamAAp / apMax;
			}
			else
			{
				return teamBAp / apMax;
			}
		}

		private int teamAUltimateRound = 0;
		private int teamBUltimateRound = 0;

		public void UpdateUltimateRound(Team team, int round)
		{
			if (team == Team.A)
			{
				// Keeps the highest round reported for each team; lower values are ignored.
				teamAUltimateRound = Mathf.Max(teamAUltimateRound, round);
			}
			else
			{
				teamBUltimateRound = Mathf.Max(teamBUltimateRound, round);
			}
		}

		public void HiddenShipAppear()
		{
			// Counterpart of the SpeederHidden count made in the constructor. Once the count drops
			// to zero, Update stops convex hull calculation.
			hiddenShips--;
		}
	}
}
