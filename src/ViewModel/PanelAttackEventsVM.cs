/*
 * A popup view model that shows the player's attack events, defend events, unread mail and saved
 * mail as four tabs. The constructor binds account fields to refresh handlers and counters and
 * marks the top panel's mail as active. If an open MetaGameVM is found, it asks that game for
 * events and sets the loading flag, which AttackEventUpdated later clears when it fills the two
 * event lists. Opening a mail tab asks MailService for mail, and the callback rebuilds the list,
 * switches tab and sets the empty flags. Dispose resets the top panel's mail flag.
 */
using System.Collections.Generic;
using Model;
using Model.Game;
using UnityEngine;



namespace ViewModel
{
	[ViewModel(typeof(View.PanelAttackEventsView))]
	public class PanelAttackEventsVM : MainTopPopupVM
	{
		/// <summary>
		/// Entry view models owned by this panel; Close closes each one before clearing the lists.
		/// </summary>
		private List<AttackEventEntryVM> _attackEvents = new List<AttackEventEntryVM>();
		private List<AttackEventEntryVM> _defendEvents = new List<AttackEventEntryVM>();

		/// <summary>
		/// Mail lists hold only entry parameters; the mail callbacks clear and refill them in place
		/// rather than replacing the list.
		/// </summary>
		private List<MailEntryVM.Parameters> _unreadMails = new List<MailEntryVM.Parameters>();
		private List<MailEntryVM.Parameters> _savedMails = new List<MailEntryVM.Parameters>();

		public CounterVM unreadCountVm;
		public CounterVM attackCountVm;
		public CounterVM defendCountVm;

		private bool _noAttackEvent;
		private bool _noDefendEvent;
		private bool _noNewMail;
		private bool _noSavedMail;

		/// <summary>
		/// Account whose fields are bound below and whose newMails value feeds the unread counter;
		/// assigned once in the constructor.
		/// </summary>
		private UsrGameAccount acc;

		private bool _loadingAttackEvents;

		/// <summary>
		/// Starts on Attack, so once events arrive AttackEventUpdated runs Attack and marks attack
		/// events as shown.
		/// </summary>
		private Tab _tab = Tab.Attack;

		public class Parameters
		{
		}

		public enum Tab
		{
			Defend,
			Attack,
			UnreadMail,
			SavedMail
		}

		/// <summary>
		/// Set by AttackEventUpdated; the constructor reads it to choose between requesting events
		/// and building the lists straight away.
		/// </summary>
		bool eventsRetrieved = false;

		public PanelAttackEventsVM(VMBundle parameterBundle = null)
		{
			if (parameterBundle != null) {
				UpdateContent (parameterBundle.Read<Parameters> ());
			}

			acc = Service.GameAccountService.GetUsrGameAccount ();

			unreadCountVm = CounterVM.New ();
			attackCountVm = CounterVM.New ();
			defendCountVm = CounterVM.New ();

			// Changes to unread or deleted system mail ids, and to read or shown mail, reload
			// whichever mail tab is open; shownMails also refreshes the unread counter.
			Bind (acc, g => g.unreadMailIds, UpdateUnRead);
			Bind (acc, g => g.delSysMailIds, UpdateUnRead);
			Bind (acc, g => g.readMailIds, UpdateRead);
			Bind (acc, g => g.shownMails, UpdateRead);
			Bind (acc, g => g.shownMails, UpdateMailCount);
			Bind (acc, g => g.shownAttackEvents, UpdateAttackEventCount);
			Bind (acc, g => g.shownDefendEvents, UpdateDdefendEventCount);

			UpdateMailCount ();

			// Tells the open top panel that mail is active; Dispose turns this off again.
			var top = VMManager.ResolveSingle<PanelMainTopVM> (e => !e.closed);
			if (top != null) {
				top.MailActive (true);
			}

			// With no open MetaGameVM, no request is made, loading stays false and the event lists
			// stay empty.
			if (eventsRetrieved == false) {
				var game = VMManager.ResolveSingle<MetaGameVM> (e => !e.closed);
				if (game != null) {
					loadingAttackEvents = true;
					game.GetEvents ();
				}
			} else {
				AttackEventUpdated ();
			}
		}

		public List<AttackEventEntryVM> attackEvents {
			get {
				return _attackEvents;
			}
			set {
				SetProperty (ref _attackEvents, value, () => attackEvents);
			}
		}

		public List<AttackEventEntryVM> defendEvents {
			get {
				return _defendEvents;
			}

			set {
				SetProperty (ref _defendEvents, value, () => defendEvents);
			}
		}

