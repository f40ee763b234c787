/*
 * Holds the pending alliance applications as one PlayerInfoVM parameter set per application mail.
 * Create fetches the mails from AllianceService and passes them through the bundle to
 * UpdateContent.
 */
namespace ViewModel
{
    using Model;
    using Model.Game;
    using Model.Multiplayer;
    using Service;
    using View;

    [ViewModel(typeof (PanelAllianceApplicationView))]
    public class PanelAllianceApplicationVM : BaseVM
    {
        private PlayerInfoVM.Parameters[] _playerInfos;

        public PanelAllianceApplicationVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle == null) return;
            this.UpdateContent(parameterBundle.Read<Parameters>());
        }

        public PlayerInfoVM.Parameters[] playerInfos
        {
            get => this._playerInfos;
            set
            {
                SetProperty(ref this._playerInfos, value, () => playerInfos);
            }
        }

        public static PanelAllianceApplicationVM Create()
        {
            VMBundle vmBundle = new VMBundle();
            Parameters content = new Parameters
            {
                usrMails = AllianceService.GetAllianceApplication()
            };
            vmBundle.Write(content);
            return CreateViewModel<PanelAllianceApplicationVM>(vmBundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            // Writes the backing field directly, so no change notification is raised. A
            // zero-length mail array yields an empty list, and a null one throws on Length.
            _playerInfos = new PlayerInfoVM.Parameters[parameters.usrMails.Length];
            for (int i = 0; i < _playerInfos.Length; i++)
            {
                _playerInfos[i] = new PlayerInfoVM.Parameters {usrMail = parameters.usrMails[i]};
            }
        }

        /// <summary>
        /// Raises the playerInfos notification without rebuilding the array, so views re-read the
        /// same parameter objects.
        /// </summary>
        public void MailUpdated()
        {
            this.OnPropertyChanged(() => playerInfos);
        }

        public class Parameters
        {
            public UsrMail[] usrMails;
        }
    }
}
