/*
 * Links the battle intro to the open cutscene view models of TeamA and TeamB, resolved once when
 * it is built. IntroEnded passes control to the first open BattleSceneVM by starting the battle.
 */
using UnityEngine;

using ViewModel;
using View;
using Service;

namespace ViewModel {
	[ViewModel(typeof(BattleIntroView))]
	public class BattleIntroVM : BaseVM {
		public class Parameters {
		}

		public BattleIntroVM(VMBundle parameterBundle = null) : base(null) {
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}
			// Closed cutscenes are skipped, so each property refers only to a cutscene that is
			// still active for its team.
			teamACutsceneVm = VMManager.ResolveSingle<BattleIntroCutsceneVM>(e => e.team == Model.Team.TeamA && !e.closed);
			teamBCutsceneVm = VMManager.ResolveSingle<BattleIntroCutsceneVM>(e => e.team == Model.Team.TeamB && !e.closed);
		}
		private BattleIntroCutsceneVM _teamACutsceneVm;
		private BattleIntroCutsceneVM _teamBCutsceneVm;
		public BattleIntroCutsceneVM teamACutsceneVm {
			get {
				return _teamACutsceneVm;
			}
			private set {
				SetProperty( ref _teamACutsceneVm, value, () => teamACutsceneVm );
			}
		}
		public BattleIntroCutsceneVM teamBCutsceneVm {
			get {
				return _teamBCutsceneVm;
			}
			private set {
				SetProperty( ref _teamBCutsceneVm, value, () => teamBCutsceneVm );
			}
		}

		private void DefaultCallback(bool pStatus) {
		}

		public void UpdateContent(Parameters parameters) {
		}

		public void IntroEnded() {
			var battleScene = VMManager.ResolveSingle<BattleSceneVM>(e => !e.closed);
			// If no open BattleSceneVM exists, the end of the intro has no effect and the battle
			// is not started.
			if( battleScene != null ) {
				battleScene.StartBattle();
			}
		}
	}
}
