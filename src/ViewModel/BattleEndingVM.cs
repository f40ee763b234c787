/*
 * Drives the end-of-battle flow for one character. The bundle constructor copies the battle and
 * character first, and only then finds the matching BattleCharVM and reads the victory flag.
 * CameraFinished then branches: on a win it opens a PanelBattleResultVM for the same battle,
 * otherwise it sends the result to BattleService at once. The service callback either loads the
 * Home level or offers a retry or cancel, and it reports the outcome to AutoPlayVM.
 */
using UnityEngine;

using ViewModel;
using View;
using Service;

namespace ViewModel {
	[ViewModel(typeof(BattleEndingView))]
	public class BattleEndingVM : BaseVM {
		public class Parameters {
			public Model.Battle.GBattle battle;
			public Model.Character.GCharacter character;
		}

		public BattleEndingVM(VMBundle parameterBundle = null) : base(null) {
			// UpdateContent must run before the lookups below, because the predicate compares
			// against character and the victory check reads battle.
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}
			battleCharVm = VMManager.ResolveSingle<BattleCharVM>(e => e.character == character);
			isVictory = battle.gameState == Model.GameState.Victory;
		}

		public BattleEndingVM(Model.Character.GCharacter _character) : base(null) {
			this._character = _character;
		}

		private Model.Character.GCharacter _character;
		private BattleCharVM _battleCharVm;
		private bool _isVictory;
		private Model.Battle.GBattle battle;
		public Model.Character.GCharacter character {
			get { return _character;
			}
			private set {
				SetProperty( ref _character, value, () => character );
			}
		}
		public BattleCharVM battleCharVm {
			get { return _battleCharVm;
			}
			private set {
				SetProperty( ref _battleCharVm, value, () => battleCharVm );
			}
		}
		public bool isVictory {
			get { return _isVictory;
			}
			private set {
				SetProperty( ref _isVictory, value, () => isVictory );
			}
		}

		public void UpdateContent(Parameters parameters) {
			battle = parameters.battle;
			character = parameters.character;
		}

		public void CameraFinished() {
			if( isVictory ) {
				CreatePanelBattleResult();
			}
			else {
				SubmitResult();
			}
		}

		public void SubmitResult() {
			// Each flag that is set adds one, so achievementDone ranges from 0 to 5.
			int achievementDone = battle.noUnitDestroyed ? 1 : 0;
			achievementDone += battle.twoUnitsDestroyed ? 1 : 0;
			achievementDone += battle.damage30Percent ? 1 : 0;
			achievementDone += battle.damage50Percent ? 1 : 0;
			achievementDone += battle.damage70Percent ? 1 : 0;
			int countA = battle.teamAList.Count;
			string[] teamAShip = new string[countA];
			int[] teamADestroyed = new int[countA];
			for( int index = 0; index < countA; ++index ) {
				var ship = ( Model.Character.GShip )battle.teamAList[index];
				var usrShip = ship.usrShip;
				var cfgShip = usrShip.cfgShip;
				teamAShip[index] = ship.usrShip.cfgThingId;
				// The loss count never goes negative: a countMax of 10 with a countCurrent of 4
				// gives 6, and a countCurrent of 12 gives 0.
				teamADestroyed[index] = Mathf.Max( 0, ship.countMax - ship.countCurrent );
			}
			int countB = battle.teamBList.Count;
			string[] teamBShip = new string[countB];
			int[] teamBDestroyed = new int[countB];
			for( int index = 0; index < countB; ++index ) {
				var ship = ( Model.Character.GShip )battle.teamBList[index];
				var usrShip = ship.usrShip;
				var cfgShip = usrShip.cfgShip;
				teamBShip[index] = ship.usrShip.cfgThingId;
				teamBDestroyed[index] = Mathf.Max( 0, ship.countMax - ship.countCurrent );
			}
			// The victory flag sent here is read again from battle.gameState rather than from
			// isVictory.
			BattleService.SubmitResult( battle.gameState == Model.GameState.Victory, achievementDone, teamAShip, teamADestroyed, teamBShip, teamBDestroyed, SubmitResultCallback );
		}

		public void SubmitResultCallback(bool status) {
			if( status ) {
				AppVM.LoadLevel( "Home", true, true );
			}
			else {
				// Retry calls SubmitResult again, which rebuilds the arrays from the current
				// battle state, while Cancel reloads the Battle level.
				MessageVM.CreateMessage( "Error", BattleService.status, "Retry", SubmitResult, true,
					"Cancel", SubmitResultCancel, false, true );
			}
			// This runs on both success and failure, so AutoPlayVM hears about every attempt,
			// including failed ones that are retried.
			Instance<AutoPlayVM>(true).BattleEndingSubmitCallback(status);
		}

		private void SubmitResultCancel() {
			AppVM.LoadLevel( "Battle", true, true );
		}

		private void CreatePanelBattleResult() {
			VMBundle parameterBundle = new VMBundle();
			var parameters = new PanelBattleResultVM.Parameters {
				battle = battle
			};
			parameterBundle.Write( parameters );
			CreateViewModel<PanelBattleResultVM>( parameterBundle );
		}
	}
}
