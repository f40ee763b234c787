/*
 * Shows one quest row: title, time, type, grade, a progress bar and its action buttons. Start
 * binds labels and buttons to the view model and shows or hides the selection mark, separator,
 * button group and each action button from the view model's flags. The progress bar and the row
 * background are set once in Start, then refreshed through bindings when progress or isRecommended
 * changes.
 */
using System.Linq;
using UnityEngine;
using ViewModel;

namespace View
{
    /// <summary>
    /// Quest entry on quest panel window
    /// </summary>
    [ViewAttribute("05_Prefabs/UI/Farm/quest entry")]
    public class QuestEntryView : UIView
    {
        [SerializeField]
        private UILabel lblTitle;
        [SerializeField]
        private UILabel lblTime;
        [SerializeField]
        private UILabel lblQuestType;
        [SerializeField]
        private UIButton btnGo;
        [SerializeField]
        private UIButton btnFree;
        [SerializeField]
        private UIButton btnSpeedup;
        [SerializeField]
        private UIButton btnSelect;
        [SerializeField]
        private UIButton btnClaim;
        [SerializeField]
        private UISprite sptGrade;
        [SerializeField]
        private UISprite sptBar;

        [SerializeField]
        private UISprite sptBg;

        [SerializeField]
        private GameObject objSelected;
        [SerializeField]
        private GameObject objSeparater;
        [SerializeField]
        private GameObject objButton;

        /// <summary>
        /// Sprite names can be changed in the prefab. The recommended background replaces this one
        /// when isRecommended is true.
        /// </summary>
        [SerializeField]
        private string bgNormal = "v8_bg_big5";
        [SerializeField]
        private string bgRecommended = "v8_bg_14";

        public ViewModel.QuestEntryVM viewModel
        {
            get
            {
                return base.viewModel as ViewModel.QuestEntryVM;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();

            //Bind binds text in the View to the model.
            Bind(lblTitle, viewModel, vm => vm.title, true);
            Bind(lblTime, viewModel, vm => vm.time, true);
            Bind(lblQuestType, viewModel, vm => vm.questType, true);
            Bind(sptGrade, viewModel, vm => vm.grade);
            
            Bind(btnGo, viewModel.Go, "07_sfx/sfx generic click");
            Bind(btnFree, viewModel.Free, "07_sfx/sfx generic click");
            Bind(btnSpeedup, viewModel.Speedup, "07_sfx/sfx generic click");
            Bind(btnSelect, viewModel.Select, "07_sfx/sfx generic click");
            Bind(btnClaim, viewModel.Claim, "07_sfx/sfx generic click");

            Bind(objSelected, viewModel, vm => vm.selected);
            Bind(objSeparater, viewModel, vm => vm.showSeparater);
            Bind(objButton, viewModel, vm => vm.showButton);
            // Each action button is shown by its own flag, inside objButton, which has a flag of
            // its own.
            Bind(btnClaim.gameObject, viewModel, vm => vm.showClaimButton);
            Bind(btnGo.gameObject, viewModel, vm => vm.showGoButton);
            Bind(btnSpeedup.gameObject, viewModel, vm => vm.showSpeedUpButton);
            Bind(btnFree.gameObject, viewModel, vm => vm.showFreeButton);
            Bind(viewModel, vm => vm.progress, UpdateProgress);
            Bind(viewModel, vm => vm.isRecommended, this.UpdateBG);

            // Bind only reacts to later changes, so the starting bar and background are set here.
            this.UpdateProgress();
            this.UpdateBG();
        }

        private void UpdateBG()
        {
            this.sptBg.spriteName = viewModel.isRecommended ? this.bgRecommended : this.bgNormal;
            // The select button's normal sprite is set to the same background, so the button at
            // rest matches the row.
            this.btnSelect.normalSprite = this.sptBg.spriteName;
        }

        private void UpdateProgress()
        {
            // fillAmount runs from 0 (empty) to 1 (full), so progress 0.25 fills a quarter of the
            // bar.
            this.sptBar.fillAmount = viewModel.progress;
        }
    }
}