		public List<MailEntryVM.Parameters> unreadMails {
			get {
				return _unreadMails;
			}
			set {
				SetProperty (ref _unreadMails, value, () => unreadMails);
			}
		}

		public List<MailEntryVM.Parameters> savedMails {
			get {
				return _savedMails;
			}
			set {
				SetProperty (ref _savedMails, value, () => savedMails);
			}
		}

		public bool noAttackEvent {
			get {
				return _noAttackEvent;
			}

			set {
				SetProperty (ref _noAttackEvent, value, () => noAttackEvent);
			}
		}

		public bool noDefendEvent {
			get {
				return _noDefendEvent;
			}
			set {
				SetProperty (ref _noDefendEvent, value, () => noDefendEvent);
			}
		}

		public bool noNewMail {
			get {
				return _noNewMail;
			}
			set {
				SetProperty (ref _noNewMail, value, () => noNewMail);
			}
		}

		public bool noSavedMail {
			get {
				return _noSavedMail;
			}
			set {
				SetProperty (ref _noSavedMail, value, () => noSavedMail);
			}
		}

		public bool loadingAttackEvents {
			get {
				return _loadingAttackEvents;
			}
			set {
				SetProperty (ref _loadingAttackEvents, value, () => loadingAttackEvents);
			}
		}

		public Tab tab {
			get {
				return _tab;
			}
			set {
				SetProperty (ref _tab, value, () => tab);
			}
		}

		/// <summary>
		/// Clears the loading flag, then appends one entry view model per attack and per defend
		/// event from GameAccountService. Entries already in the lists are kept. It then refreshes
		/// both counters and reruns Attack or Defend if one of those tabs is open, so the empty
		/// flags match the new lists; a mail tab is left alone.
		/// </summary>
		public void AttackEventUpdated ()
		{
			loadingAttackEvents = false;
			eventsRetrieved = true;

			List<UsrAttackEvent> attacks = Service.GameAccountService.GetAttackEvents ();
			UsrAttackEvent[] newItems = attacks.ToArray ();
			foreach(UsrAttackEvent item in newItems) {
				attackEvents.Add (AttackEventEntryVM.New (item));
			}

			// Set whatever the tab is; Attack or Defend below recompute it when an event tab is
			// open.
			noAttackEvent = (attacks.Count == 0);

			List<UsrAttackEvent> defends = Service.GameAccountService.GetDefendEvents ();
			UsrAttackEvent[] newItems2 = defends.ToArray ();
			foreach(UsrAttackEvent item in newItems2) {
				defendEvents.Add (AttackEventEntryVM.New (item));
			}

			UpdateAttackEventCount ();
			UpdateDdefendEventCount ();

			switch (tab) {
			case Tab.Attack:
				Attack ();
				break;
			case Tab.Defend:
				Defend ();
				break;
			}
		}

		void UpdateMailCount ()
		{
			unreadCountVm.countI = acc.newMails;
		}

		void UpdateAttackEventCount ()
		{
			attackCountVm.countI = Service.GameAccountService.GetAttackEventCount ();
		}

		void UpdateDdefendEventCount ()
		{
			defendCountVm.countI = Service.GameAccountService.GetDefendEventCount ();
		}

		/// <summary>
		/// Acts only while a mail tab is open: it rebuilds that list through its callback as if the
		/// fetch had succeeded, then raises a tab change so the view redraws it.
		/// </summary>
		void UpdateUnRead ()
		{
			if (tab == Tab.UnreadMail) {
				GetUnreadCallback (true);
                OnPropertyChanged(()=>tab);
			} else if (tab == Tab.SavedMail) {
				GetSavedMailCallback (true);
                OnPropertyChanged(()=>tab);
			}
		}

		void UpdateRead ()
		{
			if (tab == Tab.UnreadMail) {
				GetUnreadCallback (true);
                OnPropertyChanged(()=>tab);
			} else if (tab == Tab.SavedMail) {
				GetSavedMailCallback (true);
                OnPropertyChanged(()=>tab);
			}
		}

		/// <summary>
		/// Fades out this panel and any open mail detail panel with it.
		/// </summary>
		public void CloseAll ()
		{
			FadeOutNClose();

			var detail = VMManager.ResolveSingle<PanelMailDetailVM> (e => !e.closed);
			if (detail != null) {
				detail.FadeOutNClose ();
			}
		}

		public override void Close ()
		{
			foreach (AttackEventEntryVM entryVm in attackEvents) {
				entryVm.Close ();
			}
			attackEvents.Clear ();

			foreach (AttackEventEntryVM entryVm in defendEvents) {
				entryVm.Close ();
			}
			defendEvents.Clear ();

			base.Close ();
		}

