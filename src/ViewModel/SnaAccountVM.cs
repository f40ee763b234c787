/*
 * One selectable account row filled from name, id and udId. SnaAccount stores id and udId in
 * PlayerPrefs under keys prefixed with Constant.Url(). If a main top panel is open, it asks the
 * player to quit. Otherwise it logs out, closes the socket, restarts the LoginVM login flow and
 * closes the selection popup.
 */
using ZeroFormatter;
using Model;
using Model.Character;
using Model.Item;
using UnityEngine.SceneManagement;
using UnityEngine;

using ViewModel;
using View;

namespace ViewModel
{
	[ViewModel(typeof(SnaAccountView))]
	public class SnaAccountVM : BaseVM
	{
		//Text
		private string _name = "name";
		public string name
		{
			get { return _name; }
			set { SetProperty(ref _name, value, () => name); }
		}

		private string _id = "id";
		public string id
		{
			get { return _id; }
			set { SetProperty(ref _id, value, () => id); }
		}

		private string _udId = "name";
		public string udId
		{
			get { return _udId; }
			set { SetProperty(ref _udId, value, () => udId); }
		}

		public SnaAccountVM(VMBundle parameterBundle = null)
			: base(null)
		{

			if (parameterBundle != null)
				UpdateContent(parameterBundle.Read<Parameters>());

		}

		public void SnaAccount()
		{
			string url = Constant.Url();
			// The keys combine the Url() value with "uid" and "pw", so each Url() value has its
			// own stored pair.
			PlayerPrefs.SetString(url + "uid", this.id);
			PlayerPrefs.SetString(url + "pw", this.udId);

            PanelMainTopVM pmtVM = VMManager.ResolveSingle<PanelMainTopVM>(e => !e.closed);

            // If an open main top panel exists, the only option offered is a Quit button that
            // calls Application.Quit.
            if (pmtVM != null)
            {
                MessageVM.CreateMessage("Info", string.Format(Language.Get("You have switched to the account of {0}. Please restart now."), this.name), "Quit", new EventDelegate.Callback(() => Application.Quit()), false);
            }
            else
            {
                Connector.Instance.Logout();
                Connector.Instance.CloseSocket();
                BaseVM.Instance<LoginVM>(true).LoginFlow();

                SelectSnaAccountVM ssaVM = BaseVM.Instance<SelectSnaAccountVM>(true);
                // Closing this way makes the popup's Cancel skip its PanelGameStartVM page change.
                ssaVM.CloseWithoutTouchingGameStart();
            }
		}

		public void UpdateContent(Parameters parameters)
		{
			name = parameters.name;
			id = parameters.id;
			udId = parameters.udId;
		}

		public class Parameters
		{
			public string name;
			public string id;
			public string udId;
		}
	}
}
