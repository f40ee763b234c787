/*
 * One member row for leader selection: rank, name, might, grade icon and tick are bound to the
 * SelectMemberRowVM, and the choose button calls Choose with a click sound. The player icon is
 * filled through its own view model, both through the binding on iconParam and once after a
 * fixed-update wait that follows Start.
 */
using System.Collections;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Alliance/select member row")]
    public class SelectMemberRowView : UIView
    {
        #region Private Serialize Fields

        [SerializeField]
        private UILabel lblRank;

        [SerializeField]
        private UILabel lblName;

        [SerializeField]
        private UILabel lblMight;

        [SerializeField]
        private PlayerIconView playerIcon;

        [SerializeField]
        private UIButton btnChoose;

        [SerializeField]
        private UISprite sptGradeIcon;

        [SerializeField]
        private UISprite sptTick;

        #endregion Private Serialize Fields

        #region Public Properties

        public new ViewModel.SelectMemberRowVM viewModel
        {
            get { return (ViewModel.SelectMemberRowVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion Public Properties

        #region Start / Update

        protected override void Start()
        {
            base.Start();

            Bind(lblRank, viewModel, vm => vm.rank);
            Bind(lblName, viewModel, vm => vm.name);
            Bind(lblMight, viewModel, vm => vm.might);
            Bind(sptGradeIcon, viewModel, vm => vm.gradeIcon);
            Bind(sptTick.gameObject, viewModel, vm => vm.tick);
            // UpdateIcon serves both this binding and the delayed first fill.
            Bind(viewModel, vm => vm.iconParam, UpdateIcon);
            Bind(btnChoose, viewModel.Choose, "07_sfx/sfx generic click");

            StartCoroutine(UpdateIconDelayed());
        }

        #endregion Start / Update

        #region Update UI

        private IEnumerator UpdateIconDelayed()
        {
            // Defers the first fill by one fixed-update step instead of running it inside Start.
            yield return new WaitForFixedUpdate();
            UpdateIcon();
        }

        private void UpdateIcon()
        {
            // Passes iconParam as it is to the nested icon view model.
            playerIcon.viewModel.UpdateContent(viewModel.iconParam);
        }

        #endregion Update UI
    }
}
