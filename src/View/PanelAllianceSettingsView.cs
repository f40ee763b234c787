/*
 * Alliance settings panel. Each settings button runs its matching command on a
 * PanelAllianceSettingsVM with a click sound, and two labels follow the recruitment status and the
 * leave-alliance text. Which buttons are usable depends on the viewer's memberType.
 * UpdateMemberType applies those rules at Start and again whenever memberType changes.
 */
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
    using ViewModel;
    using Model;

    [View("05_Prefabs/UI/Alliance/panel alliance settings")]
    public class PanelAllianceSettingsView : UIView {

        #region Variables
        [SerializeField] private UIButton btnClose = null;
        [SerializeField] private UIButton btnPublicMessage = null;
        [SerializeField] private UIButton btnInternalMessage = null;
        [SerializeField] private UIButton btnDefaultLanguage = null;
        [SerializeField] private UIButton btnName = null;
        [SerializeField] private UIButton btnTag = null;
        [SerializeField] private UIButton btnChangeLogo = null;
        [SerializeField] private UIButton btnRecruitment = null;
        [SerializeField] private UIButton btnTransferLeadership = null;
        [SerializeField] private UILabel lblRecruitmentStatus = null;
		[SerializeField] private UILabel lblLeaveAlliance = null;
        [SerializeField] private UIButton btnDisband = null;
        #endregion

        #region Properties
        public PanelAllianceSettingsVM viewModel
        {
            get { return (PanelAllianceSettingsVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        #endregion

        protected override void Start()
        {
            base.Start();
            this.Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            this.Bind(btnPublicMessage, viewModel.Slogan, "07_sfx/sfx generic click");
            this.Bind(btnInternalMessage, viewModel.Message, "07_sfx/sfx generic click");
            this.Bind(btnDefaultLanguage, viewModel.DefaultLanguage, "07_sfx/sfx generic click");
            this.Bind(btnTransferLeadership, viewModel.TransferLeadership, "07_sfx/sfx generic click");
            this.Bind(btnName, viewModel.Name, "07_sfx/sfx generic click");
            this.Bind(btnTag, viewModel.Tag, "07_sfx/sfx generic click");
            this.Bind(btnChangeLogo, viewModel.ChangeLogo, "07_sfx/sfx generic click");
            this.Bind(btnRecruitment, viewModel.Recruitment, "07_sfx/sfx generic click");
            this.Bind(btnDisband, viewModel.Disband, "07_sfx/sfx generic click");
            this.Bind<PanelAllianceSettingsVM, string>(lblRecruitmentStatus, viewModel, vm => vm.recruitmentStatus, true);
            // The label text comes from txtLeaveAlliance, so the wording is supplied by the view
            // model.
            this.Bind<PanelAllianceSettingsVM, string>(lblLeaveAlliance, viewModel, vm => vm.txtLeaveAlliance, true);
            // memberType is bound to a callback rather than to a widget, because this one value
            // sets the enabled state of several buttons.
            Bind<PanelAllianceSettingsVM, MemberType>(viewModel, vm => vm.memberType, UpdateMemberType);
            // Called once directly so the buttons match the member type from the start, and not
            // only after it changes.
            UpdateMemberType();
        }

        /// <summary>
        /// Leaders get every gated button, while officers get only the public and internal message
        /// buttons. Any other member type has all of them disabled. For example, an Officer can use
        /// btnPublicMessage and btnInternalMessage, but name, tag, logo, language, recruitment and
        /// transfer are disabled. Close, Disband and the labels are not gated here.
        /// </summary>
        private void UpdateMemberType() {
            btnPublicMessage.isEnabled = viewModel.memberType == MemberType.Leader || viewModel.memberType == MemberType.Officer;
            btnInternalMessage.isEnabled = viewModel.memberType == MemberType.Leader || viewModel.memberType == MemberType.Officer;
            btnDefaultLanguage.isEnabled = viewModel.memberType == MemberType.Leader;
            btnName.isEnabled = viewModel.memberType == MemberType.Leader;
            btnTag.isEnabled = viewModel.memberType == MemberType.Leader;
            btnChangeLogo.isEnabled = viewModel.memberType == MemberType.Leader;
            btnRecruitment.isEnabled = viewModel.memberType == MemberType.Leader;
            btnChangeLogo.isEnabled = viewModel.memberType == MemberType.Leader;
            btnTransferLeadership.isEnabled = viewModel.memberType == MemberType.Leader;
        }
    }
}
