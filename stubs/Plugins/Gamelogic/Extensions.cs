// Stands in for Gamelogic Extensions (VersionAttribute, InspectorButtonAttribute, the component helpers GetRequiredComponent and FindChild).
using System;
using UnityEngine;

namespace Gamelogic.Extensions.Internal
{
    /// <summary>Marks the library version in which a type or member appeared.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class VersionAttribute : Attribute
    {
        public readonly int[] version;

        public VersionAttribute(params int[] version)
        {
            this.version = version;
        }
    }
}

namespace Gamelogic.Extensions
{
    /// <summary>Shows a method as a button in the editor's inspector; nothing at run time.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class InspectorButtonAttribute : Attribute
    {
    }

    public static class ComponentExtensions
    {
        /// <summary>The component of type T on the same object; logs an error when there is none.</summary>
        public static T GetRequiredComponent<T>(this Component component) where T : Component
        {
            var found = component.GetComponent<T>();
            if (found == null)
            {
                Debug.LogError(string.Format("{0} requires a {1} on {2}.", component.GetType().Name, typeof(T).Name, component.gameObject.name));
            }
            return found;
        }

        /// <summary>The first object named childName below the component's object, searched depth first; null when none.</summary>
        public static GameObject FindChild(this Component component, string childName)
        {
            var found = FindIn(component.transform, childName);
            return found != null ? found.gameObject : null;
        }

        static Transform FindIn(Transform parent, string childName)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                var child = parent.GetChild(i);
                if (child.name == childName)
                {
                    return child;
                }
                var below = FindIn(child, childName);
                if (below != null)
                {
                    return below;
                }
            }
            return null;
        }
    }
}
