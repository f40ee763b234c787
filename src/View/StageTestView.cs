/*
 * Sets uiDontDestroyOnLoad before the base Start and each frame passes the frame's elapsed time to
 * StageTestVM.Update.
 */
using UnityEngine;

namespace View
{
    [View("05_Prefabs/Test/stage test")]
    public class StageTestView : UIView
    {
        public new ViewModel.StageTestVM viewModel
        {
            get{ return (ViewModel.StageTestVM)base.viewModel;}
            set{ base.viewModel = value;}
        }

        protected override void Start()
        {
            uiDontDestroyOnLoad = true;
            base.Start();
            
        }

        void Update()
        {
            viewModel.Update(Time.deltaTime);
        }
    }
}
