using View;
using System;

namespace ViewModel
{
    /// <summary>
    /// Hair picker of the hero creation page. It is the face picker (rows of five icons, each
    /// icon's itemId its zero-based index) shown in its own panel; a click is reported as
    /// onHairChanged.
    /// </summary>
    [ViewModelAttribute(typeof(PanelHairSelectView))]
    public class PanelHairSelectVM : PanelFaceSelectVM
    {
        public new class Parameters : PanelFaceSelectVM.Parameters
        {
        }

        public PanelHairSelectVM(VMBundle parameterBundle = null) : base(parameterBundle)
        {
            onFaceChanged += (string _itemId) => { if (onHairChanged != null) onHairChanged(_itemId); };
        }

        public event Action<string> onHairChanged;
    }
}
