/*
 * Fills one sub-stage row from a stage config plus the completion state and first prize data the
 * owner has already worked out. UpdateContent can be called again on the same row. ClickCommand
 * passes the stored config back to whoever subscribed to onClicked.
 */
using System;
using Model.Battle;

namespace ViewModel
{
    /// <summary>
    /// One sub-stage in a stage list: its number and name, whether it is completed, and the
    /// first prize's picture and rarity. A tap reports the stage (onClicked).
    /// </summary>
    [ViewModel(typeof(View.SubStageRowView))]
    public class SubStageRowVM : BaseVM
    {
        /// <summary>
        /// textureUrl may be null; prizeRarity goes to the view unchecked.
        /// </summary>
        public class Parameters
        {
            public CfgStage cfgStage;
            public bool completed;
            public string textureUrl;
            public int prizeRarity;
        }

        public SubStageRowVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        /// <summary>
        /// Receives the config from the last UpdateContent, which may be null.
        /// </summary>
        public event Action<CfgStage> onClicked;

        private CfgStage cfgStage;

        private int _subStageNum;
        public int subStageNum { get { return _subStageNum; } set { SetProperty(ref _subStageNum, value, () => subStageNum); } }

        private string _subStageName = string.Empty;
        public string subStageName { get { return _subStageName; } set { SetProperty(ref _subStageName, value, () => subStageName); } }

        private bool _completed;
        public bool completed { get { return _completed; } set { SetProperty(ref _completed, value, () => completed); } }

        private string _textureUrl = string.Empty;
        public string textureUrl { get { return _textureUrl; } set { SetProperty(ref _textureUrl, value, () => textureUrl); } }

        private int _prizeRarity;
        public int prizeRarity { get { return _prizeRarity; } set { SetProperty(ref _prizeRarity, value, () => prizeRarity); } }

        public void UpdateContent(Parameters parameters)
        {
            cfgStage = parameters.cfgStage;
            completed = parameters.completed;
            // A null URL becomes an empty string so the binding always receives text.
            textureUrl = parameters.textureUrl ?? string.Empty;
            prizeRarity = parameters.prizeRarity;
            // Without a config the number and name keep their previous values; a new row shows 0
            // and an empty name.
            if (cfgStage != null)
            {
                subStageNum = cfgStage.stageNo;
                subStageName = Language.Get(cfgStage.name);
            }
        }

        public void ClickCommand()
        {
            // A null config is still passed on, so listeners must allow for it.
            if (onClicked != null)
            {
                onClicked(cfgStage);
            }
        }
    }
}
