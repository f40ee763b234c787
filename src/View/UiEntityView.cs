/*
 * Shows a floating tag label that follows a scene object through UIFollowObject. SetTarget may run
 * before Start, when the view model can still be missing. For that case the tag is also cached in
 * tagToAssign, and Start applies it once the view model exists.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/SubMap/ui entity")]
    public class UiEntityView : UIView
    {
        #region Widget

        #region Properties
        [SerializeField] private string uiCameraTag;
        [SerializeField] private UILabel lblTag;
        [SerializeField] private UIFollowObject uiFollowObject;
        #endregion

        #endregion

        #region View

        public new UiEntityVM viewModel
        {
            get { return (UiEntityVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            // Finds the camera object by the tag set in the inspector. FindWithTag gives null when
            // no active object has that tag.
            this.uiCamera = GameObject.FindWithTag(uiCameraTag);
            this.Bind(lblTag, viewModel, vm => vm.tag);

            // Applies a tag cached by an earlier SetTarget, then clears it so it is applied only
            // once. Because an empty string means nothing is pending, an empty tag passed to
            // SetTarget is never applied here.
            if (this.tagToAssign != string.Empty)
            {
                viewModel.tag = this.tagToAssign;
                this.tagToAssign = string.Empty;
            }
        }

        #endregion

        #region Methods

        public void SetTarget(Transform target, string tag)
        {
            // The tag is always cached, even when it is also written directly below. Start
            // therefore writes the same value again, which leaves the result unchanged.
            this.tagToAssign = tag;
            if (viewModel != null)
            {
                viewModel.tag = tag;
            }
            uiFollowObject.target = target;
        }

        #endregion

        #region Properties

        private GameObject pool;
        private GameObject uiCamera;

        private string tagToAssign = string.Empty;
        #endregion

    }

}
