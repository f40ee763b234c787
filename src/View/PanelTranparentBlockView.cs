/*
 * Asks its view model to hide once selfHideDelay seconds have passed since the view was enabled,
 * and then again after every further delay while it stays active.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute("05_Prefabs/UI/Global/panel tranparent block")]
    public class PanelTranparentBlockView : UIView
    {
        public new PanelTranparentBlockVM viewModel
        {
            get { return (PanelTranparentBlockVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField]
        float selfHideDelay = 2;
        float delayRemain;

        void OnEnable()
        {
            // Resetting on each enable gives every showing the full delay, even if the last one
            // ended early.
            delayRemain = selfHideDelay;
        }

        protected override void Start()
        {
            base.Start();
        }

        void Update()
        {
            delayRemain -= Time.deltaTime;
            if (delayRemain <= 0)
            {
                // The timer is reset before Hide, so if the view stays active Hide is called again
                // one delay later (every 2s by default).
                delayRemain = selfHideDelay;
                viewModel.Hide();
            }
        }
    }
}
