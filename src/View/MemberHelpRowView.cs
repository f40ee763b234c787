/*
 * Renders one member's help request. The labels, grade sprite and help button follow a
 * MemberHelpRowVM, and the button's enabled state follows helpEnabled. A progress sprite is filled
 * from helpProgress, and the embedded PlayerIconView is fed the icon parameters. Progress is
 * applied right away in Start, while the first icon update is deferred by a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
    using ViewModel;

    [View("05_Prefabs/UI/Alliance/member help row")]
    public class MemberHelpRowView : UIView {

        #region Variables
        [SerializeField] private UILabel lblName;
        [SerializeField] private UILabel lblDesc;
        [SerializeField] private UILabel lblHelpCount;
        [SerializeField] private UILabel lblVerb;
        [SerializeField] private UILabel lblBtnText;
        [SerializeField] private UIButton btnHelp;
        [SerializeField] private UISprite sptGradeIcon;
        [SerializeField] private UISprite sptHelpProgress;
        [SerializeField] private PlayerIconView icon;
        #endregion

        #region Properties
        public MemberHelpRowVM viewModel
        {
            get { return (MemberHelpRowVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        #endregion

        protected override void Start()
        {
            base.Start();
            Bind<MemberHelpRowVM, string>(lblName, viewModel, vm => vm.name, true);
            Bind<MemberHelpRowVM, string>(lblDesc, viewModel, vm => vm.desc, true);
            Bind<MemberHelpRowVM, string>(lblHelpCount, viewModel, vm => vm.helpCount, true);
            Bind<MemberHelpRowVM, string>(lblVerb, viewModel, vm => vm.verb, true);
            Bind<MemberHelpRowVM, string>(lblBtnText, viewModel, vm => vm.btnText, true);
            Bind<MemberHelpRowVM, string>(sptGradeIcon, viewModel, vm => vm.gradeIcon);
            Bind<MemberHelpRowVM, float>(viewModel, vm => vm.helpProgress, UpdateProgress);
            Bind(btnHelp, viewModel.Help, "07_sfx/sfx generic click");
            this.BindEnable<MemberHelpRowVM, bool>(btnHelp, viewModel, vm => vm.helpEnabled);
            this.Bind<MemberHelpRowVM, PlayerIconVM.Parameters>(viewModel, vm=> vm.iconParam, UpdateIcon);

            // The first icon push waits until after the next fixed update step instead of running
            // inside Start. Later changes to iconParam reach UpdateIcon through the binding.
            this.StartCoroutine(this.UpdateIconDelayed());
            this.UpdateProgress();
        }

        /// <summary>
        /// fillAmount takes the fraction directly, so a helpProgress of 0.25 draws a quarter of the
        /// sprite.
        /// </summary>
        private void UpdateProgress()
        {
            this.sptHelpProgress.fillAmount = viewModel.helpProgress;
        }

        IEnumerator UpdateIconDelayed()
        {
            yield return new WaitForFixedUpdate();
            this.UpdateIcon();
        }

        /// <summary>
        /// Hands the parameters to the icon's own view model, which decides how they are displayed.
        /// </summary>
        private void UpdateIcon()
        {
            this.icon.viewModel.UpdateContent(viewModel.iconParam);
        }
    }
}
