/*
 * Fleet selection panel. It binds the close button, title, description and image to its view
 * model, then hands each fleet button view its matching entry from the view model's btnFleets by
 * position before fading in.
 */
using UnityEngine;
using Model;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Map/panel fleet")]
    public class PanelFleetView : UIView
    {
        [SerializeField] UILabel lblTitle;
        [SerializeField] UILabel lblDesc;
        [SerializeField] UIButton btnClose;
        [SerializeField] BtnFleetView[] btnFleetViews;
        [SerializeField] UISprite sptImage;

        public new PanelFleetVM viewModel { get { return (PanelFleetVM)base.viewModel; } set { base.viewModel = value; } }  

        protected override void Start()
        {
            base.Start();

            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
            Bind(lblTitle, viewModel, vm => vm.title, usekeyPopTextWhenChange: true);
            Bind(lblDesc, viewModel, vm => vm.desc, usekeyPopTextWhenChange: true);
            Bind(sptImage, viewModel, vm => vm.image);

            // Button view i is paired with btnFleets[i], so btnFleets must have at least as many
            // entries as btnFleetViews or the lookup throws.
            for (var i = 0; i < btnFleetViews.Length; i++) btnFleetViews[i].ChangeVM(viewModel.btnFleets[i]);

            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }

    }
}
