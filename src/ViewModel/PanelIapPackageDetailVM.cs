/*
 * Fills a full-contents popup for one CfgIapPackage. Create writes a Parameters object into a
 * VMBundle, and the constructor reads it back and calls UpdateContent. UpdateContent copies the
 * display strings, takes a one-time countdown from the player's account, and appends reward
 * entries to iapItemEntries: merged item ids first, then merged consumables, then each positive
 * fixed reward. bonus is set last, from how many entries ended up in the list.
 */
using System;
using System.Collections.Generic;
using Model;
using Model.Game;
using Service;
using View;

namespace ViewModel
{
    /// <summary>
    /// Full-contents popup opened from the card's More button. Unlike the card, it lists every
    /// reward with no three-entry cap.
    /// </summary>
    [ViewModel(typeof(PanelIapPackageDetailView))]
    public class PanelIapPackageDetailVM : PopupVM
    {
        /// <summary>
        /// Rewards are appended to this list with Add, which never goes through the setter below,
        /// so SetProperty raises nothing for those changes.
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

        private string _gemBg = "gemBg";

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
        /// The constructor reads back the same Parameters type, so the type written into the bundle
        /// here must match the one read there.
        /// </summary>
        public static PanelIapPackageDetailVM Create(CfgIapPackage kCfgIapPackage)
        {
            var bundle = new ViewModel.VMBundle();
            var para = new PanelIapPackageDetailVM.Parameters
            {
                cfgIapPackage = kCfgIapPackage,
            };
            bundle.Write(para);

            return CreateViewModel<PanelIapPackageDetailVM>(bundle);
        }

        /// <summary>
        /// With a null bundle, UpdateContent never runs and the placeholder strings such as "title"
        /// and "gemBg" remain, with an empty entry list.
        /// </summary>
        public PanelIapPackageDetailVM(VMBundle parameterBundle = null) : base()
        {
            if (parameterBundle != null)
            {
                this.UpdateContent(parameterBundle.Read<PanelIapPackageDetailVM.Parameters>());
            }
        }

        /// <summary>
        /// Same merging as the card: each copy of an id counts as dailyDeliver when that is above
        /// zero. So ["a","a","b"] with dailyDeliver 5 gives a x 10 and b x 5.
        /// </summary>
        private void AddEntryHelper(List<string> itemList)
        {
            // itemStat keeps ids in order of first appearance, so entries come out in that order.
            // Each lookup scans the whole list, which is fine for the short reward lists involved.
            List<Tuple<string, int>> itemStat = new List<Tuple<string, int>>();
            for (int i = 0; i < itemList.Count; i++)
            {
                bool samething = false;
                for (int j = 0; j < itemStat.Count; j++)
                {
                    // C# string == compares by content, so equal ids from separate config strings
                    // still merge.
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
                    if (cfgIapPackage.dailyDeliver > 0)
                    {
                        itemStat.Add(new Tuple<string, int>(itemList[i], cfgIapPackage.dailyDeliver));
                    }
                    else
                    {
                        itemStat.Add(new Tuple<string, int>(itemList[i], 1));
                    }
                }
            }
            for (int k = 0; k < itemStat.Count; k++)
            {
                // The stored config name is passed as is; Language.Get is not applied to it here.
                var itemConfig = ItemService.GetCfgThingByCfgId(itemStat[k].Item1);
                // The amount uses plain "x {0}" with no digit grouping, so 1500 shows "x 1500".
                // The fixed rewards below use N0 and show "x 1,500" under an English culture.
                iapItemEntries.Add(new IapItemEntryVM.Parameters
                    {
                        name = itemConfig.name,
                        amount = string.Format("x {0}", itemStat[k].Item2),
                        icon = itemConfig.icon
                    });
            }
        }

