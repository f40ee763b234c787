/*
 * Displays one row of a sell list, binding the title, description, owned amount, ruby amount and
 * icon from a SellElementRowVM. The sell button forwards clicks to the view model's Sell command.
 * Its enabled state comes separately from sellEnabled, so the row stays visible while selling is
 * unavailable.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/SubMap/sell element row")]
    public class SellElementRowView : UIView
    {
        #region Widget
        #region Widget

        #region Properties
        [SerializeField] private UILabel lblTitle;
        [SerializeField] private UILabel lblDesc;
        [SerializeField] private UILabel lblYouHave;
        [SerializeField] private UILabel lblRubyAmount;
        [SerializeField] private UIButton btnSell;
        #endregion

        #endregion

        #endregion

        #region View

        public new SellElementRowVM viewModel
        {
            get { return (SellElementRowVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            this.Bind(lblTitle, viewModel, vm => vm.title);
            this.Bind(lblDesc, viewModel, vm => vm.desc);
            this.Bind(lblYouHave, viewModel, vm => vm.youHave);
            this.Bind(lblRubyAmount, viewModel, vm => vm.rubyAmount);

            this.Bind(sptIcon, viewModel, vm => vm.icon);

            Bind(btnSell, viewModel.Sell);
            // The click handler and the enabled state are bound separately: Sell stays attached,
            // and sellEnabled only decides whether the button is enabled.
            this.BindEnable(btnSell, viewModel, vm => vm.sellEnabled);
        }

        #endregion

        #region Methods

        #endregion

        #region Properties
        [SerializeField] private UISprite sptIcon;
        #endregion
    }

}
