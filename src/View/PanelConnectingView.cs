/*
 * Shows the connecting panel and sets uiDontDestroyOnLoad before base.Start, so the flag is
 * already in place when the base setup runs.
 */
using UnityEngine;
using System.Linq.Expressions;

namespace View
{
	[View("05_Prefabs/UI/Global/panel connecting")]
	public class PanelConnectingView : UIView
	{
		public new ViewModel.PanelConnectingVM viewModel
		{
			get { return (ViewModel.PanelConnectingVM)base.viewModel;  }
			set { base.viewModel = value; }
		}


		
		protected override void Start()
		{
			uiDontDestroyOnLoad = true;
			base.Start();
		}
	}
}
