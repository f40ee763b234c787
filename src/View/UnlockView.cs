/*
 * Shows or locks a game feature according to the unlock view model's active value, and spawns an
 * effect when showEffect changes. If no view model was supplied before Start, one is built from
 * the serialized featureId and hintTag. The active value either toggles the whole object or only
 * enables its child buttons, and it also drives the optional objLocked indicator.
 */
using UnityEngine;
using System.Linq.Expressions;
using Model.Game;

namespace View
{
    public class UnlockView : BaseView
    {

        [SerializeField]
        UITutorialHint.Hint hintTag;

        [SerializeField]
        string featureId = "featureId";
        GameObject effect;
        [SerializeField]
        string effectFeatureUnlocked = "Effect feature unlocked";
        [SerializeField]
        GameObject objLocked;
        [SerializeField]
        bool disableButtonOnly = false;

        UIButton[] buttons;

        UsrGameAccount acc;

        public new ViewModel.UnlockVM viewModel
        {
            get { return base.viewModel as ViewModel.UnlockVM; }
            set { base.viewModel = value; }
        }
        
        protected override void Start()
        {
            // The view model is built before base.Start so the base setup runs with it in place,
            // and its view field is pointed back at this component.
            if (viewModel == null)
            {
                ViewModel.VMBundle bundle = new ViewModel.VMBundle();
                ViewModel.UnlockVM.Parameters param = new ViewModel.UnlockVM.Parameters()
                {
                    featureId = featureId,
                    hintTag = hintTag
                };

                bundle.Write(param);
                viewModel = new ViewModel.UnlockVM(bundle);
                BindVM(viewModel);
                viewModel.view = this;
            }

            base.Start();

            // With disableButtonOnly set, each UIButton under this object is enabled or disabled
            // by active, and the object itself is not toggled.
            if(disableButtonOnly)
            {
                buttons = GetComponentsInChildren<UIButton>();

                foreach (var item in buttons)
                {
                    this.BindEnable(item, viewModel, vm => vm.active);
                }
            }
            else
                this    .Bind( gameObject, viewModel, vm => vm.active );

            
            this        .Bind( viewModel, vm => vm.showEffect, UpdateEffect);

            if (objLocked != null)
            {
                this.Bind(viewModel, vm => vm.active, UpdateActive);
                // UpdateActive is called directly so that objLocked shows the current state:
                // hidden while active and shown while inactive.
                UpdateActive();
            }
        }

        void UpdateActive()
        {
            if (objLocked != null)
            {
                objLocked.SetActive(!viewModel.active);
            }
        }

        void UpdateEffect()
        {
            // This spawns the prefab keyed by effectFeatureUnlocked from the pool named effect
            // pool and parents it under this transform. Nothing spawns when the flag is false or
            // the name is empty.
            if (viewModel.showEffect && effectFeatureUnlocked != string.Empty)
            {
                var prefab = PathologicalGames.PoolManager.Pools["effect pool"].prefabs[effectFeatureUnlocked];
                var obj = PathologicalGames.PoolManager.Pools["effect pool"].Spawn(prefab);
                Helpers.SetParent(obj, transform, true, true);
            }
        }
    }
}
