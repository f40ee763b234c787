using View;

namespace ViewModel
{
    /// <summary>
    /// One effect entry of the effect editor: the effect prefab (a path under
    /// 05_Prefabs/Effects) and the marker it is attached to. Both are edited through the view's
    /// inputs.
    /// </summary>
    [ViewModel(typeof(EffectContentView))]
    public class EffectContentVM : BaseVM
    {
        public class Parameters
        {
            public string prefabName;
            public string markerName;
        }

        private string _prefabName = string.Empty;
        private string _markerName = string.Empty;

        public EffectContentVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string prefabName
        {
            get { return _prefabName; }
            set { SetProperty(ref _prefabName, value, () => prefabName); }
        }

        public string markerName
        {
            get { return _markerName; }
            set { SetProperty(ref _markerName, value, () => markerName); }
        }

        /// <summary>
        /// Called with the popup list's selection; the empty first entry clears the prefab.
        /// </summary>
        public void ChangePrefabName(string name)
        {
            prefabName = name ?? string.Empty;
        }

        public void UpdateContent(Parameters parameters)
        {
            prefabName = parameters.prefabName ?? string.Empty;
            markerName = parameters.markerName ?? string.Empty;
        }
    }
}
