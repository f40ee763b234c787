/*
 * Variant of the enemy-encountered panel with its own prefab. It only retypes viewModel as
 * PanelEnemyEncounteredExVM, and all bindings and behavior come from PanelEnemyEncounteredView.
 */
using UnityEngine;
using View;
using ViewModel;
using System.Linq.Expressions;

namespace View {
	[View("05_Prefabs/UI/Battle/panel enemy encountered ex")]
	public class PanelEnemyEncounteredExView : PanelEnemyEncounteredView {
		#region serialized fields
		#endregion
		#region constant or readonly
		#endregion
		#region public fields
		#endregion
		#region non-public fields
		#endregion
		#region Properties
		/// <summary>
		/// The explicit cast throws if base.viewModel holds a non-null object of another type.
		/// </summary>
		public new PanelEnemyEncounteredExVM viewModel {
			get { return (PanelEnemyEncounteredExVM)base.viewModel; }
			set { base.viewModel = value; }
		}
		#endregion
		#region Unity Events
		#endregion
		#region public properties
		#endregion
		#region public functions
		#endregion
		#region non-public functions
		#endregion
	} // class
} // namespace
