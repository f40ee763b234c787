/*
 * Drives one headquarters crew slot button: it shows the assigned crew's icon and star sprite, or
 * an empty state. When the slot is unlocked, tapping opens a crew picker that calls ChooseCrew,
 * which asks CrewService to assign the chosen crew to this slot of the headquarters building. The
 * picker closes on success, and an error message appears on failure. A binding on the account's
 * equipment id dictionary refreshes the shown crew whenever assignments change.
 */
using UnityEngine;

using Service;
using View;
using Model;
using Model.Item;
using Model.Farm;
using Model.Game;


namespace ViewModel
{
	[ViewModel(typeof(BtnHqCrewView))]
    public class BtnHqCrewVM : BaseVM
    {
		public class Parameters
        {
            public UsrEquipment usrCrew;
            public string text;
            public bool unlocked;
            public EquipmentSlot slot;
        }
		
		string _text = string.Empty;
		public string text
		{
			get { return _text; }
			set { SetProperty(ref _text, value, () => text); }
		}

        string _crewStar = "crewStar";
        public string crewStar
        {
            get { return _crewStar; }
            set { SetProperty(ref _crewStar, value, () => crewStar); }
        }

        string _crewIcon = string.Empty;
        public string crewIcon
        {
            get { return _crewIcon; }
            set { SetProperty(ref _crewIcon, value, () => crewIcon); }
        }

        UsrEquipment _usrCrew;
        public UsrEquipment usrCrew
        {
            get { return _usrCrew; }
            set { SetProperty(ref _usrCrew, value, () => usrCrew); }
        }

        bool _unlocked;
        public bool unlocked
        {
            get { return _unlocked; }
            set { SetProperty(ref _unlocked, value, () => unlocked); }
        }

        bool _isEmpty;
        public bool isEmpty
        {
            get { return _isEmpty; }
            set { SetProperty(ref _isEmpty, value, () => isEmpty); }
        }

        EquipmentSlot _slot;
        public EquipmentSlot slot
        {
            get { return _slot; }
            set { SetProperty(ref _slot, value, () => slot); }
        }
        
		BaseVM popupVm;

        public BtnHqCrewVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

		/// <summary>
		/// A locked slot ignores the tap, and the picker is kept so AssignCallback and Dispose can
		/// close it.
		/// </summary>
		public void HqCrew()
		{
			if( unlocked )
				popupVm = PanelCrewsVM.Create(true, ChooseCrew, CharacterClass.All, false);
		}
	
		public void ChooseCrew(string cfgCrewId)
		{
			// Assignment needs the headquarters building's position id together with this button's
			// slot.
			UsrBuilding usrBuilding = FarmService.GetUsrBuilding(ThingType.HeadQuarter);
            CrewService.AssignToHQ(cfgCrewId, slot, usrBuilding.positionId, AssignCallback);
		}

        void AssignCallback(bool ok)
        {
            if (ok)
			{
				if( popupVm != null )
					popupVm.Close();
			}
            else
            {
                MessageVM.CreateMessage("Error", CrewService.status, "OK", null, false, string.Empty, null, false, true);
            }
        }

		/// <summary>
		/// Packs the arguments into a VMBundle that the constructor reads back into UpdateContent.
		/// </summary>
		public static BtnHqCrewVM Create(UsrEquipment usrCrew, string text, bool unlocked, EquipmentSlot slot)
		{
			VMBundle textBundle = new VMBundle();	textBundle.Write<Parameters>(new Parameters{ usrCrew = usrCrew, text = text, unlocked = unlocked, slot = slot });	
			return CreateViewModel<BtnHqCrewVM>(textBundle);
			
		}

        public void UpdateContent(Parameters parameters) {
            unlocked = parameters.unlocked;
            text = parameters.text;
			Update(parameters.usrCrew);
            // slot must be set before the binding below, since UpdateCrew looks up the crew by
            // slot.
            slot = parameters.slot;

            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            Bind(acc, u => u.equipIdDict, UpdateCrew);
		}

        /// <summary>
        /// isEmpty is true exactly when no crew is shown, and both labels are then blank.
        /// </summary>
        private void Update(UsrEquipment kUsrCrew)
        {
            usrCrew = kUsrCrew;
            if (usrCrew != null)
            {
                crewIcon = usrCrew.icon;
                crewStar = ItemService.GetStarSprite(usrCrew.star);
            }
            else
            {
                crewIcon = string.Empty;
                crewStar = string.Empty;
            }
            isEmpty = usrCrew == null;
		}

		private void UpdateCrew()
		{
			UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // If the slot has no entry, the current display stays as it is; if the stored id has
            // no equipment, the slot is shown empty.
            if (acc.equipIdDict.ContainsKey(slot))
            {
				string equipId = acc.equipIdDict[slot];
				if( acc.equipmentDict.ContainsKey(equipId) )
				{
					Update( acc.equipmentDict[equipId]);
				}
				else
				{
					Update( null);
				}
			}
		}

		public override void Dispose()
		{
			if( popupVm != null)
				popupVm.Close();

			base.Dispose();
		}

	}
}
