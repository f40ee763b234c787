/*
 * Shows one row of an item that can be used, stacked or bought and used, and keeps its buttons,
 * gem icon and "you have" count in step with an AccelerateRowVM. Start binds the three buttons to
 * view-model actions and the labels and icon to view-model properties. It then hands changes of
 * stack, state and canUse to UpdateStack and UpdateButton. UpdateStack always ends by calling
 * UpdateButton, so any stack or state change also recomputes which buttons are visible and
 * enabled. A modifier row (cfgModifier or usrModifier set) follows different button rules from a
 * plain item row.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Global/accelerate row")]
    public class AccelerateRowView : UIView
    {
        [SerializeField] private UIButton btnUse;
        [SerializeField] private UIButton btnBuyNUse;
        [SerializeField] private UIButton btnStack;
        [SerializeField] private UILabel lblTitle;
        [SerializeField] private UILabel lblDesc;
        [SerializeField] private UILabel lblIconText;
        [SerializeField] private UILabel lblYouHave;
        [SerializeField] private UILabel lblGemCount;
        [SerializeField] private UISprite sptIcon;
        [SerializeField] private UISprite sptGem;
        [SerializeField] private UILabel lblBuyNUse;
        [SerializeField] private GameObject objHighlight;
        [SerializeField] private UILabel lblUse;
        public ViewModel.AccelerateRowVM viewModel
        {
            get
            {
                return (ViewModel.AccelerateRowVM)base.viewModel;
            }

            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();

            // Bind method to the OnClick property of UIButton.
            Bind(this.btnUse, this.viewModel.Use, "07_sfx/sfx generic confirm");
            Bind(this.btnStack, this.viewModel.Stack, "07_sfx/sfx generic click");
            Bind(this.btnBuyNUse, this.viewModel.BuyNUse, "07_sfx/sfx generic confirm");

            this.Bind(this.lblTitle, this.viewModel, vm => vm.title, true);
            this.Bind(this.lblDesc, this.viewModel, vm => vm.desc, true);
            this.Bind(this.sptIcon, this.viewModel, vm => vm.icon);
            this.Bind(this.lblIconText, this.viewModel, vm => vm.iconText, true);
            this.Bind(this.lblBuyNUse, this.viewModel, vm => vm.buyNUseText, true);
            this.Bind(this.lblGemCount, this.viewModel, vm => vm.gemCount, true);
            this.Bind(this.lblUse, this.viewModel, vm => vm.useText, true);

            // Both stack and state go to UpdateStack rather than UpdateButton, because the "you
            // have" label and the gem sprite depend on them and UpdateStack refreshes the buttons
            // as well. canUse only affects the buttons, so it goes straight to UpdateButton.
            this.Bind(this.viewModel, vm => vm.stack, this.UpdateStack);
            this.Bind(this.viewModel, vm => vm.canUse, this.UpdateButton);
            this.Bind(this.viewModel, vm => vm.state, this.UpdateStack);

            // The highlight object is optional, so a prefab without one skips this binding instead
            // of binding to null.
            if (objHighlight != null)
                this.Bind(this.objHighlight, this.viewModel, vm => vm.highlight);

            // Sets the initial state once all bindings are in place. UpdateButton runs twice here,
            // once inside UpdateStack and once directly, and gives the same result both times.
            this.UpdateStack();
            this.UpdateButton();
        }

        private void UpdateStack()
        {
            // cfgModifier is checked first, so it wins when both modifiers are set. Only the
            // usrModifier branch clears the count text.
            if (viewModel.cfgModifier != null)
            {
                sptGem.spriteName = "icon_credits1";
                // N0 adds group separators and no decimals, so a stack of 1234 shows as "you have:
                // 1,234".
                lblYouHave.text = string.Format(Language.Get("you have: {0:N0}"), viewModel.stack);
                UpdateButton();
            }

            else if (viewModel.usrModifier != null)
            {
                sptGem.spriteName = "icon_credits1";
                lblYouHave.text = string.Empty;
                UpdateButton();
            }

            else
            {
                sptGem.spriteName = "v7_icon_gem1";
                lblYouHave.text = string.Format(Language.Get("you have: {0:N0}"), viewModel.stack);
                UpdateButton();
            }
        }

        private void UpdateButton()
        {
            // Modifier rows ignore stack and canUse entirely. Inventory shows only Buy-and-use.
            // Any other state shows Use (enabled) and Stack (always disabled).
            if (viewModel.cfgModifier != null || viewModel.usrModifier != null)
            {
                if (viewModel.state == ViewModel.AccelerateRowVM.State.Inventory)
                {
                    btnBuyNUse.gameObject.SetActive(true);
                    btnBuyNUse.isEnabled = true;
                    btnUse.gameObject.SetActive(false);
                    btnStack.gameObject.SetActive(false);
                    btnUse.isEnabled = true;
                    btnStack.isEnabled = false;
                }

                else
                {
                    btnBuyNUse.gameObject.SetActive(false);
                    btnBuyNUse.isEnabled = false;
                    btnUse.gameObject.SetActive(true);
                    btnStack.gameObject.SetActive(true);
                    btnUse.isEnabled = true;
                    btnStack.isEnabled = false;
                }
            }

            else
            {
                // For a plain item, Buy-and-use is clickable when the player has none or the row
                // is in the shop, but never in ConsumeOnly or ShowOnly. For example, stack 3 in
                // Shop gives true, and stack 0 in ShowOnly gives false.
                btnBuyNUse.isEnabled = (viewModel.stack == 0 || viewModel.state == ViewModel.AccelerateRowVM.State.Shop)
                    && viewModel.state != ViewModel.AccelerateRowVM.State.ConsumeOnly
                    && viewModel.state != ViewModel.AccelerateRowVM.State.ShowOnly;

                btnUse.gameObject.SetActive(viewModel.stack > 0 && viewModel.state != ViewModel.AccelerateRowVM.State.Shop || viewModel.state == ViewModel.AccelerateRowVM.State.ConsumeOnly);
                // Stack always appears with Use, and Buy-and-use takes their place, so exactly one
                // of the two layouts is visible.
                btnStack.gameObject.SetActive(btnUse.gameObject.activeSelf);
                btnBuyNUse.gameObject.SetActive(!btnUse.gameObject.activeSelf);

                btnUse.isEnabled = viewModel.canUse && viewModel.stack >= 1
                    && viewModel.state != ViewModel.AccelerateRowVM.State.ShowOnly;

                // Stack needs more than one item, so with stack 1 and canUse true, Use is enabled
                // and Stack is visible but greyed out.
                btnStack.isEnabled = viewModel.canUse && viewModel.stack > 1
                    && viewModel.state != ViewModel.AccelerateRowVM.State.ConsumeOnly
                    && viewModel.state != ViewModel.AccelerateRowVM.State.ShowOnly;
            }
        }
    }
}
