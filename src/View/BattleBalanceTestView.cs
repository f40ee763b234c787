/*
 * Declares the view for the battle balance test prefab; its viewModel typed as BattleBalanceTestVM
 * is what BaseView.Start's reflection finds and creates.
 */
using UnityEngine;
using View;

namespace View
{
    [View("05_Prefabs/Battle/battle balance test")]
    public class BattleBalanceTestView : BaseView
    {
        public BattleBalanceTestView()
        {
        }

        public new ViewModel.BattleBalanceTestVM viewModel
        {
            get
            {
                return (ViewModel.BattleBalanceTestVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();
        }
    }
}
