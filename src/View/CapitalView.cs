/*
 * Draws a capital on the submap. It first moves itself under the object tagged submap_root. It
 * then binds the icon, position, battle state, progress and remaining-time text of CapitalVM to
 * its sprite, UI root, fill sprite and label. Start calls the three update methods once, so the
 * view is correct before any change notification arrives, and then starts UpdateCell to push
 * per-cell data into the child CapitalCellView components. While a battle runs, Update limits
 * calls to viewModel.UpdateTime to one per updateInterval seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using UBootstrap;
using USingleton;
using Vector3 = UnityEngine.Vector3;

namespace View
{
	[View("05_Prefabs/Submap/capital")]
    public class CapitalView : UIView
    {

        [SerializeField] private SpriteRenderer srCapital;
        
        [SerializeField] private GameObject objUI;
        [SerializeField] private UISprite sptTimeRemain;
        [SerializeField] private UILabel lblTimeRemain;
        
        public ViewModel.CapitalVM viewModel
        {
            get {
                return (ViewModel.CapitalVM)base.viewModel;
            }
            set {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();
            var subMapRoot = GameObject.FindGameObjectWithTag("submap_root");
            // If the scene has no submap root, the view stays where it was instantiated.
            if(subMapRoot != null){
                Helpers.SetParent(transform, subMapRoot.transform, true, true, true, false);
            }
            this.Bind<ViewModel.CapitalVM, string>(viewModel, vm => vm.icon, UpdateIcon);
            this.Bind<ViewModel.CapitalVM, Vector3>(viewModel, vm => vm.currentPos, UpdatePos);
            // objUI follows battleStarted, so the timer UI is tied to whether a battle is running.
            this.Bind<ViewModel.CapitalVM, bool>(objUI, viewModel, vm => vm.battleStarted);
            this.Bind<ViewModel.CapitalVM, float>(viewModel, vm => vm.progress, UpdateProgress);
            this.Bind<ViewModel.CapitalVM, string>(lblTimeRemain, viewModel, vm => vm.timeRemain, true);
            
            UpdateProgress();
            UpdatePos();
            UpdateIcon();

            StartCoroutine(UpdateCell());
        }

        private IEnumerator UpdateCell(){
            // Waits for the next fixed update before touching the cell views, so this part runs
            // after Start has returned.
            yield return new WaitForFixedUpdate();
            // Pairs cells with views by index and skips entries past the shorter array. For
            // example, 5 cells and 4 views leave the fifth cell unused.
            for(var i = 0; i < viewModel.capitalCells.Length; i++){
                if(i < cellViews.Length){
                    cellViews[i].viewModel.UpdateContent(viewModel.capitalCells[i]);
                }
            }
        }

        private void UpdateProgress(){
            // progress goes into fillAmount with no scaling.
            sptTimeRemain.fillAmount = viewModel.progress;
        }

        private UBootstrap.SpriteCollection spriteCollection;
        private void UpdateIcon()
        {
            // The collection is looked up once and cached. CreateInstance runs first so that
            // SpriteCollectionManager.Instance exists.
            if(spriteCollection == null){
                SpriteCollectionManager.CreateInstance();
                spriteCollection = SpriteCollectionManager.Instance.GetCollection("05_Prefabs/UI/SubMap/SubMapCollection_common");
            }
            srCapital.sprite = spriteCollection.GetSprite(viewModel.icon);

            // An empty icon name hides the capital sprite object.
            if(viewModel.icon != string.Empty){
                srCapital.gameObject.SetActive(true);
                srCapital.sprite = spriteCollection.GetSprite(viewModel.icon);
            }else{
                srCapital.gameObject.SetActive(false);
            }
        }

        [SerializeField] private CapitalCellView[] cellViews;

        public override void Dispose()
        {
            base.Dispose();
        }

        private void UpdatePos()
        {
            transform.localPosition = viewModel.currentPos;
        }
        [SerializeField] private float updateInterval = 1.0f;
        /// <summary>
        /// Seconds left until the next UpdateTime call. It starts at zero, so UpdateTime runs on
        /// the first frame of a battle.
        /// </summary>
        private float timeRemainToUpdate;
        private void Update()
        {
            // With updateInterval 1.0 at 60 frames per second, the countdown reaches zero about
            // every 60 frames. Any overshoot below zero is dropped because the timer resets to the
            // full interval.
            if(viewModel.battleStarted){
                timeRemainToUpdate -= Time.deltaTime;
                if(timeRemainToUpdate <= 0.0f){
                    timeRemainToUpdate = updateInterval;
                    viewModel.UpdateTime();
                }
            }
        }
    }
}
