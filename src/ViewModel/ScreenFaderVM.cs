/*
 * Mirrors three strings into bindable properties for the loading screen's view. They are set at
 * construction through the bundle or later with UpdateContent, which always overwrites all three
 * together.
 */
using View;

namespace ViewModel
{
    /// <summary>
    /// The persistent loading screen: a title, a text and a loading line.
    /// </summary>
    [ViewModel(typeof(ScreenFaderView))]
    public class ScreenFaderVM : BaseVM
    {
        /// <summary>
        /// Every field defaults to an empty string, so a partly filled Parameters clears the texts
        /// it leaves out.
        /// </summary>
        public class Parameters
        {
            public string title = string.Empty;
            public string text = string.Empty;
            public string loading = string.Empty;
        }

        private string _title = string.Empty;
        private string _text = string.Empty;
        private string _loading = string.Empty;

        public ScreenFaderVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        public string text
        {
            get { return _text; }
            set { SetProperty(ref _text, value, () => text); }
        }

        public string loading
        {
            get { return _loading; }
            set { SetProperty(ref _loading, value, () => loading); }
        }

        public void UpdateContent(Parameters parameters)
        {
            // A null placed in Parameters is passed through unchanged; only the field defaults
            // guard against missing text.
            title = parameters.title;
            text = parameters.text;
            loading = parameters.loading;
        }
    }
}
