/*
 * Turns one in-app purchase package config into bindable display text for a package card: title,
 * discount, gem count, price, time left, up to three reward rows and a description. Create packs
 * the config into a bundle, the constructor reads it back, and UpdateContent fills every property.
 * UpdateContent also fetches the player account that UpdateTimeLimit and UpdateItemAvailable then
 * read. UpdateContent must therefore run before Buy, More or UpdateTimeLimit, which all read
 * cfgIapPackage. Rewards go through AddEntryHelper for the capped card rows and through AddDesc
 * for the daily-delivery text, and availability is checked last because it may replace the
 * description.
 */
using System;
using System.Collections.Generic;
using Model;
using Model.Game;
using Service;
using View;

namespace ViewModel
{
    [ViewModel(typeof(IapPackageView))]
    public class IapPackageVM : BaseVM
    {
        /// <summary>
        /// The text properties start with a literal value and keep it until UpdateContent assigns
        /// them.
        /// </summary>
        private string _title = "title";

        public string title
        {
            get
            {
                return this._title;
            }
            set
            {
                this.SetProperty(ref this._title, value, () => this.title);
            }
        }

        private string _discount = "discount";

        public string discount
        {
            get
            {
                return this._discount;
            }
            set
            {
                this.SetProperty(ref this._discount, value, () => this.discount);
            }
        }

        private string _gem = "gem";

        public string gem
        {
            get
            {
                return this._gem;
            }
            set
            {
                this.SetProperty(ref this._gem, value, () => this.gem);
            }
        }

        private string _timeLimit = "timeLimit";

        public string timeLimit
        {
            get
            {
                return this._timeLimit;
            }
            set
            {
                this.SetProperty(ref this._timeLimit, value, () => this.timeLimit);
            }
        }

        private string _bonus = "bonus";

        public string bonus
        {
            get
            {
                return this._bonus;
            }
            set
            {
                this.SetProperty(ref this._bonus, value, () => this.bonus);
            }
        }

        private string _price = "price";

        public string price
        {
            get
            {
                return this._price;
            }
            set
            {
                this.SetProperty(ref this._price, value, () => this.price);
            }
        }

        /// <summary>
        /// UpdateContent, AddDesc and UpdateItemAvailable build this in turn, and each later step
        /// appends to or replaces what the earlier ones wrote.
        /// </summary>
        private string _desc = string.Empty;

        public string desc
        {
            get
            {
                return this._desc;
            }
            set
            {
                this.SetProperty(ref this._desc, value, () => this.desc);
            }
        }

        private string _bg = string.Empty;

        public string bg
        {
            get
            {
                return this._bg;
            }
            set
            {
                this.SetProperty(ref this._bg, value, () => this.bg);
            }
        }

        private string _gemBg = string.Empty;

        public string gemBg
        {
            get
            {
                return this._gemBg;
            }
            set
            {
                this.SetProperty(ref this._gemBg, value, () => this.gemBg);
            }
        }

        private CfgIapPackage _cfgIapPackage;

        public CfgIapPackage cfgIapPackage
        {
            get
            {
                return this._cfgIapPackage;
            }
            set
            {
                this.SetProperty(ref this._cfgIapPackage, value, () => this._cfgIapPackage);
            }
        }

        /// <summary>
        /// These are the card's reward rows. UpdateContent clears and refills the list, and new
        /// rewards are only added while Count is below 3.
        /// </summary>
        private List<IapItemEntryVM.Parameters> _iapItemEntries = new List<IapItemEntryVM.Parameters>();

        public List<IapItemEntryVM.Parameters> iapItemEntries
        {
            get
            {
                return _iapItemEntries;
            }
            set
            {
                this.SetProperty(ref this._iapItemEntries, value, () => this.iapItemEntries);
            }
        }

        /// <summary>
        /// This is true when the itemCountAll computed in UpdateContent exceeds three, meaning
        /// there are more rewards than the card rows can hold.
        /// </summary>
        private bool _more;

        public bool more
        {
            get
            {
                return this._more;
            }
            set
            {
                this.SetProperty(ref this._more, value, () => this.more);
            }
        }

        private int _width;

