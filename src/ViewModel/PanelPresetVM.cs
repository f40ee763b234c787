using System.Collections.Generic;
using Model;
using Model.Multiplayer;

namespace ViewModel
{
    /// <summary>
    /// The chat's preset sentences, one row per sentence of the chat preset configs. The panel
    /// slides in while isEnable is set.
    /// </summary>
    [ViewModel(typeof(View.PanelPresetView))]
    public class PanelPresetVM : BaseVM
    {
        public PanelPresetVM(VMBundle parameterBundle = null) : base(null)
        {
            foreach (var cfgChatPreset in RepositoryDao<CfgChatPreset>.GetAll().Values)
            {
                if (cfgChatPreset.presetSentence == null)
                {
                    continue;
                }
                foreach (var sentence in cfgChatPreset.presetSentence)
                {
                    var vm = PresetSentenceVM.New(sentence);
                    vm.onSelected += () => isEnable = false;
                    presetSentenceVMList.Add(vm);
                }
            }
        }

        public List<PresetSentenceVM> presetSentenceVMList = new List<PresetSentenceVM>();

        private bool _isEnable;
        public bool isEnable
        {
            get { return _isEnable; }
            set { SetProperty(ref _isEnable, value, () => isEnable); }
        }
    }
}