		/// <summary>
		/// Writes the backing field and raises the change by hand, then tells GameAccountService
		/// that this kind of event was shown (true for attack, false for defend). A failed report
		/// shows an error with the service status.
		/// </summary>
		public void Attack ()
		{
			_tab = Tab.Attack;
			OnPropertyChanged (() => tab);
			noAttackEvent = attackEvents.Count == 0;
			noDefendEvent = false;

			Service.GameAccountService.AttackEventShown (true, AttackEventShownCallback);
		}

		public void Defend ()
		{
			_tab = Tab.Defend;
			OnPropertyChanged (() => tab);
			noAttackEvent = false;
			noDefendEvent = defendEvents.Count == 0;

			Service.GameAccountService.AttackEventShown (false, AttackEventShownCallback);
		}

		void AttackEventShownCallback (bool status)
		{
			if (!status) {
				MessageVM.CreateMessage ("Error", Service.GameAccountService.instance.status, "OK", null, false, string.Empty, null, false, true);
			}
		}

		/// <summary>
		/// Clears the other tabs' empty flags and requests unread mail; the tab switches only in
		/// the callback after success, and the failure message's Retry calls this method again.
		/// </summary>
		public void UnReadMail ()
		{
			noSavedMail = false;
			noAttackEvent = false;
			noDefendEvent = false;

			Service.MailService.GetUnread (GetUnreadCallback);
		}

		public void SavedMail ()
		{
			noAttackEvent = false;
			noDefendEvent = false;
			noNewMail = false;

			Service.MailService.GetSaved (GetSavedMailCallback);
		}

		void GetSavedMailCallback (bool status)
		{
			if (status) {
				UsrMail[] mails = Service.MailService.SavedMails ();
				savedMails.Clear ();

				foreach (UsrMail mail in mails) {
					MailEntryVM.Parameters newItem = new MailEntryVM.Parameters {
						usrMail = mail
					};
					savedMails.Add (newItem);
				}

				tab = Tab.SavedMail;
				noNewMail = false;
				// The tab was set to SavedMail just above, so this is true exactly when the saved
				// list is empty.
				noSavedMail = (tab == Tab.SavedMail && savedMails.Count == 0);
			} else {
                MessageVM.CreateMessage("Error", Service.MailService.status, "Retry", SavedMail, true, "Cancel", null, false, true);
			}
		}

		void GetUnreadCallback (bool status)
		{
			if (status) {
				UsrMail[] mails = Service.MailService.UnreadMails ();
				unreadMails.Clear ();

				foreach (UsrMail mail in mails) {
					MailEntryVM.Parameters newItem = new MailEntryVM.Parameters {
						usrMail = mail
					};
					unreadMails.Add (newItem);
				}

				tab = Tab.UnreadMail;
				noNewMail = (tab == Tab.UnreadMail && unreadMails.Count == 0);
				noSavedMail = false;
			} else {
                MessageVM.CreateMessage("Error", Service.MailService.status, "Retry", UnReadMail, true, "Cancel", null, false, true);
			}
		}

		public static PanelAttackEventsVM Create ()
		{
			var parameterBundle = new VMBundle ();
			Parameters parameters = new Parameters ();
			parameterBundle.Write (parameters);
			return CreateViewModel<PanelAttackEventsVM> (parameterBundle);
		}

		/// <summary>
		/// Removes the first entry with this id from the attack list and then from the defend list.
		/// The removed entry view model is not closed here. Raising a tab change makes the view
		/// redraw the lists.
		/// </summary>
		public void Remove (string usrAttackEvenId)
		{
			AttackEventEntryVM _toRemove = null;
			foreach (AttackEventEntryVM e in attackEvents) {
				if (e.usrAttackEvent.id == usrAttackEvenId) {
					_toRemove = e;
					break;
				}
			}

			if (_toRemove != null) {
				attackEvents.Remove (_toRemove);
			}

			foreach (AttackEventEntryVM e in defendEvents) {
				if (e.usrAttackEvent.id == usrAttackEvenId) {
					_toRemove = e;
					break;
				}
			}

			if (_toRemove != null) {
				defendEvents.Remove (_toRemove);
			}

			OnPropertyChanged (() => tab);
		}

		public void UpdateContent (Parameters parameters)
		{
		}

		/// <summary>
		/// Undoes the constructor's MailActive(true) before the base dispose.
		/// </summary>
		public override void Dispose ()
		{
			var top = VMManager.ResolveSingle<PanelMainTopVM> (e => !e.closed);
			if (top != null) {
				top.MailActive (false);
			}

			base.Dispose ();
		}
	}
}
