/*
 * Backs one row of an alliance member list: a rank string, the member's formatted name, might,
 * player icon and grade icon, and whether the manage action is offered. UpdateContent fills these
 * from a Parameters payload. When the local player has an alliance, it also binds that alliance's
 * officer list and leader, so the grade icon follows promotions and leadership changes. Manage
 * opens the member management panel for the row's user.
 */
using View;

namespace ViewModel
{
    using Model;
    using Model.Multiplayer;
    using Service;
    using System.Collections.Generic;

    [ViewModel(typeof (MemberRowView))]
    public class MemberRowVM : BaseVM
    {
        private string _rank = "1";
        private string _name = string.Empty;
        private string _might = string.Empty;
        private string _grade = string.Empty;
        private UsrInfo _usrInfo;
        private PlayerIconVM.Parameters _iconParam;
        private bool _manageEnabled;

        /// <summary>
        /// Without a bundle nothing is filled until UpdateContent is called.
        /// </summary>
        public MemberRowVM (VMBundle parameterBundle = null) : base (null)
        {
            if (parameterBundle == null)
                return;
            this.UpdateContent (parameterBundle.Read<Parameters> ());
        }

        public string rank
        {
            get { return this._rank; }
            set { this.SetProperty<string> (ref this._rank, value, (() => this.rank)); }
        }

        public string name
        {
            get { return this._name; }
            set { this.SetProperty<string> (ref this._name, value, (() => this.name)); }
        }

        public string might
        {
            get { return this._might; }
            set { this.SetProperty<string> (ref this._might, value, (() => this.might)); }
        }

        public string grade
        {
            get { return this._grade; }
            set { this.SetProperty<string> (ref this._grade, value, (() => this.grade)); }
        }

        public UsrInfo usrInfo
        {
            get { return this._usrInfo; }
            set { this.SetProperty<UsrInfo> (ref this._usrInfo, value, (() => this.usrInfo)); }
        }

        public PlayerIconVM.Parameters iconParam
        {
            get { return this._iconParam; }
            set { this.SetProperty<PlayerIconVM.Parameters> (ref this._iconParam, value, (() => this.iconParam)); }
        }

        public bool manageEnabled
        {
            get { return this._manageEnabled; }
            set { this.SetProperty<bool> (ref this._manageEnabled, value, (() => this.manageEnabled)); }
        }

        /// <summary>
        /// The payload is empty, so UpdateContent sets rank to null and returns at the null usrInfo
        /// check.
        /// </summary>
        public static MemberRowVM Create ()
        {
            VMBundle bundle = new VMBundle ();
            Parameters content = new Parameters ();
            bundle.Write (content);
            return CreateViewModel<MemberRowVM> (bundle);
        }

        public void UpdateContent (Parameters parameters)
        {
            this.ClearBindings ();
            this.rank = parameters.rank;
            this.usrInfo = parameters.usrInfo;
            // With a null usrInfo only rank changes; name, might, icon and grade keep whatever the
            // row held before.
            if (this.usrInfo == null)
                return;
            this.name = this.usrInfo.NameFormatted;
            // N0 gives grouped digits with no decimals; under an English culture, 1234567 shows as
            // "1,234,567".
            this.might = string.Format ("{0:N0}", usrInfo.vals [VarType.Might]);
            this.iconParam = new PlayerIconVM.Parameters
            {
                playerId = this.usrInfo.playerId,
                icon = this.usrInfo.icon,
                iconType = PlayerIconVM.IconType.Player,
                level = this.usrInfo.level.ToString ()
            };

            UsrAlliance myAlliance = AllianceService.MyAlliance ();
            if (myAlliance != null)
            {
                // Managing is offered only for members whose allianceId equals the local
                // alliance's repoId. With no local alliance no bindings are made, and the grade is
                // computed just once below.
                this.manageEnabled = this.usrInfo.allianceId == myAlliance.repoId;
                this.Bind<UsrAlliance, List<string>> (myAlliance, u => u.officerList, UpdateGrade);
                this.Bind<UsrAlliance, string> (myAlliance, u => u.leader, UpdateGrade);
            }
            else
            {
                this.manageEnabled = false;
            }
            this.UpdateGrade ();
        }

        /// <summary>
        /// Reads usrInfo, so it is only reached after the null check in UpdateContent.
        /// </summary>
        private void UpdateGrade ()
        {
            MemberType memberType = AllianceService.GetMemberType (usrInfo.usrGameAccountId, usrInfo.allianceId);
            this.grade = AllianceService.GetMemberTypeIcon (memberType);
        }

        public void Manage ()
        {
            PanelManageMemberVM.Create (this.usrInfo);
        }

        public class Parameters
        {
            public string rank;
            public UsrInfo usrInfo;
        }
    }
}
