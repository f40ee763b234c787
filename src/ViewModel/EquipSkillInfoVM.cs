/*
 * Holds a skill's name and description for EquipSkillInfoView as bindable properties whose setters
 * go through SetProperty, so the bound view is told of each change. Values come from a Parameters
 * object, read from a VMBundle at construction or passed to UpdateContent later.
 */
using Model;
using Service;
using UnityEngine;
using View;
using Model.Item;

namespace ViewModel
{
	[ViewModel(typeof(EquipSkillInfoView))]
	public class EquipSkillInfoVM : BaseVM
	{
		private string _name = "name";
		private string _description = "description";

		#region Public Properties
		public string name
		{
			get
			{
				return _name;
			}
			set
			{
				SetProperty(ref _name, value, () => name);
			}
		}

		public string description
		{
			get
			{
				return _description;
			}
			set
			{
				SetProperty(ref _description, value, () => description);
			}
		}
		#endregion

		#region Public methods

		private void DefaultCallback(bool pStatus)
		{
			Debug.LogError("DefaultCallback");
		}

		/// <summary>
		/// Copies both values across; a null parameters argument throws, and until this runs the
		/// placeholder texts set on the fields remain.
		/// </summary>
		public void UpdateContent(Parameters parameters)
		{
            this.name = parameters.name;
            this.description = parameters.description;
		}
		#endregion Public methods

		#region Constructor

		public EquipSkillInfoVM(VMBundle parameterBundle = null) : base()
		{
			if (parameterBundle != null)
			{
				var parameters = parameterBundle.Read<Parameters>();
				this.UpdateContent(parameters);
			}
		}
		#endregion Constructor


		#region public types/enums/struct/class

		public class Parameters
		{
            public string name { get; set; }
            public string description { get; set; }
        }
        #endregion
    }
}
