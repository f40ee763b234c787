/*
 * Shows the ultimate-skill banner with the skill name, description and hero picture. The picture
 * goes in the left portrait for TeamA and the right one otherwise. Update counts time since the
 * object was enabled and reports AnimationFinished to the view model once animationTime has
 * passed.
 */
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Battle/panel ultimate")]
    public class PanelUltimateView : UIView
    {
        [SerializeField]
        private UILabel lblSkillName;
        [SerializeField]
        private UILabel lblSkillDesc;
        [SerializeField]
        private UISprite sptCharLeft;
        [SerializeField]
        private UISprite sptCharRight;

        /// <summary>
        /// Reset to zero in OnEnable and advanced each frame in Update.
        /// </summary>
        private float timeElapsed;
        /// <summary>
        /// Set once the view model has been told the animation finished. Nothing resets it, so
        /// AnimationFinished fires at most once per instance, even if the object is enabled again.
        /// </summary>
        private bool finished = false;
        [SerializeField]
        private float animationTime = 1.5f;

        public new PanelUltimateVM viewModel
        {
            get { return (PanelUltimateVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        void OnEnable()
        {
            timeElapsed = 0f;
        }

        protected override void Start()
        {
            base.Start();
            
            Bind(lblSkillName, viewModel, vm => vm.skillName);
            Bind(lblSkillDesc, viewModel, vm => vm.skillDesc);

            // Only TeamA uses the left portrait; any other team value falls to the right one. Only
            // the chosen sprite is bound, and the other is hidden.
            if (viewModel.team == Model.Team.TeamA)
            {
                Bind(sptCharLeft, viewModel, vm => vm.heroPic);
                sptCharLeft.gameObject.SetActive(true);
                sptCharRight.gameObject.SetActive(false);
            }
            else
            {
                Bind(sptCharRight, viewModel, vm => vm.heroPic);
                sptCharLeft.gameObject.SetActive(false);
                sptCharRight.gameObject.SetActive(true);
            }
        }

        private void Update()
        {
            timeElapsed += Time.deltaTime;
            // With the default 1.5 seconds at 60 frames per second, this becomes true after about
            // 90 frames.
            if (timeElapsed >= animationTime && !finished)
            {
                finished = true;
                viewModel.AnimationFinished();
            }
                
        }
    }
}
