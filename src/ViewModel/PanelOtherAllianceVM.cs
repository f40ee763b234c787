/*
 * Shows another alliance's public details and lets the player message it or open its member list.
 * Construction reads a Parameters bundle and hands it to UpdateContent, which stores the alliance
 * and fills the bound text properties. Message and Members both read that stored alliance, so they
 * rely on UpdateContent having run with a non-null alliance. Members first asks AllianceService to
 * fetch the member list and opens the members panel only from the callback, once the request
 * succeeds.
 */
using System;
using System.Linq;
using UnityEngine;
using Model;
using Model.Multiplayer;
using Service;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelOtherAllianceView))]//PanelOtherAlliance
    public class PanelOtherAllianceVM : BaseVM
    {
        public class Parameters
        {
            public UsrAlliance usrAlliance;
        }

        #region variable assignment (Automatically assigned.DO NOT MODIFY!!!)

        private AllianceIconVM.Parameters _iconParam;
        /// <summary>
        /// Set only by UpdateContent; the action methods read its name and id.
        /// </summary>
        private UsrAlliance usrAlliance;
        private string _name = "name";
        private string _allianceLeader = "allianceLeader";
        private string _might = "might";
        private string _members = string.Empty;
        private string _title = "title";
        private string _message = "message";

        #endregion


        #region constructor

        public PanelOtherAllianceVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }
        #endregion


        #region property setter and getter

        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => name); }
        }
        public string allianceLeader
        {
            get { return _allianceLeader; }
            set { SetProperty(ref _allianceLeader, value, () => allianceLeader); }
        }
        public string might
        {
            get { return _might; }
            set { SetProperty(ref _might, value, () => might); }
        }
        public string members
        {
            get { return _members; }
            set { SetProperty(ref _members, value, () => members); }
        }
        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }
        public string message
        {
            get { return _message; }
            set { SetProperty(ref _message, value, () => message); }
        }
        public AllianceIconVM.Parameters iconParam
        {
            get { return _iconParam; }
            set { SetProperty(ref _iconParam, value, () => iconParam); }
        }
        #endregion


        #region Action

        /// <summary>
        /// Opens a message composer addressed to the whole alliance: the alliance name goes in the
        /// recipient text, the alliance id selects the target, and no single account id is given.
        /// </summary>
        public void Message()
        {
            VMBundle vmBundle = new VMBundle();
            PanelCreateMessageVM.Parameters parameters = new PanelCreateMessageVM.Parameters
            {
                to = usrAlliance.name,
                toAllianceMembers = true,
                usrGameAccountId = string.Empty,
                allianceId = usrAlliance.id
            };
            vmBundle.Write(parameters);
            BaseVM.CreateViewModel<PanelCreateMessageVM>(vmBundle);
        }

        public void Members()
        {
            AllianceService.Members(usrAlliance.id, MembersCallback);
        }

        /// <summary>
        /// On failure this shows the service's status text in an error box and opens nothing. On
        /// success it opens the members panel for the same alliance id that was requested.
        /// </summary>
        private void MembersCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", AllianceService.instance.status, "OK", null, false, string.Empty, null, false, true);
                return;
            }

            PanelAllianceMembersVM.Create(usrAlliance.id);
        }
        #endregion

        public static PanelOtherAllianceVM Create(UsrAlliance usrAlliance)
        {
            VMBundle vmBundle = new VMBundle();
            Parameters parameters = new Parameters {
                usrAlliance = usrAlliance
            };
            vmBundle.Write(parameters);
            return BaseVM.CreateViewModel<PanelOtherAllianceVM>(vmBundle);
        }


        public void UpdateContent(Parameters parameters)
        {
            usrAlliance = parameters.usrAlliance;

            name = usrAlliance.name;
            // The leader id is looked up in the local repository; if no entry is found,
            // allianceLeader keeps its previous text.
            UsrInfo usrInfo = RepositoryDao<UsrInfo>.Get(usrAlliance.leader);
            if (usrInfo != null)
            {
                allianceLeader = string.Format(Language.Get("Alliance Leader: {0}"), usrInfo.name);
            }
            iconParam = new AllianceIconVM.Parameters
            {
                usrAlliance = usrAlliance,
            };
            title = usrAlliance.name;
            // N0 adds group separators and drops decimals, so a might of 1234567 reads as "Might:
            // 1,234,567" under a culture that groups with commas.
            might = string.Format("{0} {1:N0}", Language.Get("Might:"), usrAlliance.might);
            message = usrAlliance.publicMessage;
            // Shown as a plain count, e.g. a list of 12 entries gives "12".
            members = usrAlliance.memberList.Count().ToString();
        }
    }
}
