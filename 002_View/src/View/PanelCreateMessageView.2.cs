using UnityEngine;
using ViewModel;
using System.Linq.Expressions;
using Model;

namespace View
{
	[DependencyProperty (typeof(PanelCreateMessageVM))]
	[DependencyProperty ("closed", BindingMode.OneWay, false)]
	public class PanelCreateMessageView : BasePopupView
	{
		/// <summary>
		/// Runs when the view is initialized or its view model is set; the body only performs the
		/// base class check.
		/// </summary>
		public override void WhenInitializeOrVmIsSet ()
		{
			failIfNotInitializeOrVmIsSet ();
		}
	}
}
