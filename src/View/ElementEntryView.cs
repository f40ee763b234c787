/*
 * Shows one element entry: Start binds the title, description and "you have" text to three labels
 * and the icon to a sprite. ElementRowView fills these entries through their view models'
 * UpdateContent.
 */
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Farm/element entry")]
	public class ElementEntryView : UIView
	{
        [SerializeField] UILabel	lblTitle;
        [SerializeField] UILabel	lblDesc;
        [SerializeField] UILabel lblYouHave;

        [SerializeField] UISprite sptIcon;

		public new ElementEntryVM viewModel
		{
			get { return (ElementEntryVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();
			Bind (lblTitle,	    viewModel, vm => vm.title,	true);
			Bind (lblDesc,	    viewModel, vm => vm.desc,	true);
			Bind (lblYouHave,	viewModel, vm => vm.youHave,	true);

            Bind(sptIcon,   viewModel, vm => vm.icon);
        }
    }
}
