using System.Collections.Generic;
using UnityEngine;
using ViewModel;
using Model;
using Model.Battle;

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

        /// <summary>
        /// Seconds between the hits of one action, and the ship's speed in scene units per second
        /// for each point of the character's speed stat.
        /// </summary>
        private const float hitInterval = 0.3f;
        private const float speedScale = 10f;

        // The action being played: hits still to land and the time to the next one.
        private bool playing;
        private int hitsLeft;
        private float hitTimer;

        public new BattleCharVM viewModel
        {
            get { return (BattleCharVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        public override void BindVM(BaseVM _vm)
        {
            base.BindVM(_vm);
            Bind(viewModel, vm => vm.charVms, UpdateCharViews);
            Bind(viewModel, vm => vm.state, UpdateState);
            UpdateCharViews();
        }

        /// <summary>
        /// An action (or the next action of a chain, announced by the same state) starts playing:
        /// frequency hits, then FinishAnimation.
        /// </summary>
        private void UpdateState()
        {
            if (viewModel.state == CharState.Action || viewModel.state == CharState.AnimateUltimate)
            {
                playing = true;
                hitsLeft = viewModel.frequency;
                hitTimer = hitInterval;
            }
            else
            {
                playing = false;
            }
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
            // Distances are measured to the first ship's collider.
            if (charViews.Count > 0 && charViews[0].currentCollider != null)
            {
                viewModel.SetCollider(charViews[0].currentCollider);
            }
        }

        /// <summary>
        /// Moves the unit under the starting point (out of the intro cutscene's ship roots, which
        /// stay inactive after the intro), offset by the character's battle position.
        /// Only the first call has an effect.
        /// </summary>
        public void SetSpawnPointOnce(Transform startingPoint, Vector3 physicalPos)
        {
            if (spawnPointSet)
            {
                return;
            }

            spawnPointSet = true;
            transform.parent = startingPoint;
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
                PlayAction(Time.deltaTime);
                Move(Time.deltaTime);
            }
        }

        private void PlayAction(float deltaTime)
        {
            if (!playing)
            {
                return;
            }

            hitTimer -= deltaTime;
            if (hitTimer > 0f)
            {
                return;
            }

            hitTimer = hitInterval;
            if (hitsLeft > 0)
            {
                hitsLeft--;
                viewModel.UpdateAttackLanded();
            }
            else
            {
                playing = false;
                viewModel.FinishAnimation();
            }
        }

        /// <summary>
        /// With the engine on and a live target, the unit turns to its target and flies toward it.
        /// </summary>
        private void Move(float deltaTime)
        {
            if (!viewModel.engineOn || viewModel.target == null || viewModel.state == CharState.Dead
                || viewModel.gameState != GameState.Active)
            {
                return;
            }

            Vector3 to = viewModel.target.physicalPos - viewModel.character.physicalPos;
            if (to.magnitude < 0.1f)
            {
                return;
            }

            transform.rotation = Quaternion.LookRotation(to);
            transform.position += to.normalized * viewModel.character.Speed() * speedScale * deltaTime;
        }
    }
}
