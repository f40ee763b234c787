/*
 * A notify choice row that binds its name label and button to a NotifyChoiceVM and keeps the
 * toggle matched to the model's enabled flag, applying it once at start.
 */
using ViewModel;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Farm/notify choice")]
    public class NotifyChoiceView : UIView
    {
        public NotifyChoiceVM viewModel { get { return (NotifyChoiceVM)base.viewModel; } set { base.viewModel = value; } }

        [SerializeField] UIToggle utToggle;
        [SerializeField] UILabel lblName;
        [SerializeField] UIButton notifyChoice;

        protected override void Start()
        {
            base.Start();
            this.Bind<NotifyChoiceVM, string>(lblName, viewModel, vm => vm.name);
            Bind(notifyChoice, viewModel.NotifyChoice);
            this.Bind<NotifyChoiceVM, bool>(viewModel, vm => vm.enabled, UpdateEnable);

            UpdateEnable();
        }

        private void UpdateEnable()
        {
            // Copies the model's enabled flag onto the toggle, passing false as the second
            // argument of Set.
            utToggle.Set(viewModel.enabled, false);
        }
    }
}
