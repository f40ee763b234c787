/*
 * Extends the purchase panel with a "don't show today" option. The base Start runs first, then a
 * button is wired to ToggleDontShowToday on PanelIapTimeLimitedVM.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute(@"05_Prefabs/UI/Iap/panel iap time limited")]
    public class PanelIapTimeLimitedView : PanelIapView
    {
        [SerializeField]
        UIToggle utDontShowToday;
        [SerializeField]
        UIButton btnDontShowToday;

        public new PanelIapTimeLimitedVM viewModel
        {
            get { return (PanelIapTimeLimitedVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind(btnDontShowToday, viewModel.ToggleDontShowToday, "07_sfx/sfx generic click");
            // The toggle is set once from the model's flag. It is not bound, so later changes to
            // the flag do not move it.
            utDontShowToday.Set(viewModel.dontShowToday, false);
        }
    }
}
