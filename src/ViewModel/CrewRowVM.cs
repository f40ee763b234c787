/*
 * Row view model tied to CrewRowView. It reads an empty Parameters bundle and sets no state in
 * UpdateContent.
 */
using View;

namespace ViewModel
{
	[ViewModel(typeof(CrewRowView))]
	public class CrewRowVM : BaseVM
	{
		public class Parameters {

		}

		public CrewRowVM( VMBundle parameterBundle = null ) : base( null ) {
			if (parameterBundle != null)
				UpdateContent( parameterBundle.Read<Parameters>() );
		}

		public void UpdateContent( Parameters parameters ) {
		}
	}
}
