/*
 * Backs the alliance invite panel: it holds a name and a list of player entry parameters, each
 * exposed through a property whose setter calls SetProperty, with an optional bundle supplying the
 * starting name.
 */
using System.Linq.Expressions;
using Model.Multiplayer;
using Service;
using UnityEngine;

namespace ViewModel
{
    [ViewModelAttribute(typeof(View.PanelAllianceInviteView))]
    public class PanelAllianceInviteVM : BaseVM
    {
        public class Parameters
        {
            public Parameters()
            {
            }

            public string name { get; set; }
        }

        private string _name = "name";
        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => name); }
        }

        private ItemAlliancePlayerVM.Parameters[] _playerList;
        public ItemAlliancePlayerVM.Parameters[] playerList
        {
            get { return _playerList; }
            set { SetProperty(ref _playerList, value, () => playerList); }
        }

        /// <summary>
        /// Without a bundle, name keeps its initial value "name" and playerList stays null.
        /// </summary>
        public PanelAllianceInviteVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());
        }

        private void DefaultCallback(bool pStatus)
        {
        }

        public void Search()
        {

        }

        /// <summary>
        /// Copies only the name, so parameters must not be null; playerList is left unchanged.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            name = parameters.name;
        }
    }
}
