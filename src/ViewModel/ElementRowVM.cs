using UnityEngine;
using View;

namespace ViewModel
{
	/// <summary>
	/// ElementRow data structure is described in this class. 
	/// </summary>
	[ViewModel(typeof(ElementRowView))]
    public class ElementRowVM : BaseVM
    {

		/// <summary>
		/// Null until UpdateContent assigns an array.
		/// </summary>
		ElementEntryVM.Parameters[] _elementEntries;

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementRowVM"/> class.
		/// </summary>
		/// <param name="parameterBundle">Belongs to parent.</param>
		public ElementRowVM(VMBundle parameterBundle=null) : base(null){
	
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}
	
		}

		/// <summary>
		/// Each element describes one ElementEntryVM cell in this row.
		/// </summary>
		public ElementEntryVM.Parameters[] elementEntries {
			get {
				return _elementEntries;
			}
			set {
				SetProperty(ref _elementEntries, value, ()=>elementEntries);
			}
		}
		
		/// <summary>
		/// Creates the view model.
		/// </summary>
		/// <returns>The create.</returns>
        public static ElementRowVM Create() {
			
			var parameterBundle = new VMBundle();
			var parameters = new Parameters();
			parameterBundle.Write(parameters);

			return CreateViewModel<ElementRowVM>(parameterBundle);
        }

		/// <summary>
		/// Updates the content.
		/// </summary>
		/// <param name="parameters">Parameters.</param>
        public void UpdateContent(Parameters parameters) {

			// Parameters must be non-null. The array is stored as given, and an empty array is
			// stored like any other.
			elementEntries = parameters.elementEntries;

        }

		/// <summary>
		/// Parameters for VM.
		/// </summary>
        public class Parameters {
		
			public ElementEntryVM.Parameters[] elementEntries;

        }


    } // class ElementRowVM


} // namespace ViewModel
