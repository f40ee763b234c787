namespace ViewModel
{
    /// <summary>
    /// Base of the panels opened over the main top bar (PanelMainTopVM). As a popup it joins
    /// the escape stack and stops the maps from panning while it is open.
    /// </summary>
    public abstract class MainTopPopupVM : PopupVM
    {
        protected MainTopPopupVM(VMBundle parameterBundle = null) : base()
        {
        }
    }
}
