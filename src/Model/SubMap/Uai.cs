/*
 * A ZeroFormatter document with one int property a and four string properties t, u, i and c at
 * indexes 0 to 4, each written through SetDelayedProperty. Like CfgCell, it does not override
 * UpdateRepository.
 */
using System.Collections.Generic;
using Gamelogic.Grids2;
using ZeroFormatter;

namespace Model.SubMap
{
    [ZeroFormattable]
    public class Uai : Document
    {
        private int _a;
        private string _t;
        private string _u;
        private string _i;
        private string _c;

        /// <summary>
        /// Indexes start at 0 here, whereas CfgCell, also derived from Document, starts at 1.
        /// </summary>
        [Index(0)]
        public virtual int a
        {
            get { return _a; }
            set { SetDelayedProperty(ref _a, value, "a"); }
        }
        [Index(1)]
        public virtual string t
        {
            get { return _t; }
            set { SetDelayedProperty(ref _t, value, "t"); }
        }
        [Index(2)]
        public virtual string u
        {
            get { return _u; }
            set { SetDelayedProperty(ref _u, value, "u"); }
        }
        [Index(3)]
        public virtual string i
        {
            get { return _i; }
            set { SetDelayedProperty(ref _i, value, "i"); }
        }
        [Index(4)]
        public virtual string c
        {
            get { return _c; }
            set { SetDelayedProperty(ref _c, value, "c"); }
        }

        /// <summary>
        /// Creates a string-keyed dictionary of Uai; it takes no part in the properties.
        /// </summary>
        private void _unusedMethod()
        {
            // NEEDED for deserialize
            var dict1 = new Dictionary<string, Uai>();
        }
    }
}
