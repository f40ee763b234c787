/*
 * Lets the player edit the alliance's internal message. The constructor copies the message from
 * AllianceService.MyAlliance into the bound message property, and Change sends the edited text
 * back. The callback closes the panel on success, or shows the service's status text in an error
 * dialog while the panel stays open.
 */
using UnityEngine;
using Model;
using ViewModel;
using Model.Multiplayer;

namespace ViewModel
{
	[ViewModel (typeof(View.PanelChangeAllianceMessageView))]
	public class PanelChangeAllianceMessageVM : BaseVM
	{
		private string _message = "message";

		public PanelChangeAllianceMessageVM (VMBundle parameterBundle = null) : base (null)
		{
			if (parameterBundle != null)
				UpdateContent (parameterBundle.Read<Parameters> ());

			// The alliance is read only here, so later changes to it do not refresh message while
			// the panel is open.
			var acc = Service.AllianceService.MyAlliance ();
			message = acc.internalMessage;
		}

		public string message {
			get { return _message; }
			set { SetProperty (ref _message, value, () => message); }
		}

		public void Change ()
		{
			Service.AllianceService.UpdateInternalMessage (message, UpdateLogoCallback);
		}

		void UpdateLogoCallback (bool status)
		{
			if (!status)
				MessageVM.CreateMessage ("Error", Service.AllianceService.instance.status, "OK", null);
			else {
				Close ();
			}
		}

		public static PanelChangeAllianceMessageVM Create ()
		{
			var clickBundle = new ViewModel.VMBundle ();
			var parameter = new PanelChangeAllianceMessageVM.Parameters { 
			};
			clickBundle.Write<PanelChangeAllianceMessageVM.Parameters> (parameter);
			return CreateViewModel<PanelChangeAllianceMessageVM> (clickBundle);
		}

		public class Parameters
		{
		}

		public void UpdateContent (Parameters parameters)
		{
		}
	}
}
