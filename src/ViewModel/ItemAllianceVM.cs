/*
 * Fills one ranking row from an AllianceRank and opens that alliance's page when the row is
 * tapped. UpdateContent keeps the rank record and formats the four display texts. ItemAlliance
 * asks AllianceService to find the alliance by id. FindCallback then either shows the service
 * status in an error message or reads the alliance from the repository and opens
 * PanelOtherAllianceVM with it.
 */
using Model;
using Model.Multiplayer;
using Service;
using View;

namespace ViewModel
{
    /// <summary>
    /// One alliance row of a ranking list, built from an AllianceRank: name with tag, rank,
    /// members over the cap and the emblem. Tapping the row looks the alliance up and opens its
    /// page, as the alliance list rows do.
    /// </summary>
    [ViewModel(typeof(ItemAllianceView))]
    public class ItemAllianceVM : BaseVM
    {
        public class Parameters
        {
            public AllianceRank allianceRank;
        }

        private AllianceRank allianceRank;
        /// <summary>
        /// Shown until a rank record arrives; the other texts start empty.
        /// </summary>
        private string _name = "name";
        private string _rank = string.Empty;
        private string _member = string.Empty;
        private string _symbol = string.Empty;

        public ItemAllianceVM(VMBundle parameterBundle = null) : base(null)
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

        public string rank
        {
            get { return _rank; }
            set { SetProperty(ref _rank, value, () => rank); }
        }

        public string member
        {
            get { return _member; }
            set { SetProperty(ref _member, value, () => member); }
        }

        public string symbol
        {
            get { return _symbol; }
            set { SetProperty(ref _symbol, value, () => symbol); }
        }

        public void ItemAlliance()
        {
            // A row without a rank record ignores taps.
            if (allianceRank != null)
            {
                AllianceService.Find(allianceRank.allianceId, FindCallback);
            }
        }

        private void FindCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", AllianceService.instance.status, "OK", null, false, string.Empty, null, false, true);
            }
            else
            {
                // Read only after Find reports success, under the same alliance id the search
                // used.
                var usrAlliance = RepositoryDao<UsrAlliance>.Get(allianceRank.allianceId);
                PanelOtherAllianceVM.Create(usrAlliance);
            }
        }

        public void UpdateContent(Parameters parameters)
        {
            allianceRank = parameters.allianceRank;
            if (allianceRank == null)
            {
                // A null record clears the stored record but leaves the previous texts in place.
                return;
            }
            name = GameAccountService.PlayerName(allianceRank.name, allianceRank.tag);
            rank = allianceRank.rank.ToString();
            // With 12 members and a cap of 30 this gives "12/30"; the crest number is appended to
            // the sprite name, so crest 3 gives "flag_logo3".
            member = string.Format("{0}/{1}", allianceRank.member, AllianceService.PlayerMax());
            symbol = string.Format("flag_logo{0}", allianceRank.logoCrest);
        }
    }
}
