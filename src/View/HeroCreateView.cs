/*
 * Runs the hero-creation screen. It binds the name field, the auto-name and portrait buttons and
 * the hero icon to a HeroCreateVM, and changes which page is visible whenever the view model's
 * pageNo changes. The avatar and the three page objects are created elsewhere, so Update searches
 * the scene for their clones every frame until each one is found, then reparents it under its
 * anchor in this view. PagesControl only touches an object whose positioned flag is set, so a page
 * switch that happens before an object appears leaves that object as it is.
 */
using UnityEngine;
using ViewModel;
namespace View
{
 	[View("05_Prefabs/UI/Login/Hero Create")]
	public class HeroCreateView : UIView
	{
        public new HeroCreateVM viewModel
        {
            get { return (HeroCreateVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField]
		private UILabel							lblNameInput;
		[SerializeField]
		private UIInput							nameInput;
		[SerializeField]
		private UIButton						btnAutoName;
		[SerializeField]
		private UIButton						btnPortrait;
		[SerializeField]
		private UITexture						heroIcon;
		[SerializeField]
		private Transform						characterRoot;
		[SerializeField]
		private Transform						characterRoot2;
		/// <summary>
		/// Set once the avatar clone has been found and reparented. After that, PositionCharacter
		/// stops searching and PagesControl may move the avatar between the two roots.
		/// </summary>
		private bool							positionedCharacter = false;
		[SerializeField]
		private GameObject						gCharacter;
		[SerializeField]
		private GameObject						goInsertName;
		[SerializeField]
		private Transform						page0area;
		[SerializeField]
		private Transform						page1area;
		[SerializeField]
		private Transform						page2area;
		private GameObject						page0;
		private GameObject						page1;
		private GameObject						page2;
		[SerializeField]
		private GameObject[]					cameras;
		[SerializeField]
		private Transform						widgetBottom;
		private bool							positionedPage0 = false;
		private bool							positionedPage1 = false;
		private bool							positionedPage2 = false;

        protected override void Start()
		{
			base.Start();

			// The label and the input both bind to nameInput, and the input pushes edits on its
			// onChange event, so typing updates the view model and the label shows the same value.
			this.Bind(lblNameInput, viewModel, vm => vm.nameInput);
			this.Bind(nameInput, "onChange", viewModel, vm => vm.nameInput);
			Bind(btnAutoName, viewModel.AutoName, "07_sfx/sfx generic click");
			Bind(btnPortrait, viewModel.ChangePortrait, "07_sfx/sfx generic click");
			this.Bind(heroIcon, viewModel, vm => vm.heroIcon);
			this.Bind(viewModel, vm => vm.pageNo, PagesControl);

			// Called directly so the starting page is applied without waiting for a pageNo change.
			PagesControl();
        }

		/// <summary>
		/// Runs every frame from Update until the avatar clone exists. SetChildLayer puts its
		/// children on characterRoot's layer so it draws with that root's layer instead of its own.
		/// </summary>
		private void PositionCharacter(){
			if(!positionedCharacter){
				gCharacter = GameObject.Find("HeroAvatarPrefab(Clone)");
				if(gCharacter != null){
					gCharacter.transform.SetParent(characterRoot, true, true, true, false);
					NGUITools.SetChildLayer(characterRoot, characterRoot.gameObject.layer);
					positionedCharacter = true;
				}
			}
		}

		private void PositionPage0(){
			if(!positionedPage0){
				page0 = GameObject.Find("Page0(Clone)");
				if(page0 != null){
					page0.transform.SetParent(page0area, true, true, true, false);
					positionedPage0 = true;
				}
			}
		}

		/// <summary>
		/// Pages 1 and 2 are hidden as soon as they are adopted, while page 0 is left as found, so
		/// page 0 shows until PagesControl picks another page.
		/// </summary>
		private void PositionPage1(){
			if(!positionedPage1){
				page1 = GameObject.Find("Page1(Clone)");
				if(page1 != null){
					page1.transform.SetParent(page1area, true, true, true, false);
					positionedPage1 = true;
					page1.SetActive(false);
				}
			}
		}

		private void PositionPage2(){
			if(!positionedPage2){
				page2 = GameObject.Find("Page2(Clone)");
				if(page2 != null){
					page2.transform.SetParent(page2area, true, true, true, false);
					positionedPage2 = true;
					page2.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Each frame it polls with GameObject.Find. The positioned flags stop each search once its
		/// object is found, but the four calls still run every frame.
		/// </summary>
		private void Update(){
			PositionCharacter();
			PositionPage0();
			PositionPage1();
			PositionPage2();
		}

		/// <summary>
		/// Shows one of the three pages for pageNo 0, 1 or 2 and ignores any other value. Pages 0
		/// and 1 keep the avatar under characterRoot. Page 2 hides that root, shows characterRoot2
		/// and the name-entry group, and moves the avatar there. The parent check skips the
		/// reparent when the avatar is already in place, for example when going from page 0 to page
		/// 1.
		/// </summary>
		private void PagesControl(){
			switch(viewModel.pageNo) {
				case 0:
					goInsertName.SetActive(false);
					if(positionedCharacter && gCharacter.transform.parent != characterRoot) {
						characterRoot.gameObject.SetActive(true);
						characterRoot2.gameObject.SetActive(false);
						gCharacter.transform.SetParent(characterRoot, true, true, true, false);
					}
					if(positionedPage0){
						page0.SetActive(true);
					}
					if(positionedPage1){
						page1.SetActive(false);
					}
					if(positionedPage2){
						page2.SetActive(false);
					}
					break;
				case 1:
					goInsertName.SetActive(false);
					if(positionedCharacter && gCharacter.transform.parent != characterRoot) {
						characterRoot.gameObject.SetActive(true);
						characterRoot2.gameObject.SetActive(false);
						gCharacter.transform.SetParent(characterRoot, true, true, true, false);
					}
					if(positionedPage0){
						page0.SetActive(false);
					}
					if(positionedPage1){
						page1.SetActive(true);
					}
					if(positionedPage2){
						page2.SetActive(false);
					}
					break;
				case 2:
					goInsertName.SetActive(true);
					if(positionedCharacter && gCharacter.transform.parent != characterRoot2) {
						characterRoot.gameObject.SetActive(false);
						characterRoot2.gameObject.SetActive(true);
						gCharacter.transform.SetParent(characterRoot2, true, true, true, false);
					}
					if(positionedPage0){
						page0.SetActive(false);
					}
					if(positionedPage1){
						page1.SetActive(false);
					}
					if(positionedPage2){
						page2.SetActive(true);
					}
					break;
			}
		}
	}
}
