/*
 * Shows one incident row, a time and a description, from a swappable IncidentRowVM. Start binds a
 * view model that was assigned before it ran. ChangeVM clears the old bindings, hides the row for
 * a null model, or else binds both labels and signals the change, so pooled rows can be pointed at
 * new incidents.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Map/incident row")]
    public class IncidentRowView : UIView
    {
        #region SerializedFields

        [SerializeField] private UILabel lblTime;
        [SerializeField] private UILabel lblDesc;

        #endregion

        #region Properties

        public IncidentRowVM viewModel
        {
            get { return (IncidentRowVM)base.viewModel; }
            set { base.viewModel = value; }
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

        public void ChangeVM(IncidentRowVM myVM)
        {
            ClearAllBindings ();
            if (myVM == null)
            {
                gameObject.SetActive (false);
                return;
            }
            gameObject.SetActive (true);
            viewModel = myVM;
            Bind (lblTime, viewModel, x => x.time, true);
            Bind (lblDesc, viewModel, x => x.desc, true);
            VMChanged ();
        }

        #endregion
    }
}
