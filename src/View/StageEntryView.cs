/*
 * Displays one stage in the stage list: name, icon, a select button and locked and cleared
 * markers, all bound to StageEntryVM in Start. The stage panel reuses these views and pushes new
 * content into the same view model through UpdateContent, so the bindings made once here keep
 * serving each stage shown.
 */
using System.Linq.Expressions;
using ViewModel;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Battle/stage entry")]
    public class StageEntryView : UIView
    {
        [SerializeField] private UILabel lblName;
        [SerializeField] private UISprite sptIcon;
        [SerializeField] private UIButton btnSelect;
        [SerializeField] private GameObject objLocked;
        [SerializeField] private GameObject objCleared;

        public new StageEntryVM viewModel
        {
            get { return (StageEntryVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            // bindings
            Bind(lblName, viewModel, vm => vm.name);
            Bind(sptIcon, viewModel, vm => vm.icon);
            // bind button
            Bind(btnSelect, viewModel.Select, "07_sfx/sfx generic click");
            // The locked and cleared markers are shown or hidden through their bound values, and
            // each marker is independent of the other.
            Bind(objLocked, viewModel, vm => vm.locked);
            Bind(objCleared, viewModel, vm => vm.cleared);
        }
    }
}
