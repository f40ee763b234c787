/*
 * Slides a chat message popup into view, shows the sender's name and message, and moves it back
 * after a few seconds. Show starts or extends the display, and Update counts down the remaining
 * time each frame.
 */
using UnityEngine;
using ViewModel;
namespace View
{
    [View("05_Prefabs/UI/Chat/Popup Chat Message")]
    public class PopupChatMessageView : UIView
    {
        [SerializeField]
        UILabel lblName;
        [SerializeField]
        UILabel lblMessage;

        bool showed;
        float showTimeCount;
        float showTime = 3f;

        Vector3 defaultPos = new Vector3(0, 80, 0);

        public new PopupChatMessageVM viewModel
        {
            get { return (PopupChatMessageVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            Bind(lblName, viewModel, vm => vm.name, true);
            Bind(lblMessage, viewModel, vm => vm.message, true);
        }

        /// <summary>
        /// While the popup is shown, being blocked snaps it straight back to defaultPos without a
        /// tween. Otherwise the countdown runs, and when it reaches zero the popup tweens back over
        /// 0.2 seconds.
        /// </summary>
        void Update()
        {
            if (showed)
            {
                if (viewModel.blocked)
                {
                    showed = false;
                    transform.localPosition = defaultPos;
                }
                else
                {
                    showTimeCount -= Time.deltaTime;
                    if (showTimeCount <= 0f)
                    {
                        showed = false;
                        TweenPosition.Begin(gameObject, 0.2f, defaultPos);
                    }
                }
            }
        }

        /// <summary>
        /// Ignored while blocked. A first call tweens the popup to the origin and starts a 3-second
        /// countdown; a repeat call while it is visible only resets the countdown to 3 seconds.
        /// </summary>
        public void Show()
        {
            if (!viewModel.blocked)
            {
                if (!showed)
                {
                    showed = true;
                    showTimeCount = showTime;
                    TweenPosition.Begin(gameObject, 0.2f, Vector3.zero);
                }
                else
                {
                    showTimeCount = showTime;
                }
            }
        }

    }
}
