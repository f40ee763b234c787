using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{
    /// <summary>
    /// One battle unit (a stack of ships): holds the ship views of its CharVMs, places them at
    /// the team's starting point once, and runs the unit's battle update every frame.
    /// </summary>
    [View("05_Prefabs/Battle/Battle Char")]
    public class BattleCharView : BaseView
    {
        public class Projectile
        {
            public enum ProjectileType
            {
                Bullet,
                Missile,
                Laser
            }
        }

        /// <summary>
        /// The ship views, one per CharVM, in the view model's order.
        /// </summary>
        public List<CharView> charViews = new List<CharView>();

        private bool spawnPointSet;

        public new BattleCharVM viewModel
        {
            get { return (BattleCharVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        public override void BindVM(BaseVM _vm)
        {
            base.BindVM(_vm);
            Bind(viewModel, vm => vm.charVms, UpdateCharViews);
            UpdateCharViews();
        }

        private void UpdateCharViews()
        {
            charViews.Clear();
            if (viewModel == null || viewModel.charVms == null)
            {
                return;
            }

            foreach (var charVm in viewModel.charVms)
            {
                if (charVm != null && charVm.view != null)
                {
                    charVm.view.transform.parent = transform;
                    charViews.Add((CharView)charVm.view);
                }
            }
        }

        /// <summary>
        /// Places the unit at the starting point, offset by the character's battle position.
        /// Only the first call has an effect.
        /// </summary>
        public void SetSpawnPointOnce(Transform startingPoint, Vector3 physicalPos)
        {
            if (spawnPointSet)
            {
                return;
            }

            spawnPointSet = true;
            transform.position = startingPoint.position + physicalPos;
            transform.rotation = startingPoint.rotation;
            for (int i = 0; i < charViews.Count; i++)
            {
                charViews[i].transform.localPosition = Vector3.zero;
                charViews[i].transform.localRotation = Quaternion.identity;
            }
        }

        private void Update()
        {
            if (viewModel != null && !viewModel.closed)
            {
                viewModel.Update(Time.deltaTime);
            }
        }
    }
}
