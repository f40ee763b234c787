/*
 * Collects the battle character view models of the main team for a BattleCharMidpointView. The
 * constructor first applies any bundle contents, which change nothing because Parameters is empty.
 * It then reads mainTeam from the BattleSceneVM instance and takes every resolved BattleCharVM on
 * that team.
 */
using System.Linq;
using Model;
using ViewModel;
using View;

namespace ViewModel
{
    /*GENERATE VM*/
    [ViewModel(typeof(BattleCharMidpointView))]
    public class BattleCharMidpointVM : BaseVM
    {
        public class Parameters
        {
        }

        private BattleCharVM[] _battleChar;
        public BattleCharVM[] battleChar
        {
            get
            {
                return _battleChar;
            }
            private set
            {
                _battleChar = value;
            }
        }

        public BattleCharMidpointVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
            
            // A BattleSceneVM must be reachable at construction; the array is a snapshot, so
            // BattleCharVMs resolved later are not included.
            var mainTeam = BaseVM.Instance<BattleSceneVM>(true).mainTeam;
            var battleChars = VMManager.ResolveMult<BattleCharVM>(e => e.team == mainTeam);
            battleChar = battleChars.ToArray();
        }

        public void UpdateContent(Parameters parameters)
        {

        }
    }
}
