/*
 * Draws a fleet's count and type sprite on a UI marker and makes the marker follow the fleet
 * model's view. The follow target is taken once in Start from the fleet model view model.
 */
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Battle/ui fleet model")]
    public class UiFleetModelView : UIView
    {
        [SerializeField] private UILabel lblCount;
        [SerializeField] private UISprite sptType;
        [SerializeField] private UIFollowObject uiFollowObject;

        public new UiFleetModelVM viewModel
        {
            get { return (UiFleetModelVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            // bindings
            Bind(lblCount, viewModel, vm => vm.count);
            Bind(sptType, viewModel, vm => vm.type);

            // Set once, so the marker keeps following this transform even if fleetModelVm later
            // changes.
            uiFollowObject.target = viewModel.fleetModelVm.view.transform;
        }
    }
}
