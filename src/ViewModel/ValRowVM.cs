/*
 * Holds the title, value and icon text for a row shown by ValRowView, with placeholder strings
 * until content arrives. Create packs a Parameters object into a VMBundle for CreateViewModel, and
 * the constructor reads Parameters back from any bundle it gets and applies them through
 * UpdateContent.
 */
using UnityEngine;
using View;

#pragma warning disable
namespace ViewModel
{
    [ViewModel(typeof(ValRowView))]
    public class ValRowVM : BaseVM
    {

        private string _title = "title";
        private string _val = "val";
        private string _icon = "icon";
        #region created_from_screen ValRow
        public ValRowVM(VMBundle parameterBundle = null) : base(null)
        {
            // Without a bundle, the three placeholder strings stay in place.
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());
        }
        #region public_fields

        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); } // generated_from_screen
        }
        public string val
        {
            get { return _val; }
            set { SetProperty(ref _val, value, () => val); } // generated_from_screen
        }
        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); } // generated_from_screen
        }
        #endregion

        public static ValRowVM Create()
        {
            var bundle = new VMBundle();
            // No fields are set here, so each is null; if this bundle reaches UpdateContent, all
            // three properties become null and replace the placeholders.
            var parameters = new Parameters
            {
            };
            bundle.Write(parameters);
            return CreateViewModel<ValRowVM>(bundle);
        }

        /// <summary>
        /// Assigns through the property setters rather than the backing fields, so each change
        /// passes through SetProperty.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            title = parameters.title; // generated_from_screen
            val = parameters.val; // generated_from_screen
            icon = parameters.icon; // generated_from_screen
        }

        public class Parameters
        {
            public string title;
            public string val;
            public string icon;
        }

        #endregion
    }
}
#pragma warning restore
