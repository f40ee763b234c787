/*
 * One reward row that binds the rank label and fills up to two value labels and two icon sprites
 * from the view model's values and icons arrays. UpdateValue runs once at Start and again whenever
 * values changes; icons is read only on those runs.
 */
using UnityEngine;
using Stores;

namespace View
{
    [View("05_Prefabs/UI/Map/reward entry")]
    public class RewardEntryView : UIView
    {
        public ViewModel.RewardEntryVM viewModel
        {
            get { return (ViewModel.RewardEntryVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField] UILabel lblRank;
        [SerializeField] UILabel lblValue1;
        [SerializeField] UILabel lblValue2;
        [SerializeField] UISprite sptIcon1;
        [SerializeField] UISprite sptIcon2;

        protected override void Start()
        {
            base.Start();

            Bind(lblRank, viewModel, vm => vm.rank, true);
            Bind(viewModel, vm => vm.values, UpdateValue);
            UpdateValue();
        }

        void UpdateValue()
        {
            // A null values array leaves both value labels unchanged.
            if (viewModel.values != null)
            {
                // With an empty array the first label keeps whatever text it had, while the second
                // is still cleared below.
                if (viewModel.values.Length >= 1)
                {
                    lblValue1.text = viewModel.values[0];
                }

                // Only the first two values are shown: {"100"} sets the first label to "100" and
                // empties the second, while a three-item array shows the first two and drops the
                // third.
                if (viewModel.values.Length >= 2)
                {
                    lblValue2.text = viewModel.values[1];
                }
                else
                {
                    lblValue2.text = string.Empty;
                }
            }
            
            // Icons follow the same rules as values: null leaves both sprites as they are, one
            // icon clears the second sprite, and items past the second are not shown.
            if (viewModel.icons != null)
            {
                if (viewModel.icons.Length >= 1)
                {
                    sptIcon1.spriteName = viewModel.icons[0];
                }

                if (viewModel.icons.Length >= 2)
                {
                    sptIcon2.spriteName = viewModel.icons[1];
                }
                else
                {
                    sptIcon2.spriteName = string.Empty;
                }
            }
        }
    }
}
