namespace ViewModel
{
    /// <summary>
    /// One row of player icons. The row is filled by its view from PlayerIconVMs; the model only pairs with it.
    /// </summary>
    [ViewModel(typeof(View.PlayerIconRowView))]
    public class PlayerIconRowVM : BaseVM
    {
        public PlayerIconRowVM(VMBundle parameterBundle = null) : base(null)
        {
        }
    }
}
