/*
 * Runs the login start screen: it switches between its two pages, holds the account-binding flags,
 * and sends each button to another view model or scene. DisableAllPages, ShowPage1 and ShowPage2
 * set showPage1, showPage2 and allowSwitchLanguage together, so at most one page is visible. Most
 * routes that open another panel also hide both pages. NewUser skips server selection when exactly
 * one server is usable. Continue picks a scene from stored PlayerPrefs values and account state.
 * The submap route waits for an asynchronous service callback and offers a retry on failure.
 */
using Model;
using Model.Game;
using Model.Selreza;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ViewModel;
using View;

namespace ViewModel
{
	[ViewModel(typeof(PanelGameStartView))]
	public class PanelGameStartVM : BaseVM
	{
		/// <summary>
		/// Written only by DisableAllPages, ShowPage1 and ShowPage2, which keep it in step with
		/// showPage2.
		/// </summary>
		private bool _showPage1;
		public bool showPage1
		{
			get { return _showPage1; }
			set { SetProperty(ref _showPage1, value, () => showPage1); }
		}
		
		private bool _showPage2;
		public bool showPage2
		{
			get { return _showPage2; }
			set { SetProperty(ref _showPage2, value, () => showPage2); }
		}

        /// <summary>
        /// This flag and the two that follow are only ever set to true, by the matching Attached
        /// method; nothing in this class clears them.
        /// </summary>
        private bool _attachedFacebook;
        public bool attachedFacebook
        {
            get { return _attachedFacebook; }
            set { SetProperty(ref _attachedFacebook, value, () => attachedFacebook); }
        }

        private bool _attachedGoogle;
        public bool attachedGoogle
        {
            get { return _attachedGoogle; }
            set { SetProperty(ref _attachedGoogle, value, () => attachedGoogle); }
        }

        private bool _attachedGameCenter;
        public bool attachedGameCenter
        {
            get { return _attachedGameCenter; }
            set { SetProperty(ref _attachedGameCenter, value, () => attachedGameCenter); }
        }

		private bool _showBindAlert;
		public bool showBindAlert
		{
			get { return _showBindAlert; }
			set { SetProperty(ref _showBindAlert, value, () => showBindAlert); }
		}

		/// <summary>
		/// Set by ShowBindDesc and ToggleBindDesc; ShowPage2 can only turn it on, never off.
		/// </summary>
		private bool _showBindDesc;
		public bool showBindDesc
		{
			get { return _showBindDesc; }
			set { SetProperty(ref _showBindDesc, value, () => showBindDesc); }
		}

        /// <summary>
        /// True while either page is shown and false after DisableAllPages.
        /// </summary>
        private bool _allowSwitchLanguage;
        public bool allowSwitchLanguage
        {
            get { return _allowSwitchLanguage; }
            set { SetProperty(ref _allowSwitchLanguage, value, () => allowSwitchLanguage); }
        }


        public PanelGameStartVM(VMBundle parameterBundle = null)
            : base(null)
        {

            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());
        }

		public void NewUser()
		{
            // Only NotReady and Closed servers are left out, so a Full server still counts. For
            // example, with one Closed, one NotReady and one Full server, the count is 1 and the
            // Full server is picked automatically.
            IEnumerable<CfgServer> cfgServers = RepositoryDao<CfgServer>.GetAll().Values
                                                                        .Where(e => e.status != ServerStatus.NotReady && e.status != ServerStatus.Closed);
            if (cfgServers.Count() == 1)
            {
                // Uses the same "serverId" key that ServerEntryVM.Select writes, so the
                // registration panel sees one server id either way.
                PlayerPrefs.SetString("serverId", cfgServers.First().repoId);
                BaseVM.Instance<PanelGameStartRegistrationVM>(true).Show();
            }
            else
            {
                // With zero or several usable servers, the player chooses from the list, whose
                // Cancel brings page 1 back.
                BaseVM.Instance<PanelSelectServerVM>(true).Show();
            }

            DisableAllPages();
		}

        /// <summary>
        /// Unlike Facebook, this leaves the pages visible.
        /// </summary>
        public void NewUserFacebook()
        {
            BaseVM.Instance<LoginVM>(true).FBConnect();
        }

