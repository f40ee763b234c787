/*
 * Drives the recommended-quest panel from the logged-in account's recommendedQuest. Once login is
 * done, it binds to the account and recomputes its display properties whenever the quest or
 * tutorialSkipped changes, and again on each localisation event. Go and Claim act on currentQuest
 * through QuestService, and ClaimCallback turns the first pending reward bundle into a list of
 * icon names. The static event subscriptions made in the constructor are only removed in Close, so
 * Close must run for the instance to stop reacting to login and language events.
 */
using System.Collections.Generic;
using UnityEngine;
using ViewModel;
using Service;
using Model;
using Model.Game;
using Model.SubMap;
using Model.Item;

namespace ViewModel
{
    [ViewModel(typeof(View.RecommendedQuestView))]
    public class RecommendedQuestVM : BaseVM
    {
        /// <summary>
        /// It is empty because the panel takes all its data from the account, not from the bundle.
        /// </summary>
        public class Parameters
        {

        }

        public string title
        {
            get { return _title; }
            set
            {
                SetProperty(ref _title, value, () => title);
            }
        }
        public string grade
        {
            get { return _grade; }
            set
            {
                SetProperty(ref _grade, value, () => grade);
            }
        }
        public bool go
        {
            get { return _go; }
            set
            {
                SetProperty(ref _go, value, () => go);
            }
        }
        public bool claim
        {
            get { return _claim; }
            set
            {
                SetProperty(ref _claim, value, () => claim);
            }
        }
        public bool active
        {
            get { return _active; }
            set
            {
                SetProperty(ref _active, value, () => active);
            }
        }
        public bool mandatory
        {
            get { return _mandatory; }
            set
            {
                SetProperty(ref _mandatory, value, () => mandatory);
            }
        }
        public List<string> rewards
        {
            get { return _rewards; }
            set
            {
                SetProperty(ref _rewards, value, () => rewards);
            }
        }
        public float progress
        {
            get { return _progress; }
            set
            {
                SetProperty(ref _progress, value, () => progress);
            }
        }
        /// <summary>
        /// Only UpdateQuest assigns this, and only after checking acc. A non-null currentQuest
        /// therefore implies acc is set, which Go relies on when it uses acc.
        /// </summary>
        public UsrQuest currentQuest
        {
            get { return _currentQuest; }
            private set
            {
                SetProperty(ref _currentQuest, value, () => currentQuest);
            }
        }

        public RecommendedQuestVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            // Subscribing covers later logins, and the loginDone check covers a login that
            // finished before this object existed.
            GameAccountService.onLoginDone += OnLoginDone;
            if (GameAccountService.loginDone)
            {
                OnLoginDone();
            }

            // Re-running UpdateQuest on a localisation event fetches the title from
            // QuestService.GetQuestTitle again.
            PanelLanguageVM.onLocalize += UpdateQuest;
        }

        public override void Close()
        {
            // Handlers are removed only on the first Close, but base.Close still runs every time.
            if (!closed)
            {
                GameAccountService.onLoginDone -= OnLoginDone;
                PanelLanguageVM.onLocalize -= UpdateQuest;
            }

            base.Close();
        }

        public void Go()
        {
            if (currentQuest == null)
            {
                return;
            }

            // Time quests are started through QuestService and report failure via Callback. All
            // other types are instead recorded on the account as its recommended quest.
            if (currentQuest.questType == QuestType.Time)
            {
                QuestService.StartRegularQuest(currentQuest.id, Callback);
            }
            else
            {
                if (currentQuest.questType == QuestType.ExamineLand)
                {
                    // ExamineLand quests need a submap config for the player's current planet.
                    // Without one the player gets a message and nothing else happens, including
                    // the story panel.
                    CfgSubMap kUsrSubMap = RepositoryDao<CfgSubMap>.Get(acc.currentPlanetId);

                    if (kUsrSubMap == null)
                    {
                        MessageVM.CreateMessage("Info", "This quest requires you to be on a planet.", "OK");
                        return;
                    }
                }

                acc.SetRecommendedQuest(currentQuest);
            }

            // The story panel opens regardless of the status later reported to Callback.
            if (currentQuest.story.Length > 0)
            {
                PanelStoryVM.Create(currentQuest, null);
            }
        }

