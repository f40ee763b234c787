using Model;
using Model.Atlas;
using View;

namespace ViewModel
{
    /// <summary>
    /// One row of the events list, filled from a schedule and its config: title, subtitle, what
    /// the countdown counts to, the countdown itself and the banner background. Detail opens the
    /// event detail panel.
    /// </summary>
    [ViewModel(typeof(EventEntryView))]
    public class EventEntryVM : BaseVM
    {
        public class Parameters
        {
            public UsrSchedule usrSchedule;
        }

        private UsrSchedule usrSchedule;
        private BaseVM popupVm;

        private string _title = "title";
        private string _subStitle = "subTitle";
        private string _timeDesc = string.Empty;
        private string _timeLeft = string.Empty;
        private string _bg = string.Empty;
        private bool _detailEnabled;
        private bool _eventActive;

        public EventEntryVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        public string subStitle
        {
            get { return _subStitle; }
            set { SetProperty(ref _subStitle, value, () => subStitle); }
        }

        public string timeDesc
        {
            get { return _timeDesc; }
            set { SetProperty(ref _timeDesc, value, () => timeDesc); }
        }

        public string timeLeft
        {
            get { return _timeLeft; }
            set { SetProperty(ref _timeLeft, value, () => timeLeft); }
        }

        public string bg
        {
            get { return _bg; }
            set { SetProperty(ref _bg, value, () => bg); }
        }

        public bool detailEnabled
        {
            get { return _detailEnabled; }
            set { SetProperty(ref _detailEnabled, value, () => detailEnabled); }
        }

        public bool eventActive
        {
            get { return _eventActive; }
            set { SetProperty(ref _eventActive, value, () => eventActive); }
        }

        public void Detail()
        {
            if (usrSchedule != null)
            {
                popupVm = PanelEventDetailVM.Create(usrSchedule);
            }
        }

        /// <summary>
        /// The detail panel this row opened closes with it.
        /// </summary>
        public override void Dispose()
        {
            if (popupVm != null)
            {
                popupVm.Close();
                popupVm = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// Rows are recycled by the list, so bindings to the previous schedule are dropped first.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            ClearBindings();
            usrSchedule = parameters.usrSchedule;
            if (usrSchedule == null)
            {
                return;
            }

            CfgSchedule cs = RepositoryDao<CfgSchedule>.Get(usrSchedule.cfgScheduleId);
            if (cs != null)
            {
                title = Language.Get(cs.name);
                subStitle = Language.Get(cs.subTitle);
                // Same texture folder as the banner of the detail panel.
                bg = "03_Textures/Props/" + cs.bg;
            }

            switch (usrSchedule.rankStatus)
            {
                case EventStatus.Noticed:
                    timeDesc = Language.Get("Starts in");
                    break;
                case EventStatus.RankStarted:
                    timeDesc = Language.Get("Ends in");
                    break;
                default:
                    timeDesc = Language.Get("Ended");
                    break;
            }
            eventActive = usrSchedule.rankStatus == EventStatus.RankStarted;
            // An ended event has nothing more to show in detail.
            detailEnabled = usrSchedule.rankStatus != EventStatus.RankEnded;

            BindValue(usrSchedule, u => u.timeLeft, () => timeLeft);
            usrSchedule.UpdateTimeLeft();
            timeLeft = usrSchedule.timeLeft;
        }
    }
}
