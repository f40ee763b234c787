/*
 * Edits the alliance tag with the same flow as the name panel and shows the same allianceEditCost
 * as gem. The constructor copies the current tag and formats the cost with N0 from the config
 * record with id "1". Change submits the tag to AllianceService.UpdateTag, and the callback closes
 * the panel on success or shows the service's status text in an error dialog.
 */
using UnityEngine;
using Model;
using ViewModel;
using Model.Multiplayer;

namespace ViewModel
{
	[ViewModel (typeof(View.PanelChangeAllianceTagView))]
	public class PanelChangeAllianceTagVM : BaseVM
	{
		private Model.Multiplayer.UsrAlliance usrAlliance;
		private string _gem = "gem";
		private string _tag = "tag";

		public PanelChangeAllianceTagVM (VMBundle parameterBundle = null) : base (null)
		{
			if (parameterBundle != null)
				UpdateContent (parameterBundle.Read<Parameters> ());
			
			usrAlliance = Service.AllianceService.MyAlliance ();
			tag = usrAlliance.tag;
			var cfgGame = RepositoryDao<Model.Game.CfgGame>.Get ("1");
			gem = string.Format ("{0:N0}", cfgGame.allianceEditCost);
		}

		public string gem {
			get { return _gem; }
			set { SetProperty (ref _gem, value, () => gem); }
		}

		public string tag {
			get { return _tag; }
			set { SetProperty (ref _tag, value, () => tag); }
		}

		public void Change ()
		{
			// The tag is sent as typed; gem is display text only and is not passed to the service.
			Service.AllianceService.UpdateTag (tag, UpdateLogoCallback);
		}

		void UpdateLogoCallback (bool status)
		{
			// On failure the panel stays open with the typed tag, so the player can try again.
			if (!status)
				MessageVM.CreateMessage ("Error", Service.AllianceService.instance.status, "OK", null);
			else {
				Close ();
			}
		}

		public static PanelChangeAllianceTagVM Create ()
		{
			var clickBundle = new ViewModel.VMBundle ();
			var parameter = new PanelChangeAllianceTagVM.Parameters { 
			};
			clickBundle.Write<PanelChangeAllianceTagVM.Parameters> (parameter);
			return CreateViewModel<PanelChangeAllianceTagVM> (clickBundle);
		}

		public class Parameters
		{
		}

		public void UpdateContent (Parameters parameters)
		{
		}
	}
}
