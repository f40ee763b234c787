/*
 * A view model for a selectable player-icon button, bound to BtnPlayerIconView, exposes vip, icon,
 * disable and selected as properties whose setters go through SetProperty. Its values come from a
 * Parameters object, read from an optional bundle at construction and copied in by UpdateContent.
 * A tap on PlayerIcon makes this button the selected one among open icon view models and then
 * passes its icon string to the stored delegate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Model;
using Model.Game;
using Model.Battle;
using Model.Farm;
using Model.Item;
using Service;
using View;


namespace ViewModel
{
	[ViewModel(typeof(BtnPlayerIconView))]
	public class BtnPlayerIconVM : BaseVM
	{
		/// <summary>
		/// The "vip" defaults last only until UpdateContent runs. Create passes an empty
		/// Parameters, so both vip and icon become null.
		/// </summary>
		string _vip = "vip";
		public string vip
		{
			get { return _vip; }
			set { SetProperty(ref _vip, value, () => vip); }
		}

		string _icon = "vip";
		public string icon
		{
			get { return _icon; }
			set { SetProperty(ref _icon, value, () => icon); }
		}

		bool _disable;
		public bool disable
		{
			get { return _disable; }
			set { SetProperty(ref _disable, value, () => disable); }
		}

		public class Parameters
        {
            public string vip;
            public string icon;
            public bool disable;
            public bool selected;
            public PanelChangeIconVM.SelectedDelegate selectedDelegate;
        }

		bool _selected;
		public bool selected
		{
			get { return _selected; }
			set { SetProperty(ref _selected, value, () => selected); }
		}
		PanelChangeIconVM.SelectedDelegate selectedDelegate;

		/// <summary>
		/// Without a bundle, every field keeps its default and selectedDelegate stays null.
		/// </summary>
		public BtnPlayerIconVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
			}
		}

		public void PlayerIcon()
		{
			// A disabled icon ignores taps, with no selection change and no delegate call.
			if( disable )
				return;

			// Only open icon buttons are deselected. This one becomes the single selected one.
			IEnumerable<BtnPlayerIconVM> vms = VMManager.ResolveMult<BtnPlayerIconVM>
			(
				delegate (BtnPlayerIconVM vm)
				{
					return ! vm.closed;
				}
			);

			foreach( BtnPlayerIconVM vm in vms )
				vm.selected = (vm == this);

			// The delegate gets the icon string, not this view model.
			if( selectedDelegate != null )
				selectedDelegate(icon);
		}

		public static BtnPlayerIconVM Create()
        {
            // All parameters stay at their defaults, including a null delegate, so a tap only
            // changes selection.
            VMBundle textBundle = new VMBundle();	textBundle.Write<Parameters>(new Parameters());	
			return CreateViewModel<BtnPlayerIconVM>(textBundle);
        }

		/// <summary>
		/// Setting selected here changes only this button and leaves other buttons as they are,
		/// unlike PlayerIcon.
		/// </summary>
		public void UpdateContent(Parameters parameters)
        {
			vip = parameters.vip;
			icon = parameters.icon;
			disable = parameters.disable;
			selected = parameters.selected;
			selectedDelegate = parameters.selectedDelegate;
        }	
	}
}
