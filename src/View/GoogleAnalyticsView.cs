/*
 * Creates the view for GoogleAnalyticsVM. It has no bindings or UI of its own.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/Google Analytics")]
    public class GoogleAnalyticsView : UIView
    {
        public new GoogleAnalyticsVM viewModel
        {
            get
            {
                return (GoogleAnalyticsVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }

        /// <summary>
        /// Only forwards to the base Start, so all behaviour lives in the base class and the view
        /// model.
        /// </summary>
        protected override void Start()
        {
            base.Start();
        }
    }
}
