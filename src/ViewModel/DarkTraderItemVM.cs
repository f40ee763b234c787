/*
 * Presents one special offer from the trader: an item icon with its name and stack, a price in
 * gems or in ruby, and whether the offer has already been bought. The offer's gemCount decides
 * which currency is shown. The bought flag follows the account's specialOffers map through a
 * binding. Buy asks for confirmation, BuyConfirmed sends the purchase by offer series id, and
 * Callback shows either the claimed rewards or the service's error status.
 */
using Model.Game;
using Model.Item;
using Service;
using View;

namespace ViewModel
{
    [ViewModel(typeof(DarkTraderItemView))]
    public class DarkTraderItemVM : BaseVM
    {
        private RewardItemIconVM.Parameters _rewardItemIcon;
        private bool _bought;
        private bool _isCurrency;
        private bool _isGem;

        private CfgThing cfgThing;
        private ItemOffer itemOffer;
        /// <summary>
        /// The player's account, fetched on each UpdateContent; its specialOffers map is the source
        /// of the bought state.
        /// </summary>
        private UsrGameAccount acc;
        
        private string _rubyAmount = "rubyAmount";
        public string rubyAmount
        {
            get { return _rubyAmount; }
            set { SetProperty(ref _rubyAmount, value, () => rubyAmount); }   
        }
        
        public RewardItemIconVM.Parameters rewardItemIcon
        {
            get { return _rewardItemIcon; }
            set { SetProperty(ref _rewardItemIcon, value, () => rewardItemIcon); }
        }
        
        public bool bought
        {
            get { return _bought; }
            set { SetProperty(ref _bought, value, () => bought); }
        }
        public bool isCurrency
        {
            get { return _isCurrency; }
            set { SetProperty(ref _isCurrency, value, () => isCurrency); }
        }

        public bool isGem
        {
            get { return _isGem; }
            set { SetProperty(ref _isGem, value, () => isGem); }
        }

        public DarkTraderItemVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                var parameters = parameterBundle.Read<Parameters>();
                UpdateContent(parameters);
            }
        }

        public static DarkTraderItemVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new Parameters();
            bundle.Write(parameters);

            return CreateViewModel<DarkTraderItemVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            acc = GameAccountService.GetUsrGameAccount();
            cfgThing = parameters.cfgThing;
            itemOffer = parameters.itemOffer;

            // Written to the backing field, so the change notification is raised explicitly
            // further down.
            _rewardItemIcon = new RewardItemIconVM.Parameters()
            {
                icon = cfgThing.icon,
                detail = string.Format("{0} x {1}",Language.Get(cfgThing.name), itemOffer.stack),
                text = string.Empty
            };
            
            // A positive gemCount makes this a gem offer priced in gems; otherwise price is shown
            // and the offer counts as a ruby purchase. rubyAmount holds either number; for
            // example, 1500 formats as 1,500.
            if (itemOffer.gemCount>0)
            {
                isGem = true;
                isCurrency = false;
                rubyAmount = string.Format("{0:N0}", itemOffer.gemCount);
            }
            else
            {
                isGem = false;
                isCurrency = true;
                rubyAmount = string.Format("{0:N0}", itemOffer.price);
            }
            
            OnPropertyChanged(() => rewardItemIcon);
            
            // Bound so that later changes to specialOffers keep bought in step, while the direct
            // call sets the initial state.
            Bind(acc, e => e.specialOffers, UpdateBought);
            UpdateBought();
        }

        /// <summary>
        /// Looks up the offer by its series id. When it is present, the account's copy replaces
        /// itemOffer, so bought and later purchases use its state; a missing entry means not
        /// bought.
        /// </summary>
        private void UpdateBought()
        {
            if (acc.specialOffers.ContainsKey(itemOffer.cfgOfferSeriesId))
            {
                itemOffer = acc.specialOffers[itemOffer.cfgOfferSeriesId];
                bought = itemOffer.bought;
            }
            else
            {
                bought = false;
            }
                
        }

        /// <summary>
        /// Only the currency word differs between the two prompts. rubyAmount is already formatted,
        /// OK runs BuyConfirmed, and Cancel passes no callback.
        /// </summary>
        public void Buy()
        {
            if (isCurrency)
            {
                MessageVM.CreateMessage("Confirmation",
                    string.Format(Language.Get("Are you sure to buy [00ff00]{0}x{1}[-] with [00ff00]{2}[-] ruby?"),
                        Language.Get(cfgThing.name), itemOffer.stack, rubyAmount),
                    "OK", BuyConfirmed, true,
                    "Cancel", null);
            }
            else
            {
                MessageVM.CreateMessage("Confirmation",
                    string.Format(Language.Get("Are you sure to buy [00ff00]{0}x{1}[-] with [00ff00]{2}[-] gems?"),
                        Language.Get(cfgThing.name), itemOffer.stack, rubyAmount),
                    "OK", BuyConfirmed, true, "Cancel", null);
            }
        }

        private void BuyConfirmed()
        {
            ItemService.SpecialOffer(itemOffer.cfgOfferSeriesId, Callback);
        }

        /// <summary>
        /// On success, a reward panel is opened only if the service returns a reward bundle. On
        /// failure, the text in ItemService.status is shown as the error.
        /// </summary>
        private void Callback(bool status)
        {
            if (status)
            {
                Model.Game.UsrRewardBundle itemsClaimed = ItemService.GetUsrRewardBundleWithoutUsrStage();
                if (itemsClaimed != null)
                {
                    PanelRewardsVM.CreateIfNone(itemsClaimed, string.Empty);
                }
            }
            else
            {
                MessageVM.CreateMessage(
                    "Error",
                    ItemService.status,
                    "OK"
                );
            }
        }

        public class Parameters
        {
            public CfgThing cfgThing;
            public ItemOffer itemOffer;
        }
    }
}
