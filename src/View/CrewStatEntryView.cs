/*
 * Shows one crew stat by binding its buff text and icon to a label and a sprite;
 * CrewSkillEntryView fills it through its view model's UpdateContent.
 */
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Farm/crew stat entry")]
	public class CrewStatEntryView : UIView
	{
        [SerializeField] UILabel	lblBuff;
        [SerializeField] UISprite   sptBuffIcon;

		public new CrewStatEntryVM viewModel
		{
			get { return (CrewStatEntryVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();
			Bind (lblBuff,		viewModel, vm => vm.buff,		true);
			Bind (sptBuffIcon,	viewModel, vm => vm.buffIcon);
		}
	}
}
