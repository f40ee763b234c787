/*
 * Shows one social-network account: a name label and a button that runs the SnaAccount command.
 * The bindings are made once in Start against the view model already present. SelectSnaAccountView
 * refreshes the entry by updating that view model's content instead of replacing it.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Login/sna account")]
    public class SnaAccountView : UIView
    {
        #region SerializedFields

        [SerializeField] private UILabel  lblName;
        [SerializeField] private UIButton snaAccount;

        #endregion

        #region Properties

        public SnaAccountVM viewModel
        {
            get { return (SnaAccountVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion

        #region Unity Methods

        protected override void Start()
        {
            base.Start();

            Bind (lblName, viewModel, x => x.name, true);
            Bind (snaAccount, viewModel.SnaAccount, "07_sfx/sfx generic click");
        }

        #endregion
    }
}
