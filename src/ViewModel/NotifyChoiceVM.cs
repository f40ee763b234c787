/*
 * Shows one notification type as a toggle row. UpdateContent stores the label, the type and a
 * click callback, then reads the current on or off state from NotificationService. NotifyChoice
 * flips that state and passes the type with the new value to the callback; this class does not
 * write the change back anywhere itself.
 */
using System;

using Model;
using Model.Item;
using Model.Game;
using Model.Atlas;

using Service;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

namespace ViewModel
{
	[ViewModel(typeof(View.NotifyChoiceView))]
	public class NotifyChoiceVM : BaseVM
	{
        public class Parameters
        {
            public string name;
            public NotificationService.NotifyType choice;
            public Action<NotificationService.NotifyType, bool> onClick;
        }

        private string _name = "name";
        private NotificationService.NotifyType _choice;
        private bool _enabled;

        private Action<NotificationService.NotifyType, bool> onClick;

        public NotifyChoiceVM(VMBundle parameterBundle = null) : base()
        {
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());
        }

        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => name); }
        }

        public NotificationService.NotifyType choice
        {
            get { return _choice; }
            set { SetProperty(ref _choice, value, () => choice); }
        }

        public bool enabled
        {
            get { return _enabled; }
            set { SetProperty(ref _enabled, value, () => enabled); }
        }

        public void NotifyChoice()
        {
            // The value is flipped before the callback runs, so the callback gets the new state: a
            // row that was enabled calls onClick(choice, false).
            enabled = !enabled;

            if (onClick != null)
                onClick(choice, enabled);
        }

        /// <summary>
        /// The parameters are empty, so the name is null, the type is its default and there is no
        /// callback, but the enabled state is still read for that default type.
        /// </summary>
        public static NotifyChoiceVM Create()
        {
            VMBundle parameterBundle = new VMBundle();
            Parameters parameters = new Parameters();
            parameterBundle.Write(parameters);
            return CreateViewModel<NotifyChoiceVM>(parameterBundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            name = parameters.name;
            choice = parameters.choice;
            onClick = parameters.onClick;

            enabled = NotificationService.IsNotificationEnabled(choice);
        }
    }
}
