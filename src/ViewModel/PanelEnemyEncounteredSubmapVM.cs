/*
 * Submap variant of the enemy-encountered panel view model that only adds a factory. Create packs
 * the stage, entity and mail ids into the base class parameters with centre alignment, writes them
 * to a bundle and hands that bundle to the shared factory.
 */
using ZeroFormatter;
using View;

namespace ViewModel
{
    [ViewModel(typeof(PanelEnemyEncounteredSubmapView))]
    public class PanelEnemyEncounteredSubmapVM : PanelEnemyEncounteredVM
    {
        public PanelEnemyEncounteredSubmapVM(VMBundle parameterBundle = null) : base(parameterBundle) { }

        public static PanelEnemyEncounteredSubmapVM Create(string kCfgStageId, string kUsrStageId, string cfgEntityId, string usrMailId)
        {
            var vmBundle = new VMBundle();
            var parameters = new PanelEnemyEncounteredVM.Parameters
            {
                cfgStageId = kCfgStageId,
                usrStageId = kUsrStageId,
                alignment = PanelEnemyEncounteredVM.Alignment.Center,
                cfgEntityId = cfgEntityId,            
                usrMailId = usrMailId,
            };

            vmBundle.Write(parameters);

            return BaseVM.CreateViewModel<PanelEnemyEncounteredSubmapVM>(vmBundle);
        }
    }
}
