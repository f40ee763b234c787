using System;
using View;

namespace ViewModel
{
    /// <summary>
    /// A message box that asks for a line of text: a title, the input and Submit, which hands
    /// the text to the opener and closes the box. The close button follows the XConfig as in
    /// MessageView.
    /// </summary>
    [ViewModel(typeof(TextInputMessageView))]
    public class TextInputMessageVM : BaseVM
    {
        public class Parameters
        {
            public string title;
            public MessageView.XConfig xc;
            public Action<string> onSubmit;
        }

        /// <summary>
        /// Button settings of the box, as MessageView's.
        /// </summary>
        public class BtnConfig
        {
            public enum BtnColor
            {
                red,
                neutral,
                green
            }
        }

        public TextInputMessageVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                var parameters = parameterBundle.Read<Parameters>();
                title = parameters.title ?? string.Empty;
                if (parameters.xc != null) xc = parameters.xc;
                onSubmit = parameters.onSubmit;
            }
        }

        public MessageView.XConfig xc = new MessageView.XConfig();

        private Action<string> onSubmit;

        private string _title = string.Empty;
        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        private string _inputMessage = string.Empty;
        public string inputMessage
        {
            get { return _inputMessage; }
            set { SetProperty(ref _inputMessage, value, () => inputMessage); }
        }

        public static TextInputMessageVM Create(string kTitle, Action<string> kOnSubmit, MessageView.XConfig kXc = null)
        {
            var bundle = new VMBundle();
            bundle.Write(new Parameters { title = kTitle, onSubmit = kOnSubmit, xc = kXc });
            return CreateViewModel<TextInputMessageVM>(bundle);
        }

        public void SubmitCommand()
        {
            if (onSubmit != null)
            {
                onSubmit(inputMessage);
            }
            Close();
        }
    }
}
