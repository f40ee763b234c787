/*
 * Edits the alliance's public slogan, which the alliance stores as publicMessage. The constructor
 * copies publicMessage into slogan, and Change submits it through
 * AllianceService.UpdatePublicMessage. The callback closes the panel on success, or leaves it open
 * behind an error dialog carrying the service's status text.
 */
using UnityEngine;
using Model;
using ViewModel;
using Model.Multiplayer;

namespace ViewModel
{
	[ViewModel (typeof(View.PanelChangeAllianceSloganView))]
	public class PanelChangeAllianceSloganVM : BaseVM
	{
		private Model.Multiplayer.UsrAlliance usrAlliance;
		private string _slogan = string.Empty;

		public PanelChangeAllianceSloganVM (VMBundle parameterBundle = null) : base (null)
		{
			if (parameterBundle != null)
				UpdateContent (parameterBundle.Read<Parameters> ());

			usrAlliance = Service.AllianceService.MyAlliance ();
			slogan = usrAlliance.publicMessage;
		}

		public string slogan {
			get { return _slogan; }
			set { SetProperty (ref _slogan, value, () => slogan); }
		}

		public void Change ()
		{
			// Whatever slogan holds is sent, including a value the player left unchanged.
			Service.AllianceService.UpdatePublicMessage (slogan, UpdateLogoCallback);
		}

		void UpdateLogoCallback (bool status)
		{
			// Only a successful update closes the panel; on failure the typed slogan stays for
			// another attempt.
			if (!status)
				MessageVM.CreateMessage ("Error", Service.AllianceService.instance.status, "OK", null);
			else {
				Close ();
			}
		}

		public static PanelChangeAllianceSloganVM Create ()
		{
			var clickBundle = new ViewModel.VMBundle ();
			var parameter = new PanelChangeAllianceSloganVM.Parameters { 
			};
			clickBundle.Write<PanelChangeAllianceSloganVM.Parameters> (parameter);
			return CreateViewModel<PanelChangeAllianceSloganVM> (clickBundle);
		}

		public class Parameters
		{
		}

		public void UpdateContent (Parameters parameters)
		{
		}
	}
}
