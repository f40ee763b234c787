/*
 * Shows one skill slot whose view model can be swapped at runtime. ChangeVM clears all bindings
 * and removes the old model's onUpdated and onCleared handlers. For null it resets the slot to
 * empty; otherwise it subscribes to the new model and runs OnUpdated, which rebinds name and icon,
 * shows or hides the name and copies the drag-drop flags. Start wires the drag-drop events and
 * passes the current model to ChangeVM, without calling base.Start.
 */
namespace View
{

	using ViewModel;

	using UnityEngine;


	[View("05_Prefabs/UI/Equipment/Skill Icon")]
	public class SkillIconView : UIView 
	{
		[SerializeField] UILabel 				lblSkillName;
		[SerializeField] UIButton				btnSkill;
		[SerializeField] UITexture 				texSkillIcon;
		[SerializeField] GameObject 			skillName;
		[SerializeField] GameObject 			blockGO;
		[SerializeField] UIDragDropItemMF 		mfDragDrop;
		[SerializeField] UIDragDropContainerMF 	mfDragDropContainer;


		public SkillIconVM viewModel
		{
			get { return (SkillIconVM)base.viewModel; }
			set { base.viewModel = value; }
		}
		
		protected override void Start()
		{
			mfDragDrop.onEquip += obj => OnEquip(obj);
			mfDragDrop.onChange += obj => OnChange(obj);
			mfDragDrop.onRemove += () => OnRemove();
			ChangeVM(viewModel);
		}

		/// <summary>
		/// Update is called every frame, if the MonoBehaviour is enabled.
		/// </summary>
		void Update()
		{

		}

		public void ChangeVM(SkillIconVM myVM) 
		{

			// Clearing first keeps widgets from following the previous model after the switch.
			ClearAllBindings();

			// Handlers are removed from the old model so its update or clear events no longer
			// reach this slot.
			if (viewModel != null)
			{
				viewModel.onUpdated -= OnUpdated;
				viewModel.onCleared -= OnVMCleared;
			}

			if (myVM == null) 
			{
				// On null the previous model stays in viewModel but is neither bound nor
				// subscribed, and the slot is emptied.
				OnReset();
				return;
			}
			viewModel = myVM;
			viewModel.onUpdated += OnUpdated;
			viewModel.onCleared += OnVMCleared;

			VMChanged();
			OnUpdated();
		}

		void OnEquip(SkillIconView _iconView) 
		{
		}
		void OnChange(SkillIconView _iconView) 
		{
		}
		void OnRemove() 
		{
		}
		void OnVMCleared()
		{
			// A cleared model empties this slot through the same null path as ChangeVM(null).
			ChangeVM(null);
		}
		

		void DragDropSetup() 
		{

			// Dragging is enabled only when the model allows it, and the equipped and skill-slot
			// flags are copied to both the drag item and its container.
			mfDragDrop.enabled = viewModel.canDragDrop;
			mfDragDrop.itemIsEquipped = viewModel.itemIsEquipped; 
			mfDragDrop.isSkillSlot = viewModel.isSkillSlot;
			mfDragDropContainer.isSkillSlot = viewModel.isSkillSlot;
		}

		void OnReset()
		{
			lblSkillName.text = string.Empty;
			texSkillIcon.mainTexture = null;

			mfDragDrop.enabled = false;
			mfDragDrop.itemIsEquipped = false;
			// Marks the container empty so that an emptied slot is treated as holding no skill.
			mfDragDropContainer.isEmpty = true;
		}

		void OnUpdated()
		{
			Bind(lblSkillName , viewModel , (SkillIconVM vm) => vm.skillName);
			Bind(texSkillIcon , viewModel , (SkillIconVM vm) => vm.skillIcon);

			skillName.SetActive(viewModel.showName);
			
			DragDropSetup();

		}
	}
}
