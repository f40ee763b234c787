using Model;
using View;

namespace ViewModel {
	/// <summary>
	/// A special screen displayed between the tutorial and the start of the actual game 
	/// </summary>
	[ViewModelAttribute(typeof(PanelDemoBattleTransitionView))]
	public class PanelDemoBattleTransitionVM : BaseVM {
		//Constructors
		public PanelDemoBattleTransitionVM(VMBundle parameterBundle = null) : base(null) {
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}
			
			// Every construction starts a fade-in lasting 1, covering this screen's appearance.
			PanelFadeVM.CreateFadeIn(1);
		}
		
		/// <summary>
		/// Instantiate this viewmodel
		/// </summary>
		public static PanelDemoBattleTransitionVM Create() {
			var bundle = new VMBundle();
			var parameters = new Parameters();
			// An empty Parameters is still written so the constructor takes its UpdateContent
			// path.
			bundle.Write(parameters);
			return CreateViewModel<PanelDemoBattleTransitionVM>(bundle);
		}

		/// <summary>
		/// Sets the content according to the passed parameters
		/// </summary>
		public void UpdateContent(Parameters parameters) {
		}

		/// <summary>
		/// Called after the animation is finished
		/// </summary>
		public void Finished() {
			// Called by the view when the animation ends; it leaves this screen by loading the
			// Home level.
			AppVM.LoadLevel("Home", false, true);
		}

		public class Parameters {
		}
	}
}
