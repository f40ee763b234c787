/*
 * Lists the members of one alliance, given by its id, as MemberRowVM parameter sets. UpdateContent
 * stores the id, loads the alliance from the repository and binds its memberList, so any change
 * rebuilds the rows through Update.
 */
using View;

namespace ViewModel
{
    using Model;
    using Model.Multiplayer;
    using Service;
    using System.Runtime.CompilerServices;

    [ViewModel(typeof (PanelAllianceMembersView))]
    public class PanelAllianceMembersVM : BaseVM
    {
        private MemberRowVM.Parameters[] _memberRows;
        /// <summary>
        /// Kept so that each rebuild triggered by the memberList binding queries the same alliance.
        /// </summary>
        private string allianceId = string.Empty;

        public PanelAllianceMembersVM (VMBundle parameterBundle = null) : base (null)
        {
            if (parameterBundle == null)
                return;
            this.UpdateContent (parameterBundle.Read<Parameters> ());
        }

        public MemberRowVM.Parameters[] memberRows
        {
            get { return this._memberRows; }
            set
            {
                this.SetProperty (ref this._memberRows, value, () => memberRows);
            }
        }

        public static PanelAllianceMembersVM Create (string _allianceId)
        {
            VMBundle bundle = new VMBundle ();
            Parameters content = new Parameters
            {
                allianceId = _allianceId
            };
            bundle.Write (content);
            return CreateViewModel<PanelAllianceMembersVM> (bundle);
        }

        public void UpdateContent (Parameters parameters)
        {
            this.allianceId = parameters.allianceId;
            UsrAlliance alliance = RepositoryDao<UsrAlliance>.Get (this.allianceId);
            this.Bind (alliance, u => u.memberList, this.Update);
            this.Update ();
        }

        /// <summary>
        /// Builds a fresh array in the order GetMembers returns, so the first member gets rank "1",
        /// the second "2", and so on.
        /// </summary>
        private void Update ()
        {
            UsrInfo[] members = AllianceService.GetMembers (this.allianceId);
            _memberRows = new MemberRowVM.Parameters[members.Length];
            for (int i = 0; i < members.Length; i++)
            {
                _memberRows[i] = new MemberRowVM.Parameters
                {
                    rank = (i + 1).ToString (),
                    usrInfo = members[i]
                };
            }
            // Needed because the backing field was assigned directly, which bypasses the
            // property's SetProperty notification.
            this.OnPropertyChanged (() => memberRows);
        }

        public class Parameters
        {
            public string allianceId;
        }
    }
}
