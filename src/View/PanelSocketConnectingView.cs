/*
 * Shows the socket-connecting panel prefab named in the View attribute. It has no bound widgets,
 * and its only behaviour is a fade-in that Start adds after the base setup.
 */
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Global/panel socket connecting")]
    public class PanelSocketConnectingView : UIView
    {
        public new ViewModel.PanelSocketConnectingVM viewModel
        {
            get { return base.viewModel as ViewModel.PanelSocketConnectingVM; }
            set { base.viewModel = value; }
        }

        #region UI

        #endregion

        protected override void Start()
        {
            base.Start();

            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }
    }
}
