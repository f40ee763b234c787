using View;

namespace ViewModel
{
    /// <summary>
    /// The "about" page opened from the settings help button. It shows fixed prefab content and
    /// only closes, by its button or by the back key as any popup.
    /// </summary>
    [ViewModel(typeof(PanelAboutView))]
    public class PanelAboutVM : PopupVM
    {
        public PanelAboutVM(VMBundle parameterBundle = null) : base()
        {
        }
    }
}
