using View;

namespace ViewModel {
	/// <summary>
	/// A black panel that is mostly used to cover the sudden appearance of another panel
	/// </summary>
	[ViewModelAttribute(typeof(PanelFadeView))]
	public class PanelFadeVM : BaseVM {
		//Enums
		public enum Mode {
			FadeIn, FadeOut, FadeOutIn
		}
		
		//Fields
		private bool _fade = false;

		//Constructors
		public PanelFadeVM(VMBundle parameterBundle = null) : base(null) {
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}
		}

		//Properties
		public Mode mode;
		/// <summary>
		/// Both times default to 0.15 when the fields are not set from Parameters.
		/// </summary>
		public float fadeInTime = 0.15f;
		public float fadeOutTime = 0.15f;

		/// <summary>
		/// If the panel is transparent (true) or not (false)
		/// </summary>
		public bool fade {
			get {
				return _fade;
			}
			private set {
				SetProperty(ref _fade, value, () => fade);
			}
		}

		private void DefaultCallback(bool pStatus) {
		}
		
		public void UpdateContent(Parameters parameters) {
			mode = parameters.mode;
			fadeInTime = parameters.fadeInTime;
			fadeOutTime = parameters.fadeOutTime;
		}
		
		/// <summary>
		/// Fades out
		/// </summary>
		public static void CreateFadeOut(float fadeOutTime = 0.15f) {
			// CreateFade takes the fade-out time first, so this passes a fixed 0.15 as the fade-in
			// time. CreateFadeIn does the reverse with the fade-out time.
			CreateFade(Mode.FadeOut, fadeOutTime, 0.15f);
		}
		
		/// <summary>
		/// Fades in
		/// </summary>
		public static void CreateFadeIn(float fadeInTime) {
			CreateFade(Mode.FadeIn, 0.15f, fadeInTime);
		}
		
		/// <summary>
		/// Fades out and then in
		/// </summary>
		public static void CreateFadeInOut(float fadeOutTime, float fadeInTime) {
			CreateFade(Mode.FadeOutIn, fadeOutTime, fadeInTime);
		}

		/// <summary>
		/// Creates this viewmodel
		/// </summary>
		public static void CreateFade(Mode _mode, float _fadeOutTime, float _fadeInTime) {
			// At most one open fade panel is used. An existing one is reused rather than stacking
			// a second.
			PanelFadeVM fade = VMManager.ResolveSingle<PanelFadeVM>(e => !e.closed);
			if (fade == null) {
				var bundle = new VMBundle();
				var parameter = new Parameters {
					mode = _mode,
					fadeOutTime = _fadeOutTime,
					fadeInTime = _fadeInTime
				};
				bundle.Write(parameter);
				fade = CreateViewModel<PanelFadeVM>(bundle);
			} else {
				fade.mode = _mode;
				fade.fadeInTime = _fadeInTime;
				fade.fadeOutTime = _fadeOutTime;
				// The fade value itself is unchanged; raising its change notification makes the
				// view react to the new mode and times.
				fade.OnPropertyChanged(() => fade.fade);
			}
		}
		
		public class Parameters {
			public Mode mode;
			public float fadeInTime;
			public float fadeOutTime;
		}
	}
}
