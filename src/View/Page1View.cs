/*
 * Provides the first page of hero creation. It has back and next buttons and a choice between
 * female and male. Start binds each of the four buttons to the view model command with the same
 * name, and the view keeps no state of its own.
 */
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/HeroCreate/Page1")]
    public class Page1View : UIView
    {
        [SerializeField]
        private UIButton btnBack;
        [SerializeField]
        private UIButton btnNext;
        [SerializeField]
        private UIButton btnFemale;
        [SerializeField]
        private UIButton btnMale;

        public new Page1VM viewModel
        {
            get
            {
                return (Page1VM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }

        /// <summary>
        /// The view model must be set before Start, since the binds read its commands.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            Bind(btnBack, viewModel.Back);
            Bind(btnNext, viewModel.Next);
            // The gender buttons call separate commands rather than sharing one command with an
            // argument.
            Bind(btnFemale, viewModel.Female);
            Bind(btnMale, viewModel.Male);
        }

        /// <summary>
        /// Empty; Unity still calls it once per frame.
        /// </summary>
        private void Update ()
	    {

	    }
    }
}
