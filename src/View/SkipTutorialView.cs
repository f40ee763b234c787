/*
 * Holds a SkipTutorialVM for the skip-tutorial prefab. It adds no bindings of its own, and Start
 * only runs the base setup.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Login/skip  tutorial")]
    public class SkipTutorialView : UIView
    {
        #region Properties

        public SkipTutorialVM viewModel
        {
            get { return (SkipTutorialVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion

        #region Unity Methods

        protected override void Start()
        {
            base.Start();
        }

        #endregion
    }
}
