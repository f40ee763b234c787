/*
 * Turns one UsrRank record into display strings for a leaderboard row: level, player name with
 * alliance tag, icon, formatted score, score label and one-based rank. Both factories wrap the
 * record in a Parameters object inside a VMBundle, and the constructor reads it back and hands it
 * to UpdateContent. UpdateContent does all the formatting and sets enable to show whether a record
 * was present. The string fields start with placeholder text that stays until UpdateContent runs
 * with a non-null record.
 */
using Model;
using Model.Multiplayer;
using Service;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(View.PlayerRankEntryView))]
    public class PlayerRankEntryVM : BaseVM
    {

        #region Properties

        #endregion



        #region Private Properties

        /// <summary>
        /// Starts false, so a row built without a bundle, or with a null record, is reported as
        /// disabled.
        /// </summary>
        private bool _enable = false;

        UsrRank usrRank;

        #endregion



        #region Constructors

        public PlayerRankEntryVM(VMBundle parameterBundle = null) : base(null)
        {
            if(parameterBundle != null) {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        #endregion
        #region observable properties

        public string level {
            get 
            { 
                return _level; 
            }
            set
            {
                SetProperty(ref _level, value, () => level);
            }
        }

        private string _level = "level";

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value, () => name);
            }
        }

        private string _name = "name";

        public string score
        {
            get
            {
                return _score;
            }
            set
            {
                SetProperty(ref _score, value, () => score);
            }
        }

        private string _score = "score";

        public string rank
        {
            get
            {
                return _rank;
            }
            set
            {
                SetProperty(ref _rank, value, () => rank);
            }
        }

        private string _rank = "rank";

        public string icon
        {
            get
            {
                return _icon;
            }
            set
            {
                SetProperty(ref _icon, value, () => icon);
            }
        }

        private string _icon = string.Empty;

        public bool enable
        {
            get
            {
                return _enable;
            }
            set
            {
                SetProperty(ref _enable, value, () => enable);
            }
        }

        public string scoreName
        {
            get
            {
                return _scoreName;
            }
            set
            {
                SetProperty(ref _scoreName, value, () => scoreName);
            }
        }

        /// <summary>
        /// Default label. UpdateContent changes it only for ServerMight ranks and never sets it
        /// back.
        /// </summary>
        private string _scoreName = "Score";
        #endregion

        public static PlayerRankEntryVM Create(UsrRank kUsrRank)
        {
            VMBundle bundle = new VMBundle();
            Parameters parameters = new Parameters
            {
                usrRank = kUsrRank
            };
            bundle.Write(parameters);
            // Create goes through the base CreateViewModel helper, while New below calls the
            // constructor directly. Both carry the record the same way.
            var viewModel = CreateViewModel<PlayerRankEntryVM>(bundle);
            return viewModel;
        }

        public static PlayerRankEntryVM New(UsrRank kUsrRank)
        {
            VMBundle bundle = new VMBundle();
            Parameters parameters = new Parameters
            {
                usrRank = kUsrRank
            };
            bundle.Write(parameters);
            var viewModel = new PlayerRankEntryVM(bundle);
            return viewModel;
        }

        public void UpdateContent(Parameters parameters)
        {
            // The record is stored even when it is null. In that case only enable changes, so the
            // other properties keep whatever they showed before.
            usrRank = parameters.usrRank;
            if(usrRank != null) {
                enable = true;
                level = string.Format("{0}", usrRank.level);
                name = GameAccountService.PlayerName(usrRank.name, usrRank.allianceTag);
                icon = usrRank.icon;
                // {0:N0} adds group separators and no decimals under the current culture, so
                // 1234567 shows as 1,234,567.
                score = string.Format("{0:N0}", usrRank.score);
                if (usrRank.rankType == RankType.ServerMight)
                {
                    scoreName = "Might";
                }
                // Stored ranks are zero-based: rank 0 displays as 1 and rank 41 as 42. A negative
                // rank means unranked and shows n/a.
                if(usrRank.rank >= 0) {
                    rank = string.Format("{0:N0}", usrRank.rank + 1);
                } else {
                    rank = "n/a";
                }
            }
            else {
                enable = false;
            }
        }

        public class Parameters
        {
            public UsrRank usrRank;
        }
    }
}
