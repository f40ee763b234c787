using UnityEngine;
using View;

namespace ViewModel
{
	/// <summary>
	/// CrewStatEntry data structure is described in this class. 
	/// </summary>
	[ViewModel(typeof(CrewStatEntryView))]
    public class CrewStatEntryVM : BaseVM
    {

		/// <summary>
		/// Placeholder text stays visible until UpdateContent sets real values.
		/// </summary>
		string _buff = "buff";
		string _buffIcon = "buffIcon";

		/// <summary>
		/// Initializes a new instance of the <see cref="CrewStatEntryVM"/> class.
		/// </summary>
		/// <param name="parameterBundle">Belongs to parent.</param>
		public CrewStatEntryVM(VMBundle parameterBundle=null) : base(null){
	
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}
	
		}

		public string buff {
			get {
				return _buff;
			}
			set {
				SetProperty(ref _buff, value, ()=>buff);
			}
		}
		
		public string buffIcon {
			get {
				return _buffIcon;
			}
			set {
				SetProperty(ref _buffIcon, value, ()=>buffIcon);
			}
		}
		
		/// <summary>
		/// Creates the view model.
		/// </summary>
		/// <returns>The create.</returns>
		public static CrewStatEntryVM Create() {
			
			var parameterBundle = new VMBundle();
			var parameters = new Parameters();
			parameterBundle.Write(parameters);
							
			return CreateViewModel<CrewStatEntryVM>(parameterBundle);
		}
		
		/// <summary>
		/// Updates the content.
		/// </summary>
		/// <param name="parameters">Parameters.</param>
		public void UpdateContent(Parameters parameters) {

			// On null the entry is hidden and keeps its last buff and icon.
			if (parameters == null) {

				Hide ();	

			} else {

				// Shown before assignment, so the property changes reach a visible entry.
				Show ();

				buff = parameters.buff;
				buffIcon = parameters.buffIcon;

			} // if-else 	
		
		}

		/// <summary>
		/// Parameters for VM.
		/// </summary>
		public class Parameters {
		
			/// <summary>
			/// Holds the full display line: stat name followed by its formatted amount.
			/// </summary>
			public string buff; // buff stat, and amount
			public string buffIcon; // icon of buff stat

		}


	} // class CrewStatEntryVM


} // namespace ViewModel
