/*
 * Global screen fader showing title, text and loading labels bound to its view model, kept across
 * scene loads.
 */
using UnityEngine;
using System.Linq.Expressions;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Global/screen fader")]
	public class ScreenFaderView : UIView
	{
		#region UI Binding

		[SerializeField] private UILabel labelTitle;
		[SerializeField] private UILabel labelText;
		[SerializeField] private UILabel labelLoading;

		#endregion



		public ScreenFaderVM viewModel
		{
			get
			{
				return (ScreenFaderVM)base.viewModel;
			}
			set
			{
				base.viewModel = value;
			}
		}

		protected override void Start ()
		{
			// Both flags are set before base.Start() so they are already in place while the base
			// setup runs.
			uiDontDestroyOnLoad = true;
			findCameraAsRoot = false;
			base.Start();

			Bind (labelTitle, viewModel, vm => vm.title);
			Bind (labelText, viewModel, vm => vm.text);
			Bind (labelLoading, viewModel, vm => vm.loading);
		}

		void Update ()
		{
	
		}
	}
}
