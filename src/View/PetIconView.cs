/*
 * Shows one pet icon. Its labels, sprites and icon texture are bound to PetIconVM, and its button
 * runs OnClickedCommand with a click sound. Four more bindings call handlers when type, isMainPet,
 * isSelected or isLocked change. Start also calls each handler once so that the icon matches the
 * view model before the first change arrives.
 */
namespace View
{

	using ViewModel;

	using UnityEngine;

	[View("05_Prefabs/UI/Equipment/Pet Icon")]
	public class PetIconView : UIView 
	{

		[SerializeField] UILabel 				lblLevel;
		[SerializeField] UILabel 				lblUnlockLevel;
		[SerializeField] UISprite 				sptPetClass;
		[SerializeField] UISprite 				sptType;
		[SerializeField] UISprite 				sptMain;
		[SerializeField] UITexture 				texPetIcon;
		[SerializeField] UIButton				btnIcon;
		[SerializeField] GameObject 			mainPet;
		[SerializeField] GameObject 			selectedIcon;
		[SerializeField] GameObject 			locked;
		[SerializeField] GameObject 			unlocked;

		public PetIconVM viewModel
		{
			get { return (PetIconVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();

			Bind(lblLevel 		, viewModel , (PetIconVM vm) => vm.level);
			Bind(lblUnlockLevel , viewModel , (PetIconVM vm) => vm.unlockLevel);
			Bind(sptPetClass 	, viewModel , (PetIconVM vm) => vm.petClass);
			Bind(sptType 		, viewModel , (PetIconVM vm) => vm.type);
			Bind(btnIcon 		, viewModel.OnClickedCommand , "07_sfx/sfx generic click");
			Bind(texPetIcon 	, viewModel , (PetIconVM vm) => vm.petIcon);
			
			// Bindings with a callback run code on change rather than setting a widget; sptType is
			// also bound above, and OnPetChanged resizes it.
			Bind(viewModel , (PetIconVM vm) => vm.type , OnPetChanged);
			Bind(viewModel , (PetIconVM vm) => vm.isMainPet , OnMainPetUpdated);
			Bind(viewModel , (PetIconVM vm) => vm.isSelected , OnIsSelectedChanged);
			Bind(viewModel , (PetIconVM vm) => vm.isLocked , IconLocked);

			IconLocked();
			OnPetChanged();
			OnMainPetUpdated();
			OnIsSelectedChanged();

		}
		/// <summary>
		/// Update is called every frame, if the MonoBehaviour is enabled.
		/// </summary>
		void Update()
		{

		}

		void OnPetChanged()
		{
			// Resizes the type sprite to the native size of its current sprite, so different type
			// images keep their own dimensions.
			sptType.MakePixelPerfect();
		}
		void OnMainPetUpdated()
		{
			// The main-pet marker is shown only while isMainPet is true.
			mainPet.SetActive(viewModel.isMainPet);
		}
		void OnIsSelectedChanged()
		{
			selectedIcon.SetActive(viewModel.isSelected);
		}
		void IconLocked()
		{
			// locked and unlocked always get opposite states, so exactly one of the two is set
			// active.
			locked.gameObject.SetActive(viewModel.isLocked);
			unlocked.gameObject.SetActive(!viewModel.isLocked);
		}
	}
}
