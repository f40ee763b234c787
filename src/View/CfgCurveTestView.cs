/*
 * When the view starts, it wires three buttons to the Linear, Exponential and ArcTagent handlers
 * of a CfgCurveTestVM, each with the generic click sound; its per-frame Update does nothing.
 */
using UnityEngine;
using Service;

namespace View
{
    [View("05_Prefabs/DataImportPrefab")]
    public class CfgCurveTestView : UIView
    {
        [SerializeField]
        UIButton btnLinear;
        [SerializeField]
        UIButton btnExponential;
        [SerializeField]
        UIButton btnArcTagent;

        /// <summary>
        /// Casting accessor over the base view model; the getter throws if another view model type
        /// was assigned.
        /// </summary>
        public new ViewModel.CfgCurveTestVM viewModel
        {
            get{ return (ViewModel.CfgCurveTestVM)base.viewModel;}
            set{ base.viewModel = value;}
        }

        protected override void Start()
        {
            base.Start();
            Bind(btnLinear, viewModel.Linear, "07_sfx/sfx generic click");
            Bind(btnExponential, viewModel.Exponential, "07_sfx/sfx generic click");
            Bind(btnArcTagent, viewModel.ArcTagent, "07_sfx/sfx generic click");
           
        }

        void Update()
        {

        }
    }
}
