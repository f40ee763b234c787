/*
 * Acts as a name-keyed store that copies an object's public instance fields into a dictionary and
 * rebuilds a new object from those entries.
 */
using System.Collections.Generic;
using System.Reflection;

namespace ViewModel
{
    public class VMBundle
    {
        public VMBundle()
        {
            data = new Dictionary<string, object>();
        }

        public IDictionary<string, object> data { get; private set; }


        /// <summary>
        /// Stores each field under its name, replacing any earlier entry with that name. Fields
        /// whose read throws are skipped without any error.
        /// </summary>
        public void Write<T>(T t) where T : class, new()
        {
            var fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance |
                                             BindingFlags.FlattenHierarchy);
            foreach (var field in fields)
            {
                try
                {
                    data[field.Name] = field.GetValue(t);
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Builds a fresh T and sets only the fields whose key holds a non-null value, so the rest
        /// keep their constructor defaults. For example, data["hp"]=5 makes the returned object's
        /// hp equal 5.
        /// </summary>
        public T Read<T>() where T : class, new()
        {
            var t = new T();
            var fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance |
                                             BindingFlags.FlattenHierarchy);
            foreach (var field in fields)
            {
                object v = null;
                data.TryGetValue(field.Name, out v);
                if (v != null)
                {
                    field.SetValue(t, v);
                }
            }

            return t;
        }
    }
}