        public int width
        {
            get
            {
                return this._width;
            }
            set
            {
                this.SetProperty(ref this._width, value, () => this.width);
            }
        }

        /// <summary>
        /// UpdateItemAvailable sets this to false while acc.iapPackIds contains this package's
        /// repoId.
        /// </summary>
        private bool _available;

        public bool available
        {
            get
            {
                return this._available;
            }
            set
            {
                this.SetProperty(ref this._available, value, () => this.available);
            }
        }

        /// <summary>
        /// UpdateContent fetches the player account; it stays null until then.
        /// </summary>
        private UsrGameAccount acc;

        /// <summary>
        /// Buying goes through the IapVM instance by repoId, while UpdateContent looks up the price
        /// by packageId.
        /// </summary>
        public void Buy()
        {
            Instance<IapVM>(true).Buy(cfgIapPackage.repoId);
        }

        /// <summary>
        /// The detail panel gets the whole config rather than this card's trimmed list of reward
        /// rows.
        /// </summary>
        public void More()
        {
            PanelIapPackageDetailVM.Create(cfgIapPackage);
        }

        /// <summary>
        /// The config is wrapped in a Parameters object inside a VMBundle, and the constructor
        /// reads it back and calls UpdateContent.
        /// </summary>
        public static IapPackageVM Create(CfgIapPackage kCfgiapPackage)
        {
            var bundle = new ViewModel.VMBundle();
            var para = new IapPackageVM.Parameters
            {
                cfgIapPackage = kCfgiapPackage,
            };
            bundle.Write(para);

            return CreateViewModel<IapPackageVM>(bundle);
        }

        public IapPackageVM(VMBundle parameterBundle = null) : base()
        {
            // Without a bundle no content is loaded, and cfgIapPackage and acc stay null until
            // UpdateContent is called.
            if (parameterBundle != null)
            {
                this.UpdateContent(parameterBundle.Read<IapPackageVM.Parameters>());
            }
        }

        /// <summary>
        /// Repeated ids in itemList are merged into one row each, and the rows are appended to
        /// iapItemEntries. Each occurrence adds dailyDeliver to its count when dailyDeliver is
        /// positive, otherwise 1. For example, ["a","b","a"] gives rows a x 2 and b x 1, or a x 14
        /// and b x 7 when dailyDeliver is 7. itemCountAll grows by one for each new id found,
        /// whether or not that id gets a row.
        /// </summary>
        private void AddEntryHelper(List<string> itemList, ref int itemCountAll)
        {
            List<Tuple<string, int>> itemStat = new List<Tuple<string, int>>();
            for (int i = 0; i < itemList.Count; i++)
            {
                bool samething = false;
                for (int j = 0; j < itemStat.Count; j++)
                {
                    if (itemStat[j].Item1 == itemList[i])
                    {
                        if (cfgIapPackage.dailyDeliver > 0)
                        {
                            itemStat[j] = new Tuple<string, int>(itemList[i], itemStat[j].Item2 + cfgIapPackage.dailyDeliver);
                        }
                        else
                        {
                            itemStat[j] = new Tuple<string, int>(itemList[i], itemStat[j].Item2 + 1);
                        }
                        samething = true;
                        break;
                    }
                }
                if (!samething)
                {
                    // The cap is checked against rows that existed before this call, since rows
                    // are only appended after the loop. An id left out here is not stored in
                    // itemStat, so each later occurrence of it counts again toward itemCountAll.
                    if (iapItemEntries.Count < 3) //// list count can't > 3
                    {
                        if (cfgIapPackage.dailyDeliver > 0)
                        {
                            itemStat.Add(new Tuple<string, int>(itemList[i], cfgIapPackage.dailyDeliver));
                        }
                        else
                        {
                            itemStat.Add(new Tuple<string, int>(itemList[i], 1));
                        }
                    }
                    itemCountAll++;
                }
            }
            for (int k = 0; k < itemStat.Count; k++)
            {
                // Each id is resolved to its config for the display name and icon, and the amount
                // reads like "x 2".
                var itemConfig = ItemService.GetCfgThingByCfgId(itemStat[k].Item1);
                iapItemEntries.Add(new IapItemEntryVM.Parameters
                    {
                        name = itemConfig.name,
                        amount = string.Format("x {0}", itemStat[k].Item2),
                        icon = itemConfig.icon
                    });
            }
        }

