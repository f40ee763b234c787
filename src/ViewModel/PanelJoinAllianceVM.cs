/*
 * Drives an alliance search panel. It combines the typed name and the chosen language to select
 * one of four searches, then rebuilds the result entries in the callback. The selected language
 * arrives through the static SelectDefaultLanguageEntryVM.onLanguageChanged event. The constructor
 * subscribes to it and Dispose unsubscribes, so Dispose must run or the static event keeps this
 * view model alive and keeps calling it. The callback re-reads cached ranks from the same service
 * that the matching search used.
 */
using UnityEngine;
using Model;
using Service;
using System;
using View;
using System.Linq;
using Model.Multiplayer;

namespace ViewModel
{
	[ViewModel (typeof(PanelJoinAllianceView))]
	public class PanelJoinAllianceVM : MainTopPopupVM
	{
		#region View model fields

		private AllianceEntryVM.Parameters[] _allianceEntrys = new AllianceEntryVM.Parameters[0];
		/// <summary>
		/// Search and its callback compare against these exact literals to tell "nothing entered"
		/// from a real value.
		/// </summary>
		private string _name = "Enter search here";
		private string _language = "Choose Language";

		#endregion

		#region Construct and initialize

		public PanelJoinAllianceVM (VMBundle parameterBundle = null)
		{
			if (parameterBundle != null) {
				this.UpdateContent (parameterBundle.Read<Parameters> ());
			}
			SelectDefaultLanguageEntryVM.onLanguageChanged += OnLanguageChanged;
		}

		#endregion

		#region Inspector

		public AllianceEntryVM.Parameters[] allianceEntrys {
			get {
				return this._allianceEntrys;
			}
			set {
				base.SetProperty (ref this._allianceEntrys, value, () => allianceEntrys);
			}
		}

		public string name {
			get {
				return this._name;
			}
			set {
				base.SetProperty (ref this._name, value, () => name);
			}
		}

		public string language {
			get {
				return this._language;
			}
			set {
				base.SetProperty (ref this._language, value, () => language);
			}
		}

		#endregion

		#region Methods

		public override void Dispose ()
		{
			SelectDefaultLanguageEntryVM.onLanguageChanged -= OnLanguageChanged;
			base.Dispose ();
		}

		public void ChangeLanguage ()
		{
			// Only opens the language picker. The language field changes later, when the picker
			// raises onLanguageChanged.
			SelectDefaultLanguageVM.Create ();
		}

		void OnLanguageChanged ()
		{
			language = AllianceService.GetLanguage ().ToString ();
		}

		public void Search ()
		{
			// Choice table. No language and no name: might ranking. No language with a name: name
			// or tag. A language with no name: by language. Both set: name and language.
			if (language == "Choose Language") {
				if (name == "Enter search here" || name == string.Empty) {
					RankService.SearchByAllianceMight (SearchByNameOrTagCallback);
					return;
				}
			}
			if (language == "Choose Language") {
				AllianceService.SearchByNameOrTag (name, SearchByNameOrTagCallback);
			} else if (name == "Enter search here" || name == string.Empty) {
				AllianceService.SearchByLang (language, SearchByNameOrTagCallback);
			} else {
				AllianceService.SearchByNameOrTagNLang (name, language, SearchByNameOrTagCallback);
			}
		}

		void SearchByNameOrTagCallback (bool status)
		{
			if (!status) {
				MessageVM.CreateMessage ("Error", AllianceService.instance.status, "OK", null);
			} else {
				AllianceRank[] u;
				// These conditions must mirror Search so the results are read from the same store
				// that was filled. They use the name and language values at callback time.
				if (language == "Choose Language" && (name == "Enter search here" || name == string.Empty)) {
					u = RankService.GetAllianceRankByMight ();
				} else if (language == "Choose Language") {
					u = AllianceService.GetAllianceRankLike (name);
				} else if (name == "Enter search here" || name == string.Empty) {
					u = AllianceService.GetAllianceRankByLang (language);
				} else {
					u = AllianceService.GetAllianceRankLike (name, language);
				}

				// The backing field is filled directly, bypassing SetProperty, so a single
				// explicit OnPropertyChanged follows once all entries are set.
				this._allianceEntrys = new AllianceEntryVM.Parameters[u.Count ()];
				for (int i = 0; i < _allianceEntrys.Length; i++) {
					_allianceEntrys [i] = new AllianceEntryVM.Parameters () {
						allianceRank = u [i]
					};
				}
				this.OnPropertyChanged (() => allianceEntrys);
			}
		}

		#endregion

		#region Helpers

		public static PanelJoinAllianceVM Create ()
		{
			var parameterBundle = new VMBundle ();
			var parameter = new Parameters ();
			parameterBundle.Write (parameter);
			return CreateViewModel <PanelJoinAllianceVM> (parameterBundle);
		}

		/// <summary>
		/// Parameters carries nothing, so a bundle leaves the search defaults unchanged.
		/// </summary>
		public void UpdateContent (Parameters parameters)
		{

		}

		public class Parameters
		{
		}

		#endregion
	}
}
