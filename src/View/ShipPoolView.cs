/*
 * Binds a ShipPoolVM to the ship pool prefab; Start only runs the UIView setup, and Update does
 * nothing.
 */
namespace View
{
	using ViewModel;

	[ViewAttribute("05_Prefabs/Battle/ship pool")]
	public class ShipPoolView : UIView
	{

        public new ShipPoolVM viewModel 
        { 
            get { return (ShipPoolVM)base.viewModel; } 
            set { base.viewModel = value; }
        }

		protected override void Start()
		{
			base.Start();
		}

		private void Update()
		{

		}
	}
}
