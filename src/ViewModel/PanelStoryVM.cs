/*
 * Shows a story dialogue one entry at a time, from either a user quest's story list or a story
 * trigger's list. Each entry is resolved through the farm service into a speaker name, a portrait
 * slot and a localized message. Create reuses any open instance, and the constructor registers
 * Next with PopupVM so that PopupVM's escape handling advances the dialogue instead of closing it;
 * Close unregisters it. A quest story closes at its end. A trigger story then sends a
 * grant-resources or story-update request and closes only when the callback reports success.
 */
using Model;
using System;
using System.Collections.Generic;
using System.Linq;
using View;
using Model.Game;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelStoryView))]
    public class PanelStoryVM : MainTopPopupVM
    {
        private string _message = "message";
        public string message
        {
            get
            {
                return _message;
            }
            set
            {
                SetProperty(ref _message, value, () => message);
            }
        }

        private string _name = "name";
        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value, () => name);
            }
        }

        private string _icon = "icon";
        public string icon
        {
            get
            {
                return _icon;
            }
            set
            {
                SetProperty(ref _icon, value, () => icon);
            }
        }

		private string _icon2 = "icon";
		public string icon2
		{
			get
			{
				return _icon2;
			}
			set
			{
				SetProperty(ref _icon2, value, () => icon2);
			}
		}

		private UsrQuest _usrQuest;
        public UsrQuest usrQuest
        {
            get
            {
                return _usrQuest;
            }
            set
            {
                SetProperty(ref _usrQuest, value, () => usrQuest);
            }
        }

        private CfgStoryTrigger _cfgStoryTrigger;
        public CfgStoryTrigger cfgStoryTrigger
        {
            get
            {
                return _cfgStoryTrigger;
            }
            set
            {
                SetProperty(ref _cfgStoryTrigger, value, () => cfgStoryTrigger);
            }
        }

        private bool _iconEnable;
        public bool iconEnable
        {
            get
            {
                return _iconEnable;
            }
            set
            {
                SetProperty(ref _iconEnable, value, () => iconEnable);
            }
        }

        private bool _icon2Enable;
        public bool icon2Enable
        {
            get
            {
                return _icon2Enable;
            }
            set
            {
                SetProperty(ref _icon2Enable, value, () => icon2Enable);
            }
        }

        private bool _clearShadow;
        public bool clearShadow
        {
            get
            {
                return _clearShadow;
            }
            set
            {
                SetProperty(ref _clearShadow, value, () => clearShadow);
            }
        }
		
		public class Parameters
		{
			public UsrQuest usrQuest;
			public CfgStoryTrigger cfgStoryTrigger;
		}

		/// <summary>
		/// Registration with PopupVM happens even without a bundle, so Close must run to remove it
		/// again.
		/// </summary>
		public PanelStoryVM(VMBundle parameterBundle = null)
        {
			if(parameterBundle != null)
			{
				var parameters = parameterBundle.Read<Parameters>();
                UpdateContent(parameters);
			}
			PopupVM.Add(this, Next);
        }

        /// <summary>
        /// If an open instance exists, it is returned unchanged and the new quest and trigger are
        /// ignored.
        /// </summary>
        public static PanelStoryVM Create(UsrQuest kUsrQuest, CfgStoryTrigger kStoryTrigger)
        {
            var instance = VMManager.ResolveSingle<PanelStoryVM>(e => !e.closed);
            if (instance != null)
            {
                return instance;
            }

            var bundle = new VMBundle();
            var parameters = new Parameters();
            parameters.usrQuest = kUsrQuest;
            parameters.cfgStoryTrigger = kStoryTrigger;
            bundle.Write(parameters);
            return CreateViewModel<PanelStoryVM>(bundle);
        }

        /// <summary>
        /// Shows the entry at the current storyIndex, which is 0 for a new instance.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            usrQuest = parameters.usrQuest;
            cfgStoryTrigger = parameters.cfgStoryTrigger;
            Update();
        }

        public override void Close()
        {
            PopupVM.Remove(this);
            base.Close();
        }

        /// <summary>
        /// Index into whichever story list is active. Next advances it before checking the list
        /// length, so UpdateContent shows entry 0 and the first Next shows entry 1.
        /// </summary>
        private int storyIndex = 0;

        /// <summary>
        /// Set while a grant or story-update request is waiting for its callback.
        /// </summary>
        private bool storyRequestPending = false;

        /// <summary>
        /// usrQuest takes precedence over cfgStoryTrigger; with neither set, only the index and the
        /// click sound change. Example: with a three-entry trigger story, the third Next raises the
        /// index to 3 and calls UpdateStory instead of Update.
        /// </summary>
        public void Next()
        {
            storyIndex++;
            AppVM.PlaySfx("sfx generic click");
            if (usrQuest != null)
            {
                if (usrQuest.story.Length > storyIndex)
                {
                    Update();
                }
                else
                {
                    Close();
                }
            }
            else if (cfgStoryTrigger != null)
            {
                if (cfgStoryTrigger.story.Count > storyIndex)
                {
                    Update();
                }
                else
                {
                    UpdateStory();
                }
            }
        }

        /// <summary>
        /// The pending flag makes repeated clicks or Retry presses send at most one request until
        /// its callback arrives. The NotEnoughRes trigger grants resources; every other trigger
        /// updates the story.
        /// </summary>
        private void UpdateStory()
        {
            if (storyRequestPending)
            {
                return;
            }
            storyRequestPending = true;
            if (cfgStoryTrigger.trigger == StoryTrigger.NotEnoughRes)
            {
                Service.ItemService.GrantResources(cfgStoryTrigger.repoId, GrantResourcesCallback);
            }
            else
            {
                Service.QuestService.UpdateStory(cfgStoryTrigger.repoId, UpdateStoryCallback);
            }
        }

        /// <summary>
        /// On success, the first reward bundle, if any, is shown through PanelRewardsVM before
        /// closing. On failure, the Retry button calls UpdateStory again with the flag already
        /// cleared.
        /// </summary>
        private void GrantResourcesCallback(bool status)
        {
            storyRequestPending = false;
            if (status)
            {
                var rewardBundle = Service.ItemService.GetFirstUsrRewardBundle();
                if (rewardBundle != null)
                {
                    PanelRewardsVM.CreateIfNone(rewardBundle, string.Empty);
                }
                Close();
            }
            else
            {
                MessageVM.CreateMessage("Error", Service.ItemService.status, "Retry", UpdateStory);
            }
        }

        /// <summary>
        /// The AutoPlayVM instance receives the status on both success and failure, after this
        /// popup has closed or the error message has been created.
        /// </summary>
        private void UpdateStoryCallback(bool status)
        {
            storyRequestPending = false;
            if (status)
            {
                Close();
            }
            else
            {
                MessageVM.CreateMessage("Error", Service.QuestService.status, "Retry", UpdateStory);
            }

            var clashTutsVM = BaseVM.Instance<AutoPlayVM>();
            clashTutsVM.UpdateStoryCallback(status);
        }

        /// <summary>
        /// Closes the popup when the entry at storyIndex is not found; otherwise fills the bound
        /// name, portrait and message properties.
        /// </summary>
        private void Update()
        {
            CfgStory cfgStory = null;
            var usrGameAccount = Service.GameAccountService.GetUsrGameAccount();
            if (usrQuest != null)
            {
                cfgStory = Service.FarmService.GetStory(usrQuest.story[storyIndex]);
                if (cfgStory == null)
                {
                    Close();
                    return;
                }
            }
            else
            {
                cfgStory = Service.FarmService.GetStory(cfgStoryTrigger.story[storyIndex]);
                if (cfgStory == null)
                {
                    Close();
                    return;
                }
            }
            // A name of "{0}" uses the player's account name and icon in the second portrait slot.
            // The "v8_mascot1" icon alone uses the first slot. Any other entry uses the second
            // slot with its own name and icon.
            if (cfgStory.name == "{0}")
            {
                name = usrGameAccount.name;
                icon2 = usrGameAccount.icon;
                icon2Enable = true;
                iconEnable = false;
            }
            else if (cfgStory.icon == "v8_mascot1")
            {
                name = cfgStory.name;
                icon = cfgStory.icon;
                icon2Enable = false;
                iconEnable = true;
            }
            else
            {
                name = cfgStory.name;
                icon2 = cfgStory.icon;
				icon2Enable = true;
				iconEnable = false;
            }

            // The check looks for {0} in the raw message key, not in the localized text; the
            // player name fills it after Language.Get.
            if (cfgStory.message.Contains("{0}"))
            {
                message = string.Format(Language.Get(cfgStory.message), usrGameAccount.name);
            }
            else
            {
                message = Language.Get(cfgStory.message);
            }

            // Unrecognized commands do nothing. For the three zoom commands, the submap highlight
            // is skipped when no submap exists. A change notification for clearShadow is raised
            // through AppVM.CallCoroutine with zero delay, without changing its value.
            if (cfgStory.command != string.Empty)
            {
                var submapVM = VMManager.ResolveSingle<SubmapVM>();
                switch (cfgStory.command)
                {
                    case "zoomCity":
                        if (submapVM != null)
                        {
                            submapVM.HighLightACity();
                        }
                        AppVM.CallCoroutine(() =>
                        {
                            OnPropertyChanged(() => clearShadow);
                        }, 0f);
                        break;
                    case "zoomCaptial":
                        if (submapVM != null)
                        {
                            submapVM.HighlightCapital();
                        }
                        AppVM.CallCoroutine(() =>
                        {
                            OnPropertyChanged(() => clearShadow);
                        }, 0f);
                        break;
                    case "zoomNpc":
                        if (submapVM != null)
                        {
                            submapVM.HighlightANpc();
                        }
                        AppVM.CallCoroutine(() =>
                        {
                            OnPropertyChanged(() => clearShadow);
                        }, 0f);
                        break;
                }
            }
        }
    }
}
