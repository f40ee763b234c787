/*
 * Drives the battle ultimate overlay. The constructor reads the battle, the acting character and
 * the area flag from the bundle. It then finds the acting character's view model and its targets,
 * starts the team-specific camera effect and hides every open character UI. It tracks whether the
 * battle holds a pending ultimate through a binding. When the camera finishes, CameraFinished ends
 * the ultimate in the scene and closes the panels. Close fires any pending ultimate and shows the
 * character UIs again.
 */
using Model;
using Model.Battle;
using Model.Character;
using Service;
using System.Linq;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(View.BattleUltimateView))]
    public class BattleUltimateVM : BaseVM
    {
        public GCharacter from
        {
            get { return _from; }
            // Private setters are still routed through SetProperty, so the bound view is notified
            // when the constructor fills these values.
            private set { SetProperty(ref _from, value, () => from); }
        }
        public BattleCharVM fromCharVm
        {
            get { return _fromCharVm; }
            private set { SetProperty(ref _fromCharVm, value, () => fromCharVm); }
        }
        public BattleCharVM[] toCharVm
        {
            get { return _toCharVm; }
            private set { SetProperty(ref _toCharVm, value, () => toCharVm); }
        }
        /// <summary>
        /// True while the battle holds a pending ultimate object; UpdateWaiting keeps it in sync.
        /// </summary>
        public bool ultimateWaiting
        {
            get { return _ultimateWaiting; }
            private set { SetProperty(ref _ultimateWaiting, value, () => ultimateWaiting); }
        }
        public bool continuePreviousUltimate
        {
            get { return _continuePreviousUltimate; }
            private set { SetProperty(ref _continuePreviousUltimate, value, () => continuePreviousUltimate); }
        }
        public bool aoe
        {
            get { return _aoe; }
            private set { SetProperty(ref _aoe, value, () => aoe); }
        }
        public bool zoomEnabled
        {
            get { return _zoomEnabled; }
            // Publicly settable and set to true by the constructor.
            set { SetProperty(ref _zoomEnabled, value, () => zoomEnabled); }
        }

        private GCharacter _from;
        private BattleCharVM _fromCharVm;
        private BattleCharVM[] _toCharVm;
        private bool _ultimateWaiting;
        private bool _continuePreviousUltimate;
        private bool _aoe;
        private bool _zoomEnabled;

        /// <summary>
        /// Kept from the parameters and read by the binding, UpdateWaiting and Close.
        /// </summary>
        private GBattle battle;

        public BattleUltimateVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                // This must run before the rest of the constructor, which reads battle and from.
                UpdateContent(parameterBundle.Read<Parameters>());
            }
            zoomEnabled = true;
            PanelBattleSettingVM.invertedDragToScrollHandler += OnZoomEnabled;
            if (battle != null)
            {
                // The binding re-runs UpdateWaiting whenever the battle's ultimateWaiting changes,
                // and the direct call syncs the current value at once.
                Bind(battle, g => g.ultimateWaiting, UpdateWaiting);
                UpdateWaiting();
            }
            // The caster is the single view model whose character equals from; its target list is
            // copied into an array, so later changes to that list are not seen here.
            fromCharVm = VMManager.ResolveSingle<BattleCharVM>(e => e.character == from);
            toCharVm = fromCharVm.actionTargetVMList.ToArray();
            var ultimateVm = VMManager.ResolveSingle<UltimateCameraEffectVM>(e => !e.closed);
            if (ultimateVm != null)
            {
                // Team A gets the player camera effect; any other team gets the enemy effect.
                if (from.team == Team.TeamA)
                {
                    ultimateVm.AnimatePlayerEffect(fromCharVm);
                }
                else
                {
                    ultimateVm.AnimateEnemyEffect(fromCharVm);
                }
            }
            //hide other vm ui
            var allCharVm = VMManager.ResolveMult<BattleCharUIVM>(e => !e.closed);
            // The constructor hides every open character UI here, and Close shows them again.
            foreach (var charVm in allCharVm)
            {
                charVm.showUI = false;
            }

        }

        private void OnZoomEnabled(bool status)
        {
        }

        private void UpdateWaiting()
        {
            // Reduces the pending ultimate object to a flag: true whenever one exists.
            ultimateWaiting = !(battle.ultimateWaiting == null);
        }

        public class Parameters
        {
            public GBattle battle;
            public GCharacter from;
            public bool aoe;
        }

        public void UpdateContent(Parameters parameters)
        {
            battle = parameters.battle;
            from = parameters.from;
            aoe = parameters.aoe;
        }

        public void CameraFinished()
        {
            // End ultimate in BattleScene, Close ultimate panel
            var battleVm = VMManager.ResolveSingle<BattleSceneVM>(e => !e.closed);
            if (battleVm != null)
            {
                battleVm.EndUltimate();
            }
            var ultimatePanelVm = VMManager.ResolveSingle<PanelUltimateVM>(e => !e.closed);
            if (ultimatePanelVm != null)
            {
                ultimatePanelVm.Close();
            }
            Close();
        }

        public void CameraFinishIn(float timeRemain)
        {
            (view as View.BattleUltimateView).SetElapsedTime(timeRemain);
        }

        public override void Close()
        {
            // A pending ultimate is triggered before the overlay is torn down.
            if (battle.ultimateWaiting != null)
            {
                battle.ultimateWaiting.TryTriggerUltimate();
            }
            if (!closed)
            {
                // This removes the handler added in the constructor; the closed check keeps a
                // second Close from removing it again.
                PanelBattleSettingVM.invertedDragToScrollHandler -= OnZoomEnabled;
            }
            //show other ui
            var allCharVm = VMManager.ResolveMult<BattleCharUIVM>(e => !e.closed);
            foreach (var charVm in allCharVm)
            {
                charVm.showUI = true;
            }
            base.Close();
        }
    }
}
