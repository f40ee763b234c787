/*
 * Builds the enemy-encounter panel aligned to the right. Create packs the stage ids, schedule and
 * selection flag into a bundle for the base class constructor to read, and that constructor fills
 * the panel.
 */
using UnityEngine;
using Service;
using Model;
using Model.Atlas;
using Model.Battle;
using Model.Game;
using Model.Item;
using Model.Multiplayer;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelEnemyEncounteredExView))]
    public class PanelEnemyEncounteredExVM : PanelEnemyEncounteredVM
    {
        #region implemented abstract members of BaseVM

        public PanelEnemyEncounteredExVM(VMBundle parameterBundle = null)
            : base(parameterBundle)
        {
        }
        #endregion

        /// <summary>
        /// Unlike the base Create, this leaves cfgEntityId, usrMailId and showSearchAgain at their
        /// field defaults (null, null and false). The configured-stage path therefore applies no
        /// entity multiplier.
        /// </summary>
        public static PanelEnemyEncounteredExVM Create(string kCfgStageId, string kUsrStageId, UsrSchedule kUsrSchedule, bool kSelectingStage)
        {
            VMBundle parameterBundle = new VMBundle();
            var parameters = new PanelEnemyEncounteredVM.Parameters
            {
                cfgStageId = kCfgStageId,
                usrStageId = kUsrStageId,
                usrSchedule = kUsrSchedule,
                selectingStage = kSelectingStage,
                alignment = Alignment.Right
            };
            parameterBundle.Write<PanelEnemyEncounteredVM.Parameters>(parameters);

            var vm = CreateViewModel<PanelEnemyEncounteredExVM>(parameterBundle);

            return vm;
        }
    }
}
