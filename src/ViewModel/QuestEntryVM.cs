/*
 * Backs one row in a quest list. UpdateContent takes a quest record, a row type and a recommended
 * flag, and fills the bound title, time, grade, progress and button-visibility properties. A
 * questType that is not the empty string turns the row into a separator with no buttons and no
 * bindings. For a real quest, the row binds to the quest's progress property, so each change
 * reruns UpdateTimeQuest for time quests or UpdateAdvQuest for every other type; these recompute
 * the shown text and which action button appears. Go, Claim, Free and Speedup call QuestService or
 * other view models, and Select leaves this row the only selected open one while telling
 * PanelQuestsVM to show this quest's rewards.
 */
using System.Linq;

using UnityEngine;
using View;

using Model;
using Model.Item;
using Model.Game;

using Service;

namespace ViewModel
{
    [ViewModel(typeof(QuestEntryView))]
    public class QuestEntryVM : BaseVM
    {
        /// <summary>
        /// Input record read from the constructor's bundle; an empty questType marks a quest row,
        /// and any other value, null included, marks a separator row.
        /// </summary>
        public class Parameters
        {
            public UsrQuest usrQuest;
            public string questType;
            public bool isRecommended;
        }
        
        private string _title = "title";
        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        private string _time = string.Empty;
        public string time
        {
            get { return _time; }
            set { SetProperty(ref _time, value, () => time); }
        }

        private string _grade = "grade";
        public string grade
        {
            get { return _grade; }
            set { SetProperty(ref _grade, value, () => grade); }
        }

        private float _progress;
        public float progress
        {
            get { return _progress; }
            set { SetProperty(ref _progress, value, () => progress); }
        }

        private UsrQuest _usrQuest;
        public UsrQuest usrQuest
        {
            get { return _usrQuest; }
            set { SetProperty(ref _usrQuest, value, () => usrQuest); }
        }

        private string _questType = string.Empty;
        public string questType
        {
            get { return _questType; }
            set { SetProperty(ref _questType, value, () => questType); }
        }

        private bool _selected;
        public bool selected
        {
            get { return _selected; }
            set { SetProperty(ref _selected, value, () => selected); }
        }

        private bool _started;
        public bool started
        {
            get { return _started; }
            set { SetProperty(ref _started, value, () => started); }
        }

        /// <summary>
        /// Read by UpdateTimeQuest, which compares it with minutesToFinishProgress * 60; e.g. 10
        /// minutes left needs a value of at least 600 for the free button to show.
        /// </summary>
        private int _freeAceleration;
        public int freeAceleration
        {
            get { return _freeAceleration; }
            set { SetProperty(ref _freeAceleration, value, () => freeAceleration); }
        }

        private bool _showFreeButton;
        public bool showFreeButton
        {
            get { return _showFreeButton; }
            set { SetProperty(ref _showFreeButton, value, () => showFreeButton); }
        }

        private bool _showClaimButton;
        public bool showClaimButton
        {
            get { return _showClaimButton; }
            set { SetProperty(ref _showClaimButton, value, () => showClaimButton); }
        }

        private bool _showSpeedUpButton;
        public bool showSpeedUpButton
        {
            get { return _showSpeedUpButton; }
            set { SetProperty(ref _showSpeedUpButton, value, () => showSpeedUpButton); }
        }

        private bool _showGoButton;
        public bool showGoButton
        {
            get { return _showGoButton; }
            set { SetProperty(ref _showGoButton, value, () => showGoButton); }
        }

        private bool _showButton;
        public bool showButton
        {
            get { return _showButton; }
            set { SetProperty(ref _showButton, value, () => showButton); }
        }

        private bool _showSeparater;
        public bool showSeparater
        {
            get { return _showSeparater; }
            set { SetProperty(ref _showSeparater, value, () => showSeparater); }
        }

        private bool _isRecommended;
        public bool isRecommended
        {
            get { return _isRecommended; }
            set { SetProperty(ref _isRecommended, value, () => isRecommended); }
        }
        
        /// <summary>
        /// Fetched again on every UpdateContent call; Go stores the selected adventure quest in it,
        /// and the progress refresh for non-time quests reads it.
        /// </summary>
        UsrGameAccount acc;
        
        /// <summary>
        /// Acceleration popup opened by Speedup; UpdateTimeQuest closes and clears it once the
        /// quest reaches the finished state.
        /// </summary>
        public BaseVM popupVm;

