/*
 * Displays one alliance in a list. Start binds the name, rank and member labels and the symbol
 * sprite to an ItemAllianceVM, and the whole row is a button that calls the view model's
 * ItemAlliance command with a click sound.
 */
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
    using ViewModel;

    [View("05_Prefabs/UI/Alliance/item alliance")]
    public class ItemAllianceView : UIView {

        #region Variables
        [SerializeField] private UILabel lblName;
        [SerializeField] private UILabel lblRank;
        [SerializeField] private UILabel lblMember;
        [SerializeField] private UIButton itemAlliance;
        [SerializeField] private UISprite sptSymbol;
        #endregion

        #region Properties
        /// <summary>
        /// The getter casts the base view model, so if a view model of another type is assigned,
        /// this getter throws InvalidCastException.
        /// </summary>
        public ItemAllianceVM viewModel
        {
            get { return (ItemAllianceVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        #endregion

        protected override void Start()
        {
            base.Start();
            Bind<ItemAllianceVM, string>(lblName, viewModel, vm => vm.name, true);
            Bind<ItemAllianceVM, string>(lblRank, viewModel, vm => vm.rank, true);
            Bind<ItemAllianceVM, string>(lblMember, viewModel, vm => vm.member, true);
            Bind<ItemAllianceVM, string>(sptSymbol, viewModel, vm => vm.symbol);
            Bind(itemAlliance, viewModel.ItemAlliance, "07_sfx/sfx generic click");
        }
    }
}
