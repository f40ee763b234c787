namespace ViewModel
{
    /// <summary>
    /// Page navigation strip under a scrolling panel. The view pages the panel itself; the model only pairs with it.
    /// </summary>
    [ViewModel(typeof(View.PanelNavigationView))]
    public class PanelNavigationVM : BaseVM
    {
        public PanelNavigationVM(VMBundle parameterBundle = null) : base(null)
        {
        }
    }
}
