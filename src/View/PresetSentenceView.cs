/*
 * Shows one preset chat sentence as a button label; clicking it calls the view model's
 * PresetSentence action with a click sound, and ChangeVM moves the view to another sentence.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Chat/preset sentence")]
    public class PresetSentenceView : UIView
    {
        [SerializeField]
        private UILabel lblSentence;

        [SerializeField]
        private UIButton presetSentence;

        public PresetSentenceVM viewModel { get { return (PresetSentenceVM)base.viewModel; } set { base.viewModel = value; } }

        public PresetSentenceView()
        {
            // for serialize
        }

        protected override void Start()
        {
        }
        private void Update()
        {
        }

        public void ChangeVM(PresetSentenceVM presetSentenceVM)
        {
            // Old bindings go first; with null the view is left unbound while viewModel still
            // holds the previous one.
            ClearAllBindings();
            if (presetSentenceVM != null)
            {
                viewModel = presetSentenceVM;

                this.Bind<PresetSentenceVM, string>(lblSentence, viewModel, vm => vm.sentence);
                this.Bind(presetSentence, viewModel.PresetSentence, "07_sfx/sfx generic click");
                
                VMChanged();
            }
        }
    }
}
