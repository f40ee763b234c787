/*
 * Builds one row per member of the player's own alliance so that a new leader can be chosen.
 * UpdateContent takes no input from its Parameters; it asks AllianceService for the current
 * alliance and its members and wraps each member with a 1-based rank.
 */
using System;
using UnityEngine;
using Model;
using Model.Multiplayer;
using Service;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelSelectLeaderView))]//PanelSelectLeader
    public class PanelSelectLeaderVM : BaseVM
    {
        public class Parameters
        {

        }

        #region variable assignment (Automatically assigned.DO NOT MODIFY!!!)

        private SelectMemberRowVM.Parameters[] _selectMemberRows;

        #endregion


        #region constructor

        public PanelSelectLeaderVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }
        #endregion


        #region property setter and getter

        public SelectMemberRowVM.Parameters[] selectMemberRows
        {
            get { return _selectMemberRows; }
            set { SetProperty(ref _selectMemberRows, value, () => selectMemberRows); }
        }
        #endregion


        #region Action

        #endregion

        public static PanelSelectLeaderVM Create()
        {
            VMBundle vmBundle = new VMBundle();
            Parameters parameters = new Parameters
            {

            };
            vmBundle.Write(parameters);
            return BaseVM.CreateViewModel<PanelSelectLeaderVM>(vmBundle);
        }


        public void UpdateContent(Parameters parameters)
        {
            string allianceId = AllianceService.MyAlliance().id;

            UsrInfo[] members = AllianceService.GetMembers(allianceId);
            // The array is filled through the field rather than the setter, so a single change
            // notice goes out at the end, once every row is in place.
            _selectMemberRows = new SelectMemberRowVM.Parameters[members.Length];
            for (int i = 0; i < members.Length; ++i)
            {
                // Rank follows the order GetMembers returns: index 0 becomes "1" and index 4
                // becomes "5".
                _selectMemberRows[i] = new SelectMemberRowVM.Parameters
                {
                    rank = (i + 1).ToString(),
                    usrInfo = members[i]
                };
            }
            OnPropertyChanged(() => selectMemberRows);
        }
    }
}
