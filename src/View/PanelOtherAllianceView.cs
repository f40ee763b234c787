/*
 * Shows another alliance's details from a PanelOtherAllianceVM. Six labels are bound to view-model
 * text, and the close, message and members buttons call the matching view-model methods with a
 * click sound. The alliance icon is filled from iconParam one fixed-update step after Start. The
 * icon is set only that once, since iconParam has no binding here.
 */
using System.Collections;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Alliance/panel other alliance")]
    public class PanelOtherAllianceView : UIView
    {
        #region Private Serialize Fields

        [SerializeField]
        private UILabel lblName;

        [SerializeField]
        private UILabel lblAllianceLeader;

        [SerializeField]
        private UILabel lblMight;

        [SerializeField]
        private UILabel lblMembers;

        [SerializeField]
        private UILabel lblTitle;

        [SerializeField]
        private UILabel lblMessage;

        [SerializeField]
        private UIButton btnClose;

        [SerializeField]
        private UIButton btn4Message;

        [SerializeField]
        private UIButton btn1Members;

        [SerializeField]
        private AllianceIconView iconView;

        #endregion Private Serialize Fields

        #region Public Properties

        public new ViewModel.PanelOtherAllianceVM viewModel
        {
            get { return (ViewModel.PanelOtherAllianceVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion Public Properties

        #region Start / Update

        protected override void Start()
        {
            base.Start();

            Bind(lblName, viewModel, vm => vm.name);
            Bind(lblAllianceLeader, viewModel, vm => vm.allianceLeader);
            Bind(lblMight, viewModel, vm => vm.might);
            Bind(lblMembers, viewModel, vm => vm.members);
            Bind(lblTitle, viewModel, vm => vm.title);
            Bind(lblMessage, viewModel, vm => vm.message);
            // Each button binding pairs a view-model action with the same click sound path.
            Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            Bind(btn4Message, viewModel.Message, "07_sfx/sfx generic click");
            Bind(btn1Members, viewModel.Members, "07_sfx/sfx generic click");

            StartCoroutine(UpdateIcon());
        }

        #endregion Start / Update

        #region Update UI

        /// <summary>
        /// Waits for the next fixed update, then passes iconParam to the icon's own view model,
        /// once per Start.
        /// </summary>
        private IEnumerator UpdateIcon()
        {
            yield return new WaitForFixedUpdate();
            iconView.viewModel.UpdateContent(viewModel.iconParam);
        }

        #endregion Update UI
    }
}
