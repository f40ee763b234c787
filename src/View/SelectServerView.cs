/*
 * Offers four server choices, each button wired to its own view-model command: Production,
 * Staging, Office and Home. The bindings are made once in Start with no null check, so the view
 * model must be assigned before Start.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Login/select server")]
    public class SelectServerView : UIView
    {
        #region SerializedFields

        [SerializeField] private UIButton btnProduction;
        [SerializeField] private UIButton btnStaging;
        [SerializeField] private UIButton btnOffice;
        [SerializeField] private UIButton btnHome;

        #endregion

        #region Properties

        public SelectServerVM viewModel
        {
            get { return (SelectServerVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion

        #region Unity Methods

        protected override void Start()
        {
            base.Start();
            Bind (btnProduction, viewModel.Production, "07_sfx/sfx generic click");
            Bind (btnStaging, viewModel.Staging, "07_sfx/sfx generic click");
            Bind (btnOffice, viewModel.Office, "07_sfx/sfx generic click");
            Bind (btnHome, viewModel.Home, "07_sfx/sfx generic click");
        }

        #endregion
    }
}
