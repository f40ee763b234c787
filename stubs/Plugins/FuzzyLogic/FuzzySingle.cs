// Stands in for the FuzzyLogic library's FuzzySingle: a number that equals another when they differ by no more than a tolerance.
using System;

namespace FuzzyLogic
{
    /// <summary>
    /// A value with a tolerance. Two fuzzy values are equal when they differ by no more than the
    /// larger of their tolerances.
    /// </summary>
    public struct FuzzySingle : IEquatable<FuzzySingle>
    {
        public readonly double Value;
        public readonly double Tolerance;

        public FuzzySingle(double value, double tolerance)
        {
            Value = value;
            Tolerance = Math.Abs(tolerance);
        }

        public static FuzzySingle MakeFuzzy(double value, double tolerance)
        {
            return new FuzzySingle(value, tolerance);
        }

        public static bool operator ==(FuzzySingle a, FuzzySingle b)
        {
            return Math.Abs(a.Value - b.Value) <= Math.Max(a.Tolerance, b.Tolerance);
        }

        public static bool operator !=(FuzzySingle a, FuzzySingle b)
        {
            return !(a == b);
        }

        public bool Equals(FuzzySingle other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is FuzzySingle && this == (FuzzySingle)obj;
        }

        /// <summary>All fuzzy values hash alike, since equal ones may differ.</summary>
        public override int GetHashCode()
        {
            return 0;
        }

        public override string ToString()
        {
            return Value + "±" + Tolerance;
        }
    }
}
