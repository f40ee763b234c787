using System;
using View;

namespace ViewModel
{
    /// <summary>
    /// The persistent data loader; its view runs DataService.Load one physics step after the
    /// request.
    /// </summary>
    [ViewModel(typeof(DataView))]
    public class DataVM : BaseVM
    {
        public DataVM(VMBundle parameterBundle = null) : base(null)
        {
        }

        /// <summary>
        /// Loads the game data through the open DataVM's view (creating it if none is open); the
        /// callback receives the success flag.
        /// </summary>
        public static void Load(Action<bool> callback)
        {
            DataVM vm = Instance<DataVM>();
            ((DataView)vm.view).LoadData(callback);
        }
    }
}