        /// <summary>
        /// Without a bundle the properties keep their defaults until UpdateContent is called.
        /// </summary>
        public QuestEntryVM(VMBundle parameterBundle = null) : base()
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        #region methods

        /// <summary>
        /// Marks this row selected and clears the flag on every other row that is not closed, then,
        /// if a quest is attached and PanelQuestsVM resolves, asks it to show this quest's reward
        /// bundle.
        /// </summary>
        public void Select()
        {
            selected = true;

            var list = VMManager.ResolveMult<QuestEntryVM>(e => !e.closed && e != this);
            foreach (var other in list)
            {
                other.selected = false;
            }

            var vm = VMManager.ResolveSingle<PanelQuestsVM>();
            if (vm != null && usrQuest != null)
            {
                vm.UpdateRewards(usrQuest.repoId, usrQuest.cfgRewardBundle);
            }
        }
        
        /// <summary>
        /// Time quests are selected and then started through QuestService; any other type is stored
        /// as the account's selected adventure quest and the quest panel closes. usrQuest and acc
        /// must already be set by UpdateContent.
        /// </summary>
        public void Go()
        {
            if (usrQuest.questType == QuestType.Time)
            {
                Select();
                QuestService.StartRegularQuest(usrQuest.id, Callback);
            }
            else
            {
                acc.selectedAdvQuest = usrQuest;
                var vm = VMManager.ResolveSingle<PanelQuestsVM>();
                if (vm != null) vm.Close();
            }
        }

