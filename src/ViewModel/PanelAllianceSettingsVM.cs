/*
 * Drives the settings panel for the local player's own alliance. It shows whether recruitment is
 * open, labels the leave button as disband or leave according to the player's role, and opens the
 * editors for slogan, message, language, name, tag and logo. The constructor binds the alliance's
 * leader and autoApprove fields, so the role and status text stay current. Disband, Recruitment
 * and TransferLeadership call AllianceService with callbacks that show the service's status text
 * on failure. A successful disband or leave closes the open alliance panel and then this one.
 */
namespace ViewModel
{
    using View;
    using ViewModel;
    using Model;
    using Model.Multiplayer;
    using Service;

    /// <summary>
    /// 联盟设置
    /// </summary>
    [ViewModel(typeof (PanelAllianceSettingsView))]
    public class PanelAllianceSettingsVM : BaseVM
    {

        private string _recruitmentStatus = string.Empty;
        private string _txtLeaveAlliance = string.Empty;
        private MemberType _memberType = MemberType.Member;
        private UsrAlliance usrAlliance;

        /// <summary>
        /// The alliance is fetched and bound even without a bundle, and UpdateStatus and
        /// UpdatePosition dereference it, so the local player must belong to an alliance when this
        /// panel is created.
        /// </summary>
        public PanelAllianceSettingsVM (VMBundle parameterBundle = null) : base (null)
        {
            if (parameterBundle != null)
            {
                this.UpdateContent (parameterBundle.Read<Parameters> ());
            }
            usrAlliance = AllianceService.MyAlliance ();
            Bind (usrAlliance, u => u.leader, UpdatePosition);
            Bind (usrAlliance, u => u.autoApprove, UpdateStatus);
            UpdateStatus ();
            UpdatePosition ();
        }

        public string recruitmentStatus
        {
            get => this._recruitmentStatus;
            set => this.SetProperty (ref this._recruitmentStatus, value, () => recruitmentStatus);
        }

        public string txtLeaveAlliance
        {
            get => this._txtLeaveAlliance;
            set
            {
                this.SetProperty (ref this._txtLeaveAlliance, value, () => txtLeaveAlliance);
            }
        }

        public MemberType memberType
        {
            get => this._memberType;
            set
            {
                this.SetProperty (ref this._memberType, value, () => memberType);
            }
        }

        /// <summary>
        /// The leader role turns the button into "Disband Alliance", and every other role gets
        /// "Leave Alliance". The role is cached in memberType for Disband to use.
        /// </summary>
        private void UpdatePosition ()
        {
            this.memberType = AllianceService.GetMemberType (GameAccountService.GetUsrGameAccountId (), this.usrAlliance.id);
            if (this.memberType == MemberType.Leader)
            {
                this.txtLeaveAlliance = "Disband Alliance";
            }
            else
            {
                this.txtLeaveAlliance = "Leave Alliance";
            }
        }

        private void UpdateStatus ()
        {
            // autoApprove true shows the localized Open text and false shows the approval text;
            // both use the same color markup.
            this.recruitmentStatus = this.usrAlliance.autoApprove
                ? string.Format ("[00ff00]{0}[-]", Language.Get ("Open"))
                : string.Format ("[00ff00]{0}[-]", Language.Get ("Approval Requried"));
        }

        /// <summary>
        /// Branches on the role cached by UpdatePosition. The service call runs only if the player
        /// confirms, and both paths finish in DisbandCallback.
        /// </summary>
        public void Disband ()
        {
            if (this.memberType == MemberType.Leader)
            {
                MessageVM.CreateMessage ("Confirmation",
                    "Are you sure to disband the alliance?",
                    "OK",
                    () =>
                    {
                        AllianceService.Disband (DisbandCallback);
                    }, true, "Cancel", null, false, true);
            }
            else
            {
                MessageVM.CreateMessage ("Confirmation",
                    "Are you sure to leave the alliance?",
                    "OK",
                    () =>
                    {
                        AllianceService.Leave (DisbandCallback);
                    }, true, "Cancel", null, false, true);
            }
        }

        public void Slogan ()
        {
            CreateViewModel<PanelChangeAllianceSloganVM> (null);
        }

        public void Message ()
        {
            CreateViewModel<PanelChangeAllianceMessageVM> (null);
        }

        public void DefaultLanguage ()
        {
            // Passes the alliance's current language to the service before the language selector
            // opens.
            AllianceService.SetLanguage (this.usrAlliance.language);
            VMBundle vmBundle = new VMBundle();
            vmBundle.Write(new SelectDefaultLanguageVM.Parameters{updateServer = true});
            CreateViewModel<SelectDefaultLanguageVM> (vmBundle);
        }

        public void Name ()
        {
            CreateViewModel<PanelChangeAllianceNameVM> (null);
        }

        public void Tag ()
        {
            CreateViewModel<PanelChangeAllianceTagVM> (null);
        }

        public void ChangeLogo ()
        {
            VMBundle vmBundle = new VMBundle();
            vmBundle.Write(new SelectAllianceLogoVM.Parameters{paid = true});
            CreateViewModel<SelectAllianceLogoVM> (vmBundle);
        }

        /// <summary>
        /// Sends the opposite of the current autoApprove value. On success the text changes only
        /// through the autoApprove binding, because the callback only reports errors.
        /// </summary>
        public void Recruitment ()
        {
            AllianceService.UpdateRecruit (!this.usrAlliance.autoApprove, this.RecruitmentCallback);
        }

        private void RecruitmentCallback (bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage ("Error",
                        AllianceService.instance.status, "OK", null, false, string.Empty, null, true, false);
            }
        }

        private void DisbandCallback (bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage ("Error",
                        AllianceService.instance.status, "OK", null, false, string.Empty, null, true, false);
            }
            else
            {
                // Closes the first alliance panel that is still open, if there is one, before
                // closing this panel.
                PanelAllianceVM panelAllianceVM = VMManager.ResolveSingle<PanelAllianceVM>(e => !e.closed);
                if (panelAllianceVM != null)
                {
                    panelAllianceVM.Close();
                }

                this.Close();
            }
        }

        public static PanelAllianceSettingsVM Create ()
        {
            VMBundle vmBundle = new VMBundle();
            Parameters content = new Parameters();
            vmBundle.Write(content);
            return CreateViewModel<PanelAllianceSettingsVM>(vmBundle);
        }

        /// <summary>
        /// Nothing is read from the payload; all state comes from the alliance fetched in the
        /// constructor.
        /// </summary>
        public void UpdateContent (Parameters parameters)
        {
        }

        /// <summary>
        /// Fetches the member list first; the leader selection panel opens only after that request
        /// succeeds.
        /// </summary>
        public void TransferLeadership ()
        {
            AllianceService.Members (this.usrAlliance.id, MembersCallback);
        }

        private void MembersCallback (bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage ("Error",
                    AllianceService.instance.status, "OK", null, false, string.Empty, null, false, true);
            }
            else
            {
                PanelSelectLeaderVM.Create ();
            }
        }

        public class Parameters
        {
        }
    }
}
