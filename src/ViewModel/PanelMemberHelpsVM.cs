/*
 * Builds the alliance help panel. It lists pending building and research help requests, shows the
 * player's daily help progress and reset time, and offers a help-all action. The constructor loads
 * the game config, the player account and the player's alliance, then sets the icon, name and
 * grade icon. It binds account fields helpSent and timeLeftForHelp, and alliance fields
 * buildingHelps and researchHelps, to the matching refresh methods, then calls each method once so
 * the panel is filled immediately. HelpAll sends the request, and its callback shows any reward
 * bundle.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Game;
using Service;
using System;
using View;
using Model.Multiplayer;

namespace ViewModel
{
	[ViewModel (typeof(PanelMemberHelpsView))]
	public class PanelMemberHelpsVM : MainTopPopupVM
	{
		#region View model fields

		private List<MemberHelpRowVM.Parameters> _memberHelpRows = new List<MemberHelpRowVM.Parameters> ();
		private string _name = "name";
		private string _helpReward = "helpReward";
		private string _resetTime = "resetTime";
		private string _gradeIcon = "gradeIcon";
		private float _helpProgress;
		private PlayerIconVM.Parameters _iconParam;
		private bool _noOneNeedHelp = false;
		private bool _canBuildAll = false;

		#endregion

		#region Construct and initialize

		UsrGameAccount acc;
		CfgGame cfgGame;
		UsrAlliance usrAlliance;

		public PanelMemberHelpsVM (VMBundle parameterBundle = null)
		{
			// This runs before cfgGame, acc and usrAlliance are assigned. The body is empty, so
			// nothing depends on them yet.
			if (parameterBundle != null) {
				this.UpdateContent (parameterBundle.Read<Parameters> ());
			}

			// UpdateHelpProgress reads memberHelpPerDay from this config record.
			cfgGame = RepositoryDao<CfgGame>.Get ("1");
			acc = GameAccountService.GetUsrGameAccount ();
			usrAlliance = AllianceService.MyAlliance ();

			this.iconParam = new PlayerIconVM.Parameters () {
				playerId = acc.playerId,
				icon = acc.icon,
				iconType = PlayerIconVM.IconType.Player,
				level = acc.level.ToString ()
			};
			this.name = acc.name;
			MemberType m = AllianceService.GetMemberType (acc.repoId, acc.allianceId);
			this.gradeIcon = AllianceService.GetMemberTypeIcon (m);

			// Refreshes timeLeftForHelp before UpdateResetTime reads it and before the binding is
			// set up.
			GameAccountService.UpdateTimeLeftForHelp ();

			this.Bind (acc, g => g.helpSent, UpdateHelpProgress);
			this.Bind (acc, g => g.timeLeftForHelp, UpdateResetTime);

			this.Bind (usrAlliance, u => u.buildingHelps, CreateRows);
			this.Bind (usrAlliance, u => u.researchHelps, CreateRows);

			// The initial calls fill the panel right away, without waiting for a bound field to
			// change.
			UpdateHelpProgress ();
			UpdateResetTime ();
			CreateRows ();
		}

		#endregion

		#region Inspector

		public List<MemberHelpRowVM.Parameters> memberHelpRows {
			get {
				return this._memberHelpRows;
			}
			set {
				base.SetProperty (ref this._memberHelpRows, value, () => memberHelpRows);
			}
		}

		public string name {
			get {
				return this._name;
			}
			set {
				base.SetProperty (ref this._name, value, () => name);
			}
		}

		public string helpReward {
			get {
				return this._helpReward;
			}
			set {
				base.SetProperty (ref this._helpReward, value, () => helpReward);
			}
		}

		public string resetTime {
			get {
				return this._resetTime;
			}
			set {
				base.SetProperty (ref this._resetTime, value, () => resetTime);
			}
		}

		public string gradeIcon {
			get {
				return this._gradeIcon;
			}
			set {
				base.SetProperty (ref this._gradeIcon, value, () => gradeIcon);
			}
		}

		public float helpProgress {
			get {
				return this._helpProgress;
			}
			set {
				base.SetProperty (ref this._helpProgress, value, () => helpProgress);
			}
		}

		public PlayerIconVM.Parameters iconParam {
			get {
				return this._iconParam;
			}
			set {
				base.SetProperty (ref this._iconParam, value, () => iconParam);
			}
		}

		public bool noOneNeedHelp {
			get {
				return this._noOneNeedHelp;
			}
			set {
				base.SetProperty (ref this._noOneNeedHelp, value, () => noOneNeedHelp);
			}
		}

		public bool canBuildAll {
			get {
				return this._canBuildAll;
			}
			set {
				base.SetProperty (ref this._canBuildAll, value, () => canBuildAll);
			}
		}

		#endregion

		#region Methods

		void UpdateResetTime ()
		{
			resetTime = string.Format ("{0}: {1}", Language.Get ("Daily Reset Time"), acc.timeLeftForHelp);
		}

		void CreateRows ()
		{
			// The same List instance is cleared and refilled, so the setter is never used, and
			// notifications are raised explicitly at the end.
			_memberHelpRows.Clear ();
			_canBuildAll = false;

			foreach (var i in usrAlliance.buildingHelps) {
				AllianceHelp a = i.Value;
				UsrInfo info = RepositoryDao<UsrInfo>.Get (a.usrGameAccountId);
				// Requests whose owner has no UsrInfo in the repository are skipped entirely,
				// adding neither a row nor a vote toward canBuildAll.
				if (info != null) {
					_memberHelpRows.Add (new MemberHelpRowVM.Parameters () {
						usrInfo = info,
						allianceHelp = a
					});
					// A request counts as helpable when it belongs to another account and this
					// account's id is not yet in helpedAccIds. One such request is enough to
					// enable help-all.
					if (acc.repoId != a.usrGameAccountId && !a.helpedAccIds.Contains (acc.id)) {
						_canBuildAll = true;
					}
				}
			}
			// Research requests follow the same rules and go into the same list after the building
			// requests.
			foreach (var i in usrAlliance.researchHelps) {
				AllianceHelp a = i.Value;
				UsrInfo info = RepositoryDao<UsrInfo>.Get (a.usrGameAccountId);
				if (info != null) {
					_memberHelpRows.Add (new MemberHelpRowVM.Parameters () {
						usrInfo = info,
						allianceHelp = a
					});
					if (acc.repoId != a.usrGameAccountId && !a.helpedAccIds.Contains (acc.id)) {
						_canBuildAll = true;
					}
				}
			}

			this.OnPropertyChanged (() => memberHelpRows);
			// Set after the rows are rebuilt, so it reflects the final count, including skipped
			// requests.
			noOneNeedHelp = memberHelpRows.Count == 0;
			this.OnPropertyChanged (() => canBuildAll);
		}

		void UpdateHelpProgress ()
		{
			// The float cast prevents integer division. With helpSent 3 and a daily limit of 10
			// the value is 0.3; with 12 sent it is 1.2, because the ratio is not clamped.
			helpProgress = (float)acc.helpSent / cfgGame.memberHelpPerDay;
			// The text clamps the count to the limit, so 12 sent with a limit of 10 shows "10/10".
			helpReward = string.Format ("{0} {1}/{2}", Language.Get ("Rewards for help"), Mathf.Min (acc.helpSent, cfgGame.memberHelpPerDay), cfgGame.memberHelpPerDay);
		}

		public void HelpAll ()
		{
			AllianceService.HelpAll (HelpCallback);
		}

		void HelpCallback (bool status)
		{
			if (!status) {
				MessageVM.CreateMessage ("Error", AllianceService.instance.status, "OK", null);
			} else {
				// The rewards are read after the help succeeds. If no bundle comes back, no notice
				// or rewards panel is shown.
				UsrRewardBundle rewardBundle = ItemService.GetUsrRewardBundleWithoutUsrStage ();
				if (rewardBundle != null) {
					acc.DisplayShortNotice (string.Empty);
					acc.DisplayShortNotice (Language.Get ("You've sent help!"));
					PanelRewardsVM.CreateIfNone (rewardBundle, Language.Get ("Rewards for help"));
				}
			}
		}

		#endregion

		#region Helpers

		/// <summary>
		/// The empty Parameters has no effect, because the constructor loads everything from the
		/// services.
		/// </summary>
		public static PanelMemberHelpsVM Create ()
		{
			var parameterBundle = new VMBundle ();
			var parameter = new Parameters ();
			parameterBundle.Write (parameter);
			return CreateViewModel <PanelMemberHelpsVM> (parameterBundle);
		}

		public void UpdateContent (Parameters parameters)
		{

		}

		public class Parameters
		{
		}

		#endregion
	}
}
