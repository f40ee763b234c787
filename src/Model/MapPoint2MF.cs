/*
 * Integer 2D grid point saved with ZeroFormatter and convertible from GridPoint2. It provides
 * value-based equality, addition, truncating scaling, a string key and Euclidean distance.
 * Coordinates are stored through SetDelayedProperty like other documents, and (-1, -1) marks an
 * invalid point.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ZeroFormatter;

namespace Model
{
    [ZeroFormattable]
    public class MapPoint2MF : Document
    {
        public MapPoint2MF() { }
        public MapPoint2MF(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public MapPoint2MF(Gamelogic.Grids2.GridPoint2 vector)
        {
            this.x = vector.X;
            this.y = vector.Y;
        }

        private int _x;
        [Index(0)] public virtual int x
        {
            get { return _x; }
            set { this.SetDelayedProperty(ref _x, value, "x"); }
        }

        private int _y;
        [Index(1)] public virtual int y
        {
            get { return _y; }
            set { this.SetDelayedProperty(ref _y, value, "y");}
        }

        [IgnoreFormat] public virtual MapPoint2MF v
        {
            // Returns a new point with the same coordinates, so a caller can change the copy
            // without affecting this point.
            get { return new MapPoint2MF(x, y); }
        }

        public static MapPoint2MF operator +(MapPoint2MF vector, MapPoint2MF vector2)
        {
            return new MapPoint2MF(vector.x + vector2.x, vector.y + vector2.y);
        }

        public static MapPoint2MF operator *(MapPoint2MF vector, float m)
        {
            // The int casts truncate toward zero: (3, -3) * 0.5 gives (1, -1).
            return new MapPoint2MF(new Gamelogic.Grids2.GridPoint2((int)(vector.x * m), (int)(vector.y * m)));
        }

        /// <summary>
        /// Compares the coordinates, not the references. A null operand equals only null.
        /// </summary>
        public static bool operator ==(MapPoint2MF vector1, MapPoint2MF vector2)
        {
            if (ReferenceEquals(vector1, null) || ReferenceEquals(vector2, null))
            {
                return ReferenceEquals(vector1, vector2);
            }
            return (vector1.x == vector2.x && vector1.y == vector2.y);
        }

        public static bool operator !=(MapPoint2MF vector1, MapPoint2MF vector2)
        {
            return !(vector1 == vector2);
        }

        public bool IsValid()
        {
            // Only (-1, -1) is invalid. Any other negative point, such as (-1, 0), counts as
            // valid.
            return !(x == -1 && y == -1);
        }

        public override string ToString()
        {
            return string.Format("({0}, {1})", x, y);
        }

        public string ToKey()
        {
            // (3, -2) gives "3.-2". The dot separator keeps distinct points on distinct keys.
            return string.Format("{0}.{1}", x, y);
        }

        public float Distance(MapPoint2MF point)
        {
            // The distance from (0, 0) to (3, 4) is sqrt(9 + 16) = 5.
            return Mathf.Sqrt(Mathf.Pow(x - point.x, 2f) + Mathf.Pow(y - point.y, 2f));
        }

        #region Conversion
        /// <summary>
        /// Gives the same coordinates as the GridPoint2 constructor, but assigns them through the
        /// property setters.
        /// </summary>
        public static MapPoint2MF FromGridPoint(Gamelogic.Grids2.GridPoint2 g)
        {
            var v = new MapPoint2MF();
            v.x = g.X;
            v.y = g.Y;
            return v;
        }
        #endregion

        private void _unusedMethod()
        {
            Dictionary<string, MapPoint2MF> _1 = new Dictionary<string, MapPoint2MF>();
        }
    }
}
