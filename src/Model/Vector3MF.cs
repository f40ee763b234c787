/*
 * Stores a three-float vector as a ZeroFormatter-serializable Document, with x, y and z serialized
 * at indices 0, 1 and 2. Every setter passes the new value and its name to the inherited
 * SetDelayedProperty. This includes the setters the constructors call. The unserialized v property
 * converts to UnityEngine.Vector3 for scaling and Distance.
 */
using System;
using ZeroFormatter;
using UnityEngine;

namespace Model
{
    [ZeroFormattable]
    public class Vector3MF : Document
    {
        public Vector3MF()
        {
        }

        public Vector3MF(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3MF(UnityEngine.Vector3 vector)
        {
            x = vector.x;
            y = vector.y;
            z = vector.z;
        }

        float _x, _y, _z;
        [Index(0)]
        public virtual float x
        {
            get { return _x; }
            set
            {
                SetDelayedProperty(ref _x, value, "x");
            }
        }

        [Index(1)]
        public virtual float y
        {
            get { return _y; }
            set
            {
                SetDelayedProperty(ref _y, value, "y");
            }
        }

        [Index(2)]
        public virtual float z
        {
            get { return _z; }
            set
            {
                SetDelayedProperty(ref _z, value, "z");
            }
        }

        /// <summary>
        /// Not serialized, and rebuilt on every read, so changing the returned struct does not
        /// change this object.
        /// </summary>
        [IgnoreFormat]
        public virtual UnityEngine.Vector3 v { get { return new UnityEngine.Vector3(x, y, z); } }

        /// <summary>
        /// Returns a new instance and leaves the operand unchanged; for example, (1, 2, 3) * 2
        /// gives (2, 4, 6).
        /// </summary>
        public static Vector3MF operator *(Vector3MF vector, float m)
        {
            return new Vector3MF(new UnityEngine.Vector3(vector.x * m, vector.y * m, vector.z * m));
        }

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2})", x, y, z);
        }

        /// <summary>
        /// A null point throws NullReferenceException when its v is read.
        /// </summary>
        public float Distance(Vector3MF point)
        {
            return Vector3.Distance(v, point.v);
        }
    }
}
