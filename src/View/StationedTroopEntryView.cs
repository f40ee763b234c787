/*
 * Displays one stationed troop entry: name, level, power and icon come from a
 * StationedTroopEntryVM. Recall, detail and spy buttons forward to that view model's commands. The
 * GameObjects of the recall and spy buttons are bound to isMine and isRealOpponent, so their
 * presence follows those flags. The detail button has no such binding.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/SubMap/stationed troop entry")]
    public class StationedTroopEntryView : UIView
    {
        #region Widget
        [SerializeField] private UILabel lblName;
        [SerializeField] private UILabel lblLevel;
        [SerializeField] private UILabel lblPower;

        [SerializeField] private UISprite sptIcon;

        [SerializeField] private UIButton btnRecall;
        [SerializeField] private UIButton btnDetail;
        [SerializeField] private UIButton btnSpy;
        #endregion

        #region View

        public new StationedTroopEntryVM viewModel
        {
            get { return (StationedTroopEntryVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            this.Bind(lblName, viewModel, vm => vm.name);
            this.Bind(lblLevel, viewModel, vm => vm.level);
            this.Bind(lblPower, viewModel, vm => vm.power);

            this.Bind(sptIcon, viewModel, vm => vm.icon);

            Bind(btnRecall, viewModel.Recall);
            // Ties the recall button's object to isMine, so recall depends on whether the troop
            // belongs to the player.
            this.Bind(btnRecall.gameObject, viewModel, vm => vm.isMine);

            Bind(btnDetail, viewModel.NpcDetail);
            Bind(btnSpy, viewModel.Spy);
            // Ties the spy button's object to isRealOpponent in the same way.
            this.Bind(btnSpy.gameObject, viewModel, vm => vm.isRealOpponent);
        }

        #endregion

        #region Methods

        #endregion
        
    }

}
