/*
 * Turns the game account's element-type consumables into rows of two entries for a cargo panel,
 * and formats a used-over-capacity label. The constructor gets the account, binds its consumable
 * dictionary and its vals to Update, then runs Update once. Rows and label are therefore rebuilt
 * whenever either changes. Create packs an empty Parameters into a bundle before building the view
 * model.
 */
using System.Linq.Expressions;
using System.Collections.Generic;
using Model;
using Model.Item;
using Model.Game;
using UnityEngine;
using Service;

namespace ViewModel
{
    [ViewModelAttribute(typeof(View.PanelCargo2View))]
    public class PanelCargo2VM : MainTopPopupVM 
    {
        private List<ElementRowVM.Parameters> _elementRows = new List<ElementRowVM.Parameters>();
        private bool _itemChanged;
        private string _capacity;

        private UsrGameAccount acc;
        public PanelCargo2VM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            // acc must be assigned before Update runs, since Update reads its consumables and
            // cargo figures.
            acc = GameAccountService.GetUsrGameAccount ();
            this.Bind(acc, g => g.consumableDict, Update);
            this.Bind(acc, g => g.vals, Update);
            Update();
        }

        public List<ElementRowVM.Parameters> elementRows
        {
            get { return this._elementRows; }
            set { this.SetProperty(ref this._elementRows, value, () => elementRows); }
        }

        public bool itemChanged
        {
            get { return this._itemChanged; }
            set { this.SetProperty(ref this._itemChanged, value, () => itemChanged); }
        }

        public string capacity
        {
            get { return this._capacity; }
            set { this.SetProperty(ref this._capacity, value, () => capacity); }
        }

        private void Update()
        {
            // The list is cleared and refilled in place, so the elementRows setter never fires;
            // the itemChanged notice at the end of Update signals the rebuild instead.
            elementRows.Clear();
            List<ElementEntryVM.Parameters> tempElementEntries = new List<ElementEntryVM.Parameters>();
            foreach (var key in acc.consumableDict)
            {
                var cfg = RepositoryDao<CfgThing>.Get(key.Key);
                // Keys with no config entry, or whose type is not Element, are skipped.
                if (cfg != null && cfg.thingType == ThingType.Element)
                {
                    tempElementEntries.Add(new ElementEntryVM.Parameters(){
                        cfgThingId = key.Key
                    });
                }
            }

            capacity = string.Format(Language.Get("cargo2 capacity [00ff00]{0}/{1}[-]"), acc.Cargo2Used(), acc.Cargo2Cap());

            // Rounds up so that an odd leftover entry gets its own row: 5 entries give
            // CeilToInt(2.5) = 3 rows.
            int tempRowCount = Mathf.CeilToInt(tempElementEntries.Count / 2.0f);
            ElementEntryVM.Parameters[] tempElementSingleRow;
            int count = 0;
            for (int i = 0; i < tempRowCount; i ++) {
                tempElementSingleRow = new ElementEntryVM.Parameters[2];
                // count carries on across rows. With an odd total, the last row's second slot
                // stays null: 5 entries leave row 3 as [entry 5, null].
                for (int j = 0; j < 2 && count < tempElementEntries.Count; j ++, count ++) {
                    tempElementSingleRow[j] = tempElementEntries[count];
                }

                elementRows.Add(new ElementRowVM.Parameters(){
                    elementEntries = tempElementSingleRow
                });
            }
            OnPropertyChanged(() => itemChanged);
        }


        public static PanelCargo2VM Create()
        {
            var bundle = new VMBundle();
            var p = new Parameters {
            };
            bundle.Write(p);
            return CreateViewModel<PanelCargo2VM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
        }

        public class Parameters
        {
            public Parameters()
            {
            }
        }
    }
}
