/*
 * Picks what a ship camera follows, based on the team read from the parameters. For Team A or Team
 * B it collects the first CharVM of each battle character view model on that team. It then sets
 * camera index 0 for Team A and 1 for Team B. For any other team value it uses camera index 0 and
 * follows the open midpoint view model instead, so charVms stays unset.
 */
using Model;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(View.ShipCameraView))]
    public class ShipCameraVM : BaseVM
    {
        public Team team
        {
            get { return _team; }
            private set { SetProperty(ref _team, value, () => team); }
        }

        public CharVM[] charVms
        {
            get { return _charVms; }
            private set { SetProperty(ref _charVms, value, () => charVms); }
        }

        public BattleCharMidpointVM battleCharMidpointVm
        {
            get { return _battleCharMidpointVm; }
            private set { SetProperty(ref _battleCharMidpointVm, value, () => battleCharMidpointVm); }
        }

        public int cameraIndex
        {
            get { return _cameraIndex; }
            private set { SetProperty(ref _cameraIndex, value, () => cameraIndex); }
        }

        private Team _team;
        private CharVM[] _charVms;
        private BattleCharMidpointVM _battleCharMidpointVm;
        private int _cameraIndex;

        public ShipCameraVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
            // The filter uses team, so UpdateContent must have run before this line.
            var fakeBattles = VMManager.ResolveMult<BattleCharVM>(e => e.team == team);
            if(team == Team.TeamA)
            {
                var charVms = new List<CharVM>();
                foreach (var item in fakeBattles)
                {
                    // Each battle character view model must have at least one CharVM, because only
                    // the first one is taken.
                    charVms.Add(item.charVms[0]);
                }
                cameraIndex = 0;
                this.charVms = charVms.ToArray();
            }else if(team == Team.TeamB)
            {
                var charVms = new List<CharVM>();
                foreach (var item in fakeBattles)
                {
                    charVms.Add(item.charVms[0]);
                }
                cameraIndex = 1;
                this.charVms = charVms.ToArray();
            }else
            {
                cameraIndex = 0;
                // Only this branch sets battleCharMidpointVm, and the team branches leave it
                // unset.
                battleCharMidpointVm = VMManager.ResolveSingle<BattleCharMidpointVM>(e => !e.closed);
            }
        }

        public class Parameters
        {
            public Team team;

        }

        public void UpdateContent(Parameters parameters)
        {
            team = parameters.team;
        }
    }
}
