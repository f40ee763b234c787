/*
 * One leaderboard row showing level, name, score, rank, icon and an optional score name label.
 * ChangeVM can re-point the row at a different view model at any time: it drops the old bindings,
 * hides the row for null, and otherwise binds every field to the new model, including the row's
 * own active state through enable.
 */
using UnityEngine;
using Stores;

namespace View
{
    [View("05_Prefabs/UI/Map/player rank entry")]
    public class PlayerRankEntryView : UIView
    {
        public ViewModel.PlayerRankEntryVM viewModel
        {
            get { return (ViewModel.PlayerRankEntryVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField] UILabel lblLevel;
        [SerializeField] UILabel lblName;
        [SerializeField] UILabel lblScore;
        [SerializeField] UILabel lblRank;
        [SerializeField] UISprite sptIcon;
        [SerializeField] UILabel lblScoreName;

        protected override void Start()
        {
            base.Start();

            // A row with no view model at Start is hidden by ChangeVM's null branch.
            ChangeVM(viewModel);
        }

        public void ChangeVM(ViewModel.PlayerRankEntryVM myVm)
        {
            // Bindings to the previous model are cleared first so that old model changes can no
            // longer write into this row.
            ClearAllBindings();

            if (myVm == null)
            {
                gameObject.SetActive(false);
                return;
            }
            else
            {
                gameObject.SetActive(true);
            }

            // The new model is stored before binding, since each Bind call below reads viewModel.
            viewModel = myVm;

            Bind(lblLevel, viewModel, vm => vm.level, true);
            Bind(lblName, viewModel, vm => vm.name, true);
            Bind(lblScore, viewModel, vm => vm.score, true);
            Bind(lblRank, viewModel, vm => vm.rank, true);
            Bind(sptIcon, viewModel, vm => vm.icon);
            // After this, the row's active state follows the model's enable value rather than only
            // the null check above.
            Bind(gameObject, viewModel, vm => vm.enable);

            // The score name label is optional in the prefab and is bound only when assigned.
            if (lblScoreName != null)
            {
                Bind(lblScoreName, viewModel, vm => vm.scoreName, true);
            }

            VMChanged();
        }
    }
}
