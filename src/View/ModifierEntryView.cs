/*
 * A modifier entry that binds its name, crew button text and crew stat labels, both change-crew
 * buttons, and the highlight object to a ModifierEntryVM. It shows the icon sprite only when an
 * icon name is set, and the icon handler is run once at start for the initial state.
 */
using UnityEngine;
using ViewModel;
using PathologicalGames;

namespace View
{
    [View("05_Prefabs/UI/Farm/modifier entry")]
    public class ModifierEntryView : UIView
    {
        public ModifierEntryVM viewModel { get { return (ModifierEntryVM)base.viewModel; } set { base.viewModel = value; } }

        [SerializeField] UILabel lblCrewButtonText;
        [SerializeField] UILabel lblName;
        [SerializeField] UILabel lblCrewStatValues;
        [SerializeField] UILabel lblCrewStatNames;
        [SerializeField] UIButton btnChangeCrew;
        [SerializeField] UIButton btnChangeCrew2;
        [SerializeField] UISprite sptIcon;
        [SerializeField] GameObject objHighlight;

        protected override void Start()
        {
            base.Start();

            this.Bind<ModifierEntryVM, string>(lblCrewButtonText, viewModel, vm => vm.crewButtonT);
            this.Bind<ModifierEntryVM, string>(lblName, viewModel, vm => vm.name);
            this.Bind<ModifierEntryVM, string>(lblCrewStatValues, viewModel, vm => vm.crewStatValues);
            this.Bind<ModifierEntryVM, string>(lblCrewStatNames, viewModel, vm => vm.crewStatNames);
            this.Bind<ModifierEntryVM, string>(viewModel, vm => vm.icon, UpdateIcon);
            Bind(btnChangeCrew, viewModel.ChangeCrew);
            Bind(btnChangeCrew2, viewModel.ChangeCrew2);
            this.Bind<ModifierEntryVM, bool>(objHighlight, viewModel, vm => vm.highlight);

            UpdateIcon();
        }

        /// <summary>
        /// An empty icon name hides the sprite object; any other value shows it and uses the value
        /// as the sprite name.
        /// </summary>
        private void UpdateIcon()
        {
            if (viewModel.icon == string.Empty)
            {
                sptIcon.gameObject.SetActive(false);
            }
            else
            {
                sptIcon.gameObject.SetActive(true);
                sptIcon.spriteName = viewModel.icon;
            }
        }
    }
}
