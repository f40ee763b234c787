/*
 * Shows one crew card and keeps it in step with a BtnCrewVM. ChangeVM is the single entry point:
 * it drops the old bindings, binds labels, sprites and flags to the new view model, wires the
 * Detail, Unlock and Choose buttons to its methods, and then runs each Update handler once so the
 * card starts in the right state. Start calls ChangeVM only when a view model was assigned before
 * the card started; otherwise an owner such as a crew row calls ChangeVM directly. Passing null
 * hides the card.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Farm/btn crew")]
    public class BtnCrewView : UIView
    {
        [SerializeField]
        private UILabel lblLevel;

        [SerializeField]
        private UILabel lblName;

        [SerializeField]
        private UILabel lblShard;

        [SerializeField]
        private UIButton btnDetail;

        [SerializeField]
        private UIButton btnUnlock;

        [SerializeField]
        private UIButton btnChoose;

        [SerializeField]
        private UISprite sptIcon;

        [SerializeField]
        private UISprite sptStar;

        [SerializeField]
        private UISprite sptStarBg;

        [SerializeField]
        private UISprite sptShardProgress;

        [SerializeField]
        private GameObject objHighlight;

        [SerializeField]
        private UILabel lblCommand;

        [SerializeField]
        private UILabel lblAp;

        [SerializeField]
        private GameObject shardWidgets;

        [SerializeField]
        private GameObject objReadyToLevelUp;

        [SerializeField]
        private GameObject objStarUp;

        public BtnCrewVM viewModel
        {
            get
            {
                return (BtnCrewVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();
            if (this.viewModel != null)
            {
                this.ChangeVM(this.viewModel);
            }
        }

        /// <summary>
        /// Clearing bindings first means that when the card is reused for another crew, no
        /// callbacks from the previous view model keep writing into these widgets.
        /// </summary>
        public void ChangeVM(BtnCrewVM myVM)
        {
            this.ClearAllBindings();
            if (myVM == null)
            {
                base.gameObject.SetActive(false);
                return;
            }
            base.gameObject.SetActive(true);
            // The star-up effect is reset before anything else, so a reused card never carries it
            // over from the previous view model.
            this.objStarUp.SetActive(false);
            this.viewModel = myVM;
            this.Bind<BtnCrewVM, string>(this.viewModel, (BtnCrewVM vm) => vm.level, new EventDelegate.Callback(this.UpdateLevel));
            this.Bind<BtnCrewVM, string>(this.lblLevel, this.viewModel, (BtnCrewVM vm) => vm.level, true);
            this.Bind<BtnCrewVM, string>(this.lblName, this.viewModel, (BtnCrewVM vm) => vm.name, true);
            this.Bind<BtnCrewVM, string>(this.lblShard, this.viewModel, (BtnCrewVM vm) => vm.shard, true);
            this.Bind<BtnCrewVM, string>(this.sptIcon, this.viewModel, (BtnCrewVM vm) => vm.icon, null, default(EventDelegate.Callback));
            this.Bind<BtnCrewVM, string>(this.sptStar, this.viewModel, (BtnCrewVM vm) => vm.star, null, default(EventDelegate.Callback));
            this.Bind<BtnCrewVM, string>(this.lblAp, this.viewModel, (BtnCrewVM vm) => vm.ap, true);
            this.Bind<BtnCrewVM, bool>(this.objHighlight, this.viewModel, (BtnCrewVM vm) => vm.highlight);
            this.Bind<BtnCrewVM, bool>(this.objReadyToLevelUp, this.viewModel, (BtnCrewVM vm) => vm.readyToLevelUp);
            this.Bind<BtnCrewVM, bool>(this.viewModel, (BtnCrewVM vm) => vm.equipped, new EventDelegate.Callback(this.UpdateEquipped));
            this.Bind(this.btnDetail, new EventDelegate.Callback(this.viewModel.Detail), "07_sfx/sfx generic click");
            this.Bind(this.btnUnlock, new EventDelegate.Callback(this.viewModel.Unlock), "07_sfx/sfx generic click");
            this.Bind(this.btnChoose, new EventDelegate.Callback(this.viewModel.Choose), "07_sfx/sfx generic click");
            this.Bind<BtnCrewVM, bool>(this.viewModel, (BtnCrewVM vm) => vm.toBeUnlocked, new EventDelegate.Callback(this.UpdatedUnlockBtn));
            this.Bind<BtnCrewVM, bool>(this.viewModel, (BtnCrewVM vm) => vm.canChoose, new EventDelegate.Callback(this.UpdateChooseBtn));
            this.Bind<BtnCrewVM, float>(this.viewModel, (BtnCrewVM vm) => vm.shardProgress, new EventDelegate.Callback(this.UpdatedShardProgress));
            this.Bind<BtnCrewVM, string>(this.viewModel, (BtnCrewVM vm) => vm.icon, new EventDelegate.Callback(this.UpdateIcon));
            // These direct calls apply the current flags right after binding, so buttons, shard
            // bar, command label and icon match the view model from the first frame.
            this.UpdatedUnlockBtn();
            this.UpdateChooseBtn();
            this.UpdatedShardProgress();
            this.UpdateEquipped();
            this.UpdateIcon();
            // justUnlocked is consumed here: it is set back to false after the effect is shown.
            // Calling ChangeVM again with the same view model therefore does not replay the
            // star-up effect.
            if (this.viewModel.justUnlocked)
            {
                this.objStarUp.SetActive(true);
                this.viewModel.justUnlocked = false;
            }
            else
            {
                this.objStarUp.SetActive(false);
            }
            this.VMChanged();
        }

        private void UpdateLevel()
        {
            this.lblLevel.text = this.viewModel.level;
        }

        /// <summary>
        /// An empty icon name hides both the icon and the star background. A null icon does not
        /// equal string.Empty, so it leaves them shown.
        /// </summary>
        private void UpdateIcon()
        {
            this.sptStarBg.gameObject.SetActive(this.viewModel.icon != string.Empty);
            this.sptIcon.gameObject.SetActive(this.viewModel.icon != string.Empty);
        }

        /// <summary>
        /// The command label has three states. Equipped gives "Assigned". Not equipped but with a
        /// crew config gives "Select". With no config it gives "Clear". The choose button is
        /// disabled only while the crew is equipped.
        /// </summary>
        private void UpdateEquipped()
        {
            if (this.viewModel.equipped)
            {
                this.lblCommand.text = Language.Get("Assigned");
            }
            else if (this.viewModel.cfgCrew != null)
            {
                this.lblCommand.text = Language.Get("Select");
            }
            else
            {
                this.lblCommand.text = Language.Get("Clear");
            }
            this.btnChoose.isEnabled = !this.viewModel.equipped;
        }

        /// <summary>
        /// Locked crews that can still be unlocked have Detail disabled and the Unlock button
        /// shown. The shard widgets are shown only when the crew is neither choosable nor waiting
        /// to be unlocked.
        /// </summary>
        private void UpdatedUnlockBtn()
        {
            this.btnDetail.isEnabled = !this.viewModel.toBeUnlocked;
            this.btnUnlock.gameObject.SetActive(this.viewModel.toBeUnlocked);
            // The shard rule also appears in UpdateChooseBtn, because a change in either
            // toBeUnlocked or canChoose must recompute it.
            this.shardWidgets.gameObject.SetActive(!this.viewModel.canChoose && !this.viewModel.toBeUnlocked);
        }

        private void UpdateChooseBtn()
        {
            // For example, with canChoose true the Choose button shows and the shards hide. With
            // both flags false the shards show.
            this.btnChoose.gameObject.SetActive(this.viewModel.canChoose);
            this.shardWidgets.gameObject.SetActive(!this.viewModel.canChoose && !this.viewModel.toBeUnlocked);
        }

        /// <summary>
        /// The shard sprite is optional on the prefab. When present, its fillAmount takes
        /// shardProgress directly, so the value is expected in the 0 to 1 fill range.
        /// </summary>
        private void UpdatedShardProgress()
        {
            if (this.sptShardProgress != null)
            {
                this.sptShardProgress.fillAmount = this.viewModel.shardProgress;
            }
        }
    }
}
