namespace ViewModel
{
    /// <summary>
    /// The connection test panel as the home top bar opens it (PanelMainTopVM.PopUp): the same
    /// model as PopDataImportVM, shown in its view.
    /// </summary>
    [ViewModel(typeof(View.PopDataImportView))]
    public class LoginTestVM : PopDataImportVM
    {
        public LoginTestVM(VMBundle parameterBundle = null) : base(parameterBundle)
        {
        }
    }
}