        /// <summary>
        /// This writes the time-left text and may restyle discount. When timeLimit is above zero,
        /// the offer runs for timeLimit seconds from the account's stampUpdatedAt, and the text
        /// only appears once stampPt has reached reqStampPt. Otherwise the fixed end date
        /// availableTo is used.
        /// </summary>
        public void UpdateTimeLimit()
        {
            if (cfgIapPackage.timeLimit > 0)
            {
                if (acc.stampPt >= cfgIapPackage.reqStampPt)
                {
                    // This replaces the raw discount set in UpdateContent with a localized one
                    // wrapped in [ffc864]...[-] markup, so it must run after that assignment.
                    discount = string.Format("{0}{1}[-]", "[ffc864]", Language.Get(cfgIapPackage.discount));

                    // The end moment is converted to local time before DateTime.Now is subtracted.
                    // For example, an end 90 minutes after the current local time gives minutes =
                    // 90 before formatting.
                    double minutes = (TimeService.ToLocalTime(acc.stampUpdatedAt.AddSeconds(cfgIapPackage.timeLimit)) - DateTime.Now).TotalMinutes;
                    timeLimit = string.Format("{0} : {1}", Language.Get("Time Left"), Helpers.FormatTime(minutes));
                }
                else
                {
                    timeLimit = string.Empty;
                }
            }
            else
            {
                if (DateTime.Now < cfgIapPackage.availableTo)
                {
                    double minutes = (cfgIapPackage.availableTo - DateTime.Now).TotalMinutes;
                    // 30 days is 43,200 minutes. An end date two days away (2,880 minutes) shows a
                    // countdown, while one 40 days away shows nothing.
                    if (minutes < (24 * 60) * 30) // display time left within 30 days
                    {
                        timeLimit = string.Format("{0} : {1}", Language.Get("Time Left"), Helpers.FormatTime(minutes));
                    }
                    else
                    {
                        timeLimit = string.Empty;
                    }
                }
                else
                {
                    timeLimit = string.Empty;
                }
            }
        }

        /// <summary>
        /// Repeats are counted as in AddEntryHelper, but always by 1 and with no cap, and the
        /// localized names are appended to desc. For example, ["a","a","b"] gives "A x 2, B".
        /// Entries within one list are joined by ", ", while callers separate lists with a bare
        /// ",".
        /// </summary>
        private void AddDesc(List<string> itemList)
        {
            List<Tuple<string, int>> itemStat = new List<Tuple<string, int>>();
            for (int i = 0; i < itemList.Count; i++)
            {
                bool samething = false;
                for (int j = 0; j < itemStat.Count; j++)
                {
                    if (itemStat[j].Item1 == itemList[i])
                    {
                        itemStat[j] = new Tuple<string, int>(itemList[i], itemStat[j].Item2 + 1);
                        samething = true;
                        break;
                    }
                }
                if (!samething)
                {
                    itemStat.Add(new Tuple<string, int>(itemList[i], 1));
                }
            }
            for (int k = 0; k < itemStat.Count; k++)
            {
                var itemConfig = ItemService.GetCfgThingByCfgId(itemStat[k].Item1);
                if (itemStat[k].Item2 == 1)
                {
                    desc += Language.Get(itemConfig.name);
                }
                else
                {
                    desc += string.Format("{0} x {1}", Language.Get(itemConfig.name), itemStat[k].Item2);
                }
                if (k + 1 != itemStat.Count)
                {
                    desc += ", ";
                }
            }
        }

