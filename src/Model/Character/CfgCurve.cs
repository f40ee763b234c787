/*
 * Configuration record holding three double coefficients, a, b and c, together with a CurveType.
 * They occupy slots 6 to 9, after CfgDoc's 4 and 5, and the record's repoId is the dataId it
 * inherits.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Character
{
    /// <summary>
    /// Configuration of Curve
    /// </summary>
    [ZeroFormattable]
    public class CfgCurve : CfgDoc
    {
        #region a, _a

        /// <summary>
        /// Coefficients that are never assigned stay at 0, as does b and c below.
        /// </summary>
        private double _a;

        [Index(0 + 6)]
        public virtual double a { get { return _a; } set { this.SetDelayedProperty(ref _a, value); } }

        #endregion

        #region b, _b

        private double _b;

        [Index(0 + 7)]
        public virtual double b { get { return _b; } set { this.SetDelayedProperty(ref _b, value); } }

        #endregion

        #region c, _c

        private double _c;

        [Index(0 + 8)]
        public virtual double c { get { return _c; } set { this.SetDelayedProperty(ref _c, value); } }

        #endregion

        #region curveType, _curveType

        private CurveType _curveType;

        /// <summary>
        /// A new stored property in this class would take slot 10, since 6 through 9 are in use.
        /// </summary>
        [Index(0 + 9)]
        public virtual CurveType curveType { get { return _curveType; } set { this.SetDelayedProperty(ref _curveType, value); } }

        #endregion

        public CfgCurve() { }

        /// <summary>
        /// Passes itself to AddIfNotExist on the CfgCurve-typed RepositoryDao.
        /// </summary>
        public override void UpdateRepository() { RepositoryDao<CfgCurve>.AddIfNotExist(this); }

        void _unusedMethod()
        {
            var unused = new Dictionary<string, CfgCurve>();
        }
    }
}
