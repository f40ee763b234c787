/*
 * Fills the dark trader popup: special offers read once from the account, a credit balance, and
 * element rows that follow the account's consumables. The constructor calls UpdateItems first
 * because that is where acc is fetched, and the bindings, UpdateElements and UpdateTimeLeft all
 * read acc. timeLeftForDarkTrader and consumableDict are bound, so the description and the rows
 * refresh when the account changes.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Model;
using Model.Game;
using Model.Item;
using Service;
using UnityEngine;
using System.Linq;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelDarkTraderView))]
    public class PanelDarkTraderVM : MainTopPopupVM
    {
        /// <summary>
        /// Carries no values; UpdateContent ignores it.
        /// </summary>
        public class Parameters
        {
        }
        public DarkTraderItemVM.Parameters[] darkTraderItems
        {
            get { return _darkTraderItems; }
            set { SetProperty(ref _darkTraderItems, value, () => darkTraderItems); }
        }

        public List<SellElementRowVM.Parameters> sellElementRows
        {
            get { return _sellElementRows; }
            set { SetProperty(ref _sellElementRows, value, () => sellElementRows); }
        }

        public string desc
        {
            get { return _desc; }
            set { SetProperty(ref _desc, value, () => desc); }
        }

        public string credits
        {
            get { return _credits; }
            set { SetProperty(ref _credits, value, () => credits); }
        }

        private DarkTraderItemVM.Parameters[] _darkTraderItems;
        private List<SellElementRowVM.Parameters> _sellElementRows;
        private string _desc;
        private string _credits;

        public PanelDarkTraderVM(VMBundle parameterBundle = null)
        {
            // Created here because UpdateElements clears and refills this same list in place.
            _sellElementRows = new List<SellElementRowVM.Parameters>();
            _desc = "desc";
            _credits = "desc";
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
            UpdateItems();
            Bind(acc, e => e.timeLeftForDarkTrader, UpdateTimeLeft);
            Bind(acc, g => g.consumableDict, UpdateElements);
            UpdateElements();
            UpdateTimeLeft();
        }

        int index;
        DateTime serverTimeToUpdate;

        public static PanelDarkTraderVM Create()
        {
            var parameterBundle = new VMBundle();
            var parameters = new Parameters();
            parameterBundle.Write(parameters);
            return CreateViewModel<PanelDarkTraderVM>(parameterBundle);
        }

        public void UpdateContent(Parameters parameters)
        {
        }

        public void UpdateTimeLeft()
        {
            desc = string.Format(Language.Get("{0}, here are the secret offer to you today. it will end in [00ff00]{1}[-]."), GameAccountService.GetUsrGameAccount().name, acc.timeLeftForDarkTrader);
        }

        UsrGameAccount acc;

        void UpdateItems()
        {
            acc = GameAccountService.GetUsrGameAccount();
            // Offers are ordered by their numeric repoId, so "2" comes before "10"; each repoId
            // must parse as an integer.
            var cfgOfferSeries = RepositoryDao<CfgOfferSeries>.GetAll().Values.OrderBy(e => int.Parse(e.repoId));
            darkTraderItems = new DarkTraderItemVM.Parameters[cfgOfferSeries.Count()];
            int i = 0;
            foreach(var s in cfgOfferSeries)
            {                
                // Every offer series must have an entry in the account's specialOffers under the
                // same id.
                var offer = acc.specialOffers[s.repoId];
                // Overwritten on each pass, so it ends up holding the last offer's end time in
                // local time.
                serverTimeToUpdate = TimeService.ToLocalTime(offer.endAt);
                var cfgThing = RepositoryDao<CfgThing>.Get(offer.cfgThingId);
                darkTraderItems[i] = new DarkTraderItemVM.Parameters()
                {
                    cfgThing = cfgThing,
                    itemOffer = offer,
                };
                i++;
            }
        }

        void UpdateElements()
        {
            // The balance is the account's count of the first Ruby-type thing, or 0 when the
            // account holds none.
            var rby = RepositoryDao<CfgThing>.GetAll().Values.FirstOrDefault(e => e.thingType == ThingType.Ruby);
            credits = string.Format("{0}: {1:N0}", Language.Get("Galactic Credit"), acc.consumableDict.GetValueOrDefault(rby.repoId, 0));

            _sellElementRows.Clear();

            foreach(var kv in acc.consumableDict)
            {                
                var type = RepositoryDao<CfgThing>.Get(kv.Key);
                // Only element-type things with a positive amount get a row; ids missing from the
                // repository are skipped.
                if (type != null && type.thingType == ThingType.Element && kv.Value > 0)
                {
                    _sellElementRows.Add(new SellElementRowVM.Parameters()
                    {
                        cfgThingId = kv.Key,
                    });
                }
            }
            // Because the same list instance is refilled rather than replaced, the change is
            // announced directly instead of through the setter.
            OnPropertyChanged(() => sellElementRows);
        }
    }
}
