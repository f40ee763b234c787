/*
 * Shows one pooled particle effect on a capital cell, chosen by the cell view model's status.
 * Start binds the status property to UpdateStatus and then calls it once, so the effect appears
 * for the starting status as well as after each change. Every case in UpdateStatus returns the
 * previous effect to the pool named by entityPool before it spawns the next one. This keeps at
 * most one effect from this view alive at a time.
 */
using UnityEngine;
using System.Linq.Expressions;
using UBootstrap;
using USingleton;
using Vector3 = UnityEngine.Vector3;
using PathologicalGames;

namespace View
{
	[View("05_Prefabs/Submap/capital cell")]
    public class CapitalCellView : UIView
    {
        public ViewModel.CapitalCellVM viewModel
        {
            get {
                return (ViewModel.CapitalCellVM)base.viewModel;
            }
            set {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();
            this.Bind<ViewModel.CapitalCellVM, ViewModel.CapitalCellVM.Status>(viewModel, vm => vm.status, UpdateStatus);
            UpdateStatus();
        }

        /// <summary>
        /// Name of the PoolManager pool used for both spawning and despawning. It must name a pool
        /// that holds all four effect prefab keys used in UpdateStatus.
        /// </summary>
        [SerializeField] private string entityPool;
        /// <summary>
        /// Effect currently spawned by this view, or null before the first status is handled. It is
        /// kept so the effect can be despawned when the status changes.
        /// </summary>
        private GameObject objEffect;
        private void UpdateStatus()
        {
            Transform prefab = null;
            // A status with no case leaves the current effect in place. UnderAttack1 and
            // UnderAttack2 share the same effect prefab.
            switch (viewModel.status)
            {
                case ViewModel.CapitalCellVM.Status.Normal:
                    if(objEffect != null){
                        // Passing the pool's own transform as the parent hands the old instance
                        // back under the pool instead of leaving it on this cell.
                        PoolManager.Pools[entityPool].Despawn(objEffect.transform, PoolManager.Pools[entityPool].transform);
                    }
                    prefab = PoolManager.Pools[entityPool].prefabs["fx capital"];
                    objEffect = PoolManager.Pools[entityPool].Spawn(prefab).gameObject;
                    // Parents the new effect under this cell.
                    Helpers.SetParent(objEffect.transform, transform, true, true, true, false);
                    break;
                case ViewModel.CapitalCellVM.Status.UnderAttack1:
                case ViewModel.CapitalCellVM.Status.UnderAttack2:
                    if(objEffect != null){
                        PoolManager.Pools[entityPool].Despawn(objEffect.transform, PoolManager.Pools[entityPool].transform);
                    }
                    prefab = PoolManager.Pools[entityPool].prefabs["fx submap captial after siege"];
                    objEffect = PoolManager.Pools[entityPool].Spawn(prefab).gameObject;
                    Helpers.SetParent(objEffect.transform, transform, true, true, true, false);
                    break;
                case ViewModel.CapitalCellVM.Status.ConqueredByOthers:
                    if(objEffect != null){
                        PoolManager.Pools[entityPool].Despawn(objEffect.transform, PoolManager.Pools[entityPool].transform);
                    }
                    prefab = PoolManager.Pools[entityPool].prefabs["fx submap capital conquered enemy"];
                    objEffect = PoolManager.Pools[entityPool].Spawn(prefab).gameObject;
                    Helpers.SetParent(objEffect.transform, transform, true, true, true, false);
                    break;
                case ViewModel.CapitalCellVM.Status.ConqueredByUs:
                    if(objEffect != null){
                        PoolManager.Pools[entityPool].Despawn(objEffect.transform, PoolManager.Pools[entityPool].transform);
                    }
                    prefab = PoolManager.Pools[entityPool].prefabs["fx submap capital conquered player"];
                    objEffect = PoolManager.Pools[entityPool].Spawn(prefab).gameObject;
                    Helpers.SetParent(objEffect.transform, transform, true, true, true, false);
                    break;
            }
        }
    }
}
