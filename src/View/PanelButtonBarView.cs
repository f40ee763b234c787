/*
 * Builds a row of icon buttons from the view model's BtnConfig list. Each config holds a title,
 * description, icon, action, highlight and alert flags, a cost and a sound. Start binds the title
 * and close button, then CreateButtonHelper makes one prefab instance per config and fills its
 * child labels and sprites. A second pass lays the buttons out centred and slides them up from
 * below one after another. With a null list, no buttons are made.
 */
using UnityEngine;
using System;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace View
{
	[View("05_Prefabs/UI/Global/panel button bar")]
	public class PanelButtonBarView : UIView
	{
		[SerializeField] private UILabel lblTitle = null;
		[SerializeField] private UIButton btnClose = null;
		[SerializeField] private GameObject buttonParent = null;

		private List<GameObject> buttons = null;

		public new ViewModel.PanelButtonBarVM viewModel
		{
			get { return (ViewModel.PanelButtonBarVM)base.viewModel;  }
			set { base.viewModel = value; }
		}

		public class BtnConfig
		{
			public BtnConfig (
				string title = "",
				string desc = "",
				string icon = "",
				EventDelegate.Callback action = null,
				bool highLight = false,
				bool alert = false,
				int cost = 0,
				string sfx = "07_sfx/click")
			{
				Title = title;
				Desc = desc;
				Command = action;
				Icon = icon;
				HighLight = highLight;
				Alert = alert;
				Cost = cost;
				Sfx = sfx;
			}
			
			public string Title { get; set; }
			public String Desc { get; set; }
			public String Icon { get; set; }

			
			public EventDelegate.Callback Command { get; set; }
			
			public bool HighLight { get; set; }
			public bool Alert { get; set; }
			public int Cost { get; set; }
			public string Sfx { get; set; }
		}

		
		protected override void Start()
		{
			base.Start();

			Bind(lblTitle, viewModel, vm => vm.title);
			Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
			Bind(btnClose.gameObject, viewModel, vm => vm.closeBtnEnabled);

			CreateButtonHelper();
		
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.5f);
		}

		private void CreateButtonHelper()
		{
			if (viewModel.bc != null)
			{
				// Widths and instances are keyed by config so the layout pass can find each button
				// again. Listing the same config object twice would make Add throw.
				var buttonSizeDict = new Dictionary<BtnConfig, float>();
				var buttonPosDict = new Dictionary<BtnConfig, GameObject>();
				var buttonWidthSum = 0.0f;

				var interval = 10.0f;

				foreach (var bc in viewModel.bc)
				{
					var button = (GameObject)Resources.Load("05_Prefabs/UI/Global/icon button");
					button = Instantiate(button);
					button.transform.SetParent(buttonParent.transform, true, true, true, false);

					button.transform.localScale = Vector3.one;

					buttonPosDict.Add(bc, button);

					var uiButton = button.GetComponentInChildren<UIButton>();
					
					{
						// Each lambda captures its own copy of the config, so a button calls its
						// own Command. A null Command leaves the button without a bound action.
						var _tempBc = bc;
						if (bc.Command != null)
						{
							uiButton.Bind(() => _tempBc.Command());
						}
					}
					
					var uiButtonSound = uiButton.GetComponent<UIPlaySound>();
					// A UIPlaySound is added when missing, so the config's sound clip can always
					// be assigned.
					if (uiButtonSound == null)
					{
						uiButtonSound = ((Component)uiButton).gameObject.AddComponent<UIPlaySound>();
					}
					uiButtonSound.audioClip = (AudioClip)Resources.Load(bc.Sfx);

					var text = button.transform.Find("text").GetComponentInChildren<UILabel>();
					text.text = Language.Get(bc.Title);

					var icon = button.transform.Find("spt icon").GetComponentInChildren<UISprite>();
					icon.UpdateAnchors();
					icon.spriteName = bc.Icon;

					var uiSprite = button.GetComponent<UISprite>();
					// The root sprite's width sets the slot size used by the layout pass.
					buttonSizeDict.Add (bc, uiSprite.localSize.x);
					buttonWidthSum += uiSprite.localSize.x;

					var highLight = button.transform.Find("obj highlight").gameObject;
					highLight.SetActive(bc.HighLight);

					var alert = button.transform.Find("obj alert").gameObject;
					alert.SetActive(bc.Alert);

					var energy = button.transform.Find("spt energy").GetComponentInChildren<UISprite>();
					energy.enabled = bc.Cost > 0;

					var costBg = button.transform.Find("bg cost").GetComponentInChildren<UISprite>();

					var cost = button.transform.Find("cost").GetComponentInChildren<UILabel>();
					// Cost wins over Desc. With Cost 3 the label reads "3". With Cost 0 and a
					// non-empty Desc it shows Desc. Otherwise both the label and its background
					// are blanked.
					if (bc.Cost > 0)
					{
						cost.text = string.Format("{0}", bc.Cost);
						costBg.enabled = true;
					}
					else if (bc.Desc != string.Empty)
					{
						cost.text = bc.Desc;
						costBg.enabled = true;
					}
					else
					{
						costBg.enabled = false;
						cost.text = string.Empty;
					}
				}

				// Gaps of 10 fall only between buttons. Three buttons 100 wide give 300 + 2 × 10 =
				// 320.
				buttonWidthSum += interval * (viewModel.bc.Count - 1);

				// The row starts half its width left of centre. For 320 that puts the first left
				// edge at -160 and its centre at -110.
				var fromPos = -Vector3.right * (buttonWidthSum / 2.0f);
				var firstDelay = 0.20f;
				var delayInterval = 0.05f;

				var loopCount = 0;

				foreach (var bc in viewModel.bc)
				{
					// Each button starts 200 units below its slot and tweens up into it. The first
					// waits 0.20 s, and each later one waits 0.05 s more.
					buttonPosDict[bc].transform.localPosition = fromPos + Vector3.right * buttonSizeDict[bc] / 2.0f - Vector3.up * 200.0f;

					TweenPosition.Begin(
						buttonPosDict[bc],
						firstDelay + delayInterval * loopCount,
						fromPos + Vector3.right * buttonSizeDict[bc] /
						2.0f);

					// Moves to the next button's left edge by adding this width plus the gap.
					fromPos += Vector3.right * (buttonSizeDict[bc] + interval);
					loopCount ++;
				}
			}
		}
	}
}
