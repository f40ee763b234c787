/*
 * Keeps the connecting panel's single label in step with the text of its
 * PanelGameStartConnectingVM, set up once in Start.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute(@"05_Prefabs/UI/Login/Panel Game Start Connecting")]
    public class PanelGameStartConnectingView : UIView
    {
        [SerializeField]
        UILabel lblText;

        public new PanelGameStartConnectingVM viewModel
        {
            get { return (PanelGameStartConnectingVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind<PanelGameStartConnectingVM, string>(lblText, viewModel, vm => vm.text, true);
        }
    }

}
