/*
 * Binds one help row's title and description labels and its icon sprite to a HelpRowVM when the
 * view starts, so the row shows the view model's text and icon.
 */
using UnityEngine;
using View;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Battle/help row")]
    public class HelpRowView : UIView
    {
        [SerializeField] UILabel lblTitle;
        [SerializeField] UILabel lblDesc;
        [SerializeField] UISprite sptIcon;

        public new HelpRowVM viewModel
        {
            set
            {
                base.viewModel = value;
            }
            get
            {
                return base.viewModel as HelpRowVM;
            }
        }

        protected override void Start()
        {
            base.Start();
            
            Bind<HelpRowVM, string>(lblTitle, viewModel, vm => vm.title, true);
            Bind<HelpRowVM, string>(lblDesc, viewModel, vm => vm.desc, true);
            Bind<HelpRowVM, string>(sptIcon, viewModel, vm => vm.icon);
        }

        void Update()
        {

        }
    }
}
