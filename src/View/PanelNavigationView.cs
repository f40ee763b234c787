/*
 * Paged navigation bar for a horizontal scroll list. Start finds the sibling drag_panel and
 * attaches the scroll bar to it. It takes the page width and the step count from that panel's
 * UIWrapContentMF and sizes the dot track to match. The arrow buttons step the scroll bar one page
 * and spring the panel to that page. OnValueChange shows or hides each arrow by page position.
 * SetPage can later replace the panel and page width that the arrows use.
 */
using UnityEngine;
using System.Linq.Expressions;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Global/Panel Navigation")]
	public class PanelNavigationView : UIView
	{
		#region UI Binding

		[SerializeField] private UIButton btnLeft;
		[SerializeField] private UIButton btnRight;
		[SerializeField] private UISprite sptArrowLeft;
		[SerializeField] private UISprite sptArrowRight;
		[SerializeField] private UISprite sptBg;
		[SerializeField] private UISprite sptCurrent;
		[SerializeField] private UISprite sptSize;

		[SerializeField] public UIScrollBar scrollBar;
		[SerializeField] private Transform dot;

		#endregion



		public PanelNavigationVM viewModel
		{
			get
			{
				return (PanelNavigationVM)base.viewModel;
			}
			set
			{
				base.viewModel = value;
			}
		}

		protected override void Start ()
		{
			base.Start();

			// needArrow is read only here, so changing it after Start neither binds nor hides the
			// arrows.
			if(needArrow)
			{
				Bind (btnLeft, OnPrevious, "07_sfx/sfx generic click");
				Bind (btnRight, OnNext, "07_sfx/sfx generic click");
			}
			else
			{
				btnLeft.gameObject.SetActive(false);
				btnRight.gameObject.SetActive(false);
			}

			Transform _transform = transform.parent;
			// Expects a child named drag_panel under this view's parent; Find returns null without
			// it and the next line throws.
			dragPanel = _transform.Find ("drag_panel").gameObject;
			dragPanel.GetComponent<UIScrollView>().horizontalScrollBar = scrollBar;
			pageSize = dragPanel.GetComponentInChildren<UIWrapContentMF>().itemSize;

			// One step per page: maxIndex 4 gives 5 steps.
			scrollBar.numberOfSteps = dragPanel.GetComponentInChildren<UIWrapContentMF>().maxIndex + 1;

			// With a 20-wide dot and 5 steps the track is 100 wide and the size sprite 81 (100 -
			// 20 + 1).
			sptBg.width = sptCurrent.width * scrollBar.numberOfSteps;
			sptSize.width = sptBg.width - sptCurrent.width + 1;
		}

		void Update ()
		{
	
		}

		public void OnPrevious()
		{	      
			// Turns the scroll value back into a zero-based page by truncation: value 0.5 with 5
			// steps gives page 2.
			int index = (int)(scrollBar.value * (scrollBar.numberOfSteps - 1));
			// From page 2 of 5 steps this sets 1/4 = 0.25.
			scrollBar.value = (float)(index - 1) / (float)(scrollBar.numberOfSteps - 1);

			// Springs the panel to x = -(page) * pageSize, since a later page sits further left.
			SpringPanel.Begin(
                 	dragPanel.gameObject,
                 	new Vector3(-(index -1) * pageSize, dragPanel.transform.localPosition.y, dragPanel.transform.localPosition.z),
                 	5f);
		}

		public void OnNext()
		{	      
			// Same truncation as OnPrevious; with 5 steps, value 0.5 moves to page 3, value 0.75,
			// and x = -3 * pageSize.
			int index = (int)(scrollBar.value * (scrollBar.numberOfSteps - 1));
			scrollBar.value = (float)(index + 1) / (float)(scrollBar.numberOfSteps - 1);

			SpringPanel.Begin(
                 	dragPanel.gameObject,
                 	new Vector3(-(index + 1) * pageSize, dragPanel.transform.localPosition.y, dragPanel.transform.localPosition.z),
                 	5f);
		}

		public void SetPanelPosition(Vector3 _pos)
		{
			transform.localPosition = _pos;
		}

		public void SetDotPosition(Vector3 _pos)
		{
			dot.localPosition = _pos;
		}

		public void SetArrowRange(float _range)
		{
			sptArrowLeft.transform.localPosition = new Vector3 (-_range,0f,0f);
			sptArrowRight.transform.localPosition = new Vector3 (_range,0f,0f);
		}

		/// <summary>
		/// Replaces the panel and page width read by OnPrevious and OnNext; the scroll bar wired in
		/// Start is kept.
		/// </summary>
		public void SetPage(GameObject _go, float _size)
		{
			dragPanel = _go;
			pageSize = _size;
		}

		public void ChangeArrowSprite(string _sprite)
		{
			// Ignored when arrows are disabled, because Start never bound them.
			if(needArrow)
			{
				btnLeft.normalSprite = _sprite;
				btnRight.normalSprite = _sprite;
			}
		}

		public void ChangeDotSprite(string _sprite)
		{
			sptCurrent.spriteName = _sprite;
		}

		public void ChangeDotBackgroundSprite(string _sprite)
		{
			sptBg.spriteName = _sprite;
		}

		private GameObject dragPanel;
		private float pageSize;
		public bool needArrow = true;

		public void OnValueChange()
		{
			// Uses a one-based page here, so 1 is the first page and numberOfSteps is the last.
			int index = (int)(scrollBar.value * (scrollBar.numberOfSteps - 1)) + 1;
			if (needArrow) {
				// The left arrow is hidden on the first page and the right arrow on the last;
				// middle pages show both.
				if (index == 1) {
					btnLeft.gameObject.SetActive (false);
					btnRight.gameObject.SetActive (true);
				} else if (index == scrollBar.numberOfSteps) {
					btnLeft.gameObject.SetActive (true);
					btnRight.gameObject.SetActive (false);
				} else {
					btnLeft.gameObject.SetActive (true);
					btnRight.gameObject.SetActive (true);
				}
			}
		}
	}
}
