/*
 * Plays short particle effects for the player or the enemy when the view model flags an ultimate.
 * Each effect is switched on by its binding and switched off by its own countdown in Update.
 */
using ViewModel;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/Effects/ultimate camera effect")]
    public class UltimateCameraEffectView : BaseView
    {
        [SerializeField]
        ParticleSystem effectPlayer;
        [SerializeField]
        ParticleSystem effectEnemy;

        float animationTimePlayer;
        float animationTimeEnemy;

        [SerializeField]
        float animationTime = 0.5f;

        public new UltimateCameraEffectVM viewModel
        {
            get { return (UltimateCameraEffectVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            effectPlayer.gameObject.SetActive(false);
            effectEnemy.gameObject.SetActive(false);

            Bind(viewModel, vm => vm.animatePlayerEffect, UpdatePlayerEffect);
            Bind(viewModel, vm => vm.animateEnemyEffect, UpdateEnemyEffect);

            // Both effects start hidden. If a target is already set, one effect plays right away:
            // the enemy's when animateEnemyEffect is true, otherwise the player's.
            if (viewModel.target != null)
            {
                if (viewModel.animateEnemyEffect)
                {
                    UpdateEnemyEffect();
                }
                else
                {
                    UpdatePlayerEffect();
                }
            }
        }

        void UpdatePlayerEffect()
        {
            effectPlayer.gameObject.SetActive(true);
            animationTimePlayer = animationTime;
        }

        void UpdateEnemyEffect()
        {
            effectEnemy.gameObject.SetActive(true);
            animationTimeEnemy = animationTime;
        }

        /// <summary>
        /// Each timer counts down independently from animationTime (0.5 seconds by default) and
        /// hides its effect when it reaches zero. Retriggering an effect resets its timer to the
        /// full time.
        /// </summary>
        void Update()
        {
            if (animationTimePlayer > 0)
            {
                animationTimePlayer -= Time.deltaTime;
                if (animationTimePlayer <= 0)
                {
                    effectPlayer.gameObject.SetActive(false);
                }
            }
            if (animationTimeEnemy > 0)
            {
                animationTimeEnemy -= Time.deltaTime;
                if (animationTimeEnemy <= 0)
                {
                    effectEnemy.gameObject.SetActive(false);
                }
            }
        }
    }
}
