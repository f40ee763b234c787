/*
 * A single row in the server list. New puts a CfgServer into a bundle, and the constructor derives
 * the localized name, the status text and the active flag from it. Select stores the server's
 * repoId, closes the selection panel and opens registration. Cancel only closes the selection
 * panel.
 */
using Model;
using UnityEngine;
using ViewModel;
using View;

namespace ViewModel
{
	[ViewModel(typeof(ServerEntryView))]
	public class ServerEntryVM : BaseVM
	{
		private Model.Game.CfgServer _cfgServer;

		private bool _active;

		private string _name = "name";
		public string name
		{
			get { return _name; }
			set { SetProperty(ref _name, value, () => name); }
		}

		private string _status = "status";
		public string status
		{
			get { return _status; }
			set { SetProperty(ref _status, value, () => status); }
		}

		public Model.Game.CfgServer cfgServer
		{
			get { return _cfgServer; }
			set { SetProperty(ref _cfgServer, value,()=>cfgServer); }
		}

		public bool active
		{
			get { return _active; }
			set { SetProperty(ref _active, value, ()=> active); }
		}

		public ServerEntryVM(VMBundle parameterBundle = null)
            : base(null)
        {

            // Without a bundle, the row keeps the "name" and "status" placeholders, active false
            // and cfgServer null, and Select would dereference that null.
            if (parameterBundle != null)
			{
                UpdateContent(parameterBundle.Read<Parameters>());
				name = Language.Get(cfgServer.name);
				status = cfgServer.status.ToString();
                // Closed, Full and NotReady servers are inactive. A Full server is listed but
                // cannot be picked, even though NewUser's single-server shortcut still counts it.
                active = cfgServer.status != ServerStatus.Closed &&
                        cfgServer.status != ServerStatus.Full &&
                        cfgServer.status != ServerStatus.NotReady;
			}
		}

        public void Select()
        {
            // Same "serverId" key that PanelGameStartVM.NewUser writes.
            PlayerPrefs.SetString("serverId", cfgServer.repoId);

            BaseVM.Instance<PanelSelectServerVM>(true).Close();
            BaseVM.Instance<PanelGameStartRegistrationVM>(true).Show();
        }

		public void Cancel()
		{
            BaseVM.Instance<PanelSelectServerVM>(true).Close();
		}

		public static ServerEntryVM New(Model.Game.CfgServer kCfgServer)
		{
			VMBundle bundle = new VMBundle();
            Parameters parameterPackage = new Parameters
            {
                cfgServer = kCfgServer,
            };

			bundle.Write<Parameters>(parameterPackage);

			// Built directly with the constructor rather than through CreateViewModel.
			return new ServerEntryVM(bundle);
		}


		public void UpdateContent(Parameters parameters)
		{
            cfgServer = parameters.cfgServer;
		}

		public class Parameters
		{
			public Model.Game.CfgServer cfgServer;
		}
    }
}