        /// <summary>
        /// Every display property is filled from parameters.cfgIapPackage and the current account.
        /// The method can run again: iapItemEntries is cleared and desc is reassigned from the
        /// config before anything is appended.
        /// </summary>
        public void UpdateContent(IapPackageVM.Parameters parameters)
        {
            this.cfgIapPackage = parameters.cfgIapPackage;

            var rewardBundle = cfgIapPackage.cfgRewardBundle;
            bg = cfgIapPackage.bg;
            // gemBg becomes a resource path under 03_Textures/Props/, while bg is used as given.
            gemBg = "03_Textures/Props/" + cfgIapPackage.gemBg;
            title = cfgIapPackage.title;
            discount = cfgIapPackage.discount;
            // A null or empty desc key gives an empty description instead of a lookup. The daily
            // line and the availability note below are appended to it or replace it.
            if (cfgIapPackage.desc == null || cfgIapPackage.desc == string.Empty)
            {
                desc = string.Empty;
            }
            else if (cfgIapPackage.desc != string.Empty)
            {
                desc = Language.Get(cfgIapPackage.desc);;
            }
            // For daily packages, gem shows gemCount times dailyDeliver. For example, gemCount 100
            // with dailyDeliver 30 gives "x 3,000", since N0 adds group separators per the current
            // culture; otherwise the text is just "100".
            if (cfgIapPackage.dailyDeliver > 0)
            {
                gem = string.Format("x {0:N0}", cfgIapPackage.gemCount * cfgIapPackage.dailyDeliver);
            }
            else
            {
                gem = string.Format("{0:N0}", cfgIapPackage.gemCount);
            }
            width = cfgIapPackage.width;

            acc = GameAccountService.GetUsrGameAccount();
            // UpdateItemAvailable is bound to iapPackIds only when this package is already in that
            // list.
            if (acc.iapPackIds.Contains(cfgIapPackage.repoId))
            {
                this.Bind(acc, g => g.iapPackIds, UpdateItemAvailable);
            }

            // This runs after discount is set above, because it may overwrite discount.
            UpdateTimeLimit();

            // bonus
            iapItemEntries.Clear();
            // This counts every distinct reward, including those beyond the three card rows, and
            // is used to decide more.
            int itemCountAll = 0;
            // Rewards fill the card in a fixed order: items, consumables, gems, money, then the
            // three resources. Once three rows exist, the rest are only counted. For example, two
            // item ids plus gems and money give rows for both items and the gems, itemCountAll 4,
            // and more set to true.
            if (rewardBundle != null)
            {
                if (rewardBundle.itemList.Count > 0)
                {
                    AddEntryHelper(rewardBundle.itemList, ref itemCountAll);
                }
                if (rewardBundle.consumableList.Count > 0)
                {
                    AddEntryHelper(rewardBundle.consumableList, ref itemCountAll);
                }
                if (rewardBundle.gemCount > 0)
                {
                    if (iapItemEntries.Count < 3) //// list count can't > 3
                    {
                        iapItemEntries.Add(new IapItemEntryVM.Parameters
                            {
                                name = "Gem",
                                amount = string.Format("x {0:N0}", rewardBundle.gemCount),
                                icon = "icon_gems1"
                            });
                    }
                    itemCountAll++;
                }
                if (rewardBundle.money > 0)
                {
                    if (iapItemEntries.Count < 3) //// list count can't > 3
                    {
                        iapItemEntries.Add(new IapItemEntryVM.Parameters
                            {
                                name = "Money",
                                amount = string.Format("x {0:N0}", rewardBundle.money),
                                icon = "icon_res_cash1"
                            });
                    }
                    itemCountAll++;
                }
                if (rewardBundle.resource1 > 0)
                {
                    if (iapItemEntries.Count < 3) //// list count can't > 3
                    {
                        iapItemEntries.Add(new IapItemEntryVM.Parameters
                            {
                                name = "Energy",
                                amount = string.Format("x {0:N0}", rewardBundle.resource1),
                                icon = "icon_res_power1"
                            });
                    }
                    itemCountAll++;
                }
                if (rewardBundle.resource2 > 0)
                {
                    if (iapItemEntries.Count < 3) //// list count can't > 3
                    {
                        iapItemEntries.Add(new IapItemEntryVM.Parameters
                            {
                                name = "Metal",
                                amount = string.Format("x {0:N0}", rewardBundle.resource2),
                                icon = "icon_res_metal1"
                            });
                    }
                    itemCountAll++;
                }
                if (rewardBundle.resource3 > 0)
                {
                    if (iapItemEntries.Count < 3) //// list count can't > 3
                    {
                        iapItemEntries.Add(new IapItemEntryVM.Parameters
                            {
                                name = "Dark Matter",
                                amount = string.Format("x {0:N0}", rewardBundle.resource3),
                                icon = "icon_res_dm1"
                            });
                    }
                    itemCountAll++;
                }
            }
            // Daily packages append a highlighted line listing the full contents. The gem figure
            // here is cfgIapPackage.gemCount plus the bundle's gemCount, not multiplied by
            // dailyDeliver. For example, 100 and 50 with money 200 give "Gem x 150,Money x 200".
            // needComma puts a bare "," between groups only after something has been written.
            if (cfgIapPackage.dailyDeliver > 0)
            {
                desc += "\n[ffc864]";
                bool needComma = false;
                if (cfgIapPackage.gemCount > 0 || (rewardBundle != null && rewardBundle.gemCount > 0))
                {
                    desc += string.Format("{0} x {1}", Language.Get("Gem"), (cfgIapPackage.gemCount + (rewardBundle != null ? rewardBundle.gemCount : 0)));
                    needComma = true;
                }
                if (rewardBundle != null && rewardBundle.itemList.Count > 0)
                {
                    if (needComma)
                    {
                        desc += ",";
                    }
                    AddDesc(rewardBundle.itemList);
                    needComma = true;
                }

                if (rewardBundle != null && rewardBundle.consumableList.Count > 0)
                {
                    if (needComma)
                    {
                        desc += ",";
                    }
                    AddDesc(rewardBundle.consumableList);
                    needComma = true;
                }
                if (rewardBundle != null && rewardBundle.money > 0)
                {
                    if (needComma)
                    {
                        desc += ",";
                    }
                    desc += string.Format("{0} x {1}", Language.Get("Money"), rewardBundle.money);
                    needComma = true;
                }
                if (rewardBundle != null && rewardBundle.resource1 > 0)
                {
                    if (needComma)
                    {
                        desc += ",";
                    }
                    desc += string.Format("{0} x {1}", Language.Get("Energy"), rewardBundle.resource1);
                    needComma = true;
                }
                if (rewardBundle != null && rewardBundle.resource2 > 0)
                {
                    if (needComma)
                    {
                        desc += ",";
                    }
                    desc += string.Format("{0} x {1}", Language.Get("Metal"), rewardBundle.resource2);
                    needComma = true;
                }
                if (rewardBundle != null && rewardBundle.resource3 > 0)
                {
                    if (needComma)
                    {
                        desc += ",";
                    }
                    desc += string.Format("{0} x {1}", Language.Get("Dark Matter"), rewardBundle.resource3);
                    needComma = true;
                }
                desc += "[-]";
            }

            // The bonus label is set only when at least one reward row exists, and is empty
            // otherwise.
            if (iapItemEntries.Count > 0)
            {
                bonus = "bonus";
            }
            else
            {
                bonus = string.Empty;
            }
           
            more = itemCountAll > 3;

            // The price text comes from the IapVM singleton, keyed by packageId.
            var vm = VMManager.ResolveSingle<IapVM>();
            price = vm.GetPrice(cfgIapPackage.packageId);
            
            // This must run last, because for a package already in iapPackIds it replaces the
            // whole desc built above.
            UpdateItemAvailable();
        }

        /// <summary>
        /// When acc.iapPackIds contains this repoId, the package is marked unavailable and desc
        /// becomes a localized wait message with the time left until iapPackEndAt for that repoId.
        /// Otherwise available is true and desc is left as it was.
        /// </summary>
        private void UpdateItemAvailable()
        {
            if (acc.iapPackIds.Contains(cfgIapPackage.repoId))
            {
                available = false;
                DateTime nextAvailableTime = acc.iapPackEndAt[cfgIapPackage.repoId];
                desc = string.Format(Language.Get("Available affter {0}."), Helpers.FormatTime(TimeService.TimeRemain(nextAvailableTime).TotalMinutes)); 
            }
            else
            {
                available = true;
            }
        }

        /// <Summary>
        /// Page Parameters
        /// </Summary>
        public class Parameters
        {
            /// <summary>
            /// This carries the config from Create, through the VMBundle, to the constructor.
            /// </summary>
            public CfgIapPackage cfgIapPackage;
        }
    }
}