        /// <summary>
        /// Entries are appended without clearing, so this is meant to run once per instance, from
        /// the constructor.
        /// </summary>
        public void UpdateContent(PanelIapPackageDetailVM.Parameters parameters)
        {
            this.cfgIapPackage = parameters.cfgIapPackage;
            // A null cfgIapPackage throws on this line. rewardBundle, by contrast, may be null,
            // and each reward step below checks for that.
            var rewardBundle = cfgIapPackage.cfgRewardBundle;
            // The file name is used as given, with no folder prefix.
            gemBg = cfgIapPackage.gemBg;
            title = cfgIapPackage.title;
            discount = cfgIapPackage.discount;
            if (cfgIapPackage.dailyDeliver > 0)
            {
                // Example: gemCount 50 with dailyDeliver 7 gives 350, shown as "x 350".
                gem = string.Format("x {0:N0}", cfgIapPackage.gemCount * cfgIapPackage.dailyDeliver);
            }
            else
            {
                // Both branches prefix "x", unlike the card, which shows a plain count without
                // daily delivery.
                gem = string.Format("x {0:N0}", cfgIapPackage.gemCount);
            }

            // The account is read once and no binding is made, so the countdown is a snapshot from
            // when the popup opened and never refreshes.
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // A timeLimit of 0 hides the time. With reqStampPt 0 the clock starts at account
            // creation; otherwise it starts at stampUpdatedAt once enough stamps are held. No
            // "Time Left" label is added here.
            if (cfgIapPackage.timeLimit > 0)
            {
                // This check comes before the stamp check, so a package with no stamp requirement
                // never looks at stampPt or stampUpdatedAt.
                if (cfgIapPackage.reqStampPt == 0)
                {
                    // Example: timeLimit 3600 seconds on an account created 20 minutes ago leaves
                    // about 40 minutes. The value goes negative once that moment has passed, and
                    // Helpers.FormatTime receives it unchanged.
                    double minutes = (TimeService.ToLocalTime(acc.createdAt.AddSeconds(cfgIapPackage.timeLimit)) - DateTime.Now).TotalMinutes;
                    timeLimit = Helpers.FormatTime(minutes);
                }
                else if (acc.stampPt >= cfgIapPackage.reqStampPt)
                {
                    double minutes = (TimeService.ToLocalTime(acc.stampUpdatedAt.AddSeconds(cfgIapPackage.timeLimit)) - DateTime.Now).TotalMinutes;
                    timeLimit = Helpers.FormatTime(minutes);
                }
                else
                {
                    // The requirement exists but is not met yet, so the countdown has not started
                    // and nothing is shown.
                    timeLimit = string.Empty;
                }
            }
            else
            {
                timeLimit = string.Empty;
            }

            // bonus
            if (rewardBundle != null)
            {
                // itemList and consumableList are read without a null check, so both must be
                // non-null lists whenever rewardBundle exists.
                if (rewardBundle.itemList.Count > 0)
                {
                    AddEntryHelper(rewardBundle.itemList);
                }
                if (rewardBundle.consumableList.Count > 0)
                {
                    AddEntryHelper(rewardBundle.consumableList);
                }
                // Fixed rewards follow the items in the same order as on the card: gem, money,
                // energy, metal, dark matter.
                if (rewardBundle.gemCount > 0)
                {
                    // This is the bundle's own gem reward, separate from the package gemCount in
                    // the gem label. Unlike merged item counts, it is not multiplied by
                    // dailyDeliver.
                    iapItemEntries.Add(new IapItemEntryVM.Parameters
                        {
                            name = "Gem",
                            amount = string.Format("x {0:N0}", rewardBundle.gemCount),
                            icon = "icon_gems1"
                        });
                }
                if (rewardBundle.money > 0)
                {
                    iapItemEntries.Add(new IapItemEntryVM.Parameters
                        {
                            name = "Money",
                            amount = string.Format("x {0:N0}", rewardBundle.money),
                            icon = "icon_res_cash1"
                        });
                }
                // resource1, resource2 and resource3 map to Energy, Metal and Dark Matter with
                // fixed icon names, the same mapping the card uses. Changing one side alone would
                // make the card and the popup disagree.
                if (rewardBundle.resource1 > 0)
                {
                    iapItemEntries.Add(new IapItemEntryVM.Parameters
                        {
                            name = "Energy",
                            amount = string.Format("x {0:N0}", rewardBundle.resource1),
                            icon = "icon_res_power1"
                        });
                }
                if (rewardBundle.resource2 > 0)
                {
                    iapItemEntries.Add(new IapItemEntryVM.Parameters
                        {
                            name = "Metal",
                            amount = string.Format("x {0:N0}", rewardBundle.resource2),
                            icon = "icon_res_metal1"
                        });
                }
                // The names are untranslated English keys. Whether the entry view localizes them
                // depends on IapItemEntryVM.
                if (rewardBundle.resource3 > 0)
                {
                    iapItemEntries.Add(new IapItemEntryVM.Parameters
                        {
                            name = "Dark Matter",
                            amount = string.Format("x {0:N0}", rewardBundle.resource3),
                            icon = "icon_res_dm1"
                        });
                }

            }

            // bonus acts as a flag for the view, and an empty string hides the bonus section.
            if (iapItemEntries.Count > 0)
            {
                bonus = "bonus";
            }
            else
            {
                bonus = string.Empty;
            }
        }

        /// <Summary>
        /// Page Parameters
        /// </Summary>
        public class Parameters
        {
            /// <summary>
            /// Set only by Create. The constructor reads it straight back, and UpdateContent
            /// assumes it is non-null.
            /// </summary>
            public CfgIapPackage cfgIapPackage;
        }
    }
}
