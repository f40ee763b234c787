/*
 * View-model for a popup where the player picks an amount of an item. Create packs the message,
 * item, icon, max, step and callback into a VMBundle and hands it to CreateViewModel. The
 * constructor reads them back through UpdateContent and then sets the amount to 1. Each property
 * setter goes through the inherited SetProperty with an expression naming the property. Choose
 * passes the current amount to the callback and closes the popup.
 */
using UnityEngine;
using View;
using ViewModel;
using Service;
using Model;

namespace ViewModel
{
    /// <summary>
    /// The attribute binds this view-model to PanelSelectStackView.
    /// </summary>
    [ViewModel(typeof(PanelSelectStackView))]
    public class PanelSelectStackVM : PopupVM
    {
        /// <summary>
        /// The chosen amount, which Choose passes to the callback. Nothing in this class clamps it
        /// to max or rounds it to step.
        /// </summary>
        private int _val;
        private int _max;
        private int _step;
        /// <summary>
        /// These three defaults stay in place only when the view-model is built without a bundle,
        /// because UpdateContent overwrites them, null values included.
        /// </summary>
        private string _itemName="itemName";
        private string _message="Select amount to forge";
        private string _icon="icon";
        private SelectStackCallback _callback;

        public PanelSelectStackVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<PanelSelectStackVM.Parameters>());
            // Set after UpdateContent so the amount always starts at 1, matching the slider at 0
            // and the "X1" label the view shows on setup.
            val = 1;
        }

        public string itemName
        {
            get { return _itemName; }
            set
            {
                SetProperty(ref _itemName, value, () => itemName);
            }
        }

        public string message
        {
            get { return _message; }
            set
            {
                SetProperty(ref _message, value, () => message);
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
        public int val
        {
            get { return _val; }
            set
            {
                SetProperty(ref _val, value, () => val);
            }
        }
        public int max
        {
            get { return _max; }
            set
            {
                SetProperty(ref _max, value, () => max);
            }
        }
        public int step
        {
            get { return _step; }
            set
            {
                SetProperty(ref _step, value, () => step);
            }
        }
        public SelectStackCallback callback
        {
            get { return _callback; }
            set
            {
                SetProperty(ref _callback, value,()=>callback);
            }
        }
        /// <summary>
        /// The callback is optional; the popup closes whether or not one was supplied.
        /// </summary>
        public void Choose()
        {
            // For example, after Create(msg, "Sword", icon, 10, 1, cb) the amount starts at 1; if
            // the view moves it to 4, cb(4) runs here.
            if (callback != null) callback(val);
            // Close runs after the callback, whether or not a callback was set.
            Close();
        }
        /// <summary>
        /// Receives the amount the player chose, from 1 to max.
        /// </summary>
        public delegate void SelectStackCallback(int stack);
        public class Parameters
        {
            public string itemName;
            public string icon;
            public string message;
            public int max;
            public int step;
            public SelectStackCallback callback;
            public Parameters()
            {
            }
        }
        /// <summary>
        /// The arguments travel through a VMBundle, and the constructor reads them back through
        /// UpdateContent.
        /// </summary>
        public static PanelSelectStackVM Create(string kMessage, string kItemName, string kIcon, int kMax, int kStep, SelectStackCallback kCallback)
        {
            VMBundle parametersBundle = new VMBundle();
            Parameters parameters = new Parameters()
            {
                message=kMessage,
                itemName=kItemName,
                icon=kIcon,
                max = kMax,
                step = kStep,
                callback=kCallback
            };
            // The parameters must be written into the bundle before CreateViewModel runs, since
            // the constructor reads them from it.
            parametersBundle.Write(parameters);
            return CreateViewModel<PanelSelectStackVM>(parameterBundle: parametersBundle);
        }
        /// <summary>
        /// Copies every field, nulls included, but leaves val alone, so a later call keeps the
        /// amount the player has already picked.
        /// </summary>
        public void UpdateContent(PanelSelectStackVM.Parameters parameters)
        {
            message = parameters.message;
            itemName = parameters.itemName;
            icon = parameters.icon;
            max = parameters.max;
            step = parameters.step;
            callback = parameters.callback;
        }
    }
}
