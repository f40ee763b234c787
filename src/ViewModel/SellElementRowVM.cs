/*
 * Drives one sell row for an item. The row finds the recipe whose only input is that item, sells
 * whole multiples of that recipe's input count through ItemService.Forge, and reports the rubies
 * gained by comparing the ruby count before and after. The constructor calls UpdateContent only
 * when the bundle carries a non-empty cfgThingId. Create writes an empty one, so a row made that
 * way needs a separate UpdateContent call. A binding on the account's consumable dictionary keeps
 * the owned count, the sell limit and the button state current.
 */
using Model;
using Model.Game;
using Model.Item;
using Service;
using View;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(SellElementRowView))]
    public class SellElementRowVM : MainTopPopupVM
    {
        #region parameters

        public class Parameters
        {
            public string cfgThingId;
        }
        #endregion

        #region properties
        private string _title = "title";
        private string _desc = "desc";
        private string _youHave = "youHave";
        private string _rubyAmount = "rubyAmount";
        private bool _sellEnabled;
        private string _icon = "icon";

        #endregion

        UsrGameAccount acc;
        string cfgThingId = string.Empty;

        /// <summary>
        /// The first recipe whose item list holds exactly one entry, for this item. That entry's
        /// count is the batch size.
        /// </summary>
        CfgRecipe recipe;

        CfgThing cfgThing;
        BaseVM popup;
        /// <summary>
        /// The largest multiple of elementCount that does not exceed the number held. It is the
        /// upper limit offered by Sell.
        /// </summary>
        int max;
        int elementCount;
        /// <summary>
        /// The ruby count taken just before forging, so that Callback can compute the gain.
        /// </summary>
        int rubyPrev;

        public string title { get { return _title; } set { SetProperty(ref _title, value, () => this.title); } }
        public string desc { get { return _desc; } set { SetProperty(ref _desc, value, () => this.desc); } }
        public string youHave { get { return _youHave; } set { SetProperty(ref _youHave, value, () => this.youHave); } }
        public string rubyAmount { get { return _rubyAmount; } set { SetProperty(ref _rubyAmount, value, () => this.rubyAmount); } }
        public string icon { get { return _icon; } set { SetProperty(ref _icon, value, () => this.icon); } }
        public bool sellEnabled { get { return _sellEnabled; } set { SetProperty(ref _sellEnabled, value, () => this.sellEnabled); } }

        public SellElementRowVM(VMBundle parameterBundle = null)
        {
            acc = GameAccountService.GetUsrGameAccount();
            if (parameterBundle != null)
            {
                Parameters parameters = parameterBundle.Read<Parameters>();
                if (parameters != null && !string.IsNullOrEmpty(parameters.cfgThingId))
                {
                    UpdateContent(parameters);
                }
            }
        }

        /// <summary>
        /// Closes the amount selector if Sell opened one.
        /// </summary>
        public override void Dispose()
        {
            if (popup != null)
            {
                popup.Close();
            }

            base.Dispose();
        }

        public void Sell()
        {
            // Opens the amount selector with max and elementCount. ConfirmForge is called with the
            // amount chosen.
            popup = PanelSelectStackVM.Create(
                string.Format(Language.Get("Select amount of {0} to sell"), cfgThing.name),
                cfgThing.name,
                cfgThing.icon,
                max,
                elementCount,
                ConfirmForge
            );
        }

        public void ConfirmForge(int seelctedCount)
        {
            rubyPrev = GameAccountService.GetRubyCount();

            // Integer division turns the amount into recipe runs. With elementCount 10, both 30
            // and 35 give 3 runs.
            ItemService.Forge(recipe.repoId, seelctedCount / elementCount, Callback);
        }


        void Callback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", ItemService.status, "OK", null, true);
                return;
            }

            int rubyNow = GameAccountService.GetRubyCount();

            // A message appears only when rubies increased. Otherwise success is silent.
            if (rubyPrev < rubyNow)
            {
                    MessageVM.CreateMessage
                    (
                      "Congratulations!",
                      string.Format(Language.Get("You have received {0} ruby."), rubyNow - rubyPrev),
                      "OK",
                      null,
                      true
                    );

            }
        }

        public static SellElementRowVM Create()
        {
            var bundle = new VMBundle();
            Parameters parameters = new Parameters
            {
            };

            bundle.Write(parameters);
            return BaseVM.CreateViewModel<SellElementRowVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            // Clearing first stops a repeated UpdateContent from keeping the old consumableDict
            // binding.
            ClearBindings();

            cfgThingId = parameters.cfgThingId;

            // The item must have such a recipe, because recipe.itemList is read a few lines below.
            recipe = RepositoryDao<CfgRecipe>.GetAll().FirstOrDefault(e => e.Value.itemList.Count == 1 && e.Value.itemList[0].cfgThingId == cfgThingId).Value;
            cfgThing = RepositoryDao<CfgThing>.Get(cfgThingId);

            title = cfgThing.name;
            desc = cfgThing.desc;
            icon = cfgThing.icon;
            elementCount = recipe.itemList[0].count;
            // For example, an elementCount of 10 and a title of "Ore" give the text "Sell 10 Ore"
            // after localization.
            rubyAmount = string.Format(Language.Get("Sell {0}"),string.Format("{0} {1}",elementCount, Language.Get(title)));

            Bind(acc, g => g.consumableDict, UpdateStack);

            UpdateStack();
        }

        void UpdateStack()
        {
            // An item missing from the dictionary counts as 0.
            int val = acc.consumableDict.GetValueOrDefault(cfgThingId, 0);
            youHave = string.Format(Language.Get("you have: {0:N0}"), val);

            // The integer division already floors. For example, 37 held with a batch of 10 gives 3
            // × 10 = 30.
            max = Mathf.FloorToInt((float)(val / recipe.itemList[0].count)) * recipe.itemList[0].count;

            sellEnabled = max > 0;
        }
    }
}
