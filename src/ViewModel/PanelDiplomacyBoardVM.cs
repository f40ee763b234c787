/*
 * Exposes conversation rows plus input and send strings for a diplomacy board view, all filled
 * from a Parameters object in the VMBundle by UpdateContent.
 */
using UnityEngine;
using Model;
using Service;
using View;

namespace ViewModel
{
	[ViewModel (typeof(PanelDiplomacyBoardView))]
	public class PanelDiplomacyBoardVM : BaseVM
	{
		#region View model fields

		private ConversationRowVM.Parameters[] _conversationRows;
		/// <summary>
		/// These defaults survive only when the panel is built without a bundle, because
		/// UpdateContent overwrites all three fields.
		/// </summary>
		private string _input = "input";
		private string _send = "send";

		#endregion

		#region Construct and initialize

		public PanelDiplomacyBoardVM (VMBundle parameterBundle = null) : base (null)
		{
			if (parameterBundle != null) {
				this.UpdateContent (parameterBundle.Read<Parameters> ());
			}
		}

		#endregion

		#region Inspector

		public ConversationRowVM.Parameters[] conversationRows {
			get {
				return this._conversationRows;
			}
			set {
				base.SetProperty (ref this._conversationRows, value, () => conversationRows);
			}
		}

		public string input {
			get {
				return this._input;
			}
			set {
				base.SetProperty (ref this._input, value, () => input);
			}
		}

		public string send {
			get {
				return this._send;
			}
			set {
				base.SetProperty (ref this._send, value, () => send);
			}
		}

		#endregion

		#region Methods

		public void Close ()
		{

		}

		public void Send ()
		{

		}

		#endregion

		#region Helpers

		/// <summary>
		/// Create writes an empty Parameters, so input, send and conversationRows all become null
		/// rather than keeping their defaults.
		/// </summary>
		public static PanelDiplomacyBoardVM Create ()
		{
			var parameterBundle = new VMBundle ();
			var parameter = new Parameters ();
			parameterBundle.Write (parameter);
			return CreateViewModel <PanelDiplomacyBoardVM> (parameterBundle);
		}

		public void UpdateContent (Parameters parameters)
		{
			input = parameters.input;
			send = parameters.send;
			conversationRows = parameters.conversationRows;
		}

		/// <summary>
		/// Carries the board's initial text and rows. Any field left unset arrives as null.
		/// </summary>
		public class Parameters
		{
			public string input;
			public string send;
			public ConversationRowVM.Parameters[] conversationRows;
		}

		#endregion
	}
}
