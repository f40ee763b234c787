/*
 * A mail row that binds title, content and time labels and the detail button to its MailEntryVM
 * and keeps a nested player icon in step with the model's icon parameters.
 */
using ViewModel;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Farm/mail entry")]
    public class MailEntryView : UIView
    {
        public MailEntryVM viewModel { get { return (MailEntryVM)base.viewModel; } set { base.viewModel = value; } }

        [SerializeField] UILabel lblTitle;
        [SerializeField] UILabel lblContent;
        [SerializeField] UILabel lblTime;
        [SerializeField] UIButton btnDetail;
        [SerializeField] PlayerIconView playerIcon;

        protected override void Start()
        {
            base.Start();

            this.Bind<MailEntryVM, string>(lblTitle, viewModel, vm => vm.title);
            this.Bind<MailEntryVM, string>(lblContent, viewModel, vm => vm.content);
            this.Bind<MailEntryVM, string>(lblTime, viewModel, vm => vm.time);
            Bind(btnDetail, viewModel.Detail);
            // The icon handler is also called once by hand so the initial parameters are shown.
            this.Bind<MailEntryVM, PlayerIconVM.Parameters>(viewModel, vm => vm.playerIcon, UpdatePlayerIcon);
            UpdatePlayerIcon();
        }

        /// <summary>
        /// Reuses the icon's existing view model by updating it with the new parameters; the first
        /// time, it builds one from the parameters. If both the icon's model and the parameters are
        /// null, nothing happens.
        /// </summary>
        private void UpdatePlayerIcon()
        {
            if (playerIcon.viewModel != null)
            {
                playerIcon.viewModel.UpdateContent(viewModel.playerIcon);
            }
            else if (viewModel.playerIcon != null)
            {
                PlayerIconVM.Parameters mc = viewModel.playerIcon;
                playerIcon.ChangeVM(PlayerIconVM.New(mc.playerId, mc.level, mc.icon, mc.iconType));
            }
        }
    }
}
