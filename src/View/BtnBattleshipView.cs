/*
 * Displays one battleship button. ChangeVM binds the labels, icon, star sprite, highlight and
 * level-up marker to the view model and wires the detail and unlock buttons, or hides the button
 * when given null. The unlock state decides whether the detail button or the unlock button is
 * usable and whether the shard widgets show. A one-shot flag on the view model plays the star-up
 * effect once after unlocking.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    // 05_Prefabs/UI/Farm/btn battleship
    [View("05_Prefabs/UI/Farm/btn battleship")]
    public class BtnBattleshipView : UIView
    {
        [SerializeField]
        UILabel lblLevel;
        [SerializeField]
        UILabel lblName;
        [SerializeField]
        UILabel lblShard;
        [SerializeField]
        UILabel lblStack;
        [SerializeField]
        UIButton btnDetail;
        [SerializeField]
        UISprite sptIcon;
        [SerializeField]
        UISprite sptStar;
        [SerializeField]
        UISprite sptShardProgress;
        [SerializeField]
        GameObject objHighlight;
        [SerializeField]
        UIButton btnUnlock;
        [SerializeField]
        GameObject shardWidgets;
        [SerializeField]
        GameObject objReadyToLevelUp;
        [SerializeField]
        GameObject objStarUp;
        
        public new BtnBattleshipVM viewModel
        {
            get { return (BtnBattleshipVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            
            
            if (viewModel != null)
            {
                ChangeVM(viewModel);
            }
        }

        public void ChangeVM(BtnBattleshipVM myVM)
        {
            // Clearing before rebinding keeps a reused button from following its previous view
            // model.
            ClearAllBindings();
            if (myVM == null)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            
            viewModel = myVM;

            Bind<BtnBattleshipVM, string>(lblLevel, viewModel, vm => vm.level, true);
            Bind<BtnBattleshipVM, string>(lblName, viewModel, vm => vm.name, true);
            Bind<BtnBattleshipVM, string>(lblStack, viewModel, vm => vm.stack, true); 
            Bind<BtnBattleshipVM, string>(lblShard, viewModel, vm => vm.shard, true); 
            Bind<BtnBattleshipVM, string>(sptIcon, viewModel, vm => vm.icon);
            Bind<BtnBattleshipVM, string>(sptStar, viewModel, vm => vm.star);
            Bind<BtnBattleshipVM, bool>(objHighlight, viewModel, vm => vm.highlight);
            Bind<BtnBattleshipVM, bool>(objReadyToLevelUp, viewModel, vm => vm.readyToLevelUp);
            Bind(btnDetail, viewModel.Detail, "07_sfx/sfx generic click");
            Bind(btnUnlock, viewModel.Unlock, "07_sfx/sfx generic click");
            Bind<BtnBattleshipVM, bool>(viewModel, vm => vm.toBeUnlocked, UpdatedUnlockBtn);
            Bind<BtnBattleshipVM, float>(viewModel, vm => vm.shardProgress, UpdatedShardProgress);
            
            
            
            
            // Applies the current unlock and shard state once; the bindings above handle later
            // changes.
            UpdatedUnlockBtn();
            UpdatedShardProgress();
            // justUnlocked is consumed here: the effect shows on this bind and the flag is
            // cleared, so the next rebind of the same view model does not replay it.
            if (viewModel.justUnlocked)
            {
                objStarUp.SetActive(true);
                viewModel.justUnlocked = false;
            }
            else
            {
                objStarUp.SetActive(false);
            }
            
            VMChanged();
        }

        void UpdatedUnlockBtn()
        {
            // A ship still to be unlocked gets a disabled detail button, a visible unlock button
            // and hidden shard widgets; an unlocked ship gets the reverse.
            btnDetail.isEnabled = !viewModel.toBeUnlocked;
            btnUnlock.gameObject.SetActive( viewModel.toBeUnlocked );
            shardWidgets.gameObject.SetActive( !viewModel.toBeUnlocked  );
        }

        void UpdatedShardProgress()
        {
            // fillAmount is the drawn portion of the progress sprite, from 0 to 1.
            sptShardProgress.fillAmount = viewModel.shardProgress;
        }
    }
}
