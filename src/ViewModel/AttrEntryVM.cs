/*
 * Backs one attribute row. Given an attribute type and a numeric amount, it fills three bindable
 * strings from FarmService lookups: icon, title and value. The values arrive either through the
 * constructor's bundle or through a later UpdateContent call, and every setter goes through
 * SetProperty.
 */
using UnityEngine;

using Model;
using Service;

using View;

namespace ViewModel
{
    [ViewModel(typeof(AttrEntryView))]
    public class AttrEntryVM : BaseVM
    {
        private VarType varType;
        private double val;

        private string _title = "title";
        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }
        
        private string _value = "value";
        public string value
        {
            get { return _value; }
            set { SetProperty(ref _value, value, () => value); }
        }

        private string _icon = "icon";
        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }

        public AttrEntryVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                var parameters = parameterBundle.Read<Parameters>();
                UpdateContent(parameters);
            }
        }

        /// <summary>
        /// Builds a bundle holding default Parameters, so the new row starts from the default
        /// VarType and an amount of 0.
        /// </summary>
        public static AttrEntryVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new Parameters();
            bundle.Write(parameters);

            return CreateViewModel<AttrEntryVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            varType = parameters.varType;
            val = parameters.val;

            this.icon = FarmService.GetAttributeIcon(varType);
            this.title = FarmService.GetAttributeName(varType);
            // Only the value text uses the amount; the icon and name are chosen by the type alone.
            this.value = FarmService.FormatAttributeColored(varType, val);
        }

        public class Parameters
        {
            public VarType varType;
            public double val;
        }
    }
}
