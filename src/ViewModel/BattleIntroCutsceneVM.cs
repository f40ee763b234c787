/*
 * Holds one team's intro cutscene state: the team, every open BattleCharVM on that team, and
 * whether sound effects are on. The team is fixed before the character lookup, so the filter
 * compares against it.
 */
using UnityEngine;

using System.Linq;
using ViewModel;
using View;
using Service;
using Model.Battle;

namespace ViewModel {
	[ViewModel(typeof(BattleIntroCutsceneView))]
	public class BattleIntroCutsceneVM : BaseVM {
		public class Parameters {
			public Model.Team team;
		}

		public static BattleIntroCutsceneVM Create() {
			VMBundle parameterBundle = new VMBundle();
			var parameters = new Parameters {
			};
			parameterBundle.Write( parameters );
			// Create writes a Parameters object with no team set, so team takes the default value
			// of Model.Team.
			return CreateViewModel<BattleIntroCutsceneVM>( parameterBundle );
		}

		public BattleIntroCutsceneVM(VMBundle parameterBundle = null) : base(null) {
			if( parameterBundle != null ) {
				UpdateContent( parameterBundle.Read<Parameters>() );
			}
			battleCharVms = VMManager.ResolveMult<BattleCharVM>(e => e.character.team == team).ToArray();
			// A missing "sfx" preference counts as 1, so effects start enabled, and any stored
			// value other than 1 turns them off.
			sfxEnabled = PlayerPrefs.GetInt( "sfx", 1 ) == 1;
		}
		private Model.Team _team;
		private BattleCharVM[] _battleCharVms;
		private bool _sfxEnabled;
		public Model.Team team {
			get {
				return _team;
			}
			private set {
				SetProperty( ref _team, value, () => team );
			}
		}
		public BattleCharVM[] battleCharVms {
			get {
				return _battleCharVms;
			}
			private set {
				SetProperty( ref _battleCharVms, value, () => battleCharVms );
			}
		}
		public bool sfxEnabled {
			get {
				return _sfxEnabled;
			}
			set {
				SetProperty( ref _sfxEnabled, value, () => sfxEnabled );
			}
		}

		public void UpdateContent(Parameters parameters) {
			team = parameters.team;
		}
	}
}
