/*
 * Test panel that lets a stage range be entered and started. Once the base Start has run, it binds
 * three buttons to actions. It seeds the two inputs from saved PlayerPrefs values and then ties
 * them to the view model's fromStage and toStage.
 */
namespace View
{
    using System.Linq.Expressions;
    using UnityEngine;
    using ViewModel;

    [View("05_Prefabs/UI/Test/panel stage test")]
    public class PanelStageTestView : UIView
    {
        [SerializeField]
        private UIButton btnStart;

        [SerializeField]
        private UIButton btnClearLog;

        [SerializeField]
        private UIInput inputFrom;

        [SerializeField]
        private UIInput inputTo;

        [SerializeField]
        private UIButton btnBack;

        /// <summary>
        /// Hides the base viewModel with a typed view. The cast throws if a view model of another
        /// type was bound.
        /// </summary>
        public new PanelStageTestVM viewModel
        {
            get { return (PanelStageTestVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            this.Bind(this.btnStart, this.viewModel.Start, "07_sfx/sfx generic click");
            this.Bind(this.btnClearLog, this.viewModel.ClearLog, "07_sfx/sfx generic click");
            // Back loads the Home level directly rather than going through the view model.
            this.Bind(this.btnBack, () => AppVM.LoadLevel("Home", true, true), "07_sfx/sfx generic click");

            // The inputs are seeded before the onChange bindings below are made. With no saved
            // keys, the range shows 1 to 3.
            this.inputFrom.value = PlayerPrefs.GetInt("testing stage left", 1).ToString();
            this.inputTo.value = PlayerPrefs.GetInt("testing stage last", 3).ToString();

            this.Bind(this.inputFrom, "onChange", this.viewModel, (vm) => vm.fromStage);
            this.Bind(this.inputTo, "onChange", this.viewModel, (vm) => vm.toStage);
        }
    }
}
