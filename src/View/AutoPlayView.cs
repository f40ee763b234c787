using UnityEngine;
using ViewModel;

namespace View
{
    /// <summary>
    /// Persistent holder of AutoPlayVM: it runs the view model's action queue every frame.
    /// </summary>
    [View("05_Prefabs/UI/Global/auto play")]
    public class AutoPlayView : BaseView
    {
        public new AutoPlayVM viewModel
        {
            get { return (AutoPlayVM)base.viewModel; }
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
