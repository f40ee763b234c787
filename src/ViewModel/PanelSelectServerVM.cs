/*
 * Builds one ServerEntryVM row for each configured server and registers itself with PopupVM,
 * giving Cancel as its action. Cancel returns the start screen to page 1 and closes. Close removes
 * the PopupVM registration before the base close runs.
 */
using ZeroFormatter;
using Model;
using System.Collections.Generic;
using ViewModel;
using View;

namespace ViewModel
{
	[ViewModel(typeof(PanelSelectServerView))]
	public class PanelSelectServerVM : BaseVM
	{
		private List<ServerEntryVM> _serverEntries = new List<ServerEntryVM>();
		public List<ServerEntryVM> serverEntries
		{
			get { return _serverEntries; }
			set { SetProperty(ref _serverEntries, value, () => serverEntries); }
		}

        public PanelSelectServerVM(VMBundle parameterBundle = null)
            : base(null)
        {

            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());

            // Every configured server is listed, including closed ones; each row's active flag
            // decides whether it can be picked.
            Model.Game.CfgServer[] servers = Service.GameAccountService.GetCfgServers();

            for (int i = 0; i < servers.Length; i++)
            {
                Model.Game.CfgServer server = servers[i];
                // Rows are added to the existing list through the getter, not through the setter.
                serverEntries.Add(ServerEntryVM.New(server));
            }

            PopupVM.Add(this, Cancel);

        }

		public static PanelSelectServerVM Create()
		{
			VMBundle bundle = new VMBundle();
			Parameters parameterPackage = new Parameters();
			bundle.Write<Parameters>(parameterPackage);

			return CreateViewModel<PanelSelectServerVM>(bundle);

		}

		public void UpdateContent(Parameters parameters)
		{

		}

        public void Cancel()
        {
			BaseVM.Instance<PanelGameStartVM>(true).ShowPage1();
			Close();
        }

        public override void Close()
        {
            // Unregisters from PopupVM first, so a closed panel is not left registered.
            PopupVM.Remove(this);
            base.Close();
        }

		public class Parameters
		{
		}
    }
}
