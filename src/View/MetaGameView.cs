using UnityEngine;
using ViewModel;

namespace View
{
    /// <summary>
    /// Persistent holder of MetaGameVM, the background ticker: it runs the view model's periodic
    /// server checks every frame.
    /// </summary>
    [View("05_Prefabs/UI/Global/meta game")]
    public class MetaGameView : BaseView
    {
        public new MetaGameVM viewModel
        {
            get { return (MetaGameVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            uiDontDestroyOnLoad = true;
            base.Start();
        }

        private void Update()
        {
            if (viewModel != null)
            {
                viewModel.Update();
            }
        }
    }
}
