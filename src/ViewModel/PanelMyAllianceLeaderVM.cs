/*
 * Shows the leader's page of the account's alliance from the alliance data that AllianceService
 * holds. Refresh copies that data into the bound texts; it runs when the page is built and again
 * after Update fetches the alliance anew. Disband and Update call the server and report failures
 * with the service's status text. The remaining methods open the invite, alliance mail and
 * leaderboard panels.
 */
using Service;

namespace ViewModel
{
    /// <summary>
    /// The leader's page of the account's alliance: name, the account's position, rank, member
    /// count, public message and crest, with Disband, a refresh, and shortcuts to the invite,
    /// alliance mail and alliance leaderboard panels.
    /// </summary>
    [ViewModel(typeof(View.PanelMyAllianceLeaderView))]
    public class PanelMyAllianceLeaderVM : BaseVM
    {
        public PanelMyAllianceLeaderVM(VMBundle parameterBundle = null) : base(null)
        {
            Refresh();
        }

        public string name { get { return _name; } private set { SetProperty(ref _name, value, () => name); } }
        public string position { get { return _position; } private set { SetProperty(ref _position, value, () => position); } }
        public string rank { get { return _rank; } private set { SetProperty(ref _rank, value, () => rank); } }
        public string members { get { return _members; } private set { SetProperty(ref _members, value, () => members); } }
        public string desc { get { return _desc; } private set { SetProperty(ref _desc, value, () => desc); } }
        public string symbol { get { return _symbol; } private set { SetProperty(ref _symbol, value, () => symbol); } }

        /// <summary>
        /// Sets the position text even without an alliance. With no alliance, the name, members,
        /// message and crest keep their earlier values.
        /// </summary>
        void Refresh()
        {
            var alliance = AllianceService.MyAlliance();
            var allianceRank = AllianceService.MyAllianceRank();
            position = AllianceService.MyPositionInAlliance().ToString();
            if (alliance != null)
            {
                name = string.Format("[{0}] {1}", alliance.tag, alliance.name);
                // A missing member list counts as 0 members.
                members = alliance.memberList != null ? alliance.memberList.Count.ToString() : "0";
                desc = alliance.publicMessage;
                symbol = alliance.logoCrest;
            }
            // The stored rank starts at zero, so rank 0 shows as 1. Without rank data the text is
            // "n/a".
            rank = allianceRank != null ? string.Format("{0:N0}", allianceRank.rank + 1) : "n/a";
        }

        public void Disband()
        {
            // Runs only after confirmation. A successful disband closes the page; a failure leaves
            // it open and shows the error.
            MessageVM.CreateMessage("Confirmation", "Are you sure to disband the alliance?", "OK", () =>
            {
                AllianceService.Disband((status) =>
                {
                    if (status)
                    {
                        Close();
                    }
                    else
                    {
                        MessageVM.CreateMessage("Error", AllianceService.instance.status, "OK", null);
                    }
                });
            }, true, "Cancel", null, false, true);
        }

        /// <summary>
        /// Fetches the alliance again and redraws the page.
        /// </summary>
        public void Update()
        {
            var alliance = AllianceService.MyAlliance();
            if (alliance == null)
            {
                return;
            }
            // The lookup uses the alliance's repository id. Only on success does Refresh read the
            // service's data again.
            AllianceService.Find(alliance.repoId, (status) =>
            {
                if (status)
                {
                    Refresh();
                }
                else
                {
                    MessageVM.CreateMessage("Error", AllianceService.instance.status, "OK", null);
                }
            });
        }

        public void TestInvite()
        {
            var bundle = new VMBundle();
            // Opens the invite panel with default parameters.
            bundle.Write(new PanelAllianceInviteVM.Parameters());
            CreateViewModel<PanelAllianceInviteVM>(bundle);
        }

        public void TestMail()
        {
            var alliance = AllianceService.MyAlliance();
            var bundle = new VMBundle();
            // Addressed to all members by alliance id, with no single account id. With no
            // alliance, the name and id are empty.
            bundle.Write(new PanelCreateMessageVM.Parameters
            {
                to = alliance != null ? alliance.name : string.Empty,
                toAllianceMembers = true,
                usrGameAccountId = string.Empty,
                allianceId = alliance != null ? alliance.repoId : string.Empty,
            });
            CreateViewModel<PanelCreateMessageVM>(bundle);
        }

        public void TestLeaderboard()
        {
            PanelAllianceLeaderboardVM.Create();
        }

        private string _name = string.Empty;
        private string _position = string.Empty;
        private string _rank = string.Empty;
        private string _members = string.Empty;
        private string _desc = string.Empty;
        private string _symbol = string.Empty;
    }
}
