/*
 * A home screen view that adds only typed access to its HomeVM over the base view.
 */
using ViewModel;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Farm/home")]
    public class HomeView : BaseView
    {
        public HomeVM viewModel { get { return (HomeVM)base.viewModel; } set { base.viewModel = value; } }

        protected override void Start()
        {
            base.Start();
        }
    }
}
