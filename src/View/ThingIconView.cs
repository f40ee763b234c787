/*
 * Displays an item icon with level and stack labels, an icon sprite, a star sprite and a star
 * object, and invokes ThingIcon with a click sound when pressed. Both Start and outside callers go
 * through ChangeVM. ChangeVM hides the object for a null view model and otherwise binds every
 * widget to the given one.
 */
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Global/thing icon")]
    public class ThingIconView : UIView
    {
        public new ViewModel.ThingIconVM viewModel
        {
            get { return base.viewModel as ViewModel.ThingIconVM; }
            set { base.viewModel = value; }
        }

        #region UI
        [SerializeField]
        private UILabel lblLevel;
        [SerializeField]
        private UILabel lblStack;
        [SerializeField]
        private UIButton thingIcon;
        [SerializeField]
        private UISprite sptIcon;
        [SerializeField]
        private UISprite sptStar;
        [SerializeField]
        private GameObject gStar;
        #endregion

        protected override void Start()
        {
            base.Start();

            // Binding is skipped when no view model was assigned before Start, and the object is
            // left as it is until ChangeVM is called.
            if (viewModel != null)
            {
                ChangeVM(viewModel);
            }
        }

        public void ChangeVM(ViewModel.ThingIconVM myVM)
        {
            ClearAllBindings();
            if(myVM == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
                viewModel = myVM;

                this.Bind(lblLevel, viewModel, vm => vm.level, true);

                this.Bind(lblStack, viewModel, vm => vm.stack, true);

                this.Bind(sptIcon, viewModel, vm => vm.icon);

                this.Bind(sptStar, viewModel, vm => vm.star);

                Bind(thingIcon, viewModel.ThingIcon, "07_sfx/sfx generic click");

                this.Bind(viewModel, vm => vm.hasStar, HasStar);

                // HasStar is called once directly so that gStar matches the current hasStar value
                // right away.
                HasStar();

                // MakePixelPerfect resizes the sprite to its native size after the new icon has
                // been bound.
                sptIcon.MakePixelPerfect();

                VMChanged();
            }
        }

        private void HasStar()
        {
            gStar.SetActive(viewModel.hasStar);
        }
    }
}
