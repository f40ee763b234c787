/*
 * One selectable logo tile. Its sprite shows the logo name from a LogoEntryVM, objSelected follows
 * the selected flag, and a click runs the view model's Selected command.
 */
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
    using ViewModel;

    [View("05_Prefabs/UI/Alliance/logo entry")]
    public class LogoEntryView : UIView {

        #region Variables
        [SerializeField] private UIButton btnSelect;
        [SerializeField] private UISprite sptIcon;
        [SerializeField] private GameObject objSelected;
        #endregion

        #region Properties
        public LogoEntryVM viewModel
        {
            get { return (LogoEntryVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        #endregion

        protected override void Start()
        {
            base.Start();
            Bind<LogoEntryVM,string>(sptIcon, viewModel, vm => vm.sptIcon);
            Bind<LogoEntryVM, bool>(objSelected, viewModel, vm => vm.selected);
            Bind(btnSelect, viewModel.Selected, "07_sfx/sfx generic click");

            // The button's normal sprite follows the logo, so the button keeps the current logo
            // when it returns to its normal state.
            Bind<LogoEntryVM, string>(viewModel, vm => vm.sptIcon, UpdateNormalSprite, true);
        }

        /// <summary>
        /// Runs through the sptIcon binding. It copies the current sprite name into the button's
        /// normalSprite, and does nothing when no button is assigned.
        /// </summary>
        private void UpdateNormalSprite()
        {
            if (btnSelect != null)
            {
                btnSelect.normalSprite = viewModel.sptIcon;
            }
        }
    }
}
