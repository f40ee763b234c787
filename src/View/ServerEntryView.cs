/*
 * Shows one server entry in the select-server list: the name, the status, and a button that runs
 * Select and is enabled only while active is true. PanelSelectServerView recycles these views
 * through ChangeVM. ChangeVM clears the earlier bindings first, so a reused entry no longer
 * follows the server it showed before. A null model hides the entry.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Login/server entry")]
    public class ServerEntryView : UIView
    {
        #region SerializedFields

        [SerializeField] private UILabel  lblName;
        [SerializeField] private UILabel  lblStatus;
        [SerializeField] private UIButton serverEntry;

        #endregion

        #region Properties

        public ServerEntryVM viewModel
        {
            set { base.viewModel = value; }
            get { return (ServerEntryVM)base.viewModel; }
        }

        #endregion

        #region Unity Methods

        protected override void Start()
        {
            base.Start();

            if (viewModel != null)
            {
                ChangeVM (viewModel);
            }
        }

        public void ChangeVM(ServerEntryVM myVM)
        {
            ClearAllBindings ();
            if (myVM == null)
            {
                gameObject.SetActive (false);
                return;
            }
            gameObject.SetActive (true);
            viewModel = myVM;
            Bind (lblName, viewModel, vm => vm.name, true);
            Bind (lblStatus, viewModel, vm => vm.status, true);
            Bind (serverEntry, viewModel.Select, "07_sfx/sfx generic click");
            BindEnable (serverEntry, viewModel, x => x.active);
            VMChanged ();
        }

        #endregion
    }
}
