/*
 * Runs the equipment screen. Start takes the views of five page view models and the hero info view
 * model and reparents them under contentPath or heroInfoPath, then subscribes to the equipment and
 * cost events. The hero avatar is attached later: Update calls PositionCharacter every frame until
 * viewModel.heroAvatarVM.view yields a GameObject, and the positionedCharacter flag then stops
 * further attempts. PagesControl shows or hides each page and sets the matching tab button's
 * UIToggle to the same flag. After an equipment change the avatar's layer is applied again.
 */
namespace View
{

	using ViewModel;
	
	using UnityEngine;

	[View("05_Prefabs/UI/Equipment/Panel Equipment")]
	public class PanelEquipmentView : UIView 
	{
		[SerializeField] UIButton 				btnWeapon;
		[SerializeField] UIButton 				btnHelmet;
		[SerializeField] UIButton				btnArmor;
		[SerializeField] UIButton				btnAccessory;
		[SerializeField] UIButton				btnPet;


		[SerializeField] UnityEngine.Transform 	contentPath;
		[SerializeField] UnityEngine.Transform 	equipPath;
		[SerializeField] UnityEngine.Transform 	heroInfoPath;
		[SerializeField] UISprite				sptSelectionSize;

		[SerializeField] UIWidget[] uiWidgets;

		[SerializeField] UnityEngine.Transform characterRoot;
		/// <summary>
		/// Becomes true once the avatar is attached under characterRoot and stays true, so the
		/// attach happens once.
		/// </summary>
		private bool positionedCharacter;
		[SerializeField] GameObject gCharacter;

		[SerializeField] UILabel[] lblMyCost;
		[SerializeField] UILabel[] lblTotalCost;

		UnityEngine.Transform weaponPage;
		UnityEngine.Transform armorPage;
		UnityEngine.Transform helmetPage;
		UnityEngine.Transform accessoryPage;
		UnityEngine.Transform petPage;
		Transform equipSelection;
		Transform heroInfo;


		public PanelEquipmentVM viewModel
		{
			get { return (PanelEquipmentVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();

			weaponPage 		= viewModel.weaponVM.view.transform;
			armorPage 		= viewModel.armorVM.view.transform;
			helmetPage 		= viewModel.helmetVM.view.transform;
			accessoryPage 	= viewModel.accessoryVM.view.transform;
			petPage 		= viewModel.petVM.view.transform;
			// Only the pet page has its UIScrollView switched off here; the other four pages are
			// left as they are.
			petPage.GetComponentInChildren<UIScrollView>().enabled = false;
			heroInfo		= viewModel.heroInfoVM.view.transform;
			
			// All five pages share contentPath as their parent, while heroInfo goes under
			// heroInfoPath.
			Helpers.SetParent(weaponPage 	, contentPath 	, true,true,true,false);
			Helpers.SetParent(armorPage 	, contentPath 	, true,true,true,false);
			Helpers.SetParent(helmetPage 	, contentPath 	, true,true,true,false);
			Helpers.SetParent(accessoryPage , contentPath 	, true,true,true,false);
			Helpers.SetParent(petPage 		, contentPath 	, true,true,true,false);
			Helpers.SetParent(heroInfo 		, heroInfoPath 	, true,true,true,false);
			
			viewModel.onEquipmentChanged += () => OnEquipmentChanged();
			viewModel.onCostUpated += () => OnCostUpdated();

			// Called directly so the panel starts in its initial tab, page and cost state before
			// any event fires.
			OnTabChange();
			OnPageChange();
			OnCostUpdated();

			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn , 0.15f , 0.15f);
		}

		void PositionCharacter()
		{
			// While the avatar GameObject is still missing the flag stays false, so the next frame
			// tries again.
			if (!positionedCharacter)
			{
				gCharacter = viewModel.heroAvatarVM.view.gameObject;
				if (gCharacter != null)
				{
					Helpers.SetParent(gCharacter.transform, characterRoot, true, true, true, false);
					// Gives the avatar and every object under characterRoot the root's own layer.
					NGUITools.SetChildLayer(characterRoot, characterRoot.gameObject.layer);
					positionedCharacter = true;
				}
			}
		}
		/// <summary>
		/// Update is called every frame, if the MonoBehaviour is enabled.
		/// </summary>
		void Update()
		{
			PositionCharacter();
		}

		void OnTabChange()
		{
		}

		void OnPageChange()
		{
		}

		/// <summary>
		/// Parameters map in order to weapon, armor, helmet, accessory and pet, and each flag
		/// drives both the page's active state and its tab toggle.
		/// </summary>
		void PagesControl(bool _p1Enable,bool _p2Enable,bool _p3Enable ,bool _p4Enable ,bool _p5Enable)
		{
			weaponPage.gameObject		.SetActive(_p1Enable);
			btnWeapon					.GetComponent<UIToggle>().Set(_p1Enable , true);

			armorPage.gameObject		.SetActive(_p2Enable);
			btnArmor					.GetComponent<UIToggle>().Set(_p2Enable , true);
			
			helmetPage.gameObject 		.SetActive(_p3Enable);
			btnHelmet					.GetComponent<UIToggle>().Set(_p3Enable , true);
			
			accessoryPage.gameObject	.SetActive(_p4Enable);
			btnAccessory				.GetComponent<UIToggle>().Set(_p4Enable , true);
			
			petPage.gameObject			.SetActive(_p5Enable);
			btnPet						.GetComponent<UIToggle>().Set(_p5Enable , true);
		}

		void OnEquipmentChanged() 
		{
			// Applied again after every equipment change so that objects now under characterRoot
			// also take the root's layer.
			NGUITools.SetChildLayer(characterRoot, characterRoot.gameObject.layer);
		}

		void OnCostUpdated() 
		{
		}
	}
}
