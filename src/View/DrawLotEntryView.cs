/*
 * Shows one draw-lot offer: title, mark, description, gem cost, countdown, a draw button and a
 * chest that switches between closed and opened. Start binds the labels and sprites and routes
 * button clicks to the view model's Draw with a click sound. It also ties each value that needs
 * custom handling (countdown, chest state, three colors) to a small update method. Colors arrive
 * as strings and are parsed before being applied to their sprites.
 */
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Farm/draw lot entry")]
	public class DrawLotEntryView : UIView
	{
        [SerializeField] UILabel	lblTitle;
        [SerializeField] UILabel	lblTitleMark;
        [SerializeField] UILabel	lblDesc;
        [SerializeField] UILabel    lblCountdown;
        [SerializeField] UILabel    lblGem;

        [SerializeField] UIButton btnDraw;
        [SerializeField] UILabel lblButton;

        [SerializeField] UISprite sptDraw;
        [SerializeField] GameObject objChest;
        [SerializeField] GameObject objChestOpen;
        [SerializeField] UISprite   sptButtonMark;
        [SerializeField] UISprite   sptChestBg;
        [SerializeField] UISprite   sptCheckers;
        [SerializeField] UISprite   sptGradient;

		public new DrawLotEntryVM viewModel
		{
			get { return (DrawLotEntryVM)base.viewModel; }
			set { base.viewModel = value; }
		}

        void UpdateTimeLeft()
        {
            lblCountdown.text = viewModel.lblCountdown;
        }

        void UpdateChestNButton()
        {
            // Exactly one of the two chest objects is active: the closed one while chestOpened is
            // false, the opened one once it is true.
            objChest.SetActive(!viewModel.chestOpened);
            objChestOpen.SetActive(viewModel.chestOpened);
        }

        void UpdateColorChestBg()
        {
            UpdateSpriteColor(sptChestBg, viewModel.colorChestBg);
        }

        void UpdateColorCheckers()
        {
            UpdateSpriteColor(sptCheckers, viewModel.colorCheckers);
        }

        void UpdateColorGradient()
        {
            UpdateSpriteColor(sptGradient, viewModel.colorGradient);
        }

        /// <summary>
        /// TryParseHtmlString accepts forms such as "#FF8800" or a color name; on a string it
        /// cannot parse, the sprite keeps its current color.
        /// </summary>
        void UpdateSpriteColor(UISprite spt, string color)
        {
            Color colour;
            if (ColorUtility.TryParseHtmlString(color, out colour))
            {
                spt.color = colour;
            }
        }

        protected override void Start()
		{
			base.Start();
			Bind (lblTitle,	    viewModel, vm => vm.title,	true);
			Bind (lblDesc,	    viewModel, vm => vm.desc,	true);
			Bind (lblGem,	    viewModel, vm => vm.gem,	true);

            Bind(viewModel, vm => vm.lblCountdown, UpdateTimeLeft);

            Bind(btnDraw, viewModel.Draw, "07_sfx/sfx generic click");

            Bind(viewModel, vm => vm.chestOpened, UpdateChestNButton);
            // Called once here so the chest starts in the state the view model already holds.
            UpdateChestNButton();

            BindEnable(btnDraw, viewModel, vm => vm.enabled);

            // The countdown label is only filled at start when canBeFree is true.
            if (viewModel.canBeFree)
                UpdateTimeLeft();

            // label texts and sprites
            Bind(lblTitleMark,  viewModel, vm => vm.lblTitleMark, true);
            Bind(lblButton,     viewModel, vm => vm.lblButton, true);
            Bind(sptDraw,       viewModel, vm => vm.sptButton);
            Bind(sptButtonMark, viewModel, vm => vm.sptButtonMark);

            // colors
            Bind(viewModel, vm => vm.colorChestBg, UpdateColorChestBg);
            Bind(viewModel, vm => vm.colorCheckers, UpdateColorCheckers);
            Bind(viewModel, vm => vm.colorGradient, UpdateColorGradient);
        }
    }
}