        /// <summary>
        /// Shared by Go and Free: on failure it shows QuestService.status in an error message, and
        /// on success it does nothing.
        /// </summary>
        private void Callback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", QuestService.status, "OK");
            }
        }
        
        /// <summary>
        /// Picks the claim request by quest kind: time quests use the regular claim; other quests
        /// look up their quest set and use the daily claim when the set type is Daily, and the
        /// adventure claim otherwise, including when no set is found.
        /// </summary>
        public void Claim()
        {
            if (usrQuest.questType == QuestType.Time)
            {
                QuestService.ClaimRegularQuestReward(usrQuest.id, RewardCallback);
            }
            else
            {
                var set = RepositoryDao<CfgRegularQuestSet>.Get(usrQuest.setId);
                if (set != null && set.setType == QuestSetType.Daily)
                    QuestService.ClaimDailyQuestReward(usrQuest.id, RewardCallback);
                else
                    QuestService.ClaimAdventureQuestReward(usrQuest.id, RewardCallback);
            }
        }

        /// <summary>
        /// On success this row is handed to the open PanelQuestsVM through AissignReward; on
        /// failure only the error message is shown.
        /// </summary>
        private void RewardCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", QuestService.status, "OK");
                return;
            }
            
            var vm = VMManager.ResolveSingle<PanelQuestsVM>(e => !e.closed);
            if (vm != null) vm.AissignReward(this);
        }

        /// <summary>
        /// Reached when showFreeButton is true; selects the row and sends the update request for
        /// this quest's repoId, reporting failure through Callback.
        /// </summary>
        public void Free()
        {
            Select();
            QuestService.UpdateRegularQuest(usrQuest.repoId, string.Empty, 0, false, Callback, true);
        }

        /// <summary>
        /// The created popup is kept in popupVm so UpdateTimeQuest can close it when the quest
        /// finishes.
        /// </summary>
        public void Speedup()
        {
            Select();
            popupVm = PanelRegularQuestProgressVM.CreateAccelerate(usrQuest.repoId);
        }
        #endregion
        
        #region static
        /// <summary>
        /// A fresh Parameters has questType null, which is not equal to string.Empty, so the
        /// created row takes the separator branch of UpdateContent and never touches the null
        /// quest.
        /// </summary>
        public static QuestEntryVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new Parameters();
            bundle.Write(parameters);
            return CreateViewModel<QuestEntryVM>(bundle);
        }

        /// <summary>
        /// Can be called again to reuse the row for another quest; both quest branches clear old
        /// bindings first, so only the new quest's progress drives updates.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            acc = GameAccountService.GetUsrGameAccount();
            usrQuest = parameters.usrQuest;
            questType = parameters.questType;
            isRecommended = parameters.isRecommended;

            // Only the exact empty string selects the quest layout; null or any other text gives a
            // separator.
            if (questType == string.Empty)
            {
                showButton = true;
                showSeparater = false;
                title = QuestService.GetQuestTitle(usrQuest);
                // Time quests go through Rebind; every other type first refreshes its progress
                // from the account, then binds and runs UpdateAdvQuest once so the row is filled
                // before the first change.
                switch (usrQuest.questType)
                {
                    case QuestType.Time: Rebind(); break;
                    default:
                        ClearBindings();
                        usrQuest.UpdateProgress(acc);
                        this.Bind(usrQuest, u => u.progress, UpdateAdvQuest); UpdateAdvQuest();
                        break;
                }
                // Builds the grade text from the grade number, e.g. grade 3 gives
                // "v8_quest_grade3".
                grade = string.Format("v8_quest_grade{0}", usrQuest.grade);
            }
            else
            {
                showButton = false;
                showSeparater = true;
                // Clearing drops any progress binding left from an earlier quest so it cannot
                // overwrite this separator row.
                ClearBindings();
            }
        }

        /// <summary>
        /// Shows an achieved-over-required count when there is no remaining-time text or the quest
        /// is complete, otherwise the remaining-time text; exactly one of Claim and Go shows, split
        /// at progress 1.
        /// </summary>
        private void UpdateAdvQuest()
        {
            progress = usrQuest.progress;
            if (usrQuest.timeToFinishProgress == string.Empty || progress >= 1f)
            {
                switch (usrQuest.questType)
                {
                    // For these three types both values are divided by 60 with integer division
                    // before display; e.g. achieved 150 and req 300 show 2/5, and achieved is
                    // capped at req.
                    case QuestType.TradeMin:
                    case QuestType.MiningMin:
                    case QuestType.SmugglingMin:
                        time = string.Format("{0}/{1}", Mathf.Min(usrQuest.achieved / 60, usrQuest.req / 60), usrQuest.req / 60);
                        break;
                    default:
                        // Achieved is capped at req, so e.g. achieved 12 with req 10 shows 10/10.
                        time = string.Format("{0}/{1}", Mathf.Min(usrQuest.achieved, usrQuest.req), usrQuest.req);
                        break;
                }
            }
            else
            {
                time = usrQuest.timeToFinishProgress;
            }

            showFreeButton = false;
            showClaimButton = progress >= 1f;
            showSpeedUpButton = false;
            showGoButton = progress < 1f;
        }

        /// <summary>
        /// Clears earlier bindings before binding so repeated UpdateContent calls do not stack
        /// handlers, then runs UpdateTimeQuest once to fill the row straight away.
        /// </summary>
        private void Rebind()
        {
            ClearBindings();
            this.Bind(usrQuest, u => u.progress, UpdateTimeQuest);
            UpdateTimeQuest();
        }

        /// <summary>
        /// Three states: not started shows the full duration and Go; started below progress 1 shows
        /// the remaining time and either Free or SpeedUp; finished shows Claim.
        /// </summary>
        private void UpdateTimeQuest()
        {
            if (!usrQuest.started)
            {
                // req is divided by 60 before formatting; e.g. req 3600 passes 60 to
                // Helpers.FormatTime.
                time = Helpers.FormatTime(((float)usrQuest.req) / 60f);
                progress = 0f;
                showFreeButton = false;
                showClaimButton = false;
                showSpeedUpButton = false;
                showGoButton = true;
            }
            else if (usrQuest.progress < 1f) // in progress
            {
                time = usrQuest.timeToFinishProgress;
                progress = usrQuest.progress;
                // Free shows only when some minutes remain and freeAceleration covers them at 60
                // per minute; e.g. 5 minutes left needs at least 300. SpeedUp shows exactly when
                // Free does not.
                showFreeButton = usrQuest.started && usrQuest.minutesToFinishProgress > 0 && freeAceleration >= usrQuest.minutesToFinishProgress * 60;
                showSpeedUpButton = !showFreeButton;
                showClaimButton = false;
                showGoButton = false;
            }
            else // finished
            {
                time = Language.Get("Finished");
                progress = 1f;
                showFreeButton = false;
                showClaimButton = true;
                showSpeedUpButton = false;
                showGoButton = false;

                // Closes an acceleration popup opened by Speedup once the quest is done and clears
                // the reference, so a later update does not close it again.
                if (popupVm != null)
                {
                    popupVm.Close();
                    popupVm = null;
                }

            }
        }
        #endregion
    }
}
