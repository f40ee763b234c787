/*
 * Shows a resource's storage and hourly production, and hides itself after a countdown or when its
 * button is pressed. OnEnable restarts the countdown from lifeTime. Update then subtracts each
 * frame's time and calls the view model's HideNow once the countdown reaches zero.
 */
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Global/resource tip")]
    public class ResourceTipView : UIView
    {
        public new ViewModel.ResourceTipVM viewModel
        {
            get { return base.viewModel as ViewModel.ResourceTipVM; }
            set { base.viewModel = value; }
        }

        #region UI
        [SerializeField]
        private UILabel lblStorage;
        [SerializeField]
        private UILabel lblHourlyProduction;
        [SerializeField]
        private UIButton btnHide;
        #endregion
        
        private float timeToDestroy = 0;
        /// <summary>
        /// This is how many seconds the tip stays up after each enable. With the default of 1,
        /// about 60 frames pass at 60 fps before HideNow is called.
        /// </summary>
        public float lifeTime = 1f;

        private void OnEnable()
        {
            timeToDestroy = lifeTime;
        }

        protected override void Start()
        {
            base.Start();

            this.Bind(lblStorage, viewModel, vm => vm.storage, true);

            this.Bind(lblHourlyProduction, viewModel, vm => vm.hourlyProduction, true);

            Bind(btnHide, viewModel.HideNow, "07_sfx/sfx generic click");

        }

        private void Update()
        {
            timeToDestroy -= Time.deltaTime;
            if(timeToDestroy <= 0)
            {
                viewModel.HideNow();
            }
        }
    }
}
