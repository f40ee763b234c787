/*
 * Wires the six buttons of the class page to the matching view-model commands when the view
 * starts: back, next and one per class slot. The view keeps no state of its own.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    /// <summary>
    /// Ship class page of hero creation; its buttons call the view-model commands.
    /// </summary>
    [View("05_Prefabs/UI/HeroCreate/Page0")]
    public class Page0View : UIView
    {
        [SerializeField]
        private UIButton btnBack;
        [SerializeField]
        private UIButton btnNext;
        [SerializeField]
        private UIButton btnClass1;
        [SerializeField]
        private UIButton btnClass2;
        [SerializeField]
        private UIButton btnClass3;
        [SerializeField]
        private UIButton btnClass4;

        public new Page0VM viewModel
        {
            get { return (Page0VM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            // viewModel is dereferenced here, so it has to be assigned before Start runs.
            Bind(btnBack, viewModel.Back);
            Bind(btnNext, viewModel.Next);
            Bind(btnClass1, viewModel.Class1);
            Bind(btnClass2, viewModel.Class2);
            Bind(btnClass3, viewModel.Class3);
            Bind(btnClass4, viewModel.Class4);
        }
    }
}
