/*
 * Backs a panel where the player picks one of ten alliance symbols. The constructor builds a rank
 * label from the alliance service, and each IconNN handler passes its zero-based index to the
 * create-alliance view model and then closes this panel.
 */
using UnityEngine;
using View;
using UnityEngine.UI;

namespace ViewModel
{
    [ViewModel(typeof(PanelSelectAllianceSymbolView))]
    public class PanelSelectAllianceSymbolVM : BaseVM
    {
        #region Parameters
        public class Parameters
        {
            public Parameters()
            {
            }
        }
        #endregion
        #region Constructor
        public PanelSelectAllianceSymbolVM(VMBundle parameterBundle = null) : base(null)
        {
            // Parameters are read only when a bundle is supplied; otherwise construction continues
            // with just the rank label.
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());

            var rank = Service.AllianceService.MyAllianceRank();
            // A null rank shows "unknown"; otherwise rank.rank is formatted, so a rank of 3
            // becomes "3".
            var rankStr = rank != null ? string.Format("{0}", rank.rank) : "unknown";
            // The template goes through Language.Get before formatting, so its result must still
            // contain the {0} placeholder.
            yourRank = string.Format(Language.Get("Your Rank: {0}"), rankStr);

        }
        #endregion

        #region Fields

        private string _yourRank = string.Empty;

        #endregion

        #region Public Methods

        public string yourRank
        {
            get { return _yourRank; }
            set { SetProperty (ref _yourRank, value, () => yourRank); }
        }

        /// <summary>
        /// Icon01 sends 0 and Icon10 sends 9; SetSymbol runs before Close so the choice is handed
        /// over before this panel goes away.
        /// </summary>
        private void SymbolSelected(int i)
        {
            var vm = BaseVM.Instance<PanelCreateAllianceVM>(true);
            vm.SetSymbol(i);
            Close();
        }

        public void Icon01()
        {
            SymbolSelected(0);
        }

        public void Icon02()
        {
            SymbolSelected(1);
        }

        public void Icon03()
        {
            SymbolSelected(2);
        }

        public void Icon04()
        {
            SymbolSelected(3);
        }

        public void Icon05()
        {
            SymbolSelected(4);
        }

        public void Icon06()
        {
            SymbolSelected(5);
        }

        public void Icon07()
        {
            SymbolSelected(6);
        }

        public void Icon08()
        {
            SymbolSelected(7);
        }

        public void Icon09()
        {
            SymbolSelected(8);
        }

        public void Icon10()
        {
            SymbolSelected(9);
        }

        public void UpdateContent(Parameters parameters)
        {
        }

        #endregion
    }
}
