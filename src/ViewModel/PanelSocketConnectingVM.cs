/*
 * Builds the view model for the socket-connecting panel: Create puts an empty Parameters into a
 * VMBundle and passes it to CreateViewModel, and the constructor reads it back into UpdateContent,
 * which applies nothing from it.
 */
using View;

namespace ViewModel
{
    [ViewModel(typeof(PanelSocketConnectingView))]
    public class PanelSocketConnectingVM : BaseVM
    {
        public PanelSocketConnectingVM(VMBundle parameterBundle = null) : base(null)
        {
            // A null bundle skips UpdateContent entirely.
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public static PanelSocketConnectingVM Create()
        {
            var vmBundle = new VMBundle();
            var parameter = new Parameters();
            vmBundle.Write(parameter);
            var vm = CreateViewModel<PanelSocketConnectingVM>(vmBundle);
            return vm;
        }

        public void UpdateContent(Parameters parameters)
        {
        }

        public class Parameters
        {

        }
    }
}
