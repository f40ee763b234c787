/*
 * Shows a blocking panel while a button's click animation plays. Init ties the static
 * click-animation events of BaseView to Show and Hide. Create builds the panel from a bundle whose
 * Parameters carry no data. UpdateContent does nothing.
 */
using Model;
using Model.Game;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelTranparentBlockView))]
    public class PanelTranparentBlockVM : BaseVM
    {
        /// <summary>
        /// Static, so the once-only guard applies across the whole process rather than to one
        /// instance.
        /// </summary>
        private static bool initiated = false;

        public class Parameters
        {

        }

        public PanelTranparentBlockVM(VMBundle parameterBundle = null) :base(null)
        {
			if(parameterBundle != null)
			{
				var parameters = parameterBundle.Read<Parameters>();
                UpdateContent(parameters);
			}
        }
        
        /// <summary>
        /// Attaches the handlers only once, since a second call would add duplicates. The blocker
        /// shows when a button's click animation starts and hides when it ends.
        /// </summary>
        public static void Init()
        {
            if(initiated)
            {
                return;
            }
            initiated = true;
            // The instance is looked up each time the event fires, not once when Init runs.
            View.BaseView.onButtonClickAnimateStart += () => {
                BaseVM.Instance<PanelTranparentBlockVM>().Show();
            };
            View.BaseView.onButtonClickAnimateEnded += () => {
                BaseVM.Instance<PanelTranparentBlockVM>().Hide();
            };
        }
        public static PanelTranparentBlockVM Create()
        {
            VMBundle bundle = new VMBundle();
            Parameters parameters = new Parameters();
            bundle.Write(parameters);
            return CreateViewModel<PanelTranparentBlockVM>(bundle);
        }
        
        public void UpdateContent(Parameters parameters)
        {
        }
    }
}
