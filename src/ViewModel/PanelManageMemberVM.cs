/*
 * Shows one alliance member's name, grade and grade icon, and lets the viewer mail, promote,
 * demote or kick that member. UpdateContent takes the member from Parameters and binds to the
 * alliance's officerList so the grade text follows officer changes. Kick and grade changes are
 * enabled only for the alliance leader viewing someone else. SendMail opens PanelCreateMessageVM,
 * whose success callback closes this panel.
 */
using UnityEngine;
using Model;
using Service;
using View;
using Model.Multiplayer;

namespace ViewModel
{
	[ViewModel (typeof(PanelManageMemberView))]
	public class PanelManageMemberVM : BaseVM
	{
		#region View model fields

		private string _name = "name";
		private string _gradeIcon = "grade";
		private UsrInfo _usrInfo;
		private string _grade = "grade";
		private bool _kickoutEnabled = false;
		private bool _changeGradeEnabled = false;

		#endregion

		#region Construct and initialize

		/// <summary>
		/// Cached by UpdateMemberType. ChangeGrade branches on this value, so it must be set before
		/// that call.
		/// </summary>
		private MemberType memberType;

		public PanelManageMemberVM (VMBundle parameterBundle = null) : base (null)
		{
			if (parameterBundle != null) {
				this.UpdateContent (parameterBundle.Read<Parameters> ());
			}
		}

		#endregion

		#region Inspector

		public string name {
			get {
				return this._name;
			}
			set {
				base.SetProperty (ref this._name, value, () => name);
			}
		}

		public string gradeIcon {
			get {
				return this._gradeIcon;
			}
			set {
				base.SetProperty (ref this._gradeIcon, value, () => gradeIcon);
			}
		}

		public UsrInfo usrInfo {
			get {
				return this._usrInfo;
			}
			set {
				base.SetProperty (ref this._usrInfo, value, () => usrInfo);
			}
		}

		public string grade {
			get {
				return this._grade;
			}
			set {
				base.SetProperty (ref this._grade, value, () => grade);
			}
		}

		public bool kickoutEnabled {
			get {
				return this._kickoutEnabled;
			}
			set {
				base.SetProperty (ref this._kickoutEnabled, value, () => kickoutEnabled);
			}
		}

		public bool changeGradeEnabled {
			get {
				return this._changeGradeEnabled;
			}
			set {
				base.SetProperty (ref this._changeGradeEnabled, value, () => changeGradeEnabled);
			}
		}

		#endregion

		#region Methods

		public void SendMail ()
		{
			VMBundle parameterBundle = new VMBundle ();
			// toAllianceMembers is false, so the message panel takes the single-account route to
			// usrGameAccountId, and allianceId is left empty.
			PanelCreateMessageVM.Parameters parameter = new PanelCreateMessageVM.Parameters () {
				to = usrInfo.name,
				toAllianceMembers = false,
				usrGameAccountId = usrInfo.usrGameAccountId,
				allianceId = string.Empty
			};
			parameterBundle.Write (parameter);
			CreateViewModel <PanelCreateMessageVM> (parameterBundle);
		}

		public void ChangeGrade ()
		{
			// Member is promoted and Officer is demoted; any other member type sends nothing.
			if (memberType == MemberType.Member) {
				AllianceService.Promote (usrInfo.usrGameAccountId, Callback);
			} else if (memberType == MemberType.Officer) {
				AllianceService.Demote (usrInfo.usrGameAccountId, Callback);
			}
		}

		void Callback (bool status)
		{
			// The success path updates nothing here; only failures produce a message.
			if (!status) {
				MessageVM.CreateMessage ("Error", AllianceService.instance.status, "OK", null, false, string.Empty, null, true, false);
			}
		}

		public void Remove ()
		{
			// The kick request is sent only if the user presses OK in the confirmation; Cancel has
			// no action.
			MessageVM.CreateMessage ("Confirmation", "Are you sure to kick out this member?", "OK",
				() => AllianceService.Kickout (usrInfo.usrGameAccountId, KickoutCallback), true, "Cancel", null, true, false);
		}

		void KickoutCallback (bool status)
		{
			if (!status) {
				MessageVM.CreateMessage ("Error", AllianceService.instance.status, "OK", null, false, string.Empty, null, true, false);
			} else {
				Close ();
			}
		}

		#endregion

		#region Helpers

		public static PanelManageMemberVM Create (UsrInfo uInfo)
		{
			var parameterBundle = new VMBundle ();
			var parameter = new Parameters () {
				usrInfo = uInfo
			};
			parameterBundle.Write (parameter);
			return CreateViewModel <PanelManageMemberVM> (parameterBundle);
		}

		public void UpdateContent (Parameters parameters)
		{
			// Cleared first so that calling UpdateContent again does not stack a second
			// officerList binding.
			ClearBindings ();
			usrInfo = parameters.usrInfo;
			name = usrInfo.name;
			UsrAlliance usrAlliance = AllianceService.MyAlliance ();
			this.Bind (usrAlliance, u => u.officerList, UpdateMemberType);

			// Called directly so memberType is set before gradeIcon is derived from it. The icon
			// is computed only here, not by the binding.
			UpdateMemberType ();
			gradeIcon = AllianceService.GetMemberTypeIcon (memberType);

			// Both flags use the same test. A leader viewing another member gets true; viewing
			// themselves, or any non-leader viewer, gets false.
			kickoutEnabled = usrInfo.usrGameAccountId != usrAlliance.leader && GameAccountService.GetUsrGameAccountId () == usrAlliance.leader;
			changeGradeEnabled = usrInfo.usrGameAccountId != usrAlliance.leader && GameAccountService.GetUsrGameAccountId () == usrAlliance.leader;
		}

		void UpdateMemberType ()
		{
			// Looks up the type by the member's account and alliance ids; grade shows the enum
			// name as text.
			memberType = AllianceService.GetMemberType (usrInfo.usrGameAccountId, usrInfo.allianceId);
			grade = memberType.ToString ();
		}

		public class Parameters
		{
			public UsrInfo usrInfo;
		}

		#endregion
	}
}
