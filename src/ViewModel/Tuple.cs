using System.Collections.Generic;

namespace ViewModel
{
    /// <summary>
    /// A pair whose equality and hash depend only on its two items, so it can be used as a
    /// dictionary key (the same shape as View.NGUIExtensions.Tuplet).
    /// </summary>
    public class Tuple<T1, T2>
    {
        public readonly T1 Item1;
        public readonly T2 Item2;

        public Tuple(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        public override bool Equals(object obj)
        {
            var other = obj as Tuple<T1, T2>;
            if ((object)other == null)
            {
                return false;
            }

            return EqualityComparer<T1>.Default.Equals(Item1, other.Item1)
                && EqualityComparer<T2>.Default.Equals(Item2, other.Item2);
        }

        public override int GetHashCode()
        {
            int h1 = Item1 == null ? 0 : EqualityComparer<T1>.Default.GetHashCode(Item1);
            int h2 = Item2 == null ? 0 : EqualityComparer<T2>.Default.GetHashCode(Item2);
            return h1 * 31 + h2;
        }
    }
}
