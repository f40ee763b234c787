/*
 * View model for one selectable system entry. It holds a display name, an integer system id and a
 * callback, and SystemEntry passes the id to that callback when one is set.
 */
using ViewModel;
using Model.Item;

namespace ViewModel
{
    [ViewModel(typeof(View.SystemEntryView))]
    public class SystemEntryVM : BaseVM
    {
        private string _name = "name";
        private int _system;
        private SelectCallback _command;

        public class Parameters
        {
            public string name;
            public int system;
            public SelectCallback command;
        }

        public delegate void SelectCallback(int system);

        public SystemEntryVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => name); }
        }

        public int system
        {
            get { return _system; }
            set { SetProperty(ref _system, value, () => system); }
        }

        public SelectCallback command
        {
            get { return _command; }
            set { SetProperty(ref _command, value, () => command); }
        }

        /// <summary>
        /// Does nothing while command is null.
        /// </summary>
        public void SystemEntry()
        {
            if (command != null)
                command(system);
        }

        /// <summary>
        /// The bundle carries an empty Parameters, so UpdateContent sets name to null, system to 0
        /// and command to null. Call UpdateContent with real values before the entry is used.
        /// </summary>
        public static SystemEntryVM Create()
        {
            var vmBundle = new VMBundle();

            var parameters = new Parameters();
            vmBundle.Write(parameters);

            return CreateViewModel<SystemEntryVM>(vmBundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            name = parameters.name;
            command = parameters.command;
            system = parameters.system;
        }
    }
}
