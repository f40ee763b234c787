/*
 * Presents the player's own alliance as formatted display strings and routes the panel's buttons
 * to other panels. The constructor fetches the game account and the alliance from the services and
 * binds their fields to private Update methods. It then calls those methods once, so the formatted
 * strings are filled at construction. Button handlers either open a sub-panel directly, or first
 * ask AllianceService for data and open the panel only from a successful callback, showing an
 * error dialog otherwise.
 */
using UnityEngine;
using Model;
using ViewModel;
using System.Linq;
using Model.Multiplayer;
using Model.Game;

namespace ViewModel
{
	[ViewModel (typeof(View.PanelAllianceView))]
	public class PanelAllianceVM : MainTopPopupVM
	{
		private string _name = "name";
		/// <summary>
		/// Keeps its starting text if the leader's UsrInfo is not found in the repository; see
		/// UpdateLeader.
		/// </summary>
		private string _allianceLeader = "allianceLeader";
		private string _might = "might";
		private string _members = "members";
		private string _internalMessage = "message";
		private string _internalMessageTitle = "Alliance Message";
		private string _publicMessage = "message";
		private string _publicMessageTitle = "Alliance Slogan";
		private string _clanPt = "clanPt";
		private AllianceIconVM.Parameters _iconParam;
		private int _requestCount;
		/// <summary>
		/// Holds this default role until UpdateMemberType asks AllianceService during construction.
		/// </summary>
		private MemberType _memberType = MemberType.Member;
		private Model.Multiplayer.UsrAlliance usrAlliance;
		private Model.Game.UsrGameAccount acc;

		public PanelAllianceVM (VMBundle parameterBundle = null)
		{
			// UpdateContent runs before acc and usrAlliance are assigned, so anything added there
			// must not read those fields.
			if (parameterBundle != null)
				UpdateContent (parameterBundle.Read<Parameters> ());

			acc = Service.GameAccountService.GetUsrGameAccount ();
			usrAlliance = Service.AllianceService.MyAlliance ();
			// BindValue targets a property directly, while Bind targets an Update method that
			// rebuilds the matching text.
			BindValue (usrAlliance, u => u.name, () => name);
			Bind (usrAlliance, u => u.leader, UpdateLeader);
			Bind (usrAlliance, u => u.alliancePoints, UpdateMight);
			Bind (usrAlliance, u => u.memberList, UpdateMembers);
			// The player's member type is recomputed whenever the officer list binding fires.
			Bind (usrAlliance, u => u.officerList, UpdateMemberType);

			BindValue (usrAlliance, u => u.publicMessage, () => publicMessage);
			BindValue (usrAlliance, u => u.internalMessage, () => internalMessage);
			Bind (usrAlliance, u => u.joinRequests, UpdateRequestCount);
			Bind (acc, g => g.alliancePoints, UpdateAlliancePoint);
			// The icon panel receives the whole alliance object rather than copied fields.
			iconParam = new AllianceIconVM.Parameters (){
				usrAlliance = usrAlliance
			};
			// These calls must come after acc and usrAlliance are set, because each Update method
			// dereferences them.
			UpdateLeader ();
			UpdateMight ();
			UpdateMembers ();
			UpdateAlliancePoint ();
			UpdateRequestCount ();
			UpdateMemberType ();
		}

		public string name {
			get { return _name; }
			set { SetProperty (ref _name, value, () => name); }
		}

		public string allianceLeader {
			get { return _allianceLeader; }
			set { SetProperty (ref _allianceLeader, value, () => allianceLeader); }
		}

		public string might {
			get { return _might; }
			set { SetProperty (ref _might, value, () => might); }
		}

		public string members {
			get { return _members; }
			set { SetProperty (ref _members, value, () => members); }
		}

		public string internalMessage {
			get { return _internalMessage; }
			set { SetProperty (ref _internalMessage, value, () => internalMessage); }
		}

		public string internalMessageTitle {
			get { return _internalMessageTitle; }
			set { SetProperty (ref _internalMessageTitle, value, () => internalMessageTitle); }
		}

		public string publicMessage {
			get { return _publicMessage; }
			set { SetProperty (ref _publicMessage, value, () => publicMessage); }
		}

		public string publicMessageTitle {
			get { return _publicMessageTitle; }
			set { SetProperty (ref _publicMessageTitle, value, () => publicMessageTitle); }
		}

		public string clanPt {
			get { return _clanPt; }
			set { SetProperty (ref _clanPt, value, () => clanPt); }
		}

		public AllianceIconVM.Parameters iconParam {
			get { return _iconParam; }
			set { SetProperty (ref _iconParam, value, () => iconParam); }
		}

