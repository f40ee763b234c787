using System;
using System.Collections.Generic;

namespace ViewModel
{
    /// <summary>
    /// Registry of the live view models. BaseVM registers itself in its constructor and
    /// deregisters in its first Dispose. A query for a type also finds the registered instances
    /// of its subclasses, in the order they were registered.
    /// </summary>
    public static class VMManager
    {
        private static readonly List<BaseVM> registered = new List<BaseVM>();

        public static void RegisterType(BaseVM vm, Type type)
        {
            if (vm != null && !registered.Contains(vm))
            {
                registered.Add(vm);
            }
        }

        public static void DeregisterType(BaseVM vm, Type type)
        {
            registered.Remove(vm);
        }

        /// <summary>
        /// The first registered view model of type T (or a subclass) that matches the predicate;
        /// null when none does. A null predicate matches every instance.
        /// </summary>
        public static T ResolveSingle<T>(Func<T, bool> predicate = null) where T : BaseVM
        {
            // A copy is walked, so a predicate may create or close view models.
            foreach (var vm in registered.ToArray())
            {
                T typed = vm as T;
                if (typed != null && (predicate == null || predicate(typed)))
                {
                    return typed;
                }
            }

            return null;
        }

        /// <summary>
        /// Every registered view model of type T (or a subclass) that matches the predicate, as a
        /// snapshot: callers may close the results while walking them.
        /// </summary>
        public static IEnumerable<T> ResolveMult<T>(Func<T, bool> predicate = null) where T : BaseVM
        {
            var result = new List<T>();
            foreach (var vm in registered.ToArray())
            {
                T typed = vm as T;
                if (typed != null && (predicate == null || predicate(typed)))
                {
                    result.Add(typed);
                }
            }

            return result;
        }
    }
}
