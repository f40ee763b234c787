/*
 * Shows one alliance member in the leader-selection list, with rank, name, might, icon and a grade
 * icon, and lets the player hand leadership over to that member. UpdateContent fills the texts and
 * binds to the player's alliance, so changes to its officer list or leader rerun UpdateGrade.
 * Choosing the row asks for confirmation first, and only the OK path sends the promotion request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Model;
using Model.Multiplayer;
using Service;

namespace ViewModel
{
    [ViewModel(typeof(View.SelectMemberRowView))]//SelectMemberRow
    public class SelectMemberRowVM : BaseVM
    {
        public class Parameters
        {
            public string rank;
            public UsrInfo usrInfo;
        }

        #region variable assignment (Automatically assigned.DO NOT MODIFY!!!)

        /// <summary>
        /// True only when this member is the alliance leader, as set by UpdateGrade.
        /// </summary>
        private bool _tick;
        private string _rank = "rank";
        private string _name = "name";
        private string _might = "might";
        private UsrInfo _usrInfo;
        private PlayerIconVM.Parameters _iconParam;
        private string _gradeIcon = "gradeIcon";

        #endregion


        #region constructor

        public SelectMemberRowVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }
        #endregion


        #region property setter and getter

        public string rank
        {
            get { return _rank; }
            set { SetProperty(ref _rank, value, () => rank); }
        }
        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => name); }
        }
        public string might
        {
            get { return _might; }
            set { SetProperty(ref _might, value, () => might); }
        }
        public string gradeIcon
        {
            get { return _gradeIcon; }
            set { SetProperty(ref _gradeIcon, value, () => gradeIcon); }
        }
        public bool tick
        {
            get { return _tick; }
            set { SetProperty(ref _tick, value, () => tick); }
        }
        public UsrInfo usrInfo
        {
            get { return _usrInfo; }
            set { SetProperty(ref _usrInfo, value, () => usrInfo); }
        }

        public PlayerIconVM.Parameters iconParam
        {
            get { return _iconParam; }
            set { SetProperty(ref _iconParam, value, () => iconParam); }
        }
        #endregion

        public void Choose()
        {
            // TransferLeaderConfirmed is passed as the OK action, so the request is sent only
            // after the player confirms; Cancel has no action.
            MessageVM.CreateMessage("Confirmation", "Are you sure to transfer leadership?", "OK", TransferLeaderConfirmed, true, "Cancel", null, false, true);
        }

        private void TransferLeaderConfirmed()
        {
            // Uses the game account id, not the player id used for the icon.
            AllianceService.PromoteLeader(usrInfo.usrGameAccountId, Callback);
        }

        /// <summary>
        /// Only failure is handled, with an error box showing the service status; on success
        /// nothing further runs here.
        /// </summary>
        private void Callback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", AllianceService.instance.status, "OK", null, false, string.Empty, null, true, false);
                return;
            }
        }
        #region Action

        #endregion

        public static SelectMemberRowVM Create()
        {
            VMBundle vmBundle = new VMBundle();
            Parameters parameters = new Parameters
            {

            };
            vmBundle.Write(parameters);
            return BaseVM.CreateViewModel<SelectMemberRowVM>(vmBundle);
        }


        public void UpdateContent(Parameters parameters)
        {
            // Called before binding again, so each UpdateContent call starts without the bindings
            // made by an earlier call.
            ClearBindings();
            // A null usrInfo (as Create writes) leaves the row's member fields as they are.
            rank = parameters.rank;
            usrInfo = parameters.usrInfo;
            if (usrInfo == null)
                return;
            name = usrInfo.name;
            // Grouped with no decimals, e.g. 45000 becomes "45,000" under a comma-grouping
            // culture.
            might = string.Format("{0:N0}", usrInfo.might);
            iconParam = new PlayerIconVM.Parameters
            {
                playerId = usrInfo.playerId,
                icon = usrInfo.icon,
                iconType = PlayerIconVM.IconType.Player,
                level = usrInfo.level.ToString()
            };

            UsrAlliance ally = AllianceService.MyAlliance();
            // Without an alliance no binding is made, but the grade is still computed once below.
            if (ally != null)
            {
                Bind<UsrAlliance, List<string>>(ally, u => u.officerList, UpdateGrade);
                Bind<UsrAlliance, string>(ally, u => u.leader, UpdateGrade);
            }

            UpdateGrade();
        }

        /// <summary>
        /// The grade comes from the member type that AllianceService reports for this account and
        /// alliance. Leader sets tick to true and any other type sets it to false, while the icon
        /// follows the type.
        /// </summary>
        void UpdateGrade()
        {
            MemberType memberType = AllianceService.GetMemberType(usrInfo.usrGameAccountId, usrInfo.allianceId);
            tick = memberType == MemberType.Leader;
            gradeIcon = AllianceService.GetMemberTypeIcon(memberType);
        }
    }
}
