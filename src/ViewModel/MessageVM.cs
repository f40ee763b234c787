using System.Collections.Generic;
using View;

namespace ViewModel
{
    /// <summary>
    /// The global message box: a title, a message and up to three buttons. A button runs its
    /// callback and closes the box; a button without one runs the close (X) callback instead.
    /// The X and the escape key run the confirm callback when defaultCallBack is set, else the
    /// cancel callback. isMainTop is taken from the callers; the box always opens on top.
    /// </summary>
    [ViewModel(typeof(MessageView))]
    public class MessageVM : PopupVM
    {
        public class Parameters
        {
            public string title = string.Empty;
            public string message = string.Empty;
            public MessageView.XConfig xc;
            public MessageView.MessageConfig mc;
            public List<MessageView.BtnConfig> bc;
            public bool mapConfirmToEscape;
            public bool mapCancelToEscape;
        }

        private string _title = string.Empty;
        private string _message = string.Empty;

        public MessageView.XConfig xc = new MessageView.XConfig();
        public MessageView.MessageConfig mc = new MessageView.MessageConfig();
        public List<MessageView.BtnConfig> bc = new List<MessageView.BtnConfig>();
        public bool mapConfirmToEscape;
        public bool mapCancelToEscape;

        public MessageVM(VMBundle parameterBundle = null) : base()
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            // Escape does what the X does; Close drops both entries of this box from the stack.
            PopupVM.Add(this, EscapeMessage);
        }

        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        public string message
        {
            get { return _message; }
            set { SetProperty(ref _message, value, () => message); }
        }

        public void UpdateContent(Parameters parameters)
        {
            title = parameters.title;
            message = parameters.message;
            if (parameters.xc != null) xc = parameters.xc;
            if (parameters.mc != null) mc = parameters.mc;
            if (parameters.bc != null) bc = parameters.bc;
            mapConfirmToEscape = parameters.mapConfirmToEscape;
            mapCancelToEscape = parameters.mapCancelToEscape;
        }

        private void EscapeMessage()
        {
            if (mapConfirmToEscape)
            {
                if (bc.Count > 0 && bc[0].Command != null)
                {
                    bc[0].Command();
                }
            }
            else if (mapCancelToEscape)
            {
                if (xc.Command != null)
                {
                    xc.Command();
                }
            }

            Close();
        }

        /// <summary>
        /// A box with a confirm button and, with hasCancelButton, a cancel button.
        /// </summary>
        public static MessageVM CreateMessage(string title, string message, string confirmText = "OK", EventDelegate.Callback confirm = null,
            bool hasCancelButton = false, string cancelText = "", EventDelegate.Callback cancel = null,
            bool defaultCallBack = false, bool isMainTop = true)
        {
            var buttons = new List<MessageView.BtnConfig>();
            buttons.Add(new MessageView.BtnConfig(confirmText, confirm, MessageView.BtnConfig.BtnColor.green));
            if (hasCancelButton)
            {
                buttons.Add(new MessageView.BtnConfig(cancelText, cancel, MessageView.BtnConfig.BtnColor.red));
            }

            return Create(title, message, buttons, cancel, defaultCallBack, isMainTop);
        }

        /// <summary>
        /// A box with two buttons of their own and, with hasCancelButton, a third (cancel) one.
        /// </summary>
        public static MessageVM CreateMessage(string title, string message, string button1Text, EventDelegate.Callback button1,
            string button2Text, EventDelegate.Callback button2,
            bool hasCancelButton = false, string cancelText = "", EventDelegate.Callback cancel = null,
            bool defaultCallBack = false, bool isMainTop = true)
        {
            var buttons = new List<MessageView.BtnConfig>();
            buttons.Add(new MessageView.BtnConfig(button1Text, button1, MessageView.BtnConfig.BtnColor.green));
            buttons.Add(new MessageView.BtnConfig(button2Text, button2, MessageView.BtnConfig.BtnColor.neutral));
            if (hasCancelButton)
            {
                buttons.Add(new MessageView.BtnConfig(cancelText, cancel, MessageView.BtnConfig.BtnColor.red));
            }

            return Create(title, message, buttons, cancel, defaultCallBack, isMainTop);
        }

        private static MessageVM Create(string title, string message, List<MessageView.BtnConfig> buttons,
            EventDelegate.Callback cancel, bool defaultCallBack, bool isMainTop)
        {
            var parameters = new Parameters
            {
                title = title ?? string.Empty,
                message = message ?? string.Empty,
                xc = new MessageView.XConfig(cancel, true),
                mc = new MessageView.MessageConfig(title ?? string.Empty, message ?? string.Empty),
                bc = buttons,
                mapConfirmToEscape = defaultCallBack,
                mapCancelToEscape = !defaultCallBack
            };
            var bundle = new VMBundle();
            bundle.Write(parameters);
            return CreateViewModel<MessageVM>(bundle);
        }
    }
}
