/*
 * Holds the display strings for one in-app purchase entry and fills them from a Parameters object
 * read out of a VMBundle. Create sends an empty Parameters through CreateViewModel, while New
 * wraps caller-supplied Parameters in a bundle and calls the constructor directly.
 */
using UnityEngine;
using ViewModel;
using View;
using Service;
using Model.Item;

namespace ViewModel
{
    [ViewModel(typeof(View.IapItemEntryView))]
    public class IapItemEntryVM : BaseVM
    {
        /// <summary>
        /// This is the bundle payload for the constructor. Its string fields start null, so an
        /// empty instance turns all three properties to null when applied.
        /// </summary>
        public class Parameters
        {
            public string name;
            public string amount;
            public string icon;
            public int iAmount;
        }

        public string name
        {
            get { return _name; }
            set
            {
                SetProperty(ref _name, value, () => name);
            }
        }

        public string amount
        {
            get { return _amount; }
            set
            {
                SetProperty(ref _amount, value, () => amount);
            }
        }

        public string icon
        {
            get { return _icon; }
            set
            {
                SetProperty(ref _icon, value, () => icon);
            }
        }

        public IapItemEntryVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public static IapItemEntryVM Create()
        {
            VMBundle bundle = new VMBundle();
            // An empty Parameters leaves name, amount and icon null, so if this bundle reaches
            // UpdateContent the placeholder texts are replaced with null.
            Parameters parameters = new Parameters { };
            bundle.Write(parameters);
            return CreateViewModel<IapItemEntryVM>(bundle);
        }

        public static IapItemEntryVM New(Parameters parameters)
        {
            VMBundle bundle = new VMBundle();
            bundle.Write(parameters);
            return new IapItemEntryVM(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            name = parameters.name;
            amount = parameters.amount;
            icon = parameters.icon;
        }

        /// <summary>
        /// These are placeholder texts, shown until UpdateContent assigns real values.
        /// </summary>
        string _name = "name";
        string _amount = "amount";
        string _icon = "icon";
    }
}
