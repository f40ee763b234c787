/*
 * Runs the job-select screen. It binds the description label to desc, wires the create button to
 * Create, and gives each of the four class buttons its own command, Class1 to Class4. The bindings
 * are made once in Start, so the view model must be set beforehand.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Login/Panel Job Select")]
    public class PanelJobSelectView : UIView
    {
        #region SerializedFields

        [SerializeField] private UILabel  labelDesc;
        [SerializeField] private UIButton btnCreate;
        [SerializeField] private UIButton btnClass1;
        [SerializeField] private UIButton btnClass2;
        [SerializeField] private UIButton btnClass3;
        [SerializeField] private UIButton btnClass4;

        #endregion

        #region Properties

        public PanelJobSelectVM viewModel
        {
            get { return (PanelJobSelectVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion

        #region Unity Methods

        protected override void Start()
        {
            base.Start();

            Bind (labelDesc, viewModel, x => x.desc, true);
            Bind (btnCreate, viewModel.Create, "07_sfx/sfx generic click");

            Bind (btnClass1, viewModel.Class1, "07_sfx/sfx generic click");
            Bind (btnClass2, viewModel.Class2, "07_sfx/sfx generic click");
            Bind (btnClass3, viewModel.Class3, "07_sfx/sfx generic click");
            Bind (btnClass4, viewModel.Class4, "07_sfx/sfx generic click");
        }

        private void Update()
        {
        }

        #endregion
    }
}
