/*
 * Variant of the user-info panel view model that is bound to PanelUsrInfoFromChatView and adds no
 * state of its own.
 */
using System.Linq.Expressions;


namespace ViewModel
{
    [ViewModelAttribute(typeof(View.PanelUsrInfoFromChatView))]
	public class PanelUsrInfoFromChatVM : PanelUsrInfoVM
    {

		/// <summary>
		/// Forwards the bundle, so the parent constructor reads Parameters and runs the inherited
		/// UpdateContent.
		/// </summary>
		public PanelUsrInfoFromChatVM(VMBundle parameterBundle = null) : base(parameterBundle)
        {
        }

		public static PanelUsrInfoFromChatVM Create(Model.Multiplayer.UsrInfo kUsrInfo)
		{
			var parameterBundle = new VMBundle();
			var parameters = new PanelUsrInfoVM.Parameters{usrInfo = kUsrInfo};

			parameterBundle.Write(parameters);
			return BaseVM.CreateViewModel<PanelUsrInfoFromChatVM>(parameterBundle);
		}
    }
}
