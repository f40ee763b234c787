/*
 * Popup for renaming the player, priced by the name-changer item from config. The constructor
 * copies the account name into userName, fills in the item name, gem price and icon, then binds
 * three sources. The consumable dictionary drives UpdateStack, while both the account name and
 * this view model's userName drive UpdateCanChange, so an edit or a new account name re-checks
 * whether the change is allowed. Change sends the trimmed name together with the item id and the
 * buyNuse flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Model;
using Model.Item;
using System.Linq.Expressions;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelChangeNameView))]
    public class PanelChangeNameVM : PopupVM
    {
        public class Parameters
        {

        }
        private string _itemName;
        private string _gem;
        private string _userName;
        private string _icon;
        private string _youHave = string.Empty;
        private bool _buyNuse;
        private bool _canChange;
        private string _cfgConsumableId = string.Empty;
        private Model.Game.UsrGameAccount acc;
        private CfgThing cfgChangeName;
        public PanelChangeNameVM(VMBundle parameterBundle = null)
        {
            // Placeholder texts, replaced below once the account and config are read.
            this._itemName = "itemName";
            this._gem = "gem";
            this._userName = "userName";
            this._icon = "icon";
            ParameterExpression _u = Expression.Parameter(typeof(Model.Game.UsrGameAccount), "u");
            ParameterExpression _g = Expression.Parameter(typeof(Model.Game.UsrGameAccount), "g");
            ParameterExpression _vm = Expression.Parameter(typeof(PanelChangeNameVM), "vm");

            if (parameterBundle != null)
            {
                Parameters param = parameterBundle.Read<Parameters>();
                this.UpdateContent(param);
            }
            // The generator is set up here so that RandomName can be called later.
            NameGenerator.instance.Setup();

            // acc and cfgChangeName are assigned before the bindings and before the first
            // UpdateStack and UpdateCanChange calls, which read both.
            acc = Service.GameAccountService.GetUsrGameAccount();
            this.userName = acc.name;
            cfgChangeName = Service.ItemService.GetCfgNameChanger();
            this.cfgConsumableId = cfgChangeName.repoId;
            this.itemName = cfgChangeName.name;
            // The gem price shown is the item's level-0 gem count, written as a plain number.
            this.gem = string.Format("{0}", cfgChangeName.Level(0).gemCount);
            this.icon = cfgChangeName.icon;
            // Hand-built expression u => u.consumableDict; when it changes, UpdateStack runs
            // again.
            base.Bind<Model.Game.UsrGameAccount, Dictionary<string, int>>(acc, Expression.Lambda<Func<Model.Game.UsrGameAccount, Dictionary<string, int>>>(Expression.Property(_u, typeof(Model.Game.UsrGameAccount).GetMethod("get_consumableDict")), new ParameterExpression[]
            {
                _u
            }), new EventDelegate.Callback(this.UpdateStack));
            UpdateStack();

            base.Bind<Model.Game.UsrGameAccount, string>(acc, Expression.Lambda<Func<Model.Game.UsrGameAccount, string>>(Expression.Property(_g, typeof(Model.Game.UsrGameAccount).GetMethod("get_name")), new ParameterExpression[]
            {
                _g
            }), new EventDelegate.Callback(this.UpdateCanChange));
            // Binding to its own userName makes each edit recompute canChange.
            base.Bind<PanelChangeNameVM, string>(this, Expression.Lambda<Func<PanelChangeNameVM, string>>(Expression.Property(_vm, typeof(PanelChangeNameVM).GetMethod("get_userName")), new ParameterExpression[]
            {
                _vm
            }), new EventDelegate.Callback(this.UpdateCanChange));
            UpdateCanChange();
        }
        public string itemName
        {
            get
            {
                return this._itemName;
            }
            set
            {
                base.SetProperty<string>(ref this._itemName, value, () => this.itemName);
            }
        }
        public string gem
        {
            get
            {
                return this._gem;
            }
            set
            {
                base.SetProperty<string>(ref this._gem, value, () => this.gem);
            }
        }
        public string userName
        {
            get
            {
                return this._userName;
            }
            set
            {
                base.SetProperty<string>(ref this._userName, value, () => this.userName);
            }
        }
        public string icon
        {
            get
            {
                return this._icon;
            }
            set
            {
                base.SetProperty<string>(ref this._icon, value, () => this.icon);
            }
        }
        public string youHave
        {
            get
            {
                return this._youHave;
            }
            set
            {
                base.SetProperty<string>(ref this._youHave, value, () => this.youHave);
            }
        }
        public bool buyNuse
        {
            get
            {
                return this._buyNuse;
            }
            set
            {
                base.SetProperty<bool>(ref this._buyNuse, value, () => this.buyNuse);
            }
        }
        public bool canChange
        {
            get
            {
                return this._canChange;
            }
            set
            {
                base.SetProperty<bool>(ref this._canChange, value, () => this.canChange);
            }
        }
        public string cfgConsumableId
        {
            get
            {
                return this._cfgConsumableId;
            }
            set
            {
                base.SetProperty<string>(ref this._cfgConsumableId, value, () => this.cfgConsumableId);
            }
        }

        void UpdateCanChange()
        {
            // True only when the trimmed input differs from the current name. "  Ann " against
            // "Ann" gives false, while an input of only spaces gives true.
            canChange = (userName.Trim() != acc.name);
        }

        void UpdateStack()
        {
            // A missing entry counts as 0. With 1234 items the text reads "you have: 1,234" (N0
            // grouping follows the current culture) and buyNuse is false. With none, the text is
            // empty and buyNuse is true.
            var stack = acc.consumableDict.GetValueOrDefault(cfgChangeName.repoId);
            if (stack > 0)
            {
                youHave = string.Format(Language.Get("you have: {0:N0}"), stack);
                buyNuse = false;
            }
            else
            {
                youHave = string.Empty;
                buyNuse = true;
            }
        }

        public void Change()
        {
            // The trimmed name is sent with the item id and buyNuse. Only a failure is reported,
            // as the service's status text.
            Service.GameAccountService.ChangeName(userName.Trim(), cfgConsumableId, buyNuse, (bool status) =>
                {
                    if (!status)
                    {
                        MessageVM.CreateMessage("Error", Service.GameAccountService.instance.status);
                    }
                });
        }

        public static PanelChangeNameVM Create()
        {
            // Bundles an empty Parameters and lets BaseVM create the view model; UpdateContent
            // ignores it.
            VMBundle paramBundle = new VMBundle();
            Parameters param = new Parameters
            {
            };
            paramBundle.Write(param);
            PanelChangeNameVM result = BaseVM.CreateViewModel<PanelChangeNameVM>(paramBundle);
            return result;
        }

        public string RandomName()
        {
            // The generated name goes through the userName setter, so the userName binding made in
            // the constructor can recompute canChange before the name is returned.
            NameGenerator.instance.SetGender(true);
            userName = NameGenerator.instance.GetRandomName();
            return userName;
        }

        public void UpdateContent(Parameters parameters)
        {
        }
    }
}