        /// <summary>
        /// Only failures are reported, with QuestService.status supplying the error text.
        /// </summary>
        private void Callback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", QuestService.status, "OK");
            }
        }

        public void Claim()
        {
            if (currentQuest == null)
            {
                return;
            }

            QuestService.ClaimAdventureQuestReward(currentQuest.id, ClaimCallback);
        }

        /// <summary>
        /// On success, the first pending reward bundle is converted to icon names and then deleted.
        /// On either outcome, the AutoPlayVM instance is told the status at the end.
        /// </summary>
        private void ClaimCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", QuestService.status, "OK");
            }
            else
            {
                AppVM.PlaySfx("sfx reward");
                // Counts the icons added so far. The same dictionary is shared by both loops, so
                // the cap of five per icon spans items and consumables together.
                Dictionary<string, int> dict = new Dictionary<string, int>();
                Model.Game.UsrRewardBundle usrRewardBundle = ItemService.GetFirstUsrRewardBundle();
                if (usrRewardBundle != null)
                {
                    // Icons from an earlier claim are dropped before the new bundle's icons are
                    // added.
                    _rewards.Clear();
                    if (usrRewardBundle.itemList.Count > 0)
                    {
                        for (int i = 0; i < usrRewardBundle.itemList.Count; i++)
                        {
                            // Each id is first looked up as a CfgThing and falls back to
                            // CfgModifier only when no thing exists. The continue skips the
                            // modifier lookup even when the cap blocked the thing's icon.
                            Model.Item.CfgThing equipmentThing = ItemService.GetCfgThingByCfgId(usrRewardBundle.itemList[i]);
                            if (equipmentThing != null)
                            {
                                // Caps repeats: if seven ids share one icon, it is added five
                                // times and the sixth and seventh are skipped.
                                if (dict.GetValueOrDefault(equipmentThing.icon, 0) < 5)
                                {
                                    _rewards.Add(equipmentThing.icon);
                                    dict[equipmentThing.icon] = dict.GetValueOrDefault(equipmentThing.icon, 0) + 1;
                                }
                                continue;
                            }

                            Model.Item.CfgModifier modifier = RepositoryDao<Model.Item.CfgModifier>.Get(usrRewardBundle.itemList[i]);
                            if (modifier != null && dict.GetValueOrDefault(modifier.icon, 0) < 5)
                            {
                                _rewards.Add(modifier.icon);
                                dict[modifier.icon] = dict.GetValueOrDefault(modifier.icon, 0) + 1;
                            }
                        }
                    }

                    if (usrRewardBundle.consumableList.Count > 0)
                    {
                        for (int i = 0; i < usrRewardBundle.consumableList.Count; i++)
                        {
                            Model.Item.CfgThing consumableThing = ItemService.GetCfgThingByCfgId(usrRewardBundle.consumableList[i]);
                            if (consumableThing != null)
                            {
                                if (dict.GetValueOrDefault(consumableThing.icon, 0) < 5)
                                {
                                    _rewards.Add(consumableThing.icon);
                                    dict[consumableThing.icon] = dict.GetValueOrDefault(consumableThing.icon, 0) + 1;
                                }
                                continue;
                            }

                            Model.Item.CfgModifier modifier = RepositoryDao<Model.Item.CfgModifier>.Get(usrRewardBundle.consumableList[i]);
                            if (modifier != null && dict.GetValueOrDefault(modifier.icon, 0) < 5)
                            {
                                _rewards.Add(modifier.icon);
                                dict[modifier.icon] = dict.GetValueOrDefault(modifier.icon, 0) + 1;
                            }
                        }
                    }

                    // Currency and VIP rewards add one fixed icon each, whatever the amount; for
                    // example, a gemCount of 500 still adds a single gem icon.
                    if (usrRewardBundle.gemCount > 0L)
                    {
                        _rewards.Add("icon_gems1");
                    }

                    if (usrRewardBundle.money > 0L)
                    {
                        _rewards.Add("icon_res_cash1");
                    }

                    if (usrRewardBundle.resource1 > 0L)
                    {
                        _rewards.Add("icon_res_power1");
                    }

                    if (usrRewardBundle.resource2 > 0L)
                    {
                        _rewards.Add("icon_res_metal1");
                    }

                    if (usrRewardBundle.resource3 > 0L)
                    {
                        _rewards.Add("icon_res_dm1");
                    }

                    if (usrRewardBundle.vipPoint > 0)
                    {
                        _rewards.Add("icon_vip1");
                    }

                    // The list was changed in place through the backing field, bypassing the
                    // rewards setter, so the change is announced explicitly here.
                    OnPropertyChanged(() => rewards);
                    // The consumed bundle is deleted by its repoId once its icons are collected.
                    IapService.DeleteUsrRewardBundle(usrRewardBundle.repoId);
                }
            }

            // Runs for both success and failure, and also when no reward bundle was found.
            BaseVM.Instance<AutoPlayVM>(true).ClaimRewardCallback(status);
        }

        public static RecommendedQuestVM Create()
        {
            VMBundle bundle = new VMBundle();
            Parameters parameters = new Parameters { };
            bundle.Write(parameters);
            return CreateViewModel<RecommendedQuestVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
        }

        /// <summary>
        /// Runs on each login: earlier bindings are cleared and the account is fetched again. It is
        /// bound so that recommendedQuest or tutorialSkipped changes rerun UpdateQuest, and then
        /// UpdateQuest runs once for the current state.
        /// </summary>
        void OnLoginDone()
        {
            ClearBindings();
            acc = GameAccountService.GetUsrGameAccount();
            Bind(acc, g => g.recommendedQuest, UpdateQuest);
            Bind(acc, g => g.tutorialSkipped, UpdateQuest);
            UpdateQuest();
        }

        void UpdateQuest()
        {
            // Before login acc is null, so the panel keeps its default values.
            if (acc == null)
            {
                return;
            }

            currentQuest = acc.recommendedQuest;
            if (currentQuest != null)
            {
                active = true;
                title = QuestService.GetQuestTitle(currentQuest);
                // Builds a key from the quest grade; for example, grade 3 gives "v8_quest_grade3".
                grade = string.Format("v8_quest_grade{0}", currentQuest.grade);
                // go and claim are complementary: a progress of 0.4 sets go, while 1.0 or more
                // sets claim.
                go = currentQuest.progress < 1.0f;
                claim = currentQuest.progress >= 1.0f;
                mandatory = currentQuest.mandatory;
                progress = currentQuest.progress;
            }
            else
            {
                // Only active changes here; title, progress and the other properties keep the last
                // quest's values while inactive.
                active = false;
            }
        }

        /// <summary>
        /// This placeholder is shown until a quest is loaded.
        /// </summary>
        private string _title = "title";
        private string _grade = string.Empty;
        private bool _go;
        private bool _claim;
        private bool _active;
        private bool _mandatory;
        private float _progress = 0.0f;
        /// <summary>
        /// Created once and refilled in place by ClaimCallback rather than replaced.
        /// </summary>
        private List<string> _rewards = new List<string>();
        private UsrGameAccount acc = null;
        private UsrQuest _currentQuest;
    }
}
