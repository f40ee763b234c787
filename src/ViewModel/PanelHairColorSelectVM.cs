using View;
using System;

namespace ViewModel
{
    /// <summary>
    /// Hair colour picker of the hero creation page. It is the face picker (rows of five icons,
    /// each icon's itemId its zero-based index) shown in its own panel; a click is reported as
    /// onHairColorChanged.
    /// </summary>
    [ViewModelAttribute(typeof(PanelHairColorSelectView))]
    public class PanelHairColorSelectVM : PanelFaceSelectVM
    {
        public new class Parameters
        {
            public int itemCount;
        }

        public PanelHairColorSelectVM(VMBundle parameterBundle = null) : base(parameterBundle)
        {
            onFaceChanged += (string _itemId) => { if (onHairColorChanged != null) onHairColorChanged(_itemId); };
        }

        public event Action<string> onHairColorChanged;
    }
}
