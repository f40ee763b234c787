/*
 * Shows one purchasable item entry by binding its name label, amount label and icon sprite to an
 * IapItemEntryVM when Start runs. The sprite binding leaves out the trailing true that both label
 * bindings pass. Parent views create and refill the view model through BindVM and UpdateContent.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute(@"05_Prefabs/UI/Iap/iap item entry")]
    public class IapItemEntryView : UIView
    {
        [SerializeField]
        UILabel lblName;
        [SerializeField]
        UILabel lblAmount;
        [SerializeField]
        UISprite sptIcon;

        public new IapItemEntryVM viewModel
        {
            get { return (IapItemEntryVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind<IapItemEntryVM, string>(lblName, viewModel, vm => vm.name, true);
            Bind<IapItemEntryVM, string>(lblAmount, viewModel, vm => vm.amount, true);
            Bind<IapItemEntryVM, string>(sptIcon, viewModel, vm => vm.icon);
        }
    }
}
