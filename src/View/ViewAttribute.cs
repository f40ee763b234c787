using System;

namespace View
{
    /// <summary>
    /// Applied to a view class to name the prefab (a Resources path) that holds it.
    /// BaseVM.CreateViewModel loads that prefab for the view model that names this view.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ViewAttribute : Attribute
    {
        private string _prefabURL;

        public ViewAttribute(string prefabURL)
        {
            _prefabURL = prefabURL;
        }

        public string PrefabURL
        {
            get { return _prefabURL; }
        }
    }
}
