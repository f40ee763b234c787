/*
 * Shows the about panel: after the base setup in Start, the close button calls the view model's
 * Close and plays a click sound.
 */
using UnityEngine;
using System.Linq.Expressions;

namespace View
{
	[View("05_Prefabs/UI/Global/panel about")]
	public class PanelAboutView : UIView
	{
		
		[SerializeField] private UIButton btnClose = null;


		public new ViewModel.PanelAboutVM viewModel
		{
			get { return (ViewModel.PanelAboutVM)base.viewModel;  }
			set { base.viewModel = value; }
		}


		
		protected override void Start()
		{
			base.Start();
			Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
		}
	}
}
