/*
 * Edits the alliance name and shows the gem price of the edit. The constructor copies the current
 * name and formats allianceEditCost from the game config record with id "1" using N0, so 5000
 * shows as "5,000" under an English culture. Change submits the name to
 * AllianceService.UpdateName, and the callback closes the panel only on success.
 */
using UnityEngine;
using Model;
using ViewModel;
using Model.Multiplayer;

namespace ViewModel
{
	[ViewModel (typeof(View.PanelChangeAllianceNameView))]
	public class PanelChangeAllianceNameVM : BaseVM
	{
		private Model.Multiplayer.UsrAlliance usrAlliance;
		private string _name = "name";
		private string _gem = "gem";

		public PanelChangeAllianceNameVM (VMBundle parameterBundle = null) : base (null)
		{
			if (parameterBundle != null)
				UpdateContent (parameterBundle.Read<Parameters> ());

			usrAlliance = Service.AllianceService.MyAlliance ();
			name = usrAlliance.name;
			var cfgGame = RepositoryDao<Model.Game.CfgGame>.Get ("1");
			gem = string.Format ("{0:N0}", cfgGame.allianceEditCost);
		}

		public string name {
			get { return _name; }
			set { SetProperty (ref _name, value, () => name); }
		}

		public string gem {
			get { return _gem; }
			set { SetProperty (ref _gem, value, () => gem); }
		}

		public void Change ()
		{
			// The name is sent as typed; gem is display text only and is not passed to the
			// service.
			Service.AllianceService.UpdateName (name, UpdateLogoCallback);
		}

		void UpdateLogoCallback (bool status)
		{
			// On failure the panel stays open, and the error dialog carries AllianceService's
			// status text.
			if (!status)
				MessageVM.CreateMessage ("Error", Service.AllianceService.instance.status, "OK", null);
			else {
				Close ();
			}
		}

		public static PanelChangeAllianceNameVM Create ()
		{
			var clickBundle = new ViewModel.VMBundle ();
			var parameter = new PanelChangeAllianceNameVM.Parameters { 
			};
			clickBundle.Write<PanelChangeAllianceNameVM.Parameters> (parameter);
			return CreateViewModel<PanelChangeAllianceNameVM> (clickBundle);
		}

		public class Parameters
		{
		}

		public void UpdateContent (Parameters parameters)
		{
		}
	}
}
