using View;

namespace ViewModel
{
    /// <summary>
    /// View model for the analytics view. Its Parameters carry no fields and UpdateContent does
    /// nothing, so Create and the constructor pass nothing beyond an empty bundle.
    /// </summary>
    [ViewModelAttribute(typeof(GoogleAnalyticsView))]
    public class GoogleAnalyticsVM : BaseVM
    {
        /// <summary>
        /// the page parameters
        /// </summary>
        public class Parameters
        {
        }

        /// <summary>
        /// Creates the view model for the view.
        /// </summary>
        public static GoogleAnalyticsVM Create()
        {
            var parameterBundle = new VMBundle();
            var parameters = new GoogleAnalyticsVM.Parameters();
            parameterBundle.Write(parameters);

            return CreateViewModel<GoogleAnalyticsVM>(parameterBundle);
        }

        public GoogleAnalyticsVM(VMBundle parameterBundle = null) : base()
        {
            if(parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());
        }

        /// <summary>
        /// changes page content
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
        }



    }
}
