/*
 * Test popup view that binds its buttons to PopDataImportVM commands, such as popup, close, login
 * flow, home, encryption and session tests, and binds a label to the view model's status.
 */
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Test/Pop Data Import")]
    public class PopDataImportView : UIView
    {
        [SerializeField] private UIButton btnPopUp;
        [SerializeField] private UIButton btnClose;
        [SerializeField] private UIButton btnTestEncrypt;
        [SerializeField] private UIButton btnSetSession;
        [SerializeField] private UIButton btnGetSession;
        [SerializeField] private UIButton btnLoginFlow;
        [SerializeField] private UIButton btnHome;
        [SerializeField] private UILabel lblStatus;
        
        /// <summary>
        /// Typed access to the base view model; the explicit cast throws if a different view-model
        /// type was assigned.
        /// </summary>
        public PopDataImportVM viewModel
        {
            get { return (PopDataImportVM) base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            // Each binding reads viewModel, so it must already be assigned when Start runs.
            Bind(btnPopUp, viewModel.PopUp);
            Bind(btnClose, viewModel.Close);
            Bind(btnLoginFlow, viewModel.LoginFlow);
            Bind(btnHome, viewModel.Home);
            Bind(btnTestEncrypt, viewModel.TestEncrypt);
            Bind(btnSetSession, viewModel.TestSetSession);
            Bind(btnGetSession, viewModel.TestGetSession);
            Bind(lblStatus, viewModel, e => e.status);
        }

        void Update()
        {
        }
    }
}
