/*
 * Shows one alliance member. The rank, name and might labels and the grade sprite follow a
 * MemberRowVM. The manage button runs Manage, and its GameObject is shown or hidden according to
 * manageEnabled. The player icon is refreshed from iconParam.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
    using ViewModel;

    [View("05_Prefabs/UI/Alliance/member row")]
    public class MemberRowView : UIView {

        #region Variables
        [SerializeField]
        private UILabel lblRank;

        [SerializeField]
        private UILabel lblName;

        [SerializeField]
        private UILabel lblMight;

        [SerializeField]
        private PlayerIconView icon;

        [SerializeField]
        private UISprite sptGrade;

        [SerializeField]
        private UIButton btnManage;

        #endregion

        #region Properties
        public MemberRowVM viewModel
        {
            get { return (MemberRowVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        #endregion

        protected override void Start()
        {
            base.Start();
            this.Bind<MemberRowVM, string>(lblRank, viewModel, vm => vm.rank, true);
            this.Bind<MemberRowVM, string>(lblName, viewModel, vm => vm.name, true);
            this.Bind<MemberRowVM, string>(lblMight, viewModel, vm => vm.might, true);
            this.Bind<MemberRowVM, string>(sptGrade, viewModel, vm => vm.grade);
            this.Bind<MemberRowVM, PlayerIconVM.Parameters>(viewModel, vm => vm.iconParam, UpdateIcon);
            this.Bind(btnManage, viewModel.Manage, "07_sfx/sfx generic click");
            // This binds the button's GameObject rather than the button itself, so manageEnabled
            // hides the button entirely instead of only disabling it.
            this.Bind<MemberRowVM, bool>(btnManage.gameObject, viewModel, vm => vm.manageEnabled);

            // The first icon refresh waits until after the next fixed update step. After that, the
            // iconParam binding drives UpdateIcon.
            this.StartCoroutine(UpdateIconDelayed());
        }

        IEnumerator UpdateIconDelayed()
        {
            yield return new WaitForFixedUpdate();
            UpdateIcon();
        }

        private void UpdateIcon()
        {
            this.icon.viewModel.UpdateContent(viewModel.iconParam);
        }
    }
}
