/*
 * Places a player marker on the map from its view model: position, rotation around Z and label
 * text each follow a bound property, and Start applies all three once so the marker is right
 * before any change arrives.
 */
using UnityEngine;
using Model;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Map/map player")]
	public class MapPlayerView : BaseView
	{
		[SerializeField] UILabel lblName;

		public new MapPlayerVM viewModel { get { return (MapPlayerVM)base.viewModel; } set { base.viewModel = value; } }

		protected override void Start()
		{
			base.Start();

			// Changes to either name or timeRemain rerun UpdateNameLabel, which writes only
			// timeRemain to the label.
			Bind(viewModel, vm => vm.name, UpdateNameLabel);
			Bind(viewModel, vm => vm.timeRemain, UpdateNameLabel);
			Bind(viewModel, vm => vm.pos, SetLocalPosition);
			Bind(viewModel, vm => vm.angle, UpdateAngle);

			SetLocalPosition();
			UpdateNameLabel();
			UpdateAngle();
		}

		void UpdateAngle()
		{
			transform.transform.localEulerAngles = new Vector3(0, 0, viewModel.angle);
		}

		public void SetLocalPosition()
		{
			transform.localPosition = viewModel.pos;
		}

		void UpdateNameLabel()
		{
			lblName.text = viewModel.timeRemain;
		}

	}
}
