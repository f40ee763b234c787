/*
 * Shows the account's cargo capacity as a short metric string in a popup. The constructor binds to
 * the account's vals dictionary so UpdateData runs again on each change, and calls it once so the
 * text is set from the start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Model;
using System.Linq.Expressions;
using Humanizer;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelCargoView))]
    public class PanelCargoVM : MainTopPopupVM
    {
        public class Parameters
        {
            public string money;
        }
        private string _cargo;
        public PanelCargoVM(VMBundle parameterBundle = null)
        {
            this._cargo = "money";
            ParameterExpression _u = Expression.Parameter(typeof(Model.Game.UsrGameAccount), "u");
            if (parameterBundle != null)
            {
                Parameters param = parameterBundle.Read<Parameters>();
                // The parameter's money value is copied into cargo here, but UpdateData overwrites
                // it a few lines later.
                this.UpdateContent(param);
            }
            var usrAcc = Service.GameAccountService.GetUsrGameAccount();
            // The expression tree is u => u.vals, built by hand, and the binding calls UpdateData
            // when that value changes.
            base.Bind<Model.Game.UsrGameAccount, Dictionary<VarType, double>>(usrAcc, Expression.Lambda<Func<Model.Game.UsrGameAccount, Dictionary<VarType, double>>>(Expression.Property(_u, typeof(Model.Game.UsrGameAccount).GetMethod("get_vals")), new ParameterExpression[]
            {
                _u
            }), new EventDelegate.Callback(this.UpdateData));
            UpdateData();
        }
        public string cargo
        {
            get
            {
                return this._cargo;
            }
            set
            {
                base.SetProperty<string>(ref this._cargo, value, () => this.cargo);
            }
        }

        void UpdateData()
        {
            var usrAcc = Service.GameAccountService.GetUsrGameAccount();
            // A capacity above zero is truncated to an int and formatted by Humanizer, e.g. 1500.7
            // becomes 1500 and then "1.5k". Zero or less shows nothing.
            if (usrAcc.Val(VarType.CargoCap) > 0)
            {
                cargo = ((int)usrAcc.Val(VarType.CargoCap)).ToMetric();
            }
            else {
                cargo = string.Empty;
            }
        }

        public static PanelCargoVM Create()
        {
            // Writes an empty Parameters into a bundle and lets BaseVM create the view model,
            // which runs the constructor above.
            VMBundle paramBundle = new VMBundle();
            Parameters param = new Parameters
            {
            };
            paramBundle.Write(param);
            PanelCargoVM result = BaseVM.CreateViewModel<PanelCargoVM>(paramBundle);
            return result;
        }
        public void UpdateContent(Parameters parameters)
        {
            this.cargo = parameters.money;
        }
    }
}
