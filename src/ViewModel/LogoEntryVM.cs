/*
 * One selectable option in a logo picker: key names a logo part, and valueId names one choice for
 * it. All live entries share the static onLogoChanged event. Each entry subscribes in its
 * constructor and unsubscribes in Dispose. Selected stores this entry's choice through
 * AllianceService and then raises the event, so every entry recomputes selected by comparing the
 * stored index for its key with its own valueId. NotifyLogoChange raises the same event from
 * outside.
 */
namespace ViewModel
{
    using System;
    using View;

    [ViewModel(typeof(LogoEntryView))]
    public class LogoEntryVM : BaseVM
    {
        /// <summary>
        /// Static, so it is shared by every instance; an entry stays subscribed until Dispose
        /// removes its handler.
        /// </summary>
        public static Action onLogoChanged;
        public class Parameters
        {
            public string valueId;
            public string key;
        }

        private bool _selected = false;
        private string _valueId = string.Empty;
        private string _key = string.Empty;
        private string _sptIcon = string.Empty;

        public LogoEntryVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                this.UpdateContent(parameterBundle.Read<LogoEntryVM.Parameters>());
            }
            // The subscription is made after UpdateContent; Dispose must run to remove it.
            onLogoChanged += LogoUpdated;
        }

        public bool selected
        {
            get
            {
                return this._selected;
            }
            set
            {
                base.SetProperty<bool>(ref this._selected, value, () => this.selected);
            }
        }

        public string valueId
        {
            get
            {
                return this._valueId;
            }
            set
            {
                base.SetProperty<string>(ref this._valueId, value, () => this.valueId);
            }
        }

        public string key
        {
            get
            {
                return this._key;
            }
            set
            {
                base.SetProperty<string>(ref this._key, value, () => this.key);
            }
        }

        public string sptIcon
        {
            get
            {
                return this._sptIcon;
            }
            set
            {
                base.SetProperty<string>(ref this._sptIcon, value, () => this.sptIcon);
            }
        }

        public override void Dispose()
        {
            onLogoChanged -= LogoUpdated;
            base.Dispose();
        }

        void LogoUpdated()
        {
            // Plain string equality; for example, a stored index "2" for this key and a valueId of
            // "2" mark this entry as selected.
            selected = Service.AllianceService.GetLogoIndex(key) == valueId;
        }

        public void Selected()
        {
            // The choice is stored before the event fires, so every handler reads the new value.
            Service.AllianceService.StoreLogo(key, valueId);
            if (onLogoChanged != null)
            {
                onLogoChanged();
            }
        }

        public static LogoEntryVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new LogoEntryVM.Parameters();
            bundle.Write<LogoEntryVM.Parameters>(parameters);
            return CreateViewModel<LogoEntryVM>(bundle);
        }

        public void UpdateContent(LogoEntryVM.Parameters parameters)
        {
            key = parameters.key;
            valueId = parameters.valueId;
            // Called directly because the event only reports later changes.
            LogoUpdated();
            // The sprite name is key and valueId joined; for example, key "k" and valueId "3" give
            // "k3".
            sptIcon = key + valueId;
        }

        public static void NotifyLogoChange()
        {
            if (onLogoChanged != null)
            {
                onLogoChanged();
            }
        }
    }
}
