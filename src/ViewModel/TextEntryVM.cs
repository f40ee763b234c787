/*
 * Holds one labelled text entry, made up of a status name, status text, title and icon, and
 * formats the status name according to bg when content is applied. Create sends default Parameters
 * through CreateViewModel; otherwise the constructor fills the entry from a given bundle.
 */
using UnityEngine;
using ViewModel;

namespace ViewModel
{
    [ViewModel(typeof(View.TextEntryView))]
    public class TextEntryVM : BaseVM
    {
        public string statusName
        {
            get { return _statusName; }
            set
            {
                SetProperty(ref _statusName, value, () => statusName);
            }
        }
        public string status
        {
            get { return _status; }
            set
            {
                SetProperty(ref _status, value, () => status);
            }
        }
        public string title
        {
            get { return _title; }
            set
            {
                SetProperty(ref _title, value, () => title);
            }
        }

        public bool bg
        {
            get { return _bg; }
            set
            {
                SetProperty(ref _bg, value, () => bg);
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

        public TextEntryVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public static TextEntryVM Create()
        {
            VMBundle bundle = new VMBundle();
            Parameters parameters = new Parameters { };
            bundle.Write(parameters);
            return CreateViewModel<TextEntryVM>(bundle);
        }
                
        /// <summary>
        /// Strings default to empty, so default Parameters give empty texts instead of nulls.
        /// </summary>
        public class Parameters
        {
            public bool bg;
            public string statusName = string.Empty;
            public string status = string.Empty;
            public string title = string.Empty;
            public string icon = string.Empty;
        }

        /// <summary>
        /// bg is assigned before it is tested, so the test reads the new value, not the previous
        /// one.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            status = parameters.status;
            title = parameters.title;
            bg = parameters.bg;
            // Without bg the name gets a trailing colon, so "Speed" becomes "Speed:", and default
            // Parameters yield just ":". With bg the name is kept as given.
            if (!bg)
            {
                statusName = parameters.statusName + ":";
            }
            else
            {
                statusName = parameters.statusName;
            }
            icon = parameters.icon;
        }
        
        string _statusName = string.Empty;
        string _status = string.Empty;
        string _title = string.Empty;
        bool _bg = false;
        string _icon = string.Empty;
    }
}
