/*
 * Shows one planet status value, a result label and an icon, bound to a PlanetValVM, with the
 * background acting as a close button. UiSubmapView keeps these views in its planetVals list and
 * fills them through their view models as its recycled status list scrolls.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/SubMap/planet val")]
    public class PlanetValView : UIView
    {
        #region Widget
        #region Widget

        #region Properties
        [SerializeField] private UILabel lblResult;
        [SerializeField] private UIButton bg;
        #endregion

        #endregion

        #endregion

        #region View

        public new PlanetValVM viewModel
        {
            get { return (PlanetValVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            this.Bind(lblResult, viewModel, vm => vm.result);

            this.Bind(sptIconResult, viewModel, vm => vm.iconResult);

            // The whole background is the button, so a click anywhere on the entry closes the
            // detail.
            Bind(bg, viewModel.CloseDetail);
        }

        #endregion

        #region Methods

        #endregion

        #region Properties
        [SerializeField] private UISprite sptIconResult;
        #endregion
    }

}
