/*
 * Backs a compose-mail panel: it holds a title, a message and the recipient data, then sends
 * either to one game account through MailService or to the whole alliance through AllianceService.
 * Recipient fields arrive in a Parameters object read from the VMBundle and are copied in by
 * UpdateContent. Semd refuses to send only when both title and message are still blank or the
 * placeholder. On success the callbacks close this panel; the single-mail path also closes an open
 * PanelManageMemberVM and shows a short "Message sent" notice.
 */
using UnityEngine;
using Model;
using Model.Game;
using Service;
using View;

namespace ViewModel
{
	[ViewModel (typeof(PanelCreateMessageView))]
	public class PanelCreateMessageVM : BaseVM
	{
		#region View model fields

		/// <summary>
		/// Title and message start as the localized placeholder, and Semd treats that exact value
		/// the same as an empty string.
		/// </summary>
		private string _title = Language.Get ("Tap to edit");
		private string _message = Language.Get ("Tap to edit");
		private string _to = string.Empty;
		private bool _toAllianceMembers = false;
		private string _allianceId = null;
		private string _usrGameAccountId = null;

		#endregion

		#region Construct and initialize

		public PanelCreateMessageVM (VMBundle parameterBundle = null) : base (null)
		{
			if (parameterBundle != null) {
				this.UpdateContent (parameterBundle.Read<Parameters> ());
			}
		}

		#endregion

		#region Inspector

		public string title {
			get {
				return this._title;
			}
			set {
				base.SetProperty (ref this._title, value, () => title);
			}
		}

		public string message {
			get {
				return this._message;
			}
			set {
				base.SetProperty (ref this._message, value, () => message);
			}
		}

		public string to {
			get {
				return this._to;
			}
			set {
				base.SetProperty (ref this._to, value, () => to);
			}
		}

		public bool toAllianceMembers {
			get {
				return this._toAllianceMembers;
			}
			set {
				base.SetProperty (ref this._toAllianceMembers, value, () => toAllianceMembers);
			}
		}

		public string allianceId {
			get {
				return this._allianceId;
			}
			set {
				base.SetProperty (ref this._allianceId, value, () => allianceId);
			}
		}

		public string usrGameAccountId {
			get {
				return this._usrGameAccountId;
			}
			set {
				base.SetProperty (ref this._usrGameAccountId, value, () => usrGameAccountId);
			}
		}

		#endregion

		#region Methods


		public void Semd ()
		{
			// The send is blocked only when both fields are unset. For example, title "Hi" with
			// the message left at the placeholder still sends.
			if (title == string.Empty || title == Language.Get ("Tap to edit")) {
				if (message == string.Empty || message == Language.Get ("Tap to edit")) {
					MessageVM.CreateMessage ("Info", "Please enter a title or message.", "OK", null);
					return;
				}
			}

			// toAllianceMembers picks the route: allianceId is used only for alliance mail, and
			// usrGameAccountId only for single mail.
			if (toAllianceMembers) {
				AllianceService.MailAll (allianceId, title, message, MaillAllCallback);
			} else {
				MailService.Mail (usrGameAccountId, title, message, MailCallback);
			}
		}

		void MailCallback (bool status)
		{
			if (!status) {
				MessageVM.CreateMessage ("Error", MailService.status, "OK", null);
			} else {
				// Closes the first member panel that is not already closed.
				// PanelManageMemberVM.SendMail opens this panel from there.
				PanelManageMemberVM p = VMManager.ResolveSingle<PanelManageMemberVM> (e => !e.closed);
				if (p != null) {
					p.Close ();
				}
				UsrGameAccount acc = GameAccountService.GetUsrGameAccount ();
				acc.DisplayShortNotice ("Message sent");
				this.Close ();
			}
		}

		void MaillAllCallback (bool status)
		{
			if (!status) {
				// The error text comes from AllianceService.instance.status here, while
				// MailCallback reads MailService.status.
				MessageVM.CreateMessage ("Error", AllianceService.instance.status, "OK", null);
			} else {
				this.Close ();
			}
		}

		#endregion

		#region Helpers

		/// <summary>
		/// The Parameters written here is empty, so UpdateContent sets to, usrGameAccountId and
		/// allianceId to null and toAllianceMembers to false, replacing the field defaults.
		/// </summary>
		public static PanelCreateMessageVM Create ()
		{
			var parameterBundle = new VMBundle ();
			var parameter = new Parameters ();
			parameterBundle.Write (parameter);
			return CreateViewModel <PanelCreateMessageVM> (parameterBundle);
		}

		/// <summary>
		/// Each assignment goes through its property setter, so the view receives every recipient
		/// field.
		/// </summary>
		public void UpdateContent (Parameters parameters)
		{
			to = parameters.to;
			toAllianceMembers = parameters.toAllianceMembers;
			usrGameAccountId = parameters.usrGameAccountId;
			allianceId = parameters.allianceId;
		}

		public class Parameters
		{
			public string to;
			public bool toAllianceMembers;
			public string usrGameAccountId;
			public string allianceId;
		}

		#endregion
	}
}
