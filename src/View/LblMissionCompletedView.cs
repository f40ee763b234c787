/*
 * Shows the mission-completed text from LblMissionCompletedVM. The label is bound once in Start
 * with no null check, so the view model must be assigned before Start runs.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Map/panel reward")]
    public class LblMissionCompletedView : UIView
    {
        #region SerializedFields

        [SerializeField] private UILabel lblMissionCompleted;

        #endregion

        #region Properties

        public LblMissionCompletedVM viewModel
        {
            get { return (LblMissionCompletedVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion

        #region Unity Methods

        protected override void Start()
        {
            base.Start();

            Bind (lblMissionCompleted, viewModel, x => x.missionCompleted, true);
        }

        private void Update()
        {
        }

        #endregion
    }
}
