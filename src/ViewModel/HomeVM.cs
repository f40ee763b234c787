/*
 * Backs the home view: Create writes an empty Parameters into a bundle and builds the view model
 * through BaseVM.CreateViewModel, and the constructor passes those parameters to UpdateContent.
 */
using Model;
using Model.Game;
using Service;
using View;

namespace ViewModel
{
    [ViewModelAttribute(typeof(HomeView))]
    public class HomeVM : BaseVM
    {
        public HomeVM(VMBundle parameterBundle = null) : base(null)
        {
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
			}
			// Every HomeVM that is constructed also creates its own PanelMainTopVM, after any
			// parameters are applied.
			BaseVM.CreateViewModel<PanelMainTopVM>(null);
        }

		public static HomeVM Create()
		{
			VMBundle subBundle = new VMBundle ();
			Parameters subParameters = new Parameters {

			};
			subBundle.Write (subParameters);
			return BaseVM.CreateViewModel<HomeVM> (subBundle);
		}
        
		/// <summary>
		/// Leaves every state unchanged, since Parameters carries no fields to apply.
		/// </summary>
		public void UpdateContent(Parameters parameters)
        {

        }

        public class Parameters
		{
			public Parameters()
			{

			}
		}
    }
}