        public void NewUserGameCenter()
        {
            NewUser();
        }

        public void NewUserGooglePlus()
        {
            NewUser();
        }

		public void Retrieve()
		{
			BaseVM.Instance<PanelGameStartPopupLogInVM>(true).Show();
			DisableAllPages();
		}

		public void Continue()
		{
			// Both conditions must hold: the flag must equal 1 and a planet must be stored. A flag
			// of 1 with an empty planet falls through to the Home/Battle choice.
			if(PlayerPrefs.GetInt("Home Show Land",0)==1&&PlayerPrefs.GetString("SubMap planet", string.Empty) != string.Empty)
			{
				GetUsrSubMap();
			}

			else
			{
				Model.Game.UsrGameAccount iga = Service.GameAccountService.GetUsrGameAccount();

				// Accounts whose demo battle is not finished are sent to Battle.
				if (iga.DemoBattleFinished())
				{
					AppVM.LoadLevel("Home", true, true);
				}
				else
				{
					AppVM.LoadLevel("Battle", true, true);		// go straight to the battle
				}
			}

		}

		private void GetUsrSubMap()
		{
			// The stored value is read again on each call, so a Retry from the error message uses
			// whatever planet is stored at that moment.
			string lastSelectedDetailMap = PlayerPrefs.GetString("SubMap planet", string.Empty);
			Service.SubMapService.GetUsrSubMap(lastSelectedDetailMap, GetUsrSubMapCallback);
		}

		private void GetUsrSubMapCallback(bool status)
		{
			if (!status)
			{
				// Each failure shows the service status text with a Retry button that calls
				// GetUsrSubMap again.
				MessageVM.CreateMessage("Error", Service.SubMapService.status, "Retry", new EventDelegate.Callback(GetUsrSubMap), false);
			}
			else
			{
				AppVM.LoadLevel("SubMap", true, true);
			}
		}

        public void Facebook()
        {
            BaseVM.Instance<LoginVM>(true).FBConnect();
            DisableAllPages();
        }

        public void GameCenter()
        {
            // Only hides the pages and starts no connection.
            DisableAllPages();
        }

        public void GooglePlus()
        {
            BaseVM.Instance<LoginVM>(true).GooglePlayConnect();
            DisableAllPages();
        }

		public void UpdateContent(Parameters parameters)
		{

		}

		public void DisableAllPages()
		{
            showPage1 = false;
			showPage2 = false;
            allowSwitchLanguage = false;
        }

		public void ShowPage1()
		{
            showPage1 = true;
			showPage2 = false;
            allowSwitchLanguage = true;
        }

		/// <summary>
		/// Turns page 2 on and page 1 off.
		/// </summary>
		public void ShowPage2()
        {
            showPage1 = false;
			showPage2 = true;
            allowSwitchLanguage = true;

            UsrGameAccount iga = Service.GameAccountService.GetUsrGameAccount();
            UsrAccount iac = Service.GameAccountService.GetUsrAccount();

            // The bind description is shown only when both accounts load, at least one purchase
            // exists, and all three external ids equal string.Empty. A null id does not match
            // string.Empty.
            if (iac != null && iga != null &&
               iga.purchasedDict.Count > 0 &&
               iac.facebookId == string.Empty &&
               iac.gameCentreId == string.Empty &&
               iac.googleId == string.Empty)
			{
				showBindDesc = true;
			}
        }

        public void AttachedFacbook()
        {
            attachedFacebook = true;
        }

        public void AttachedGoogle()
        {
            attachedGoogle = true;
        }

        public void AttachedGameCenter()
        {
            attachedGameCenter = true;
        }

        public void ShowBindAlert(bool status)
		{
			showBindAlert = status;
		}

		public void ShowBindDesc(bool status)
		{
			showBindDesc = status;
		}

		/// <summary>
		/// Flips whatever value ShowPage2 or ShowBindDesc left.
		/// </summary>
		public void ToggleBindDesc()
		{
			showBindDesc = !showBindDesc;
		}
			
		public void Language()
		{
			PanelLanguageVM.Create();
		}

		public class Parameters
		{
		}
	}
}
