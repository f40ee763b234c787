

/*
 * Holds the text for a mission-completed label. The text starts as the placeholder
 * "missionCompleted", and the constructor replaces it with whatever a given bundle carries. Create
 * writes a Parameters whose text is never set, so a label built through Create ends up with a null
 * text.
 */
namespace ViewModel
{
    [ViewModel(typeof(View.LblMissionCompletedView))]
    public class LblMissionCompletedVM : BaseVM
    {
		private string _missionCompleted = "missionCompleted";

		public LblMissionCompletedVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
			}
		}

		public string missionCompleted
		{
			get
			{
				return _missionCompleted;
			}

			set
			{
				SetProperty(ref _missionCompleted, value, () => missionCompleted);
			}
		}

		public static LblMissionCompletedVM Create()
		{
			VMBundle viewBundle = new VMBundle();

			var parameters = new Parameters();

			viewBundle.Write(parameters);

			return CreateViewModel<LblMissionCompletedVM>(viewBundle);
		}

		public void UpdateContent(Parameters parameters)
		{
			// Copies the value as it is, null included, and raises a change through the property
			// setter.
			missionCompleted = parameters.missionCompleted;
		}

		/// <summary>
		/// Defines the <see cref="Parameters" />
		/// </summary>
		public class Parameters
		{
			/// <summary>
			/// Defines the missionCompleted
			/// </summary>
			public string missionCompleted;
		}
	}
}
