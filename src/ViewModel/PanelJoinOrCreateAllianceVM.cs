/*
 * Entry popup with two actions: one opens the create-alliance panel, the other opens the alliance
 * search panel. It carries no state of its own.
 */
using UnityEngine;
using Model;
using Service;
using View;

namespace ViewModel
{
	[ViewModel (typeof(PanelJoinOrCreateAllianceView))]
	public class PanelJoinOrCreateAllianceVM : MainTopPopupVM
	{
		#region Construct and initialize

		public PanelJoinOrCreateAllianceVM (VMBundle parameterBundle = null)
		{
			if (parameterBundle != null) {
				this.UpdateContent (parameterBundle.Read<Parameters> ());
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Opens the new panel without closing this one.
		/// </summary>
		public void CreateAlliance ()
		{
			PanelCreateAllianceVM.Create ();
		}

		public void Join ()
		{
			PanelJoinAllianceVM.Create ();
		}

		#endregion

		#region Helpers

		public static PanelJoinOrCreateAllianceVM Create ()
		{
			var parameterBundle = new VMBundle ();
			var parameter = new Parameters ();
			parameterBundle.Write (parameter);
			return CreateViewModel <PanelJoinOrCreateAllianceVM> (parameterBundle);
		}

		public void UpdateContent (Parameters parameters)
		{
		}

		public class Parameters
		{
		}

		#endregion
	}
}
