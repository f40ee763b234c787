// Stands in for the Boo / UnityScript runtime that compiled UnityScript code calls: Boo.Lang.Runtime.RuntimeServices, UnityScript.Lang.Array and UnityScript.Lang.UnityRuntimeServices.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
    /// <summary>The dynamic operations of UnityScript on untyped values.</summary>
    public static class RuntimeServices
    {
        /// <summary>Equality as UnityScript's ==: numbers by value, other values by Equals.</summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == rhs)
            {
                return true;
            }
            if (lhs == null || rhs == null)
            {
                return false;
            }
            if (IsNumber(lhs) && IsNumber(rhs))
            {
                return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            }
            return lhs.Equals(rhs);
        }

        public static string op_Addition(string lhs, string rhs)
        {
            return string.Concat(lhs, rhs);
        }

        /// <summary>An untyped value as an int: numbers are converted, strings parsed.</summary>
        public static int UnboxInt32(object value)
        {
            if (value is int)
            {
                return (int)value;
            }
            return Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        static bool IsNumber(object value)
        {
            return value is int || value is long || value is short || value is byte || value is sbyte
                || value is uint || value is ulong || value is ushort
                || value is float || value is double || value is decimal;
        }
    }
}

namespace UnityScript.Lang
{
    /// <summary>UnityScript's growable untyped array.</summary>
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();

        public Array()
        {
        }

        /// <summary>An array of length empty (null) entries.</summary>
        public Array(int length)
        {
            for (int i = 0; i < length; i++)
            {
                items.Add(null);
            }
        }

        public int length { get { return items.Count; } }

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        /// <summary>Adds value at the end and gives the new length.</summary>
        public int push(object value)
        {
            items.Add(value);
            return items.Count;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public static class UnityRuntimeServices
    {
        /// <summary>An enumerator over any enumerable value; an empty one for null.</summary>
        public static IEnumerator GetEnumerator(object value)
        {
            if (value == null)
            {
                return new object[0].GetEnumerator();
            }
            var enumerable = value as IEnumerable;
            if (enumerable != null)
            {
                return enumerable.GetEnumerator();
            }
            var enumerator = value as IEnumerator;
            if (enumerator != null)
            {
                return enumerator;
            }
            throw new ArgumentException("Not enumerable: " + value.GetType());
        }
    }
}