		public int requestCount {
			get { return _requestCount; }
			set { SetProperty (ref _requestCount, value, () => requestCount); }
		}

		public MemberType memberType {
			get { return _memberType; }
			set { SetProperty (ref _memberType, value, () => memberType); }
		}

		private void UpdateLeader ()
		{
			// Looks the leader's id up in the UsrInfo repository; if nothing is found, the
			// previous allianceLeader text stays.
			var u = RepositoryDao<Model.Multiplayer.UsrInfo>.Get (usrAlliance.leader);
			if (u != null) {
				allianceLeader = string.Format (Language.Get ("Alliance Leader: {0}"), u.name);
			}
		}

		private void UpdateMemberType ()
		{
			// The role comes from AllianceService, given the account id and alliance id; it is not
			// derived from the officer list here.
			memberType = Service.AllianceService.GetMemberType (acc.id, usrAlliance.id);
		}

		private void UpdateRequestCount ()
		{
			// LINQ Count() enumerates joinRequests, and an empty collection gives 0.
			requestCount = usrAlliance.joinRequests.Count ();
		}

		private void UpdateAlliancePoint ()
		{
			// N0 drops decimals and adds culture group separators; for example, 1234567 becomes
			// "1,234,567" under an English culture.
			clanPt = string.Format ("{0:N0}", acc.alliancePoints);
		}

		private void UpdateMembers ()
		{
			// The alliance capacity comes from the game config record with id "1". With 12 members
			// and an allianceCount of 50, the untranslated template yields "12/50 members".
			CfgGame cfgGame = RepositoryDao<Model.Game.CfgGame>.Get ("1");
			members = string.Format (Language.Get ("{0}/{1} members"), usrAlliance.memberList.Count, cfgGame.allianceCount);
		}

		private void UpdateMight ()
		{
			// The label is translated on its own and the number is appended; for example, a might
			// of 45000 gives "Might: 45,000" with the untranslated label.
			might = string.Format ("{0} {1:N0}", Language.Get ("Might:"), usrAlliance.might);
		}

		public void DeplomacyBoard ()
		{
		}

		public void Members ()
		{
			// Fetches the roster first; the members panel is opened only from the callback, after
			// success.
			Service.AllianceService.Members (usrAlliance.id, MembersCallback);
		}

		void MembersCallback (bool status)
		{
			// On failure the dialog shows AllianceService's status text, and no panel opens.
			if (!status)
				MessageVM.CreateMessage ("Error", Service.AllianceService.instance.status, "OK", null);
			else {
				PanelAllianceMembersVM.Create (usrAlliance.id);
			}
		}

		public void Application ()
		{
			Service.AllianceService.GetApplications (ApplicationCallback);
		}

		/// <summary>
		/// Same success/failure split as MembersCallback, but it opens the applications panel.
		/// </summary>
		void ApplicationCallback (bool status)
		{
			if (!status)
				MessageVM.CreateMessage ("Error", Service.AllianceService.instance.status, "OK", null);
			else {
				PanelAllianceApplicationVM.Create ();
			}
		}

		public void Shop ()
		{
		}

		public void Message ()
		{
			var clickBundle = new ViewModel.VMBundle ();
			// toAllianceMembers and allianceId select this alliance's members as the recipients,
			// instead of a single account.
			var parameter = new PanelCreateMessageVM.Parameters {
				to = Language.Get ("All Alliance Members"),
				toAllianceMembers = true,
				usrGameAccountId = string.Empty,
				allianceId = usrAlliance.id,
			};
			clickBundle.Write<PanelCreateMessageVM.Parameters> (parameter);
			CreateViewModel<PanelCreateMessageVM> (clickBundle);

		}

		public void ManageAlliance ()
		{
			PanelAllianceSettingsVM.Create ();
		}

		/// <summary>
		/// Opens this panel through CreateViewModel with an empty Parameters bundle; the
		/// constructor then loads everything from the services.
		/// </summary>
		static public PanelAllianceVM Create ()
		{
			var clickBundle = new ViewModel.VMBundle ();
			var parameter = new PanelAllianceVM.Parameters { 
			};
			clickBundle.Write<PanelAllianceVM.Parameters> (parameter);
			return CreateViewModel<PanelAllianceVM> (clickBundle);
		}

		public class Parameters
		{
		}

		public void UpdateContent (Parameters parameters)
		{
		}

		private void UpdateCallback (bool status)
		{
			if (!status)
				MessageVM.CreateMessage ("Error", Service.AllianceService.instance.status, "OK", null, false, string.Empty, null, true, false);
		}
	}
}
