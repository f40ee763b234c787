using System.Collections.Generic;
using Model;
using Model.Game;
using Model.Item;
using Service;
using View;

namespace ViewModel
{
    /// <summary>
    /// Element sale panel opened from a planet: one sell row per element the player holds, kept
    /// up to date with the account's consumables, as the dark trader lists them.
    /// </summary>
    [ViewModel(typeof(PanelElementView))]
    public class PanelElementVM : MainTopPopupVM
    {
        public class Parameters
        {
        }

        private List<SellElementRowVM.Parameters> _elementRows = new List<SellElementRowVM.Parameters>();
        private UsrGameAccount acc;

        public PanelElementVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            acc = GameAccountService.GetUsrGameAccount();
            Bind(acc, g => g.consumableDict, UpdateElements);
            UpdateElements();
        }

        public List<SellElementRowVM.Parameters> elementRows
        {
            get { return _elementRows; }
            set { SetProperty(ref _elementRows, value, () => elementRows); }
        }

        /// <summary>
        /// A new list is assigned each time, so the view is told even when the count is unchanged.
        /// </summary>
        private void UpdateElements()
        {
            var rows = new List<SellElementRowVM.Parameters>();
            foreach (var kv in acc.consumableDict)
            {
                var cfgThing = RepositoryDao<CfgThing>.Get(kv.Key);
                if (cfgThing != null && cfgThing.thingType == ThingType.Element && kv.Value > 0)
                {
                    rows.Add(new SellElementRowVM.Parameters { cfgThingId = kv.Key });
                }
            }
            elementRows = rows;
        }

        public void UpdateContent(Parameters parameters)
        {
        }
    }
}
