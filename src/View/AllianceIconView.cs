/*
 * Shows an alliance icon by binding its base and crest sprites to the logoBase and logoCrest
 * properties of an AllianceIconVM when the view starts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace View
{
    [View("05_Prefabs/UI/Alliance/alliance icon")]
    public class AllianceIconView : UIView
    {
        [SerializeField]
        UISprite sptBase;
        [SerializeField]
        UISprite sptCrest;

        public new ViewModel.AllianceIconVM viewModel
        {
            get { return (ViewModel.AllianceIconVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            this.Bind(sptBase, viewModel, vm => vm.logoBase);
            this.Bind(sptCrest, viewModel, vm => vm.logoCrest);
        }
    }
}
