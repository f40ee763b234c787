using System.Collections.Generic;
using Model;
using Model.Atlas;
using View;

namespace ViewModel {
	/// <summary>
	/// A list of running events
	/// </summary>
	[ViewModelAttribute(typeof(PanelEventsView))]
	public class PanelEventsVM : MainTopPopupVM {
		//Fields
		private bool _displayHelp;
		private EventEntryVM.Parameters[] _eventEntrys = new EventEntryVM.Parameters[0];

		//Constructors
		public PanelEventsVM(VMBundle parameterBundle = null) : base() {
			// Whatever the bundle supplies is replaced below, because the list is always rebuilt
			// from the repository; Create passes a null list here.
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}

			// order is Active / Preview / Post

			List<EventEntryVM.Parameters> events = new List<EventEntryVM.Parameters>();
			// Three passes give the order started, noticed, ended. Schedules with any other status
			// are left out, and within a group the order follows dictionary enumeration.
			Dictionary<string, UsrSchedule> usrSchedules = RepositoryDao<UsrSchedule>.GetAll();

			foreach(KeyValuePair<string, UsrSchedule> pair in usrSchedules) {
				UsrSchedule schedule = pair.Value;
				if (schedule.rankStatus == EventStatus.RankStarted) {
					events.Add(new EventEntryVM.Parameters {usrSchedule = schedule});
				}
			}
			
			foreach(KeyValuePair<string, UsrSchedule> pair in usrSchedules) {
				UsrSchedule schedule = pair.Value;
				if (schedule.rankStatus == EventStatus.Noticed) {
					events.Add(new EventEntryVM.Parameters {usrSchedule = schedule});
				}
			}
			
			foreach(KeyValuePair<string, UsrSchedule> pair in usrSchedules) {
				UsrSchedule schedule = pair.Value;
				if (schedule.rankStatus == EventStatus.RankEnded) {
					events.Add(new EventEntryVM.Parameters {usrSchedule = schedule});
				}
			}

			eventEntrys = events.ToArray();
		}
		
		//Properties
		/// <summary>
		/// Describes the event in a list-entry
		/// </summary>
		public EventEntryVM.Parameters[] eventEntrys {
			get {
				return _eventEntrys;
			}
			set {
				SetProperty(ref _eventEntrys, value, () => eventEntrys);
			}
		}

		/// <summary>
		/// If the tutor is explaining event rules
		/// </summary>
		public bool displayHelp {
			get {
				return _displayHelp;
			}
			set {
				SetProperty(ref _displayHelp, value, () => displayHelp);
			}
		}

		/// <summary>
		/// Starts the explanation of the event rules
		/// </summary>
		public void Help() {
			displayHelp = true;
		}
		
		/// <summary>
		/// Ends the explanation of the event rules
		/// </summary>
		public void HelpEnded() {
			displayHelp = false;
		}
		
		//Methods
		public static PanelEventsVM Create() {
			var bundle = new VMBundle();
			var parameters = new Parameters();
			bundle.Write(parameters);
			return CreateViewModel<PanelEventsVM>(bundle);
		}

		public void UpdateContent(Parameters parameters) {
			eventEntrys = parameters.eventEntrys;
		}

		public class Parameters {
			public EventEntryVM.Parameters[] eventEntrys;
		}
	}
}
