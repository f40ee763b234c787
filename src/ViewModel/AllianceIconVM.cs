/*
 * Shows an alliance's logo as two sprite keys, base and crest, and keeps them in step with the
 * UsrAlliance it is given. UpdateContent drops old bindings and binds to both logo fields of the
 * new alliance, so a change to either reruns UpdateLogo. It then sets both keys at once.
 */
namespace ViewModel
{
    using Model;
    using Model.Multiplayer;
    using Service;
    using View;

    [ViewModel(typeof(AllianceIconView))]
    public class AllianceIconVM : BaseVM
    {
        public class Parameters
        {
            public UsrAlliance usrAlliance;
        }
        private UsrAlliance usrAlliance;
        /// <summary>
        /// Both keys start as the placeholder "crest" until an alliance is supplied.
        /// </summary>
        private string _logoBase = "crest";
        private string _logoCrest = "crest";

        public AllianceIconVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                this.UpdateContent(parameterBundle.Read<AllianceIconVM.Parameters>());
            }
        }

        public string logoBase
        {
            get
            {
                return this._logoBase;
            }
            set
            {
                base.SetProperty<string>(ref this._logoBase, value, () => this.logoBase);
            }
        }

        public string logoCrest
        {
            get
            {
                return this._logoCrest;
            }
            set
            {
                base.SetProperty<string>(ref this._logoCrest, value, () => this.logoCrest);
            }
        }

        public static AllianceIconVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new AllianceIconVM.Parameters();
            bundle.Write<AllianceIconVM.Parameters>(parameters);
            return CreateViewModel<AllianceIconVM>(bundle);
        }

        public void UpdateContent(AllianceIconVM.Parameters parameters)
        {
            // Bindings are cleared first, so that reusing this view model for another alliance
            // stops updates from the previous one.
            this.ClearBindings();
            usrAlliance = parameters.usrAlliance;
            // A null alliance returns after clearing, which leaves the previous key strings in
            // place.
            if (usrAlliance == null)
            {
                return;
            }
            Bind<UsrAlliance, string>(usrAlliance, u => u.logoBase, UpdateLogo);
            Bind<UsrAlliance, string>(usrAlliance, u => u.logoCrest, UpdateLogo);
            UpdateLogo();
        }

        void UpdateLogo()
        {
            // Each key is the service's prefix followed by the alliance's stored value.
            logoBase = AllianceService.LogoBaseKey + usrAlliance.logoBase;
            logoCrest = AllianceService.LogoCrestKey + usrAlliance.logoCrest;
        }
    }
}
