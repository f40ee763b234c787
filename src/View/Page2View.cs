/*
 * Manages the customization page of hero creation. Back and Complete go straight to the view
 * model, while the face, hair and hair-colour buttons act as tabs that show one sub-panel at a
 * time. The sub-panels come from child view models and are only adopted once onPageCreated fires,
 * when Setup reparents them and opens the face tab.
 */
using UnityEngine;
using ViewModel;
namespace View
{
 	[View("05_Prefabs/UI/HeroCreate/Page2")]
	public class Page2View : UIView
	{
        public new Page2VM viewModel
        {
            get { return (Page2VM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField]
		private UIButton btnBack;
		[SerializeField]
		private UIButton btnComplete;
		[SerializeField]
		private UIButton btnFace;
		[SerializeField]
		private UIButton btnHair;
		[SerializeField]
		private UIButton btnHaircolor;
		/// <summary>
		/// These stay null until Setup runs, and the Change methods need them set.
		/// </summary>
		private GameObject panelFace;
		private GameObject panelHair;
		private GameObject panelHairColor;
		[SerializeField]
		private Transform hairRoot;
		[SerializeField]
		private Transform faceRoot;
		[SerializeField]
		private Transform hairColorRoot;

        protected override void Start()
		{
			base.Start();

			Bind(btnBack, viewModel.Back, "07_sfx/sfx generic click");
			Bind(btnComplete, viewModel.Complete, "07_sfx/sfx generic click");
			Bind(btnFace, () => ChangeFace(), "07_sfx/sfx generic click");
			Bind(btnHair, () => ChangeHair(), "07_sfx/sfx generic click");
			Bind(btnHaircolor, () => ChangeHairColor(), "07_sfx/sfx generic click");

            // Setup waits for this event because it reads the sub-panel views from the view model.
            viewModel.onPageCreated += () => { Setup(); };
        }

		public void Setup(){

			panelFace      = viewModel.panelFaceSelectVM.view.gameObject;
			panelHair      = viewModel.panelHairSelectVM.view.gameObject;
			panelHairColor = viewModel.panelHairColorSelectVM.view.gameObject;

			panelFace.transform.SetParent(faceRoot, true, true, true, false);
			panelHair.transform.SetParent(hairRoot, true, true, true, false);
			panelHairColor.transform.SetParent(hairColorRoot, true, true, true, false);

			// Face is the default tab after setup.
			ChangeFace();
		}

		private void Update(){
			
		}

		/// <summary>
		/// Each Change method shows its own panel and hides the other two. It also sets the
		/// matching UIToggle on and the other two off, so the tab highlight follows the visible
		/// panel.
		/// </summary>
		private void ChangeHair(){
			panelHair.SetActive(true);
			btnHair.GetComponent<UIToggle>().Set(true, true);

			panelHairColor.SetActive(false);
			btnHaircolor.GetComponent<UIToggle>().Set(false, true);

			panelFace.SetActive(false);
			btnFace.GetComponent<UIToggle>().Set(false, true);
		}

		private void ChangeHairColor(){
			panelHairColor.SetActive(true);
			btnHaircolor.GetComponent<UIToggle>().Set(true, true);

			panelHair.SetActive(false);
			btnHair.GetComponent<UIToggle>().Set(false, true);

			panelFace.SetActive(false);
			btnFace.GetComponent<UIToggle>().Set(false, true);
		}

		private void ChangeFace(){
			panelFace.SetActive(true);
			btnFace.GetComponent<UIToggle>().Set(true, true);

			panelHairColor.SetActive(false);
			btnHaircolor.GetComponent<UIToggle>().Set(false, true);

			panelHair.SetActive(false);
			btnHair.GetComponent<UIToggle>().Set(false, true);
		}
	}
}
