/*
 * The three public commands hold no state and only pick a CurveType for the shared LogCurve, which
 * looks up a matching CfgCurve and writes one log line per level, so each press prints 100 lines
 * or a single not-found line.
 */
using System.Linq;
using Model;
using Model.Character;
using Service;
using UnityEngine;
using View;

namespace ViewModel
{
    /// <summary>
    /// Test screen: each button logs the values of the first configured curve of its type for
    /// levels 1 to 100, as CurveService computes them.
    /// </summary>
    [ViewModel(typeof(CfgCurveTestView))]
    public class CfgCurveTestVM : BaseVM
    {
        public CfgCurveTestVM(VMBundle parameterBundle = null) : base(null)
        {
        }

        public void Linear()
        {
            LogCurve(CurveType.Linear);
        }

        public void Exponential()
        {
            LogCurve(CurveType.Exponential);
        }

        public void ArcTagent()
        {
            LogCurve(CurveType.ArcTangent);
        }

        private void LogCurve(CurveType curveType)
        {
            // The chosen curve is the first match in the order GetAll's Values enumerate, when
            // several curves share a type.
            var curve = RepositoryDao<CfgCurve>.GetAll().Values.FirstOrDefault(e => e.curveType == curveType);
            // With no curve of that type, it logs once and returns rather than failing.
            if (curve == null)
            {
                Debug.Log(string.Format("No CfgCurve of type {0}", curveType));
                return;
            }

            for (int level = 1; level <= 100; level++)
            {
                // Each level is passed with a fixed 1.0 as the second argument.
                Debug.Log(string.Format("{0} {1} level {2}: {3}", curveType, curve.repoId, level, CurveService.Get(curve.repoId, 1.0, level)));
            }
        }
    }
}
