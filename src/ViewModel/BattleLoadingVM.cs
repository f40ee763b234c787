using System.Collections.Generic;
using View;

namespace ViewModel
{
    /// <summary>
    /// Loading screen before a battle: one ready flag per player taking part, and ready once every
    /// player has loaded.
    /// </summary>
    [ViewModel(typeof(BattleLoadingView))]
    public class BattleLoadingVM : BaseVM
    {
        public class Parameters
        {
            public string[] playerIds;
        }

        private bool _ready;
        private Dictionary<string, bool> _playerLoaded = new Dictionary<string, bool>();

        public BattleLoadingVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public bool ready
        {
            get { return _ready; }
            set { SetProperty(ref _ready, value, () => ready); }
        }

        /// <summary>
        /// Player id to loaded flag, in the order the players were given.
        /// </summary>
        public Dictionary<string, bool> playerLoaded
        {
            get { return _playerLoaded; }
            set { SetProperty(ref _playerLoaded, value, () => playerLoaded); }
        }

        public void UpdateContent(Parameters parameters)
        {
            var loaded = new Dictionary<string, bool>();
            if (parameters.playerIds != null)
            {
                foreach (var id in parameters.playerIds)
                {
                    loaded[id] = false;
                }
            }
            playerLoaded = loaded;
            ready = loaded.Count == 0;
        }
    }
}
