/*
 * Shows one chat message and lays it out mirrored when the local player sent it. Start records the
 * design-time X positions, binds the labels, icon and player button to the ChatMessageVM, then
 * runs UpdatePrivot. UpdatePrivot flips pivots, alignment, positions and the background for the
 * sender case, and a guid change runs that layout again. Update asks the view model to refresh
 * about once a second, and the icon is refreshed again shortly after start.
 */
namespace View
{
    using System.Linq.Expressions;
    using UnityEngine;
	using ViewModel;
	using ChatMessageType = ViewModel.ChatMessageVM.ChatMessageType;

    [ViewAttribute("05_Prefabs/UI/Chat/chat message")]
	public class ChatMessageView : UIView
	{
		[SerializeField]
        private UILabel lblName;
        [SerializeField]
        private UILabel lblMessage;
        [SerializeField]
        private UILabel lblTime;
        [SerializeField]
        private UISprite sptMessageBg;
        [SerializeField]
        private PlayerIconView iconView;
        [SerializeField]
        private UIButton btnPlayer;

        private Transform transNone;

        private float defaultNamePosX;
        private float defaultMessagePosX;
        private float defaultTimePosX;
        private float defaultIconPosX;
        /// <summary>
        /// Seconds since the last view model refresh in Update.
        /// </summary>
        private float accumulatedTime;

		public new ChatMessageVM viewModel 
		{ 
			get { return (ChatMessageVM)base.viewModel; } 
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();
            // Must run before UpdatePrivot, which negates these stored values; recording them
            // after a flip would store mirrored positions.
            SetupDefaultPosition();

            Bind(lblName, viewModel, vm => vm.name);
            Bind(lblMessage, viewModel, vm => vm.message);
            Bind(lblTime, viewModel, vm => vm.timeElapsed);
            Bind(viewModel, vm => vm.iconParam, UpdateIcon);
            Bind(viewModel, vm => vm.guid, UpdatePrivot);
            Bind(btnPlayer, viewModel.PlayerDetail, "07_sfx/sfx generic click");
            UpdatePrivot();
            // Updates the icon a second time, 0.05 s later, after the direct update inside
            // UpdatePrivot.
            Invoke("UpdateIcon", 0.05f);
        }

        void UpdatePrivot()
        {
            lblTime.SetAnchor(transNone);
            // For own messages, name and message pivot and align right while the time label goes
            // left; other messages use the opposite sides.
            lblName.pivot = viewModel.chatMessageType == ChatMessageType.YouAreSender ?  
                UIWidget.Pivot.TopRight : UIWidget.Pivot.TopLeft;
            lblMessage.pivot = viewModel.chatMessageType == ChatMessageType.YouAreSender ?  
                UIWidget.Pivot.TopRight : UIWidget.Pivot.TopLeft;
            lblTime.pivot = viewModel.chatMessageType == ChatMessageType.YouAreSender ?  
                UIWidget.Pivot.TopLeft : UIWidget.Pivot.TopRight;

            lblName.alignment = viewModel.chatMessageType == ChatMessageType.YouAreSender ? 
                NGUIText.Alignment.Right : NGUIText.Alignment.Left;
            lblMessage.alignment = viewModel.chatMessageType == ChatMessageType.YouAreSender ? 
                NGUIText.Alignment.Right : NGUIText.Alignment.Left;
            lblTime.alignment = viewModel.chatMessageType == ChatMessageType.YouAreSender ? 
                NGUIText.Alignment.Left : NGUIText.Alignment.Right;

            // Mirrors each element around x = 0 from its stored default. A name stored at x = 120
            // is placed at -120 for own messages and at 120 for others, so repeated calls do not
            // flip back and forth.
            float namePosX = viewModel.chatMessageType == ChatMessageType.YouAreSender ? 
                -defaultNamePosX : defaultNamePosX;
            lblName.transform.localPosition = 
                new Vector3(namePosX, lblName.transform.localPosition.y, lblName.transform.localPosition.z);

            float messagePosX = viewModel.chatMessageType == ChatMessageType.YouAreSender ? 
                -defaultMessagePosX : defaultMessagePosX;
            lblMessage.transform.localPosition = 
                new Vector3(messagePosX, lblMessage.transform.localPosition.y, lblMessage.transform.localPosition.z);
            
            float timePosX = viewModel.chatMessageType == ChatMessageType.YouAreSender ? 
                -defaultTimePosX : defaultTimePosX;
            lblTime.transform.localPosition = 
                new Vector3(timePosX, lblTime.transform.localPosition.y, lblTime.transform.localPosition.z);
                
            float iconPosX = viewModel.chatMessageType == ChatMessageType.YouAreSender ? 
                -defaultIconPosX : defaultIconPosX;
            iconView.transform.localPosition = 
                new Vector3(iconPosX, iconView.transform.localPosition.y, iconView.transform.localPosition.z);
                
            // A scale of -1 on x flips the bubble background horizontally for own messages.
            Vector3 messageBgScale = viewModel.chatMessageType == ChatMessageType.YouAreSender ? 
                new Vector3(-1, 1, 1) : new Vector3(1, 1, 1);
            sptMessageBg.transform.localScale = messageBgScale;
            
            // The player-detail button works only on other people's messages whose sender
            // isPlayer.
            btnPlayer.isEnabled = viewModel.chatMessageType != ChatMessageType.YouAreSender && viewModel.isPlayer;

            UpdateIcon();
            viewModel.Update();
        }

        void UpdateIcon()
        {
            // Reuses the existing icon view model and updates its content; a new one is created
            // only while the icon view has none.
            if (iconView.viewModel != null)
            {
                iconView.viewModel.UpdateContent(viewModel.iconParam);
            }
            else
            {
                iconView.ChangeVM(PlayerIconVM.New(viewModel.iconParam));
            }
        }

        public void SetupDefaultPosition()
        {
            defaultNamePosX = lblName.transform.localPosition.x;
            defaultMessagePosX = lblMessage.transform.localPosition.x;
            defaultTimePosX = lblTime.transform.localPosition.x;
            defaultIconPosX = iconView.transform.localPosition.x;
        }

		private void Update()
        {
            accumulatedTime += Time.deltaTime;
            // Resets to zero instead of subtracting one, so leftover time is dropped: 1.02 s
            // becomes 0, which makes the interval a little over a second.
            if (accumulatedTime > 1)
            {
                accumulatedTime = 0;
                viewModel.Update();
            }
		}
	}
}
