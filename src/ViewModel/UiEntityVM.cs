/*
 * Exposes a single bindable tag string, which starts empty. Parameters has no fields and
 * UpdateContent does nothing, so Create and the constructor go through the bundle pattern without
 * setting any state, and tag has to be assigned directly.
 */
using View;

namespace ViewModel
{
    [ViewModel(typeof(UiEntityView))]
    public class UiEntityVM : BaseVM
    {
        private string _tag = string.Empty;

        public class Parameters
        {
        }

        public string tag { get { return _tag; } set { SetProperty(ref _tag, value, () => this.tag); } }

        public UiEntityVM(VMBundle parameterBundle = null): base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public static UiEntityVM Create()
        {
            var bundle = new VMBundle();
            Parameters parameters = new Parameters();
            bundle.Write(parameters);
            return CreateViewModel<UiEntityVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
        }
    }
}
