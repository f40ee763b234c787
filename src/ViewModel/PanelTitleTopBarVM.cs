using System;

namespace ViewModel
{
    /// <summary>
    /// Title bar of the equipment and friend screens: the title sprite and a back button whose
    /// press is passed to the owner as onGoBack.
    /// </summary>
    [ViewModel(typeof(View.PanelTitleTopBarView))]
    public class PanelTitleTopBarVM : BaseVM
    {
        public class Parameters
        {
            public string title;
        }

        public PanelTitleTopBarVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                ChangeTitle(parameterBundle.Read<Parameters>().title);
            }
        }

        public event Action onGoBack;

        private string _title = string.Empty;
        /// <summary>
        /// Sprite name of the title.
        /// </summary>
        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        public void ChangeTitle(string kTitle)
        {
            title = kTitle ?? string.Empty;
        }

        public void Back()
        {
            if (onGoBack != null)
            {
                onGoBack();
            }
        }
    }
}
