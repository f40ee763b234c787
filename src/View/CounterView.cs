/*
 * Shows a numeric badge bound to a CounterVM and can be pointed at a different view model at
 * runtime through ChangeVM. ChangeVM rebinds the count label and hides the background whenever the
 * count is not positive. It also resizes the badge for the counter type.
 */
using System.Linq.Expressions;

using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Global/counter")]
    public class CounterView : UIView
    {
        [SerializeField] private UILabel lblCount;
        [SerializeField] private UISprite spriteBg;

        public ViewModel.CounterVM viewModel
        {
            get
            {
                return (ViewModel.CounterVM)base.viewModel;
            }

            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();
            this.ChangeVM(this.viewModel);
        }

        public void ChangeVM(ViewModel.CounterVM newVm)
        {
            // Bindings to the previous view model are removed first, so that it no longer writes
            // into this label after the swap.
            this.ClearAllBindings();
            this.viewModel = newVm;

            // A null view model hides the whole counter. A later non-null ChangeVM does not call
            // SetActive(true), so the caller must reactivate the object.
            if (viewModel == null)
            {
                gameObject.SetActive(false);
                return;
            }

            this.Bind(this.lblCount, this.viewModel, vm => vm.count, true);
            this.Bind(this.viewModel, vm => vm.count, this.OnChanged);
            this.OnChanged();

            // Default keeps whatever size is currently set. Sizes set for FriendRequest or
            // Equipment stay in place if the counter is later switched back to Default.
            switch (viewModel.counterType)
            {
                case ViewModel.CounterVM.CounterType.Default:
                    break;
                case ViewModel.CounterVM.CounterType.FriendRequest:
                    spriteBg.width = 40;
                    spriteBg.height = 40;
                    lblCount.fontSize = 18;
                    break;
                case ViewModel.CounterVM.CounterType.Equipment:
                    spriteBg.width = 80;
                    spriteBg.height = 80;
                    lblCount.fontSize = 30;
                    break;
            }
        }

        private void OnChanged()
        {
            // The background is driven by countI, while the label shows count. A count of 0 or
            // less hides the background but leaves the label text bound.
            spriteBg.gameObject.SetActive(viewModel.countI > 0);
        }
    }
}
