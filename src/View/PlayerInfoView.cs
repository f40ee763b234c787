/*
 * Shows a player's name, might and time, with accept and reject buttons bound to the PlayerInfoVM.
 * The player icon is filled through the icon's own view model, both through the binding on
 * playerIcon and once after a fixed-update wait that follows Start.
 */
using System.Collections;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Alliance/player info")]
    public class PlayerInfoView : UIView
    {
        #region Private Serialize Fields

        [SerializeField]
        private UILabel lblName;

        [SerializeField]
        private UILabel lblMight;

        [SerializeField]
        private UILabel lblTime;

        [SerializeField]
        private UIButton btnAccept;

        [SerializeField]
        private UIButton btnReject;

        [SerializeField]
        private PlayerIconView playerIcon;

        #endregion Private Serialize Fields

        #region Public Properties

        public new ViewModel.PlayerInfoVM viewModel
        {
            get { return (ViewModel.PlayerInfoVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion Public Properties

        #region Start / Stop / Update

        protected override void Start()
        {
            base.Start();

            Bind(lblName, viewModel, vm => vm.name);
            Bind(lblMight, viewModel, vm => vm.might);
            Bind(lblTime, viewModel, vm => vm.time);
            Bind(btnAccept, viewModel.Accept, "07_sfx/sfx generic click");
            Bind(btnReject, viewModel.Reject, "07_sfx/sfx generic click");

            // The same UpdateIcon serves this binding and the delayed first fill in
            // UpdateIconAsync.
            Bind(viewModel, vm => vm.playerIcon, UpdateIcon);

            StartCoroutine(UpdateIconAsync());
        }

        #endregion Start / Stop / Update

        #region Update UI

        private IEnumerator UpdateIconAsync()
        {
            // Defers the first icon fill by one fixed-update step rather than running it inside
            // Start.
            yield return new WaitForFixedUpdate();
            UpdateIcon();
        }

        private void UpdateIcon()
        {
            // Passes the view model's playerIcon value as it is to the nested icon view model.
            playerIcon.viewModel.UpdateContent(viewModel.playerIcon);
        }

        #endregion Update UI
    }
}
