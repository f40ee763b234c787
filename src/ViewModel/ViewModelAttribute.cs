/*
 * Class-level attribute that records a view type, passed to its constructor, for the class it
 * decorates, and exposes it read-only.
 */
using System;

namespace ViewModel
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ViewModelAttribute : Attribute
    {
        private Type _viewType;

        public ViewModelAttribute(Type viewType)
        {
            _viewType = viewType;
        }

        public Type viewType
        {
            get { return _viewType; }
        }
    }
}
