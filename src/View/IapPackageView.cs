/*
 * Draws one purchase package card from an IapPackageVM. Start binds the text fields, the gem
 * background and the buy and more buttons. It also fills a fixed set of child item-entry views
 * from the package's item list and sizes the background from the model's width. The item list and
 * the width are each bound to a refresh method, and that method is also called once straight away,
 * so the card is correct before any change notice arrives.
 */
using UnityEngine;
using ViewModel;
using System.Collections.Generic;

namespace View
{
    [ViewAttribute(@"05_Prefabs/UI/Iap/iap package")]
    public class IapPackageView : UIView
    {
        [SerializeField]
        UILabel lblTitle;
        [SerializeField]
        UILabel lblDiscount;
        [SerializeField]
        UILabel lblGem;
        [SerializeField]
        UILabel lblTimeLimit;
        [SerializeField]
        UILabel lblBonus;
        [SerializeField]
        UILabel lblPrice;
        [SerializeField]
        UIButton btnBuy;
        [SerializeField]
        UIButton btnMore;
        [SerializeField]
        UITexture sptGemBg;
        /// <summary>
        /// Fixed pool of child entry slots set in the prefab. Their count caps how many package
        /// items can be shown.
        /// </summary>
        [SerializeField]
        IapItemEntryView[] iapItemEntries;
        [SerializeField]
        UISprite bg;
        [SerializeField]
        BoxCollider bgCollider;
        [SerializeField]
        GameObject objMore;
        [SerializeField]
        GameObject objDesc;
        [SerializeField]
        UILabel lblDesc;


        public new IapPackageVM viewModel
        {
            get { return (IapPackageVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind<IapPackageVM, string>(lblTitle, viewModel, vm => vm.title, true);
            Bind<IapPackageVM, string>(lblDiscount, viewModel, vm => vm.discount, true);
            Bind<IapPackageVM, string>(lblGem, viewModel, vm => vm.gem, true);
            Bind<IapPackageVM, string>(lblTimeLimit, viewModel, vm => vm.timeLimit, true);
            Bind<IapPackageVM, string>(lblBonus, viewModel, vm => vm.bonus, true);
            Bind<IapPackageVM, string>(lblPrice, viewModel, vm => vm.price, true);
            Bind<IapPackageVM, string>(lblDesc, viewModel, vm => vm.desc, true);
            Bind<IapPackageVM, string>(sptGemBg, viewModel, vm => vm.gemBg);
            Bind(btnBuy, viewModel.Buy, "07_sfx/sfx generic click");
            // The buy button is enabled and disabled from vm.available, in addition to its click
            // binding.
            BindEnable<IapPackageVM, bool>(btnBuy, viewModel, vm => vm.available);
            Bind(btnMore, viewModel.More, "07_sfx/sfx generic click");

            // The binding reacts to later changes, and the direct call fills the slots from the
            // list that exists at Start.
            Bind<IapPackageVM, List<IapItemEntryVM.Parameters>>(viewModel, vm => vm.iapItemEntries, UpdateItemEntries);
            UpdateItemEntries();

            Bind<IapPackageVM, int>(viewModel, vm => vm.width, UpdateWidth);
            UpdateWidth();

            Bind<IapPackageVM, bool>(objMore, viewModel, vm => vm.more);
            // Read only here, so the description block keeps this visibility even if desc changes
            // later. An empty desc hides the block.
            objDesc.SetActive(viewModel.desc != string.Empty);
        }

        /// <summary>
        /// Keeps the click area as wide as the drawn background. For example, a width of 320 sets
        /// bg.width to 320 and the collider's x size to 320, while its y and z sizes stay as they
        /// were.
        /// </summary>
        void UpdateWidth()
        {
            bg.width = viewModel.width;
            bgCollider.size = new Vector3(viewModel.width, bgCollider.size.y, bgCollider.size.z);
        }

        /// <summary>
        /// Walks the slots, not the data. With 4 slots and 2 items, slots 0 and 1 are shown and
        /// filled, and slots 2 and 3 are hidden. With 6 items, only the first 4 are shown.
        /// </summary>
        void UpdateItemEntries()
        {
            for (int i = 0; i < iapItemEntries.Length; i++)
            {
                if (viewModel.iapItemEntries.Count > i)
                {
                    iapItemEntries[i].gameObject.SetActive(true);

                    // A slot that already has a view model is refilled in place, so repeated
                    // refreshes reuse the same model. Only an empty slot gets a new one.
                    if (iapItemEntries[i].viewModel != null)
                    {
                        // update content
                        iapItemEntries[i].viewModel.UpdateContent(viewModel.iapItemEntries[i]);
                    }
                    else
                    {
                        // create IapItemEntryVM and bind
                        var vm = IapItemEntryVM.New(viewModel.iapItemEntries[i]);
                        iapItemEntries[i].BindVM(vm);
                        // The new model is bound to the slot first, and is then given a reference
                        // back to that slot view.
                        vm.view = iapItemEntries[i];
                    }
                }
                else
                {
                    iapItemEntries[i].gameObject.SetActive(false);
                }
            }
        }
    }

}
